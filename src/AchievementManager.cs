/*
 * Holds the game's achievement and event lists as shared static state, built once by Init from
 * fixed tables. Each nested Specs class pairs three ascending requirements with three prizes. Init
 * passes one such pair, with the current stats, to each achievement constructor, and then
 * initEvents adds the two event tables. After stats change, callers poll IsCompleted to advance
 * tiers and IsUnreclaimedAchievements to learn whether any reached tier still waits to be claimed.
 */
using System.Collections.Generic;

public static class AchievementManager {  
  private static bool initialized 	= false;
    
	/// <summary>
	/// Filled by Init in a fixed order. IsCompleted walks the list in that order, so when several
	/// achievements advance at once, the later entry is the one returned.
	/// </summary>
	public static List<Achievement> Achievements = new List<Achievement>();
	public static List<baseEvent> events = new List<baseEvent>();
 
    /// <summary>
    /// Requirements are stat thresholds in ascending order, and Prizes has one entry per threshold.
    /// Each table has three entries because every achievement class sets IsDone once three levels
    /// are completed.
    /// </summary>
    public static class FrontFlipSpecs {
        public static int[] Requirements = new [] { 15, 50, 150};
        public static int[] Prizes = new [] { 5, 10, 30};
    }
    
    public static class BackFlipSpecs {
        public static int[] Requirements = new [] { 50, 100, 200};
        public static int[] Prizes = new [] { 5, 10, 30};
    }
    
    public static class AirTimeSpecs {
        public static int[] Requirements = new [] { 30, 150, 500};
        public static int[] Prizes = new [] { 5, 10, 30};
    }
    
     public static class DeathSpecs {
        public static int[] Requirements = new [] { 20, 100, 200};
        public static int[] Prizes = new [] { 5, 10, 30};
    }
    
    public static class MetersTravelledSpecs {
        public static int[] Requirements = new [] { 3000, 10000, 25000};
        public static int[] Prizes = new [] { 5, 10, 30};
    }      
    
    public static class UseBoostSpecs {
        public static int[] Requirements = new [] { 5, 15, 50};
        public static int[] Prizes = new [] { 5, 15, 50};
    }
    
    public static class TakeHitSpecs {
        public static int[] Requirements = new [] { 15, 30, 60};
        public static int[] Prizes = new [] { 5, 10, 15};
    }
    
    public static class LevelStarSpecs {
        public static int[] Requirements = new [] { 30, 60, 100};
        public static int[] Prizes = new [] { 10, 20, 50};
    }
    
    public static class MaxUpgradeSpecs {
        public static int[] Requirements = new [] { 1, 3, 5};
        public static int[] Prizes = new [] { 15, 30, 60};
    }
    
    public static class FreakStuffSpecs {
        public static int[] Requirements = new [] { 10, 20, 30};
        public static int[] Prizes = new [] { 10, 20, 30};
    }
    
    public static class CharacterCoumtSpecs {
        public static int[] Requirements = new [] { 1, 2, 3};
        public static int[] Prizes = new [] { 5, 10, 15};
    }
    
    public static class ChargeSpecs {
        public static int[] Requirements = new [] { 1, 2, 3};
        public static int[] Prizes = new [] { 10, 15, 20};
    }    
    
    
    public static class MaxLevelSpecs {
        public static int[] Requirements = new [] { 1, 2, 3};
        public static int[] Prizes = new [] { 10, 20, 30};
    }   


    /// <summary>
    /// Event tables whose requires and rewards arrays have equal lengths: four entries here and
    /// five in the three-star table.
    /// </summary>
    private static class levelComplete {
        public static int[] requires = new []{ 15, 20, 25, 30};
        public static baseEvent.EventReward[] rewards = new []{ 
        	new baseEvent.EventReward(10, 10000, 0, 1),
        	new baseEvent.EventReward(50, 20000, 1, 1),
        	new baseEvent.EventReward(250, 40000, 2, 2),
        	new baseEvent.EventReward(900, 100000, 3, 3) };
    }
    
    private static class threeStarComplete {
        public static int[] requires = new []{ 3, 5, 10, 15, 20};
        public static baseEvent.EventReward[] rewards = new []{ 
        	new baseEvent.EventReward(5, 4000, 1, 0),
        	new baseEvent.EventReward(8, 8000, 2, 0),
        	new baseEvent.EventReward(10, 12000, 4, 3),
        	new baseEvent.EventReward(15, 15000, 8, 5),
        	new baseEvent.EventReward(50, 20000, 16, 9) };
    }
  
    /// <summary>
    /// Call this once before use. The lists are only appended to, so a second call would hold each
    /// entry twice. Each achievement reads stats in its constructor to set its starting levels.
    /// </summary>
    public static void Init(Stats stats)
	{
		Achievements.Add(new FrontFlip(stats, FrontFlipSpecs.Prizes, FrontFlipSpecs.Requirements));
        Achievements.Add(new BackFlip(stats, BackFlipSpecs.Prizes, BackFlipSpecs.Requirements));
		Achievements.Add(new Airtime(stats, AirTimeSpecs.Prizes, AirTimeSpecs.Requirements ));
        Achievements.Add(new Death(stats, DeathSpecs.Prizes, DeathSpecs.Requirements));
        Achievements.Add(new MetersTravelled(stats, MetersTravelledSpecs.Prizes, MetersTravelledSpecs.Requirements));
        Achievements.Add(new UseBoost(stats, UseBoostSpecs.Prizes, UseBoostSpecs.Requirements));
        Achievements.Add(new TakeHit(stats, TakeHitSpecs.Prizes, TakeHitSpecs.Requirements));
		Achievements.Add(new LevelStar(stats, LevelStarSpecs.Prizes, LevelStarSpecs.Requirements));
        Achievements.Add(new MaxUpgrade(stats, MaxUpgradeSpecs.Prizes, MaxUpgradeSpecs.Requirements));
		Achievements.Add(new BuyFreakStuff(stats, FreakStuffSpecs.Prizes, FreakStuffSpecs.Requirements));
		Achievements.Add(new CharacterCount(stats, CharacterCoumtSpecs.Prizes, CharacterCoumtSpecs.Requirements));
		Achievements.Add(new MaxLevelCount(stats, MaxLevelSpecs.Prizes, MaxLevelSpecs.Requirements));

		initEvents();
	}
    
    /// <summary>
    /// Checks every achievement that is not yet done. IsCompleted raises LevelsCompleted as a side
    /// effect, so every matching achievement advances in one call, but only the last one in list
    /// order is returned. For example, if FrontFlip and Death both advance, Death is returned.
    /// Returns null when nothing advanced.
    /// </summary>
    public static Achievement IsCompleted(Stats stats)
    {
        Achievement result = null;
        foreach( var item in Achievements){
            if( !item.IsDone && item.IsCompleted(stats)){
                result = item; 
            }
        }
        return result;
    }
    
    /// <summary>
    /// True as soon as one achievement has more completed levels than reclaimed ones, for example 2
    /// completed with 1 reclaimed. False when the list is empty.
    /// </summary>
    public static bool IsUnreclaimedAchievements
    {
    	get {
    		foreach(Achievement ach in Achievements){
    			if( ach.LevelsReclaimed < ach.LevelsCompleted) {
    				return true;
    			}
    		}
    		return false;
    	}
    }

    /// <summary>
    /// Registers the level-complete and three-star tables as events; it is called only from Init.
    /// </summary>
    private static void initEvents(){
	    events.Add( new baseEvent(Enums.Event.LevelComplete, levelComplete.requires, levelComplete.rewards));
	    events.Add( new baseEvent(Enums.Event.LevelThreeStar, threeStarComplete.requires, threeStarComplete.rewards));
	}
}
