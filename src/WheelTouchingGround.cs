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
		RaycastHit2D[] array = Physics2D.RaycastAll(transform.position, -carController.frame.transform.up, wheelSize + 0.2f);
		if (array.Length > 1)
		{
			for(int i = 1; i < array.Length; i++){
				RaycastHit2D hit2 = array[i];
				if(hit2.transform.name.Contains("Terrain")){
					return true;
				}
			}		
		}else{
			bool thingToCheck = false;
			thingToCheck = DoRayCastCheck(-Vector3.up, ref thingToCheck, 1.5f);
			if(thingToCheck){
				return true;
			}
			thingToCheck = DoRayCastCheck(Vector3.right, ref thingToCheck, 1f);
			if(thingToCheck){
				return true;
			}
			thingToCheck = DoRayCastCheck(-Vector3.right, ref thingToCheck, 1f);
			if(thingToCheck){
				return true;
			}
		}
		return false;
    }


	private bool DoRayCastCheck(Vector3 direction, ref bool thingToCheck, float distance){
		if (!thingToCheck)
		{
			Debug.DrawRay(transform.position, direction, Color.red);
		}
		else
		{
			Debug.DrawRay(transform.position, direction, Color.green);
		}
		RaycastHit2D[] array = Physics2D.RaycastAll(transform.position, direction, distance);
		if (array.Length > 1)
		{
			for(int i = 1; i < array.Length; i++){
				RaycastHit2D hit2 = array[i];
				if(hit2.transform.name.Contains("Terrain")){
					return true;
				}
			}		
		}
		return false;
	}
}
