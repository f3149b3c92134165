/*
 * Filters 2D collisions to a non-AI body hitting an object whose name contains New Terrain, gated
 * on GameInfo.SFXEnabled.
 */
using UnityEngine;



public class BodyCollision : MonoBehaviour
{
    void Start()
    {
    }



    void Update()
    {
    }



    void OnCollisionEnter2D(Collision2D coll)

    {

        if (!gameObject.name.Contains("AI"))

        {

            if (coll.gameObject.name.Contains("New Terrain"))

            {

                if (GameInfo.SFXEnabled)

				{
					
				}

            }

        }

    }

}
