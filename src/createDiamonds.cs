/*
 * Scatters NumberOfDiamonds diamond prefabs at random positions near SpawnStartPoint and parents
 * them to this object.
 */
using UnityEngine;

public class createDiamonds : MonoBehaviour {

    public int NumberOfDiamonds;
    public float SpawnAreaX;
    public float SpawnAreaY;
    public float SpawnStartX;
    public float SpawnStartY;
    public Transform SpawnStartPoint;
	
	void Start () {
        GameObject diamondPrefab = Resources.Load("Levels/Bonus/Diamond") as GameObject;
        for (int i = 0; i < NumberOfDiamonds; i++) {
            // X spans from start.x plus SpawnStartX to start.x plus SpawnAreaX, while y spans
            // SpawnAreaY above the SpawnStartY offset. Example: with the start at the origin,
            // SpawnStartX 5, SpawnAreaX 20, SpawnStartY 2 and SpawnAreaY 10, x lies in 5 to 20 and
            // y in 2 to 12.
            GameObject diamond = Instantiate(diamondPrefab, new Vector3(Random.Range(SpawnStartPoint.position.x + SpawnStartX, SpawnStartPoint.position.x + SpawnAreaX), Random.Range(SpawnStartPoint.position.y + SpawnStartY, SpawnStartPoint.position.y + SpawnAreaY + SpawnStartY),4), new Quaternion(0, 0, 0, 0)) as GameObject;
            diamond.transform.parent = gameObject.transform;
        }
	}
	
	
}
