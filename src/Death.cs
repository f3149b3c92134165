/// <summary>
/// Counts deaths against ascending thresholds such as 20, 100, 200. The constructor sets
/// LevelsCompleted to the thresholds already passed (150 deaths gives 2), marks the achievement
/// done at three and loads the reclaim count for its type. IsCompleted checks only the remaining
/// thresholds, advancing once per threshold met, and returns whether this call advanced anything.
/// Amount reads the global stats.
/// </summary>
public class Death : Achievement
{
	public Death(Stats stats, int[] prizeLevels, int[] requirements) : base(stats, prizeLevels, requirements) {
		foreach (int i in Requirements){
			if (stats.Deaths >= i){
				LevelsCompleted++;
			}	 
		}
        if(LevelsCompleted >= 3){
            IsDone = true;
        }
        
        LevelsReclaimed = BellariaUtils.GetAchievementReclaims(AchievementType);
	}
    
    public override Enums.Achievement AchievementType 
	{
		get {
			return Enums.Achievement.Deaths;
		}
	}
    
    public override float Amount
	{
		get {
			return PlayerProgression.Stats.Deaths;
		}
	}
    
    public override string DecsriptionKey 
	{
		get {
			return "Achievement.DeathDescription";
		}
	}
    
    public override string TitleKey 
	{
		get {
			return "Achievement.Death";
		}
	}
    
    public override bool IsCompleted(Stats stats) {

        bool result = false;
		for (int i = LevelsCompleted; i < Requirements.Length; i++) {
			if (stats.Deaths>= this.Requirements[i]) {
                result = true;
                LevelsCompleted++;
                if(LevelsCompleted >= 3){
                    IsDone = true;
                }
			}
		}

        return result;
	}
}
