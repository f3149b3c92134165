/// <summary>
/// Tracks the ChargeCount stat against ascending thresholds. The constructor counts how many the
/// given stats reach, sets IsDone at three and reads the stored reclaim count by type. IsCompleted
/// resumes from LevelsCompleted and adds one level per newly reached threshold. With 1, 2, 3, a
/// count of 1 starts at level 1, and reaching 3 later adds two levels in one call.
/// </summary>
public class ChargeCount : Achievement
{
	public ChargeCount(Stats stats, int[] prizeLevels, int[] requirements) : base(stats, prizeLevels, requirements) {
		foreach (int i in Requirements){
			if (stats.ChargeCount >= i){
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
			return Enums.Achievement.ChargeCount;
		}
	}
    
    public override float Amount
	{
		get {
			return PlayerProgression.Stats.ChargeCount;
		}
	}
    
    public override string DecsriptionKey 
	{
		get {
			return "Achievement.ChargeDescription";
		}
	}
    
    public override string TitleKey 
	{
		get {
			return "Achievement.Charge";
		}
	}
    
    public override bool IsCompleted(Stats stats) {

        bool result = false;
		for (int i = LevelsCompleted; i < Requirements.Length; i++) {
			if (stats.ChargeCount >= this.Requirements[i]) {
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
