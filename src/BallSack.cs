/*
 * Objective variant holding a required value and a best score.
 */
using UnityEngine;
using FreakData;

public class BallSack:Objective {

	public float Requirement {get; set;}
	public float BestScore;

}
