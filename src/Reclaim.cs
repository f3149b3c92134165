/// <summary>
/// Plain pair of an achievement type and a level number.
/// </summary>
public class Reclaim 
{
	public Reclaim() {
	}
    
    public Enums.Achievement AchievementType { get; set; }
    public int Level { get; set; }

}
