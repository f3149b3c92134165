/*
 * Builds a hill block's points once, on the first GetVerts call, then hands them out in
 * consecutive slices of count points while tracking CurrentCount and CountLeft. Each point's noise
 * is sampled using the previous point's height. An octave factor that grows 0.1 per point scales
 * heights further along the block.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class HillGenerator2000 : TerrainBlock {

	public int Length;
	private float previousHeight;
	[Range (-1f, 1f)]public float Height;
	public float Scale;
	public float Operator;
	private int pointCount;
	private Vector2[] points;
	private float octave = 1f;

	// Use this for initialization
	void Awake () {
		Width = Length;
	}
	
	public Vector2[] GetVerts(int count, float lastVertexPoint)
	{
		// Only the first call's lastVertexPoint is used, because later calls reuse the stored
		// points.
		if(points == null){
			Width = Length;
			points = new Vector2[Length];
			CountLeft = points.Length;
			octave = 1f;

			for (int i = 0; i < Length; i++) 
			{
				points[i] = Noise(i, previousHeight, lastVertexPoint);
				previousHeight = points[i].y;
				octave += 0.1f;
			}
		}
		
		List<Vector2> verts = new List<Vector2>();
		for (int i = CurrentCount; i < CurrentCount + count; i++) 
		{
			verts.Add (points[i]);
		}
		
		CountLeft -= count;
		CurrentCount += count;
		return verts.ToArray ();
	}
	
	Vector2 Noise(float index, float y, float offset)
	{
		float s = Scale + y * 2f;
		float h = Mathf.PerlinNoise ((index + 1) / Scale, y / s) * octave;
		
		h *= Height;
		
		return new Vector2 (index, h + offset);
	}
}
