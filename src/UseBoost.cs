/// <summary>
/// Tracks BoostUsed against ascending thresholds such as 5, 15, 50. Construction counts the
/// thresholds the given stats reach (20 uses gives 2), sets IsDone at three and reads the stored
/// reclaim count for this type. IsCompleted resumes at the first unmet index, so reaching 50 later
/// adds the third level, sets IsDone and returns true.
/// </summary>
public class UseBoost : Achievement
{
	public UseBoost(Stats stats, int[] prizeLevels, int[] requirements) : base(stats, prizeLevels, requirements) {
		foreach (int i in Requirements){
			if (stats.BoostUsed >= i){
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
			return Enums.Achievement.UseBoost;
		}
	}
    
    public override float Amount
	{
		get {
			return PlayerProgression.Stats.BoostUsed;
		}
	}
    
    public override string DecsriptionKey 
	{
		get {
			return "Achievement.UseBoostDescription";
		}
	}
    
    public override string TitleKey 
	{
		get {
			return "Achievement.UseBoost";
		}
	}
    
    public override bool IsCompleted(Stats stats) {

        bool result = false;
		for (int i = LevelsCompleted; i < Requirements.Length; i++) {
			if (stats.BoostUsed >= this.Requirements[i]) {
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
