/// <summary>
/// Counts front flips against ascending thresholds such as 15, 50, 150. Construction counts the
/// thresholds the given stats meet (60 flips gives 2), sets IsDone at three and reads the reclaimed
/// level count for this type. IsCompleted continues from the first unmet index, adding a level for
/// each threshold now reached. Amount shows the global flip total rather than the constructor's
/// stats.
/// </summary>
public class FrontFlip : Achievement
{
	public FrontFlip(Stats stats, int[] prizeLevels, int[] requirements) : base(stats, prizeLevels, requirements) {
		foreach (int i in Requirements){
			if (stats.FrontFlips >= i){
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
			return Enums.Achievement.FrontFlip;
		}
	}
    
    public override float Amount
	{
		get {
			return PlayerProgression.Stats.FrontFlips;
		}
	}
    
    public override string DecsriptionKey 
	{
		get {
			return "Achievement.FrontFlipDescription";
		}
	}
    
    public override string TitleKey 
	{
		get {
			return "Achievement.FrontFlip";
		}
	}
    
    public override bool IsCompleted(Stats stats) {

        bool result = false;
		for (int i = LevelsCompleted; i < Requirements.Length; i++) {
			if (stats.FrontFlips >= this.Requirements[i]) {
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
