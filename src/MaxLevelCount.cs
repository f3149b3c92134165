/// <summary>
/// Tracks the MaxLevelCount stat against ascending thresholds such as 1, 2, 3. Construction counts
/// the thresholds the given stats meet, sets IsDone once three are met and fetches the reclaim
/// count stored for its type. IsCompleted resumes at index LevelsCompleted, adds one level per
/// threshold now met, and returns false when the stat has not passed the next threshold.
/// </summary>
public class MaxLevelCount : Achievement
{
	public MaxLevelCount(Stats stats, int[] prizeLevels, int[] requirements) : base(stats, prizeLevels, requirements) {
		foreach (int i in Requirements){
			if (stats.MaxLevelCount >= i){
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
			return Enums.Achievement.MaxLevelCount;
		}
	}
    
    public override string DecsriptionKey 
	{
		get {
			return "Achievement.MaxLevelDescription";
		}
	}
        
    public override string TitleKey 
	{
		get {
			return "Achievement.MaxLevel";
		}
	}
    
     public override float Amount
	{
		get {
			return PlayerProgression.Stats.MaxLevelCount;
		}
	}
    
    public override bool IsCompleted(Stats stats) {

        bool result = false;
		for (int i = LevelsCompleted; i < Requirements.Length; i++) {
			if (stats.MaxLevelCount >= this.Requirements[i]) {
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
