/*
 * Base for pickups that are moved to new spots. It finds the player car if none is assigned, tests
 * for nearby boards or milestones, and rejects steep height changes. It also snaps the item onto
 * terrain above or below it. UpdatePosition is virtual and resets the collected state, sprite and
 * collider once terrain is found.
 */
using UnityEngine;

public class ReusableItem : MonoBehaviour {

    public Transform Player;

    protected bool collected;
    protected float offset;
    protected SpriteRenderer spriteRenderer;

    public LayerMask layerToCheck;
    public float overlapCheckRadius = 3f;

    private void Start() {
        

        if (Player == null) {
            Player = FindObjectOfType<Car>().transform;
        }
    }

    public bool CheckOverlapping() {
        bool isOverlapping = false;
        // An empty result returns false; the loop stops at the first collider tagged board or
        // milestone.
        Collider2D[] colliders =
            Physics2D.OverlapCircleAll(transform.position, this.overlapCheckRadius, this.layerToCheck);
        // Any board or milestone in the returned list counts as overlapping.
        foreach(Collider2D collider in colliders) {
            if (collider.CompareTag("board") || collider.CompareTag("milestone")) {
                isOverlapping = true;
                break;
            } else {
                isOverlapping = false;
            }
        }

        return isOverlapping;
    }

    public bool CheckSteepPlacement(int previousY, int currentY) {
        bool isSteep = false;

        // Steep means a difference above 6: 10 and 3 are steep, 10 and 4 are not.
        if(Mathf.Abs(previousY - currentY) > 6) {
            isSteep = true;
        }

        return isSteep;
    }

    public virtual void UpdatePosition() {
        // Layer 2 is Unity's Ignore Raycast layer, so the casts below skip this item's own
        // collider; the layer is set to 16 at the end.
        gameObject.layer = 2;
        // Reusable Items not placed in the air.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.up);
        // Only the first collider above counts; if it is terrain, the item was below the surface
        // and is lifted to the hit point plus offset.
        if (hit.collider != null && (hit.collider.gameObject.name == "New Terrain2D" || hit.collider.CompareTag("terrain"))) {
            transform.position = new Vector3(transform.position.x, hit.point.y + offset, transform.position.z);
            collected = false;
            if (spriteRenderer != null) {
                spriteRenderer.enabled = true;
            }

            if (collider2D != null) {
                collider2D.enabled = true;
            }
                
        } else {
            // If nothing suitable is above, the cast goes downward; when its first hit is not
            // terrain either, position and state stay unchanged.
            hit = Physics2D.Raycast(transform.position, Vector2.up * -1);
            if (hit.collider != null) {
                if (hit.collider.gameObject.name == "New Terrain2D" || hit.collider.CompareTag("terrain")) {
                    transform.position = new Vector3(transform.position.x, hit.point.y + offset, transform.position.z);
                    collected = false;
                    if (spriteRenderer != null) {
                        spriteRenderer.enabled = true;
                    }

                    if (collider2D != null) {
                        collider2D.enabled = true;
                    }
                    
                }
            }
        }

        gameObject.layer = 16;
    }

}
