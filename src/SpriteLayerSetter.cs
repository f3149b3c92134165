/*
 * Copies the chosen sorting layer and order onto whichever of a mesh, particle or sprite renderer
 * the object has; it also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpriteLayerSetter : MonoBehaviour {

    public Enums.SpriteLayer SpriteLayer;
    public int SortingNumber = 0;
    
    
	// Use this for initialization
	void Start () {
	
		if(GetComponent<MeshRenderer>() != null){
			// The enum member name is used as the sorting layer name, so the two must match.
			GetComponent<MeshRenderer>().sortingLayerName = SpriteLayer.ToString();
			GetComponent<MeshRenderer>().sortingOrder = SortingNumber;
		}

		if(particleSystem != null){
			particleSystem.renderer.sortingLayerName = SpriteLayer.ToString();
			particleSystem.renderer.sortingOrder = SortingNumber;
		}

		if(GetComponent<SpriteRenderer>() != null){
			GetComponent<SpriteRenderer>().sortingLayerName = SpriteLayer.ToString();
			GetComponent<SpriteRenderer>().sortingOrder = SortingNumber;
		}
	}
}
