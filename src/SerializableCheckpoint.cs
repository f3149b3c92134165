/*
 * Saves a checkpoint's Index with its Unlocked, BestTime and ObjectivesCompleted.
 */
using FreakData;

public class SerializableCheckpoint
{
    public int Index;
    public bool Unlocked;
    public float BestTime;    
    public int ObjectivesCompleted;
}
