using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One piece of ground, WIDTH units wide from its position, with an EdgeCollider2D along its
/// points (no mesh is drawn). Every piece starts at the height the previous one ended at
/// (lastVertexPoint). A piece takes 2 * COUNT points of a block (COUNT units of a drawn block,
/// 2 * COUNT of a hill), laid evenly over its width. RalvarexGenerator.Length counts a drawn
/// block's Width, half a hill's and 202 for the start and checkpoint pieces, so with drawn widths
/// in steps of COUNT and hill widths in steps of 2 * COUNT it is COUNT per piece up to the
/// checkpoint, which stands at the end of its piece.
/// </summary>
public class TerrainEditor2D : MonoBehaviour {
	const float WIDTH = 100f;
	const int COUNT = 101;

	public Material MainMaterial;
	public Material CapMaterial;
	public float CapHeight;
	public float CapOffset;
	public int CapTextureTiling;
	public int TextureSize;
	public bool CreateCap;

	List<Vector2> points = new List<Vector2>();

	public static GameObject InstantiateTerrain2D (Vector2 position) {
		GameObject go = new GameObject("New Terrain2D");
		go.tag = "terrain";
		// A ground layer of its own: the tires' ray skips every named layer, "Terrain" too.
		go.layer = 23;
		go.transform.position = position;
		go.AddComponent<EdgeCollider2D>();
		go.AddComponent<TerrainEditor2D>();
		return go;
	}

	public void HillTerrain (HillGenerator2000 hill, float lastVertexPoint) {
		// The last piece of a hill takes what is left of it.
		SetPoints(hill.GetVerts(Mathf.Min(2 * COUNT, hill.Width - hill.CurrentCount), lastVertexPoint), lastVertexPoint);
	}

	public void Terrain2D (DrawnBlock block, float lastVertexPoint) {
		Vector2[] verts = block.GetVerts(COUNT, lastVertexPoint);
		SetPoints(verts, lastVertexPoint);
		// The block's objects are placed as drawn beside its vertices, moved with the first piece.
		if (!block.IsObjectPoolCreated)
			block.CreateObjectPool(new Vector2(transform.position.x - verts[0].x, lastVertexPoint - verts[0].y));
	}

	public void EndlessTerrain (EndlessGeneratorMaster master, float lastVertexPoint) {
		SetPoints(master.GetVerts(lastVertexPoint), lastVertexPoint);
	}

	public void Startpoint (GameObject startpoint, float lastVertexPoint) {
		Flat(lastVertexPoint);
		startpoint.transform.position = new Vector3(transform.position.x, lastVertexPoint, startpoint.transform.position.z);
	}

	public void Checkpoint (Checkpoint checkpoint, float lastVertexPoint) {
		Flat(lastVertexPoint);
		PlaceAtEnd(checkpoint.transform, lastVertexPoint);
	}

	public void FinishLine (GameObject finishLine, float lastVertexPoint) {
		Flat(lastVertexPoint);
		PlaceAtEnd(finishLine.transform, lastVertexPoint);
	}

	/// <summary>
	/// No object is handed in for a boss point, so the piece makes its own: a trigger across the
	/// road at its end.
	/// </summary>
	public void Bosspoint (float lastVertexPoint) {
		Flat(lastVertexPoint);
		GameObject bosspoint = new GameObject("Bosspoint");
		BoxCollider2D trigger = bosspoint.AddComponent<BoxCollider2D>();
		trigger.isTrigger = true;
		trigger.size = new Vector2(1f, 40f);
		bosspoint.AddComponent<Bosspoint>();
		bosspoint.transform.parent = transform;
		PlaceAtEnd(bosspoint.transform, lastVertexPoint);
	}

	public void EmptyBlock (float lastVertexPoint) {
		Flat(lastVertexPoint);
	}

	public void UpdateCollider () {
		if (points.Count > 1)
			GetComponent<EdgeCollider2D>().points = points.ToArray();
	}

	public float GetLastVertexPoint () {
		return points[points.Count - 1].y;
	}

	void Flat (float height) {
		points.Add(new Vector2(0, height));
		points.Add(new Vector2(WIDTH, height));
	}

	void SetPoints (Vector2[] verts, float lastVertexPoint) {
		for (int i = 0; i < verts.Length; i++) {
			points.Add(new Vector2(i * WIDTH / (verts.Length - 1), verts[i].y - verts[0].y + lastVertexPoint));
		}
	}

	void PlaceAtEnd (Transform t, float height) {
		t.position = new Vector3(transform.position.x + WIDTH, height, t.position.z);
	}
}
