/// <summary>
/// Counts back flips against ascending thresholds such as 50, 100, 200. Construction sets
/// LevelsCompleted to how many thresholds the given stats reach (120 flips gives 2) and sets IsDone
/// at three, then loads the reclaimed count by type. IsCompleted scans only from LevelsCompleted
/// onward and reports whether this call added a level. Amount reads the global stats, not the
/// passed ones.
/// </summary>
public class BackFlip : Achievement
{
	public BackFlip(Stats stats, int[] prizeLevels, int[] requirements) : base(stats, prizeLevels, requirements) {
		foreach (int i in Requirements){
			if (stats.BackFlips >= i){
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
			return Enums.Achievement.BackFlip;
		}
	}
    
    public override float Amount
	{
		get {
			return PlayerProgression.Stats.BackFlips;
		}
	}
    
    public override string DecsriptionKey 
	{
		get {
			return "Achievement.BackFlipDescription";
		}
	}
    
    public override string TitleKey 
	{
		get {
			return "Achievement.BackFlip";
		}
	}
    
    public override bool IsCompleted(Stats stats) {

        bool result = false;
		for (int i = LevelsCompleted; i < Requirements.Length; i++) {
			if (stats.BackFlips >= this.Requirements[i]) {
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
