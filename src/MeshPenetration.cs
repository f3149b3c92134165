using UnityEngine;

/// <summary>
/// Marks a car part that should not sink into the terrain; Car.Explode switches it off on the
/// player's car.
/// </summary>
public class MeshPenetration : MonoBehaviour {
}
