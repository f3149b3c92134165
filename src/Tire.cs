/*
 * Detects ground for one tire, front or rear by its tag, and feeds CarInfo. Touching terrain or
 * board, on entering or staying, marks the game running, lands the character and clears this
 * tire's air and wheelie flags and timer; a downward raycast every 0.2 s sets them again.
 */
using UnityEngine;

public class Tire : MonoBehaviour {
	private string currentTire;
	private bool inAir;
	/// <summary>
	/// Static, so shared by all Tire instances: every instance's Update advances both timers, and
	/// contact resets only its own tire's.
	/// </summary>
	private static float rearAirTime = 0f;
	private static float frontAirTime = 0f;
	IngameCharacterController ingameCharacterController;
	// Use this for initialization
	void Start () {
		ingameCharacterController = FindObjectOfType<IngameCharacterController>();
		currentTire = tag;
		InvokeRepeating("RayCast", 0f, 0.2f);
	}
	
	// Update is called once per frame
	void Update () {
		rearAirTime += Time.deltaTime;
		frontAirTime += Time.deltaTime;
	}

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.CompareTag("terrain") || coll.gameObject.CompareTag("board"))
        {		

			GameManager.IsRunning = true;
			CarInfo.isAir = false;
            ingameCharacterController.Land();
			switch(currentTire){
				case "front_tire":
					frontAirTime = 0f;
					CarInfo.isWheeling = false;
					CarInfo.isFrontAir = false;
					break;
				case "rear_tire":
					rearAirTime = 0f;
					CarInfo.isRearWheeling = false;
					CarInfo.isRearAir = false;
					break;
			}
		}
	}


	void OnCollisionStay2D(Collision2D coll){

		if (coll.gameObject.CompareTag("terrain") || coll.gameObject.CompareTag("board"))
        {		
			GameManager.IsRunning = true;
			CarInfo.isAir = false;
            ingameCharacterController.Land();
			switch(currentTire){
				case "front_tire":
					frontAirTime = 0f;
					CarInfo.isWheeling = false;
					CarInfo.isFrontAir = false;
					break;
				case "rear_tire":
					rearAirTime = 0f;
					CarInfo.isRearWheeling = false;
					CarInfo.isRearAir = false;
					break;
			}
		}
	}

	void RayCast(){
		int layer = LayerMask.NameToLayer("Default");
		// The mask is the complement of the listed layers, so only colliders on other layers are
		// hit; with no hit, no flag changes.
		RaycastHit2D raycastHit = Physics2D.Raycast(transform.position, -Vector2.up, float.PositiveInfinity, ~LayerMask.GetMask(new string[] {
			"Default", "TransparentFx", "Ignore Raycast", "Water", "UI", "Magnet", "Wheel", "Frame", "Head", "NewDude",
			"Scroll", "AiWheel", "AiFrame", "AiHead", "Token", "PickupBasket", "BackCounterArea", "Sacks", "MovingObstacles", "Terrain"
		}));
		if(raycastHit.collider != null){
			float dist = Vector2.Distance(raycastHit.point, transform.position);
			switch(currentTire){
				case "front_tire":
					// Marks the tire airborne only when ground is over 1 unit below and its timer
					// shows no contact for over 0.01 s.
					if(dist > 1f && frontAirTime > 0.01f){
						CarInfo.isFrontAir = true;
					}
					break;
				case "rear_tire":
					if(dist > 1f && rearAirTime > 0.01f){
						CarInfo.isRearAir = true;
					}
					break;
			}
			// With exactly one tire airborne the matching wheelie flag is set; only contact clears
			// these flags.
			if(CarInfo.isFrontAir && !CarInfo.isRearAir){
				CarInfo.isWheeling = true;
			}else if(!CarInfo.isFrontAir && CarInfo.isRearAir){
				CarInfo.isRearWheeling = true;
			}
		}
	}
}
