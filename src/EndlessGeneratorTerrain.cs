using UnityEngine;

/// <summary>
/// A noise layer under an EndlessGeneratorMaster (a child named "EndlessTerrain"). Its points are
/// added to the master's, so they share the master's x: each call goes on from lastPoint.x.
/// </summary>
public class EndlessGeneratorTerrain : MonoBehaviour {
	public float Amplitude = 10f;
	public float Frequency = 0.05f;

	public Vector2[] GetChildPoints (int width, Vector2 lastPoint) {
		Vector2[] points = new Vector2[width];
		for (int i = 0; i < width; i++) {
			float x = lastPoint.x + i;
			points[i] = new Vector2(x, Mathf.PerlinNoise(x * Frequency, 0) * Amplitude);
		}
		return points;
	}
}
