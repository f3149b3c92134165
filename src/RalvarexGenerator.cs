/*
 * Builds a level's terrain as the player drives. Start fills GameInfo when needed and loads the
 * episode's art, materials and start, checkpoint and finish prefabs. It appends a checkpoint or
 * finish block plus an empty block to BlockTypes, lays the start piece, and places the player and
 * any boss on it. Update then adds one piece per frame, spaced 100 units apart, while a driver is
 * near _lastTargetPos; each piece joins the previous piece's last vertex. Endless levels draw
 * every piece from the EndlessGeneratorMaster in BlockTypes[0] and can delete old pieces, moving
 * the reverse roadblock along.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static Enums;

public class RalvarexGenerator : MonoBehaviour
{
	private static RalvarexGenerator _instance = null;
	/// <summary>
	/// The first call searches the scene and caches the result; later calls reuse it until that
	/// object is destroyed.
	/// </summary>
	public static RalvarexGenerator instance {
		get {
			if(_instance == null)
				_instance = Object.FindObjectOfType<RalvarexGenerator>();
			return _instance;
		}
	}
	
	[HideInInspector]public int Checkpoint {get; set;} // Level index
	void Awake() {  
		// Derived from this object's name via ParseNumber; Start uses it as a 1-based checkpoint
		// index.
		Checkpoint = BellariaUtils.ParseNumber (gameObject.name);
	}
	[Range(1f, 7f)][Space(4)]public int SpeedUpgrades = 7;
	[Range(1f, 7f)]public int SpinUpgrades = 7;
	[Range(1f, 7f)]public int SuspensionUpgrades = 7;
	[Range(1f, 7f)]public int TireUpgrades = 7;
	
	public Episode CurrentEpisode;
	/// <summary>
	/// The start piece, and any piece without a predecessor, is laid at this height;
	/// EndlessGeneratorMaster also adds it to every point.
	/// </summary>
	public const float OFFSET = 600f; // Aloituspaikka korkeussuunnassa
	private Transform target; // Ajettavan auton transform
	private Transform bossTarget;
	
	public Vehicle Car;
	[Space(10)]public bool BossBattle;
	[Header("ENDLESS")]
	[Space(10)]public bool EndlessLevel;
	private Transform reverseRoadblock;

	[Space(4)]public bool SpawnClownjuice;
	public bool SpawnGem;


	// ENDLESS -->
	[Space(10)]public bool DeletePastTerrains;
	// ENDLESS <--
	
	[Space(4)]public float FlameForwardSpeed = 0.5f;
	public float FlameReverseSpeed = 0.6f;
	public float FlameReverseTimer = 4f;
	public float FlameWaitTimer = 6f;
	
	public float ClownjuiceSpawnInterval = 20f;
	public float SpawnIntervalIncrease = 10f;
	public float FirstGemSpawningDistance = 200f;
	public float GemSpawnDistance = 400f;
	
	public TerrainBlock[] BlockTypes;

	
	/// <summary>
	/// Summed in SetStartpoint. Because it is static, it outlives this object and is reset in
	/// OnDisable.
	/// </summary>
	public static int Length;
	List<TerrainBlock> BlockTypesList;
	private GameObject _lastTerrain2D;			// Viimeisin Terrain-palikka
	private GameObject checkpoint;				// Checkpoint-objekti
	private GameObject startpoint;				// Aloituspiste
	private GameObject bosspoint;
	private GameObject finishline;				// Maali
	private GameObject destructibleObject;		// Hajoava objekti
	private GameObject level;					// Vanhempi GameObject
	/// <summary>
	/// The x threshold for the next piece. When a driver passes it minus 200, it moves up 100 and a
	/// piece is built at the new value.
	/// </summary>
	private float _lastTargetPos;
	private List<GameObject> _createdTerrains;	// Luotujen Terrain-palikoiden lista
	private Checkpoint checkpointScript;
	
	private int textureSize;
	private float capHeight;
	private float capOffset;
	private int capTextureTiling;
	/// <summary>
	/// Index of the BlockTypes entry now supplying pieces. Once it reaches BlockTypes.Length,
	/// Update builds no more pieces.
	/// </summary>
	private int currentTerrainBlock;
	
	private int lower = 0;

	public Material Terrain2DMaterial {get; set;}
	
	public Material TerrainCapMaterial {get; set;}
	


	
		
	void Start () {
		// When PlayerProgression is not initialized, GameInfo is filled from this generator's
		// inspector settings and object name.
		if(!PlayerProgression.Initialized){
			GameInfo.CurrentCheckpoint = BellariaUtils.ParseNumber (gameObject.name);
			
			if(!GameInfo.Tutorial){
				GameInfo.CurrentEpisodeData = BellariaUtils.CreateEpisode(CurrentEpisode);

				if(!GameInfo.EndlessLevel){
					// Both the episode enum value and the checkpoint number are 1-based here,
					// hence the -1s.
					GameInfo.CurrentCheckpointData = BellariaUtils.CreateBaseEpisodes()[((int)CurrentEpisode - 1)].Checkpoints[Checkpoint - 1];
				}
			} else {
				// Tutorial runs use the prologue's data with an empty CheckpointData.
				GameInfo.CurrentEpisodeData = BellariaUtils.CreateEpisode(Episode.Prologue);
				GameInfo.CurrentCheckpointData = new CheckpointData();
				GameObject.Find("Reusable Token Stack").SetActive(false);
			}
			GameInfo.BossBattle = BossBattle;
			GameInfo.EndlessLevel = EndlessLevel;
		}

		Camera.main.backgroundColor = GameInfo.CurrentEpisodeData.mainCameraColor;

		// Settings for terrain style
		textureSize = (int)GameInfo.CurrentEpisodeData.TerrainSettings[0];
		// TerrainSettings holds, in order, texture size, cap height, cap offset and cap tiling;
		// every new piece copies these values.
		capHeight = GameInfo.CurrentEpisodeData.TerrainSettings[1];
		capOffset = GameInfo.CurrentEpisodeData.TerrainSettings[2];
		capTextureTiling = (int)GameInfo.CurrentEpisodeData.TerrainSettings[3];
		
		// Copied into a list so the marker blocks can be appended; SetStartpoint writes it back
		// into BlockTypes.
		BlockTypesList = new List<TerrainBlock>(BlockTypes);
		
		if(target == null){
			target = GameObject.FindGameObjectWithTag("Player").transform;
		}
		
		if(GameInfo.BossBattle){
			bossTarget = GameInit.instance.CreateBoss(GameInfo.CurrentEpisodeData.Code).GetComponentInChildren<AiCar>().transform;
			// Boss races end with a finish line block and other levels with a checkpoint block; in
			// both cases an empty block comes last.
			BlockTypesList.Add (new FinishLineBlock());
		} else {
			BlockTypesList.Add(new CheckpointBlock());
		}
		
		BlockTypesList.Add(new EmptyBlock());
		// Materials and the start, checkpoint and finish objects must exist before any piece is
		// built, because the builders pass them on.
		LoadGraphics ();
		LoadObjects ();
		
		_createdTerrains = new List<GameObject> ();
		
		// _lastTerrain2D is set only by the piece builders, so on this first run the start piece
		// is laid.
		if(_lastTerrain2D == null)
			SetStartpoint ();
		else
			CreateNextTerrain2D(Vector2.zero);
		
		// The player's parent is shifted 45 units in (57 in episode 5) and 5 above the start
		// piece's first collider point.
		if(GameInfo.CurrentEpisode == 5)
			target.transform.parent.Translate(new Vector2(57f, _lastTerrain2D.GetComponent<EdgeCollider2D>().points[0].y + 5f));
		else
			target.transform.parent.Translate(new Vector2(45f, _lastTerrain2D.GetComponent<EdgeCollider2D>().points[0].y + 5f));
		
		SmoothCamera2D.instance.SetTarget(target);
		
		// The boss starts 5 below that height, at x 44 (33 in episode 5).
		if(bossTarget != null){
			if(GameInfo.CurrentEpisode == 5)
				bossTarget.transform.parent.Translate(new Vector2(33f, _lastTerrain2D.GetComponent<EdgeCollider2D>().points[0].y - 5f));
			else
				bossTarget.transform.parent.Translate(new Vector2(44f, _lastTerrain2D.GetComponent<EdgeCollider2D>().points[0].y - 5f));
		}
		
		// A GameObject named ReverseRoadBlock must exist in the scene; Find returns null otherwise
		// and reading .transform throws.
		reverseRoadblock = GameObject.Find("ReverseRoadBlock").transform;
	}
	
	void Update () {
		if(GameInfo.EndlessLevel){
			// With _lastTargetPos at 0 and the player near x 45, pieces at 100, 200 and 300 are
			// built on successive frames. After that, nothing more is built until the player
			// passes x 100. Non-boss levels follow the same rule.
			if(target.transform.position.x > _lastTargetPos - 200f)
			{
				_lastTargetPos += 100f;
				// The endless branch never calls CreateNextTerrain2D, so currentTerrainBlock stays
				// at 0 and this check keeps passing.
				if(currentTerrainBlock < BlockTypes.Length)
					CreateNextEndlessTerrain2D(new Vector2 (_lastTargetPos, 0));
			}

			// Removes one piece per frame while more than 10 exist, leaving the 10 newest.
			if(_createdTerrains.Count > 10 && DeletePastTerrains){
				Destroy (_createdTerrains[0]);
				_createdTerrains.RemoveAt(0);


				if(reverseRoadblock != null){
					// The roadblock moves onto the second-oldest remaining piece. Its collider is
					// turned off so the upward casts cannot hit it.
					reverseRoadblock.position = _createdTerrains[1].transform.position;
					reverseRoadblock.GetComponent<Collider2D>().enabled = false;


					// Pieces are created at y 0, so the cast starts there and looks up for the
					// surface. If the first hit is terrain, the roadblock snaps to it and this
					// frame's Update ends.
					RaycastHit2D hit = Physics2D.Raycast(reverseRoadblock.transform.position, Vector2.up);
					if(hit.collider != null)
						if(hit.collider.gameObject.name == "New Terrain2D" || hit.collider.tag.Equals("terrain"))
						{
							reverseRoadblock.position = new Vector2(reverseRoadblock.position.x, hit.point.y);
							
							if(reverseRoadblock.GetComponent<Collider2D>() != null)
								reverseRoadblock.GetComponent<Collider2D>().enabled = true;
							return;
						}
	
					// Otherwise every hit within 2000 units is checked, and the last terrain hit
					// in the array sets the height. With no terrain hit, y stays at the piece's
					// origin.
					RaycastHit2D[] hits = Physics2D.RaycastAll(reverseRoadblock.transform.position, Vector2.up, 2000f);
					for(int i = 0; i < hits.Length; i++){
						if(hits[i].collider.gameObject.name == "New Terrain2D" || hits[i].collider.tag.Equals("terrain"))
						{
							reverseRoadblock.position = new Vector2(reverseRoadblock.position.x, hits[i].point.y);
						}
					}

					if(reverseRoadblock.GetComponent<Collider2D>() != null)
						reverseRoadblock.GetComponent<Collider2D>().enabled = true;
				}
			}
		} else if(!GameInfo.BossBattle) {
			// Katsotaan ylittääkö ajaja 200 yksikköä viimeisimmän palikan yli, ja luodaan uusi path niin kauan kun currentTerrainBlock ei ole ylittänyt BlockTypes.Lengthiä
			if(target.position.x > _lastTargetPos - 200f)
			{
				_lastTargetPos += 100f;
				if(currentTerrainBlock < BlockTypes.Length)
					CreateNextTerrain2D(new Vector2 (_lastTargetPos, 0));
			}
		} else if(bossTarget != null) {
			// BossRaces (none while a plain race is left for the boss race)
			if(target.transform.position.x > _lastTargetPos - 100f || bossTarget.transform.position.x > _lastTargetPos - 100f)
			{
				// Boss races look only 100 ahead, and either the player or the boss passing the
				// threshold builds the next piece. Without a boss, nothing is built.
				_lastTargetPos += 100f;
				if(currentTerrainBlock < BlockTypes.Length)
					CreateNextTerrain2D(new Vector2 (_lastTargetPos, 0));
			}
		}
	}

	void CreateNextEndlessTerrain2D(Vector2 position) {

				// Instantiate a Terrain2D from Prefabs.
				GameObject go = TerrainEditor2D.InstantiateTerrain2D(position);
				
				// Define this terrain behavior.
				TerrainEditor2D td2D = go.GetComponent<TerrainEditor2D>();

				// Set some cap/cap texture mapping data.
				td2D.MainMaterial = Terrain2DMaterial;
				td2D.CapMaterial = TerrainCapMaterial;
				td2D.CapHeight = capHeight;
				td2D.CapOffset = capOffset;
				td2D.CapTextureTiling = capTextureTiling;
				td2D.TextureSize = textureSize;
				td2D.CreateCap = true;
				
				// BlockTypes[0] must be an EndlessGeneratorMaster. Each piece continues from the
				// previous piece's last vertex, which the start piece provides for the first one.
				EndlessGeneratorMaster egm = (EndlessGeneratorMaster)BlockTypes[0];
				td2D.EndlessTerrain(egm, _lastTerrain2D.GetComponent<TerrainEditor2D>().GetLastVertexPoint());
				
				td2D.UpdateCollider();
		
		
				// Add the created object to the container.
				_createdTerrains.Add (go);
				
				_lastTerrain2D = go;
				_lastTerrain2D.tag = "terrain";
	}
	
	void CreateNextTerrain2D(Vector2 position) {

				// Instantiate a Terrain2D from Prefabs.
				GameObject go = TerrainEditor2D.InstantiateTerrain2D(position);
				
				// Define this terrain behavior.
				TerrainEditor2D td2D = go.GetComponent<TerrainEditor2D>();

				// Set some cap/cap texture mapping data.
				td2D.MainMaterial = Terrain2DMaterial;
				td2D.CapMaterial = TerrainCapMaterial;
				td2D.CapHeight = capHeight;
				td2D.CapOffset = capOffset;
				td2D.CapTextureTiling = capTextureTiling;
				td2D.TextureSize = textureSize;
				td2D.CreateCap = true;

			// Moves on when fewer than 101 points remain past CurrentCount: Width 300 with
			// CurrentCount 200 gives 301 > 300. The appended FinishLineBlock and EmptyBlock keep
			// Width 0, so each supplies exactly one piece before the next call moves past it.
			if(BlockTypes[currentTerrainBlock].CurrentCount + 101 > BlockTypes[currentTerrainBlock].Width) {
				currentTerrainBlock++;
			}
			
			// Past the last block, the piece is still created, collidered and recorded, just
			// without block content.
			if(currentTerrainBlock < BlockTypes.Length){
				// HILL
				if(BlockTypes[currentTerrainBlock] is HillGenerator2000){
					HillGenerator2000 hg = (HillGenerator2000)BlockTypes[currentTerrainBlock];
					if(_lastTerrain2D != null) {
						td2D.HillTerrain(hg, _lastTerrain2D.GetComponent<TerrainEditor2D>().GetLastVertexPoint());
					} else {
						td2D.HillTerrain(hg, OFFSET);
					}
				}
				// PATH
				else if(BlockTypes[currentTerrainBlock] is DrawnBlock){
					DrawnBlock drawn = (DrawnBlock)BlockTypes[currentTerrainBlock];
					
					if(_lastTerrain2D != null) {
						td2D.Terrain2D(drawn, _lastTerrain2D.GetComponent<TerrainEditor2D>().GetLastVertexPoint());
					} else {
						td2D.Terrain2D(drawn, OFFSET);
					}
				}
				// CHECKPOINT
				else if(BlockTypes[currentTerrainBlock] is CheckpointBlock){
					// Checkpoint pieces carry the checkpoint object from LoadObjects; finish
					// pieces likewise carry finishline.
					if(_lastTerrain2D != null) {
						td2D.Checkpoint(checkpointScript, _lastTerrain2D.GetComponent<TerrainEditor2D>().GetLastVertexPoint());
					} else {
						td2D.Checkpoint(checkpointScript, OFFSET);
					}
				}
				// BOSSPOINT
				else if(BlockTypes[currentTerrainBlock] is BosspointBlock){
					if(_lastTerrain2D != null) {
						td2D.Bosspoint(_lastTerrain2D.GetComponent<TerrainEditor2D>().GetLastVertexPoint());
					} else {
						td2D.Bosspoint(OFFSET);
					}
				}
				// FINISHLINE
				else if(BlockTypes[currentTerrainBlock] is FinishLineBlock){
					if(_lastTerrain2D != null) {
						td2D.FinishLine(finishline, _lastTerrain2D.GetComponent<TerrainEditor2D>().GetLastVertexPoint());
					} else {
						td2D.FinishLine(finishline, OFFSET);
					}
				}
				// EMPTYBLOCK
				else if(BlockTypes[currentTerrainBlock] is EmptyBlock){
					if(_lastTerrain2D != null) {
						td2D.EmptyBlock(_lastTerrain2D.GetComponent<TerrainEditor2D>().GetLastVertexPoint());
					} else {
						td2D.EmptyBlock(OFFSET);
					}
				}
			}

				
				td2D.UpdateCollider();
		
		
				// Add the created object to the container.
				_createdTerrains.Add (go);
				
				// Becomes the source of the next piece's starting height.
				_lastTerrain2D = go;
				_lastTerrain2D.tag = "terrain";
	}
	
	
	// Loading paths from Resources >>
	void LoadGraphics(){
		// Every prefab under the episode's ArtPath is instantiated; a few get episode-specific
		// parallax changes.
		GameObject[] artPrefabs = Resources.LoadAll<GameObject> (GameInfo.CurrentEpisodeData.ArtPath);
		Material[] materials = Resources.LoadAll<Material> (GameInfo.CurrentEpisodeData.MaterialPath);
		
		foreach(GameObject prefab in artPrefabs){
			GameObject go = Instantiate (prefab) as GameObject;
			switch (GameInfo.CurrentEpisodeData.Code){
				case Episode.Hillbilly:
					if(go.name.Contains ("Parallax Front"))
						go.GetComponent<ParallaxObject>().OffSet = (GameInfo.CurrentCheckpoint - 1) * -2.5f;
					break;
				case Episode.Scifi:
					if(go.name.Contains ("Loop Background")){
						if(GameInfo.CurrentCheckpoint == 2)
							go.GetComponent<ParallaxObject>().OffSet = -40f;
						else
							go.GetComponent<ParallaxObject>().OffSet = (GameInfo.CurrentCheckpoint - 1) * -10f;
					}
					break;
				case Episode.NorvaVel:
					if(go.name.Contains ("Parallax Bottom")){
						go.SetActive(false);
					}
					break;
			}
		}
		
		// Get the Tile material
		foreach(Material material in materials) {
			// Materials whose name contains cap become the cap material, and those containing road
			// become the main material. With several matches, the last one loaded wins.
			switch (GameInfo.CurrentEpisodeData.Code){
			case Episode.Scifi:
				if(material.name.Contains ("cap")){
					TerrainCapMaterial = material;
				} else if(material.name.Contains ("road")){
					Terrain2DMaterial = material;
				}
				break;
				
			default:
					if(material.name.Contains ("cap")){
						TerrainCapMaterial = material;
					} else if(material.name.Contains ("road")){
						Terrain2DMaterial = material;
					}
					break;
			}
		}
	}
	

	
	
	void LoadObjects(){
		startpoint = (Object.Instantiate (Resources.Load<GameObject>(GameInfo.CurrentEpisodeData.ObjectPath + "/Startpoint")) as GameObject);
		checkpoint = (Object.Instantiate (Resources.Load<GameObject>(GameInfo.CurrentEpisodeData.ObjectPath + "/Checkpoint")) as GameObject);
		finishline = (Object.Instantiate (Resources.Load<GameObject>(GameInfo.CurrentEpisodeData.ObjectPath + "/FinishLine")) as GameObject);
		
		// Instantiate adds a (Clone) suffix to copies; the plain names are restored here.
		checkpoint.name = "Checkpoint";
		startpoint.name = "Startpoint";
		finishline.name = "FinishLine";

		if(GameInfo.CurrentEpisodeData.Code.Equals (Episode.Prologue)){
				
				startpoint.transform.FindChild("Caravan/Sign/Episode Text").GetComponent<TextMesh>().text = Translatable.GetTranslation(Constants.Maps[GameInfo.CurrentEpisode]);
			} else {
				// Signs outside the prologue append the checkpoint number after the translated map
				// name.
				startpoint.transform.FindChild("Caravan/Sign/Episode Text").GetComponent<TextMesh>().text = Translatable.GetTranslation(Constants.Maps[GameInfo.CurrentEpisode]) + " " + GameInfo.CurrentCheckpoint;
			}
		
		// Random.Range with int bounds excludes the upper bound, so every message index drawn is
		// valid.
		startpoint.transform.FindChild("Caravan/Sign/Level Text").GetComponent<TextMesh>().text = Translatable.GetTranslation(Constants.RandomMessages[Random.Range(0, Constants.RandomMessages.Length)]);
		
		
		checkpointScript = checkpoint.GetComponent<Checkpoint>();
		// The checkpoint object is labelled with the next checkpoint's number.
		checkpointScript.checkPointId = GameInfo.CurrentCheckpoint + 1;
		
	}
	
	void SetStartpoint()
		{
			
		// Instantiate a Terrain2D from Prefabs.
		GameObject go = TerrainEditor2D.InstantiateTerrain2D(Vector2.zero);
		
		// Define this terrain behavior.
		TerrainEditor2D td2D = go.GetComponent<TerrainEditor2D>();
		
		// Set some cap/cap texture mapping data.
		td2D.MainMaterial = Terrain2DMaterial;
		td2D.CapMaterial = TerrainCapMaterial;
		td2D.CapHeight = capHeight;
		td2D.CapOffset = capOffset;
		td2D.CapTextureTiling = capTextureTiling;
		td2D.TextureSize = textureSize;
		td2D.CreateCap = true;
		
		// From here on, BlockTypes includes the appended marker blocks, which CreateNextTerrain2D
		// walks in order.
		BlockTypes = BlockTypesList.ToArray ();
		// Sums block widths, halving hill blocks, and stops at the first marker block with a fixed
		// 202. For example, width 300, then a hill of 400, then a checkpoint gives 300 + 200 + 202
		// = 702.
		foreach(TerrainBlock block in BlockTypes){
			
			if(block is CheckpointBlock || block is FinishLineBlock || block is BosspointBlock || block is EmptyBlock){
				Length += 202;
				break;
			}
			
			if(block is HillGenerator2000){
				Length += block.Width / 2;
			} else {
				Length += block.Width;
			}
			
		}
		
		// The start piece is laid at OFFSET and serves as the previous piece for the first
		// CreateNextTerrain2D call.
		td2D.Startpoint(startpoint, OFFSET);
		_lastTerrain2D = td2D.gameObject;
		td2D.UpdateCollider();

		
		
		// Add the created object to the container.
		_createdTerrains.Add (go);
		
		_lastTerrain2D = go;
		_lastTerrain2D.tag = "terrain";
	}
	
	void OnDisable() {
		// Length is static and SetStartpoint adds to it, so it is reset here to keep a reloaded
		// level from counting twice.
		Length = 0;

	}
}
