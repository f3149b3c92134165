/// <summary>
/// Tracks the CharacterCount stat against ascending thresholds such as 1, 2, 3. The constructor
/// counts the thresholds already met, so a count of 2 starts at level 2, sets IsDone at three and
/// loads the reclaimed level count for this type. A later IsCompleted call with a count of 3 checks
/// only index 2, raises the level to 3, sets IsDone and returns true.
/// </summary>
public class CharacterCount : Achievement
{
	public CharacterCount(Stats stats, int[] prizeLevels, int[] requirements) : base(stats, prizeLevels, requirements) {
		foreach (int i in Requirements){
			if (stats.CharacterCount >= i){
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
			return Enums.Achievement.CharacterCount;
		}
	}
    
    public override float Amount
	{
		get {
			return PlayerProgression.Stats.CharacterCount;
		}
	}
    
    public override string DecsriptionKey 
	{
		get {
			return "Achievement.CharacterCountDescription";
		}
	}
    
    public override string TitleKey 
	{
		get {
			return "Achievement.CharacterCount";
		}
	}
    
    public override bool IsCompleted(Stats stats) {

        bool result = false;
		for (int i = LevelsCompleted; i < Requirements.Length; i++) {
			if (stats.CharacterCount >= this.Requirements[i]) {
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
