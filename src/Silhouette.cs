/*
 * Shows the current character's silhouette attached to the main camera. It starts 40 units above,
 * then falls at 9 units per second while its sprite spins at 1000 degrees per second.
 */
using UnityEngine;

public class Silhouette : MonoBehaviour {

    public ParticleSystem TrailSmoke;
    public Sprite[] sprites;
	// Use this for initialization
	void Start () {
       
        // The sprite is picked by the character's ID, so the array needs an entry for every ID.
        transform.FindChild("Silhouette Sprite").GetComponent<SpriteRenderer>().sprite = sprites[(int)GameInfo.CurrentCharacter.ID];
        TrailSmoke.Play();
        transform.parent = Camera.main.transform;
        Vector3 newLocalPosition = new Vector3(0, 40, transform.localPosition.z);
        transform.localPosition = newLocalPosition;

	}
	
	// Update is called once per frame
	void Update () {
	    transform.Translate(Vector2.up * -9.0f * Time.deltaTime);

        transform.FindChild("Silhouette Sprite").Rotate(Vector3.forward * Time.deltaTime*1000);
	}


    
}
