/*
 * Produces endless terrain heights in batches of Width points. Each batch is Perlin noise whose
 * scale grows with every point, raised by RalvarexGenerator.OFFSET, plus the summed heights of
 * active children named EndlessTerrain. currentI and the stored last child points carry over
 * between GetVerts calls, so successive batches continue one run of x values. heightMultiplier and
 * AmplitudeMultiplier also persist: the height scale keeps rising while its per-point growth
 * slowly decays.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class EndlessGeneratorMaster : TerrainBlock {
	
	private bool ChangeChildTerrain;
	public int currentI;
	
	/// <summary>
	/// Scales each point's noise height. It grows by AmplitudeMultiplier per point and is never
	/// reset, so later terrain gets taller.
	/// </summary>
	private float heightMultiplier = 1;
	private Vector2[] points;
	private Vector2[] childPoints;
	private int terrainWidth = 100;
	
	private Vector2 firstChildTerrain_LastVertexPoint = new Vector2(0,0);
	private Vector2 secondChildTerrain_LastChildVertexPoint = new Vector2(0,0);
	[Space(10)][Range (-1f, 1f)]public float Amplitude = 0.1f;
	[Range (0.01f, 1f)]public float AmplitudeMultiplier = 0.05f;
	public int AmplMultipDivider = 1000;
	[Space(10)]public float Frequency = 10;
	[Space(10)]public float Seed = 1;
	public bool ChildsInParallel = true;

	// Use this for initialization
	void Awake () {
		Width = terrainWidth;
		Frequency = Frequency/10000f;
	}
	
	public Vector2[] GetVerts(float lastVertexPoint)
	{
		
		points = new Vector2[Width];
		CountLeft = points.Length;
		
		float minusOffset = 0;
		
		if(ChildsInParallel){
			foreach(Transform child in this.transform){
				if(child.gameObject.activeInHierarchy){
				
					// The first matching child sets the base child heights. childPoints is null
					// only at the start of a batch, because it is cleared after each merge.
					if(child.name == "EndlessTerrain" && childPoints == null){
						childPoints = child.GetComponent<EndlessGeneratorTerrain>().GetChildPoints(Width, firstChildTerrain_LastVertexPoint);
						// The base height drops by the first child's Amplitude, clamped at zero:
						// Amplitude 0.3 lowers it by 0.3, and -0.2 lowers nothing.
						minusOffset += child.GetComponent<EndlessGeneratorTerrain>().Amplitude;
						
						if(minusOffset < 0)
							minusOffset = 0;
						
						firstChildTerrain_LastVertexPoint = childPoints[childPoints.Length-1];
						firstChildTerrain_LastVertexPoint.x += 1;
					} else if (child.name == "EndlessTerrain" && childPoints != null){
						Vector2[] otherChildPoints = child.GetComponent<EndlessGeneratorTerrain>().GetChildPoints(Width, secondChildTerrain_LastChildVertexPoint);
						// Later children add their heights index by index. An index whose x
						// differs keeps the first child's height and only logs a message.
						for(int i = 0; i < childPoints.Length; i++){
							if(childPoints[i].x == otherChildPoints[i].x)
								childPoints[i].y += otherChildPoints[i].y;
							else
								Debug.Log ("ERROR: ERIT INDEKSIT ...TANA. PELI SEIS JA DEBUGGAAMAAN!!!! " + childPoints[i].x + " " + otherChildPoints[i].x);
						}
						
						secondChildTerrain_LastChildVertexPoint = otherChildPoints[otherChildPoints.Length-1];
						secondChildTerrain_LastChildVertexPoint.x += 1;

					}
				}
			}

		} else {
			Debug.Log ("TOTEUTUS KESKEN PERÄKKÄISILLE CHILD TAAJUUKSILLE");
			Debug.Break();
		}

		for(int i = 0; i < Width; i++){
			points[i] = Noise (currentI, Frequency);
			points[i].y *= heightMultiplier;
			points[i].y += RalvarexGenerator.OFFSET - minusOffset;
			// With a start of 1 and growth of 0.05, a 100-point batch ends at a multiplier of 6.
			heightMultiplier += AmplitudeMultiplier;
			currentI += 1;
		}
		// Growth decays by 1/AmplMultipDivider per batch, so 0.05 with 1000 becomes 0.04995.
		AmplitudeMultiplier = AmplitudeMultiplier - (AmplitudeMultiplier/AmplMultipDivider);
		
		List<Vector2> terrainPoints = new List<Vector2>();
			if(childPoints != null){
				for(int i = 0; i < Width; i++){
					points[i].y += childPoints[i].y;
					terrainPoints.Add (points[i]);
				}
				// Cleared so the next batch fetches fresh child points through the first-child
				// branch.
				childPoints = null;
				
			}else{
				for(int i = 0; i < Width; i++){
					terrainPoints.Add (points[i]);
				}
			}
			
		CountLeft -= Width;
		CurrentCount += Width;
		return terrainPoints.ToArray ();
	}
	
	Vector2 Noise(float index, float freq)
	{
		float y = Mathf.PerlinNoise ((index + Seed) * freq, 0) * Amplitude;
		return new Vector2(index, y);
	}
}
