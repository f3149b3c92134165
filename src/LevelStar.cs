/// <summary>
/// Tracks the LevelStar stat against ascending thresholds such as 30, 60, 100. The constructor
/// counts the thresholds already met (75 gives 2), sets IsDone at three and loads the reclaim count
/// for this type. IsCompleted examines only thresholds from LevelsCompleted onward, so reaching 100
/// later raises the level to 3, sets IsDone and returns true.
/// </summary>
public class LevelStar : Achievement
{
	public LevelStar(Stats stats, int[] prizeLevels, int[] requirements) : base(stats, prizeLevels, requirements) {
		foreach (int i in Requirements){
			if (stats.LevelStar >= i){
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
			return Enums.Achievement.LevelStar;
		}
	}
    
    public override string DecsriptionKey 
	{
		get {
			return "Achievement.LevelStarDescription";
		}
	}
    
    public override string TitleKey 
	{
		get {
			return "Achievement.LevelStar";
		}
	}
    
    public override float Amount
	{
		get {
			return PlayerProgression.Stats.LevelStar;
		}
	}
    
    public override bool IsCompleted(Stats stats) {

        bool result = false;
		for (int i = LevelsCompleted; i < Requirements.Length; i++) {
			if (stats.LevelStar >= this.Requirements[i]) {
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
