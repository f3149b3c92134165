/// <summary>
/// Counts MaxUpgrade against ascending thresholds such as 1, 3, 5. The constructor starts
/// LevelsCompleted at the number already met (4 gives 2), sets IsDone at three and loads the
/// reclaim count for its type. IsCompleted checks the remaining thresholds only, so reaching 5
/// later adds the third level, sets IsDone and returns true.
/// </summary>
public class MaxUpgrade : Achievement
{
	public MaxUpgrade(Stats stats, int[] prizeLevels, int[] requirements) : base(stats, prizeLevels, requirements) {
		foreach (int i in Requirements){
			if (stats.MaxUpgrade >= i){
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
			return Enums.Achievement.MaxUpgrade;
		}
	}
    
    public override string DecsriptionKey 
	{
		get {
			return "Achievement.MaxUpgradeDescription";
		}
	}
    
    public override string TitleKey 
	{
		get {
			return "Achievement.MaxUpgrade";
		}
	}
    
     public override float Amount
	{
		get {
			return PlayerProgression.Stats.MaxUpgrade;
		}
	}
    
    public override bool IsCompleted(Stats stats) {

        bool result = false;
		for (int i = LevelsCompleted; i < Requirements.Length; i++) {
			if (stats.MaxUpgrade >= this.Requirements[i]) {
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
