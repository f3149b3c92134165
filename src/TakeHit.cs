/// <summary>
/// Counts hits taken against ascending thresholds such as 15, 30, 60. The constructor counts the
/// thresholds already met (40 hits gives 2), sets IsDone at three and loads the reclaim count for
/// this type. IsCompleted checks only the thresholds from LevelsCompleted onward, advances once per
/// threshold met, and reports whether this call advanced. Amount reads the global stats.
/// </summary>
public class TakeHit : Achievement
{
	public TakeHit(Stats stats, int[] prizeLevels, int[] requirements) : base(stats, prizeLevels, requirements) {
		foreach (int i in Requirements){
			if (stats.TakeHit >= i){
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
			return Enums.Achievement.TakeHit;
		}
	}
     
    public override float Amount
	{
		get {
			return PlayerProgression.Stats.TakeHit;
		}
	}
    
    public override string DecsriptionKey 
	{
		get {
			return "Achievement.TakeHitDescription";
		}
	}
    
    public override string TitleKey 
	{
		get {
			return "Achievement.TakeHit";
		}
	}
    
    public override bool IsCompleted(Stats stats) {

        bool result = false;
		for (int i = LevelsCompleted; i < Requirements.Length; i++) {
			if (stats.TakeHit >= this.Requirements[i]) {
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
