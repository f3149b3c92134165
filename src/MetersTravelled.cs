/// <summary>
/// Tracks distance travelled against ascending thresholds such as 3000, 10000, 25000. The
/// constructor counts the thresholds the given stats already pass (12000 gives 2), sets IsDone at
/// three and reads the reclaimed count for this type. IsCompleted resumes at the first unmet
/// threshold and adds a level for each now passed. Amount reports the global distance stat, not the
/// passed stats.
/// </summary>
public class MetersTravelled : Achievement
{
	public MetersTravelled(Stats stats, int[] prizeLevels, int[] requirements) : base(stats, prizeLevels, requirements) {
		foreach (int i in Requirements){
			if (stats.MetersTravelled >= i){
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
			return Enums.Achievement.MetersTravelled;
		}
	}
       
    public override float Amount
	{
		get {
			return PlayerProgression.Stats.MetersTravelled;
		}
	}
    
    public override string DecsriptionKey 
	{
		get {
			return "Achievement.MetersTravelledDescription";
		}
	}
    
    public override string TitleKey 
	{
		get {
			return "Achievement.MetersTravelled";
		}
	}
    
    public override bool IsCompleted(Stats stats) {

        bool result = false;
		for (int i = LevelsCompleted; i < Requirements.Length; i++) {
			if (stats.MetersTravelled >= this.Requirements[i]) {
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
