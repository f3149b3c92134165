using UnityEngine;
using System.Linq.Expressions;

public abstract class TerrainBlock : MonoBehaviour {
	
	// Hard coded width, to avoid race conditions when getCount returns 0
	[HideInInspector] public int Width;
	public int CurrentCount { get; set; }
	public int CountLeft { get; set; }
	
}
