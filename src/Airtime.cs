/// <summary>
/// Tracks the air-time stat against three ascending thresholds. The constructor counts the
/// thresholds the given stats already meet, sets IsDone at three and loads the stored reclaim count
/// for this type. IsCompleted resumes at the first unmet index and raises LevelsCompleted for each
/// newly met threshold. With 30, 150, 500, an air time of 200 gives 2, and reaching 500 later gives
/// 3 and IsDone.
/// </summary>
public class Airtime : Achievement
{
	public Airtime(Stats stats, int[] prizeLevels, int[] requirements) : base(stats, prizeLevels, requirements) {
		foreach (int i in Requirements){
			if (stats.AirTime >= i){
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
			return Enums.Achievement.AirTime;
		}
	}
    
    public override float Amount
	{
		get {
			return PlayerProgression.Stats.AirTime;
		}
	}
    
    public override string DecsriptionKey 
	{
		get {
			return "Achievement.AirTimeDescription";
		}
	}
    
    public override string TitleKey 
	{
		get {
			return "Achievement.AirTime";
		}
	}
    
    public override bool IsCompleted(Stats stats) {

        bool result = false;
		for (int i = LevelsCompleted; i < Requirements.Length; i++) {
			if (stats.AirTime >= this.Requirements[i]) {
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
