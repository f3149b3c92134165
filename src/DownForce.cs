using UnityEngine;

/// <summary>
/// Pushes the car against the ground while it is grounded, to add grip.
/// </summary>
public class DownForce : MonoBehaviour {
    public Rigidbody2D TargetRigidbody;
    public float downForce = 10f;

    void Start() {
        if (TargetRigidbody == null) {
            TargetRigidbody = GetComponent<Rigidbody2D>();
        }
    }

    void FixedUpdate() {
        // Force is applied only on the ground and within 0.05 s of airtime, so it never pulls the
        // car down mid-jump.
        if (!CarInfo.isAir && CarInfo.airTime < 0.05f) {
            float vSpeed = Mathf.Abs(TargetRigidbody.velocity.x);
            // The force scales with x speed in either direction.
            // Example: vx 20, downForce 10 gives 20*10*0.05 = 10 along -up.
            TargetRigidbody.AddForce(-transform.up*vSpeed*downForce*0.05f, ForceMode2D.Force);
        }
    }
}
