/*
 * Decides each frame whether one AI wheel touches terrain and stores the answer in the car
 * controller's front or rear flag. IsGrounded casts along the frame's down direction for the wheel
 * radius plus 0.2, counting a hit whose object name contains Terrain; the first hit is always
 * skipped.
 */
using UnityEngine;

public class WheelTouchingGround : MonoBehaviour
{
    public AiCarController carController;

    private float wheelSize;

    public bool isTouching;

    private void Start()
    {
        wheelSize = GetComponent<CircleCollider2D>().radius;
    }

    private void Update()
    {
        isTouching = IsGrounded();
        // Any GameObject name containing an F, anywhere in it, selects the front flag.
        if (base.gameObject.name.Contains("F"))
        {
            carController.fWheelDown = isTouching;
        }
        else
        {
            carController.rWheelDown = isTouching;
        }
    }

    private bool IsGrounded()
    {
		if (!isTouching)
		{
			Debug.DrawRay(transform.position, -carController.frame.transform.up, Color.red);
		}
		else
		{
			Debug.DrawRay(transform.position, -carController.frame.transform.up, Color.green);
		}
		RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, -carController.frame.transform.up, wheelSize + 0.2f);
		// With two or more hits but none on Terrain the answer is false; the world-down, right and
		// left fallbacks run only with one hit or none.
		if (hits.Length > 1)
		{
			for(int i = 1; i < hits.Length; i++){
				RaycastHit2D hit = hits[i];
				if(hit.transform.name.Contains("Terrain")){
					return true;
				}
			}		
		}else{
			bool hitTerrain = false;
			hitTerrain = DoRayCastCheck(-Vector3.up, ref hitTerrain, 1.5f);
			if(hitTerrain){
				return true;
			}
			hitTerrain = DoRayCastCheck(Vector3.right, ref hitTerrain, 1f);
			if(hitTerrain){
				return true;
			}
			hitTerrain = DoRayCastCheck(-Vector3.right, ref hitTerrain, 1f);
			if(hitTerrain){
				return true;
			}
		}
		return false;
    }


	/// <summary>
	/// The ref flag only chooses the debug ray's colour; as above, the first hit is skipped.
	/// </summary>
	private bool DoRayCastCheck(Vector3 direction, ref bool hitTerrain, float distance){
		if (!hitTerrain)
		{
			Debug.DrawRay(transform.position, direction, Color.red);
		}
		else
		{
			Debug.DrawRay(transform.position, direction, Color.green);
		}
		RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, direction, distance);
		if (hits.Length > 1)
		{
			for(int i = 1; i < hits.Length; i++){
				RaycastHit2D hit = hits[i];
				if(hit.transform.name.Contains("Terrain")){
					return true;
				}
			}		
		}
		return false;
	}
}
