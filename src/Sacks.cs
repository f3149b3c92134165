/*
 * Pushes a sack in the car's basket sideways or vertically based on the car body's tilt, so it
 * does not stay stuck against a wall. Start sets the force from spin upgrades, and collisions
 * lower it to a third. FixedUpdate applies it only while the sack is in the basket and the car is
 * moving.
 */
using UnityEngine;

public class Sacks : MonoBehaviour {

    public Transform groundCheck;
    public LayerMask whatIsBasket;
    public Transform carBodyT;

    public bool inSackCountingArea = false;

    private bool inBasket;
    private bool sacksTouching;

    private float maxBasketForce;
    private float basketForce;

    private float groundRadius = 0.2f;

	// Use this for initialization
	void Start () {
        // Lerp clamps t, so 0 upgrades give 25, 3 give about 52.9, and 7 or more give 90.
        if (!PlayerProgression.Initialized)
            maxBasketForce = Mathf.Lerp(25f, 90f, RalvarexGenerator.instance.SpinUpgrades / 7f);
        else
            maxBasketForce = Mathf.Lerp(25f, 90f, GameInfo.CurrentVehicle.SpinUpgrades / 7f);
	}

    void FixedUpdate() {

        if (sacksTouching == true) {
            // For example, 90 becomes 30 while the sack touches anything.
            basketForce = maxBasketForce / 3f;
        } else {
            basketForce = maxBasketForce;
        }

        // Checking if sacks are in the basket or are standing on top of each
        inBasket = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsBasket);
        if (inBasket == true) {
            // anti stuck on wall
            if (carBodyT.rigidbody2D.velocity.magnitude > 1) {
                // Car tilted between 70 and 120 degrees pushes the sack right, as 250 to 290
                // pushes it left.
                if (carBodyT.rotation.eulerAngles.z > 70 && carBodyT.rotation.eulerAngles.z < 120) {
                    this.rigidbody2D.AddForce(new Vector2(basketForce, 0));
                } else if (carBodyT.rotation.eulerAngles.z > 250 && carBodyT.rotation.eulerAngles.z < 290) {
                    this.rigidbody2D.AddForce(new Vector2(-basketForce, 0));
                } else if (carBodyT.rotation.eulerAngles.z >= 120 && carBodyT.rotation.eulerAngles.z <= 250) {
                    this.rigidbody2D.AddForce(new Vector2(0, basketForce));
                } else {
                    this.rigidbody2D.AddForce(new Vector2(0, -basketForce));
                }
            }
        }


    }

    void OnCollisionEnter2D(Collision2D collisionInfo) {
        // Any collision sets the flag and any exit clears it, so with several contacts the latest
        // event decides its value.
        sacksTouching = true;        
    }

    void OnCollisionExit2D(Collision2D other) {
        sacksTouching = false;
    }


}
