/// <summary>
/// The player's lifetime counters behind the achievements and events, saved with the player data.
/// A value type: holders copy PlayerProgression.Stats, count on their copy and write it back.
/// </summary>
public struct Stats
{
	public float AirTime;
	public float MetersTravelled;
	public float OverallGametime;

	public int FrontFlips;
	public int BackFlips;
	public int Deaths;
	public int TakeHit;
	public int BoostUsed;
	public int LevelStar;
	public int CharacterCount;
	public int ChargeCount;
	public int MaxLevelCount;
	public int MaxUpgrade;
	public int FreakStuffCount;
	public int LevelComplete;
	public int ThreeStar;
}
