using UnityEngine;

public abstract class Achievement
{
  public int LevelsCompleted;
  public int LevelsReclaimed;
  // We need to be sure we only add stars for each level individually
  // For Stars 100 and Ingredients Achievement
  public bool IsDone;

  public Achievement(Stats stats, int[] prizeLevels, int[] requirements)
  {
    PrizeLevels = prizeLevels;
    Requirements = requirements;
  }

  public int[] PrizeLevels { get; private set; }
  public int[] Requirements { get; private set; }
  public abstract Enums.Achievement AchievementType { get; }
  public abstract float Amount { get; }
  public abstract bool IsCompleted(Stats stats);
  public abstract string DecsriptionKey { get; }
  public abstract string TitleKey { get; }
}
