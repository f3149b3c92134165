/*
 * A terrain block whose outline comes from stored Vertices handed out in consecutive slices. Its
 * listed objects are switched on and shifted by a start point when the pool is created.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawnBlock : TerrainBlock {
	
	public Vector3[] Vertices;
	public TerrainObject[] Objects;

    Vector3[] points;
	bool _isObjectPoolCreated = false;
	
	public bool IsObjectPoolCreated {
        get {
            return _isObjectPoolCreated;
        }
    }
	
	// Use this for initialization
	void Start () {
    
    }

    /// <summary>
    /// Returns two points per unit of count, starting at CurrentCount*2. With CurrentCount 3 and
    /// count 2 it returns points 6 to 9, then CurrentCount becomes 5 and CountLeft drops by 2.
    /// </summary>
    public Vector2[] GetVerts(int count, float lastVertexPoint) {
        // The first call sets CountLeft from Width and points from Vertices; later calls keep
        // both.
        if (points == null) {
            CountLeft = Width;
            points = Vertices;
        }
        List<Vector2> myVecs = new List<Vector2>();

        for (int i = CurrentCount * 2; i < CurrentCount * 2 + count * 2; i++)
        {
            myVecs.Add(points[i]);
        }

        CurrentCount += count;
        CountLeft -= count;
        return myVecs.ToArray();
    }
	
	public void CreateObjectPool(Vector2 startPoint){
		foreach (TerrainObject to in Objects)
		{
			Collider2D c = to.GetComponent<Collider2D>();
			if (c==null) {
				c = to.GetComponentInChildren<Collider2D>();
			}
			foreach(SpriteRenderer s in to.gameObject.GetComponentsInChildren<SpriteRenderer>())
			{
				s.enabled = true;
			}
			TokenStack ts = to.GetComponent<TokenStack>();
			if(c!=null) {
				c.enabled=true;
			}
			if(ts!=null) {
				foreach(SpriteRenderer s in ts.GetComponentsInChildren<SpriteRenderer>())
				{
					s.enabled = true;
				}
				foreach(Collider2D col in ts.GetComponentsInChildren<Collider2D>())
				{
					col.enabled = true;
				}
			}
			
			// Adds startPoint to each object's position with z unchanged, so calling this twice
			// shifts the objects twice.
			to.transform.position = to.transform.position + new Vector3 (startPoint.x, startPoint.y);
		}
		_isObjectPoolCreated = true;
	}
}
