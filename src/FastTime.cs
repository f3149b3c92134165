/*
 * Stores a timed objective's target time in Requirement and the best time reached in Best.
 */
using UnityEngine.UI;

public class FastTime : Objective
{
    public FastTime()
    {
    }

    public float Requirement { get; set; }

    public float Best { get; set; }

}
