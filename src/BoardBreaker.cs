/*
 * Makes a track board breakable. A hard enough hit from a chosen car part frees a kinematic board
 * after a short wait. A group trigger board also frees the other boards under its parent that
 * share its group number. Freed boards can shrink and lose their collider so that they fall.
 * Boards below y -50 are destroyed unless they are group triggers.
 */
using UnityEngine;
using System.Collections;

public class BoardBreaker : MonoBehaviour {

	public bool FrontTireTriggered = false;
	public bool RearTireTriggered = false;
	public bool BodyTriggered = false;
	
	public int DestructionLimit = 5;
	public float DestructionWait = 0.1f;
	public bool BoardDropsOnly = true;
	
	[Space(10)]
	public bool BoardGroupTrigger = false;
	public float GroupCollapseWait = 0.1f;
	public int BoardGroupNumber=1;

	/// <summary>
	/// Set on the first qualifying hit, so the coroutines start at most once per board.
	/// </summary>
	private bool breaking = false;

	// Update is called once per frame
	void Update () 
	{
		if(transform.position.y<-50 && !BoardGroupTrigger){
			Destroy(gameObject);
		}
	}
	
	void OnCollisionEnter2D(Collision2D collision)
	{
		// Example: with DestructionLimit 5, a hit at relative speed 5 does nothing and 6 can break
		// the board; the car part is matched by exact object name.
		if(collision.relativeVelocity.magnitude>DestructionLimit)
		{
			if(
				(string.Compare("Rear Tire",collision.transform.name)==0 && RearTireTriggered) ||
				(string.Compare("Front Tire",collision.transform.name)==0 && FrontTireTriggered) ||
				(string.Compare("Body",collision.transform.name)==0 && BodyTriggered)
				)
			{
				if(!breaking){
					if(rigidbody2D.isKinematic){
						StartCoroutine(breakBoardWait(DestructionWait));
					}
					if(BoardGroupTrigger){
						StartCoroutine(collapseBoardGroupWait(GroupCollapseWait));
					}
					breaking=true;
				}
			}
		}

		// The clank plays on any collision once the board is non-kinematic and on screen, whatever
		// the speed.
		if(!rigidbody2D.isKinematic && BellariaUtils.IsVisibleOnCamera(Camera.main, this.transform.position)) {
            GameSoundManager.instance.PlayBoardClank();
		}

	}
	
	
	IEnumerator breakBoardWait(float seconds)
	{
		yield return new WaitForSeconds(seconds);	
		rigidbody2D.isKinematic=false;
		// Scales width and height to two thirds (3 becomes 2) and sets z scale to zero, then
		// disables the collider so the board stops colliding.
		if (BoardDropsOnly) 
		{
			//tweak the board height naturally
			gameObject.transform.localScale = 
				new Vector3(transform.localScale.x/1.5f, transform.localScale.y/1.5f,0);
			
			gameObject.collider2D.enabled = false;
		} 
	}
	
	IEnumerator collapseBoardGroupWait(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		// Only siblings under the same parent are checked, and other group triggers are skipped;
		// the trigger itself falls only if its own break coroutine ran.
		foreach (Transform child in transform.parent.transform){
			
			if (child.transform.tag == "board" 
			    && child.GetComponent<BoardBreaker>()
			    && child.GetComponent<BoardBreaker>().BoardGroupNumber == this.BoardGroupNumber 
			    && !child.GetComponent<BoardBreaker>().BoardGroupTrigger)
			{	
				child.collider2D.rigidbody2D.isKinematic=false;
				if ( child.GetComponent<BoardBreaker>().BoardDropsOnly) 
				{
					child.transform.localScale = 
						new Vector3(child.transform.localScale.x/1.5f, child.transform.localScale.y/1.5f,0);
					
					child.collider2D.enabled = false;
				}
			}		
		}		
	}
}
