/*
 * Endlessly tiles its child sprites horizontally around the camera, moving at most one tile per
 * frame from one end of the row to the other. The children are treated as a ring of equal-width
 * tiles ordered left to right, tracked by the leftMostSprite and rightMostSprite indices.
 */
using UnityEngine;

public class LoopObject : MonoBehaviour {

    private Transform myTransform, cameraTransform;
    private Transform[] sprites;
    private float spriteWidth;
    private int leftMostSprite, rightMostSprite;

	// Use this for initialization
	void Start () {
        myTransform = transform;

        sprites = new Transform[myTransform.childCount];

        for (int i = 0; i < myTransform.childCount; i++) {
            sprites[i] = myTransform.GetChild(i);
        }

        rightMostSprite = sprites.Length - 1;
        // The first child's width is used for every tile.
        spriteWidth = sprites[0].GetComponent<SpriteRenderer>().bounds.size.x;

        GameObject mainCamera = GameObject.Find("Main Camera");
        if (mainCamera != null) {
            cameraTransform = mainCamera.transform;
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Example: four tiles 10 wide at 0, 10, 20 and 30 with the camera at 26 give a limit of 1;
        // the tile at 0 jumps to 40, and the indices become 1 and 0.
        if (sprites[leftMostSprite].position.x < cameraTransform.position.x - spriteWidth * 2.5f) {
            Vector3 newPosition = new Vector3(sprites[leftMostSprite].position.x + spriteWidth * sprites.Length, sprites[leftMostSprite].position.y, myTransform.position.z);
            sprites[leftMostSprite].position = newPosition;
            leftMostSprite++;
            rightMostSprite++;
            // Indices wrap around the array, so the ring order is preserved after each move.
            if (leftMostSprite >= sprites.Length) {
                leftMostSprite = 0;
            }
            if (rightMostSprite >= sprites.Length) {
                rightMostSprite = 0;
            }
      
            
        } else if (sprites[leftMostSprite].position.x + spriteWidth > cameraTransform.position.x) {
            Vector3 newPosition = new Vector3(sprites[leftMostSprite].position.x - spriteWidth, sprites[leftMostSprite].position.y, myTransform.position.z);
            sprites[rightMostSprite].position = newPosition;
            leftMostSprite--;
            rightMostSprite--;
            if (leftMostSprite < 0) {
                leftMostSprite = sprites.Length - 1;
            }
            if (rightMostSprite < 0) {
                rightMostSprite = sprites.Length - 1;
            }
            
        }
	}
}
