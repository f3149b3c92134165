/*
 * Decides the episode outcome when the player's vehicle or a boss enters the finish trigger. Only
 * the first qualifying contact counts, and only while the player is alive, because visited is set
 * before anything else. A player tire, head or body wins. Any other contact from a container or
 * boss root loses, with the camera turned to the line. In episode 5, a winning contact instead
 * goes through EscobarFinish's sack check.
 */
using UnityEngine;
using System.Collections.Generic;
using static Enums;

public class FinishLine : MonoBehaviour {

	public bool visited { get; set; }
	private bool isRunning;
	private string dialogue;
	private bool runDialog;
	void Start () 
	{
	}
	
	void OnTriggerEnter2D(Collider2D other) 
	{
		if(other.transform.root.tag.Contains ("Container") || other.transform.root.gameObject.name.Contains ("Boss")){
			if(!GameManager.IsDead && !visited){
				visited = true;
			
				// Jos jalka osuu maaliin
				if((other.CompareTag ("front_tire") || other.CompareTag ("rear_tire") || other.CompareTag ("Head") || other.CompareTag ("Body")) && !other.transform.root.name.Contains ("Boss")){
	
					if(GameInfo.CurrentEpisode == 5)
						EscobarFinish ();
					else 
						GameEvents.instance.FinishEpisode (true);
				} else { // Jos bossi osui maaliin
					IngameCharacterController.instance.Die(DeathType.BossLose);
					SmoothCamera2D.instance.SetTarget (transform);
					GameEvents.instance.FinishEpisode (false);
				}
			}
		}
	}	
			
	void EscobarFinish(){
		// Episode and checkpoint numbers are 1-based, hence each -1.
		List<Objective> list = PlayerProgression.Episodes[GameInfo.CurrentEpisode-1].Checkpoints[GameInfo.CurrentCheckpoint-1].Objectives;
		
		foreach(Objective objective in list){
			if(objective is BallSack)
			{
				BallSack ballSack = objective as BallSack;
				if(SackCounter.instance != null){
					// Reaching Requirement wins, for example 5 sacks against a requirement of 5;
					// one short, or no counter at all, loses.
					if(SackCounter.instance.SackCount >= ballSack.Requirement){
						visited = true;
						
						GameEvents.instance.FinishEpisode (true);
					} else {
						visited = true;
						IngameCharacterController.instance.Die(DeathType.BossLose);
						SmoothCamera2D.instance.SetTarget (transform);
						GameEvents.instance.FinishEpisode (false);
					}
				} else {
					IngameCharacterController.instance.Die(DeathType.BossLose);
					SmoothCamera2D.instance.SetTarget (transform);
					GameEvents.instance.FinishEpisode (false);
				}
			}
		}
		
	}
}
