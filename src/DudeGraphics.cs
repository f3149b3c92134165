/*
 * Sprite sets that IngameCharacterController indexes for health, mouth and body states.
 */
using UnityEngine;

public class DudeGraphics : MonoBehaviour {
    public Sprite[] heads;
    public Sprite[] faces;
    public Sprite[] bodies;
}
