/// <summary>
/// Measures the FreakStuffCount stat against ascending thresholds such as 10, 20, 30. The
/// constructor counts the thresholds already reached (25 gives 2), marks the achievement done at
/// three and reads the reclaimed count stored for this type. IsCompleted starts at the first
/// unreached index, raises LevelsCompleted for each threshold now met, and returns true if any was
/// met during that call.
/// </summary>
public class BuyFreakStuff : Achievement
{
	public BuyFreakStuff(Stats stats, int[] prizeLevels, int[] requirements) : base(stats, prizeLevels, requirements) {
		foreach (int i in Requirements){
			if (stats.FreakStuffCount >= i){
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
			return Enums.Achievement.BuyFreakStuff;
		}
	}
    
    public override float Amount
	{
		get {
			return PlayerProgression.Stats.FreakStuffCount;
		}
	}
    
    public override string DecsriptionKey 
	{
		get {
			return "Achievement.FreakStuffCountDescription";
		}
	}
    
    public override string TitleKey 
	{
		get {
			return "Achievement.FreakStuffCount";
		}
	}
    
    public override bool IsCompleted(Stats stats) {

        bool result = false;
		for (int i = LevelsCompleted; i < Requirements.Length; i++) {
			if (stats.FreakStuffCount >= this.Requirements[i]) {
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
