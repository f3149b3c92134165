using UnityEngine;

/// <summary>
/// A friend's face shown on the radar.
/// </summary>
public class FacebookFace : MonoBehaviour {
}
