/*
 * Defines each checkpoint's starting objectives and lock state: Init turns the zero-based index
 * into a one-based number and picks objectives by episode and number. Every listed episode starts
 * with Completed, all but Escobar add NoDamage, most checkpoints add a FastTime, and Escobar adds
 * BallSack. Only Hillbilly checkpoint 1 starts unlocked, and Boss is set only on the last listed
 * checkpoint of the first five episodes. Unlocked, BestTime and ObjectivesCompleted are the fields
 * SerializableCheckpoint also stores.
 */
using System.Collections.Generic;
using FreakData;

public class CheckpointData
{

	/// <summary>
	/// Init must run before Objectives is used: the default constructor leaves it null, and each
	/// call replaces the list rather than appending to it.
	/// </summary>
	public void Init(int checkpoint, Enums.Episode episodeCode){
		
		Objectives = new List<Objective>();

		// The index is zero-based, so Init(0, Hillbilly) selects case 1, the single checkpoint
		// that starts unlocked.
		checkpoint += 1;

		// An episode value with no case here leaves Objectives empty.
		switch (episodeCode) {
		case Enums.Episode.Hillbilly:      
            // Completed and NoDamage are added before the checkpoint switch, so they come first in
            // the list, ahead of FastTime.
            Objectives.Add(new Completed());
            Objectives.Add(new NoDamage());

            // A number with no case, such as 7 for Hillbilly, falls to the break with only the
            // shared objectives, and Unlocked and Boss keep whatever values they already had.
            switch (checkpoint) {
			case 1:
                Unlocked = true;
                // Each checkpoint carries its own FastTime Requirement and the values are not
                // ordered; Ghetto, for example, goes 90, 75, 85, 75.
                Objectives.Add(new FastTime() { Requirement = 90f});
                return;
			case 2:
                Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 90f });
                return;
			
			case 3:
                Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 95f });
                return;
			
			case 4:
                Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 100f });
                return;
			
			case 5:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 100f });
                return;
			
			// The Hillbilly and Ghetto boss checkpoints get no FastTime, so they hold just
			// Completed and NoDamage.
			case 6:
				Unlocked = false;
				Boss = true;
				return;
			}
		
			break;
			
		case Enums.Episode.Ghetto:      

            Objectives.Add(new Completed());
            Objectives.Add(new NoDamage());
			
			
			switch (checkpoint) {
			
			case 1:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 90f });
				return;
			
			case 2:
				Unlocked = false;
				Objectives.Add(new FastTime() { Requirement = 75f });
				return;
			
			case 3:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 85f });
				return;
			
			case 4:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 75f });
				return;
			
			case 5:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 90f });
				return;
			
			case 6:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 75f });
				return;
			
			case 7:
				Unlocked = false;
				Boss = true;
				return;
			}
            break;
			
		case Enums.Episode.Scifi:      

            Objectives.Add(new Completed());
            Objectives.Add(new NoDamage());
			
			switch (checkpoint) {
			
			case 1:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 70f });
				return;
			
			case 2:
				Unlocked = false;
				Objectives.Add(new FastTime() { Requirement = 95f });
				return;
			
			case 3:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 85f });
				return;
			
			case 4:
				Unlocked = false;
				Objectives.Add(new FastTime() { Requirement = 120f });
				return;
			
			case 5:
				Unlocked = false;
				Objectives.Add(new FastTime() { Requirement = 100f });
				return;
			
			case 6:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 110f });
				return;
			
			case 7:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 105f });
				return;
			
			// From Scifi on, the boss checkpoint also gets a FastTime requirement.
			case 8:
				Unlocked = false;
				Boss = true;
				Objectives.Add(new FastTime() { Requirement = 75f });
				return;
			}
			break;
			
		case Enums.Episode.Communism:      

            Objectives.Add(new Completed());
            Objectives.Add(new NoDamage());
			
			
			switch (checkpoint) {
			
			case 1:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 75f });
				return;
			
			case 2:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 85f });
				return;
			
			case 3:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 90f });
				return;
			
			case 4:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 90f });
				return;
			
			case 5:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 90f });
				return;
			
			case 6:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 100f });
				return;
			
			case 7:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 90f });
				return;
			
			case 8:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 90f });
				return;
			
			case 9:
				Unlocked = false;
				Boss = true;
                Objectives.Add(new FastTime() { Requirement = 90f });
				return;
			}
			break;
			
		// Escobar has no NoDamage; instead each checkpoint pairs a FastTime with a BallSack whose
		// integer Requirement runs from 1 to 3.
		case Enums.Episode.Escobar:      
            Objectives.Add(new Completed());

			switch (checkpoint) {
			
			case 1:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 80f });
                Objectives.Add(new BallSack { Requirement = 1 });
				return;
			
			case 2:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 80f });
                Objectives.Add(new BallSack { Requirement = 1 });
				return;
			
			case 3:
				Unlocked = false;
                // Checkpoint 3 pairs the shortest Escobar time, 70, with the highest BallSack
                // Requirement, 3.
                Objectives.Add(new FastTime() { Requirement = 70f });
                Objectives.Add(new BallSack { Requirement = 3 });
				return;
			
			case 4:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 90f });
                Objectives.Add(new BallSack { Requirement = 1 });
				return;
			
			case 5:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 95f });
                Objectives.Add(new BallSack { Requirement = 1 });
				return;
			
			case 6:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 105f });
                Objectives.Add(new BallSack { Requirement = 1 });
				return;
			
			case 7:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 90f });
                Objectives.Add(new BallSack { Requirement = 2 });
				return;
			
			case 8:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 90f });
                Objectives.Add(new BallSack { Requirement = 2 });
				return;
			
			case 9:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 90f });
                Objectives.Add(new BallSack { Requirement = 2 });
				return;
			
			case 10:
				Unlocked = false;
				Boss = true;
                Objectives.Add(new FastTime() { Requirement = 90f });
                Objectives.Add(new BallSack { Requirement = 3 });
				return;
			
			}
			break;
			
		// NorvaVel defines five checkpoints and none of them is a boss.
		case Enums.Episode.NorvaVel:      

            Objectives.Add(new Completed());
            Objectives.Add(new NoDamage());
			
			switch (checkpoint) {
			
			case 1:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 105f });
				return;
			
			case 2:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 110f });
				return;
			
			case 3:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 135f });
				return;
			
			case 4:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 150f });
				return;
			
			case 5:
				Unlocked = false;
                Objectives.Add(new FastTime() { Requirement = 120f });
				return;
			
			}
			
			break;
			
		}

	}
    /// <summary>
    /// Leaves every field at its default: locked, not a boss, and no objectives list.
    /// </summary>
    public CheckpointData()
    {
    }

    public bool Unlocked;
    public bool Boss;
    /// <summary>
    /// Endless is never set by Init.
    /// </summary>
    public bool Endless;
    /// <summary>
    /// BestTime and ObjectivesCompleted stay 0 here; this class never changes them.
    /// </summary>
    public float BestTime;
    public List<Objective> Objectives;
    public int ObjectivesCompleted;
}
