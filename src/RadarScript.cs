/*
 * Drives the in-race radar. Each frame it maps the player's and the boss's world x to icon
 * positions between -2 and 2. It also moves a burning fuse and a torch icon toward the player
 * icon, and kills the player when the torch reaches it. In endless levels the player icon stays at
 * the centre, a trip meter counts distance and a record flag slides past near the previous best.
 * PlayerTricks starts WateringTorch, which chains into DryTorch. The torchWet and reverseTorch
 * flags, shared with Update, decide whether the endless torch advances, retreats or holds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RadarScript : MonoBehaviour
{
	public GameObject PlayerIcon;
	public GameObject BossIcon;
	public GameObject TorchIcon;
	public GameObject FinishIcon;
	public GameObject RecordIcon;
	public GameObject WaterDripping;
	public GameObject SmallWaterSplash;
	public Transform Fuse;
	public TextMesh TripMeter;
	public TextMesh RecordText;

	private static RadarScript _instance;

	/// <summary>
	/// Found lazily with FindObjectOfType on first use and then cached; a null cache triggers a new
	/// search.
	/// </summary>
	public static RadarScript instance {
		get {
			if(_instance==null)
			{
				_instance = FindObjectOfType<RadarScript>();
			}
			return _instance;
		}
	}



	private GameObject waterDripping;
	private GameObject smallWaterSplash;
	private ParticleSystem waterDrippingParticle;
	private ParticleSystem smallWaterSplashParticle;
	
	private Car carController;
	private AiCar bossController;

	private Vector3 torchFullScale;
	private Vector3 torchHalfScale;
	private float fuseInitialXScale;
    /// <summary>
    /// Half-width, in trip units, of the window around the previous record in which the record flag
    /// moves.
    /// </summary>
    float flagMovingDistance = 20;
    float previousRecord;

	/// <summary>
	/// torchWet stops the endless torch from advancing, and with reverseTorch also set the torch
	/// moves back. Only the endless branch of Update reads these flags.
	/// </summary>
	private bool torchWet;
	private bool reverseTorch;

	List<FacebookFace> faces;



	private System.Collections.IEnumerator wateringCoroutine;
	private System.Collections.IEnumerator dryingCoroutine;

	void Start ()
	{
		// Both water effects are spawned at the car and parented to it so they follow it;
		// PlayerTricks plays them.
		waterDripping = Instantiate(WaterDripping, Car.instance.transform.position, WaterDripping.transform.rotation) as GameObject;
		waterDripping.transform.parent = Car.instance.transform;
		waterDrippingParticle = waterDripping.GetComponent<ParticleSystem>();

		smallWaterSplash = Instantiate(SmallWaterSplash, Car.instance.transform.position, SmallWaterSplash.transform.rotation) as GameObject;
		smallWaterSplash.transform.parent = Car.instance.transform;
		smallWaterSplashParticle = smallWaterSplash.GetComponent<ParticleSystem>();

			
		
		try
		{
			// If no object is tagged Player, the exception is logged and carController stays null.
			carController = GameObject.FindGameObjectWithTag("Player").GetComponent<Car>();
		}catch (System.Exception e)
		{
			Debug.Log("couldn't find player object: " + e.Message);
		}
		bossController = FindObjectOfType<AiCar> ();
		torchFullScale = TorchIcon.transform.localScale;
		torchHalfScale = TorchIcon.transform.localScale / 2;
		fuseInitialXScale = Fuse.localScale.x;

        if (GameInfo.EndlessLevel)
        {
            previousRecord = GameInfo.CurrentEpisodeData.EndlessScore;
            if (previousRecord > 0)
                RecordIcon.gameObject.SetActive(true);
            TripMeter.gameObject.SetActive(true);
            FinishIcon.gameObject.SetActive(false);
            // In endless mode the player icon is pinned at x 0 and Update never moves it, so the
            // torch creeps toward the centre instead.
            PlayerIcon.transform.localPosition = new Vector2(0, PlayerIcon.transform.localPosition.y);
            RecordText.text = ((int)previousRecord).ToString();
        }
	

		
	}

	void Update()
	{
		if(!GameManager.IsPaused && !GameManager.IsDead)
		{
			if(TripMeter.gameObject.activeSelf)
			{
                float trip = GameManager.CalculateDistance(45, carController.transform.position.x);
                if (trip < 0)
                    trip = 0;
				TripMeter.text = ((int)trip).ToString();
                // Within 20 of the record, the flag slides from x 2 to -2. With a record of 100
                // and a trip of 90, lerpValue is (90 - 100 + 20) / 40 = 0.25, which places the
                // flag at x 1.
                if (trip + flagMovingDistance > previousRecord && trip - flagMovingDistance < previousRecord)
                {
                    float lerpValue = (trip - previousRecord + flagMovingDistance) / (2 * flagMovingDistance);
                    RecordIcon.transform.localPosition = new Vector2(Mathf.Lerp(2, -2, lerpValue), RecordIcon.transform.localPosition.y);
                }
                
				
			}
			// Guards the divisions by RalvarexGenerator.Length below, so the icons only move once
			// a length is set.
			if(RalvarexGenerator.Length != 0)
			{
				if(GameInfo.BossBattle)
				{
					// Maps car x over the track length onto -2..2. Lerp clamps, so with a length
					// of 1000 and x 250 the icon sits at -1, and past the end it stays at 2.
					PlayerIcon.transform.localPosition = new Vector2(Mathf.Lerp(-2f, 2f, carController.transform.position.x/RalvarexGenerator.Length), PlayerIcon.transform.localPosition.y);
					if(bossController == null)
					{
						// The boss is searched for every frame until it is found; on the first
						// frame it exists, the boss icon replaces the torch.
						bossController = GameObject.FindObjectOfType<AiCar>();
					}			
					else
					{
						if(!BossIcon.activeSelf)
						{
							BossIcon.SetActive(true);
							TorchIcon.SetActive(false);
						}
						BossIcon.transform.localPosition = new Vector2(Mathf.Lerp(-2f, 2f, (bossController.transform.position.x)/RalvarexGenerator.Length), BossIcon.transform.localPosition.y);
					}
				}else if(GameInfo.EndlessLevel)
				{
					if(!torchWet)
					{
						if(!GameManager.DynamiteRunning)
						{
							// In endless mode the fuse lights once the car passes world x 100.
							if(carController.transform.position.x > 100)
							{
								GameManager.DynamiteRunning = true;
								TorchIcon.SetActive(true);
							}
						}
						if(GameManager.DynamiteRunning && !GameManager.IsDead)
						{
							// The torch advances 65 / Length units per second and the fuse
							// shortens at 0.08 of that rate. The player dies once the torch is
							// within 0.16 of the player icon.
							TorchIcon.transform.Translate(Vector2.right * Time.deltaTime * (65f/RalvarexGenerator.Length));
							if(Fuse.localScale.x > 0)
							{
								Fuse.localScale = new Vector3(Fuse.localScale.x - Time.deltaTime * (65f/RalvarexGenerator.Length) * 0.08f, Fuse.localScale.y, Fuse.localScale.z);
							}
							if(TorchIcon.transform.localPosition.x + 0.16f > PlayerIcon.transform.localPosition.x && !GameManager.IsDead)
							{
								IngameCharacterController.instance.Die(Enums.DeathType.Explode);
							}
						}
					}else
					{
						if(torchWet && reverseTorch && GameManager.DynamiteRunning && !GameManager.IsDead)
						{
							// While watered, the torch retreats faster, at 100 / Length, and the
							// fuse regrows until it passes its starting scale.
							if(Fuse.localScale.x <= fuseInitialXScale)
							{
								TorchIcon.transform.Translate(-Vector2.right * Time.deltaTime * (100f/RalvarexGenerator.Length));
								Fuse.localScale = new Vector3(Fuse.localScale.x + Time.deltaTime * (100f/RalvarexGenerator.Length) * 0.08f, Fuse.localScale.y, Fuse.localScale.z);
							}
						}
					}
				}else
				{
					PlayerIcon.transform.localPosition = new Vector2(Mathf.Lerp(-2f, 2f, carController.transform.position.x/RalvarexGenerator.Length), PlayerIcon.transform.localPosition.y);
					if(!GameInfo.Tutorial && !GameManager.DynamiteRunning)
					{
						// -1.25 is 18.75% of the way along the -2..2 radar, so in normal levels
						// the fuse lights about a fifth of the way along the track, except in
						// tutorials.
						if(PlayerIcon.transform.localPosition.x > -1.25f)
						{
							GameManager.DynamiteRunning = true;
							TorchIcon.SetActive(true);
						}
					}
					if(GameManager.DynamiteRunning && !GameManager.IsDead)
					{
						TorchIcon.transform.Translate(Vector2.right * Time.deltaTime * (65f/RalvarexGenerator.Length));
						if(Fuse.localScale.x > 0)
						{
							Fuse.localScale = new Vector3(Fuse.localScale.x - Time.deltaTime * (65f/RalvarexGenerator.Length) * 0.08f, Fuse.localScale.y, Fuse.localScale.z);
						}
						if(TorchIcon.transform.localPosition.x + 0.16f > PlayerIcon.transform.localPosition.x && !GameManager.IsDead)
						{
							IngameCharacterController.instance.Die(Enums.DeathType.Explode);
						}
					}
				}
				
			}
		}
	}	

	/// <summary>
	/// Trick 0 waters the torch for 3 s and dries it over 3 s; trick 1 uses 2 s for each. Other
	/// numbers do nothing.
	/// </summary>
	public void PlayerTricks(int trickNumber)
	{
		switch(trickNumber)
		{
		case 0:
			reverseTorch = true;
			waterDrippingParticle.Play();
			smallWaterSplashParticle.Play();
			if(wateringCoroutine != null)
				StopCoroutine(wateringCoroutine);
			wateringCoroutine = WateringTorch(3f, 3f);
			StartCoroutine(wateringCoroutine);
			break;
		case 1:
			reverseTorch = true;
			waterDrippingParticle.Play();
			smallWaterSplashParticle.Play();
			if(wateringCoroutine != null)
				StopCoroutine(wateringCoroutine);
			wateringCoroutine = WateringTorch(2f, 2f);
			StartCoroutine(wateringCoroutine);
			break;
		}
	}

	#region Watering and Drying
	/// <summary>
	/// Cancels any drying in progress, then each frame eases the torch scale from its current size
	/// toward half size. Afterwards it starts DryTorch, and torchWet stays true throughout.
	/// </summary>
	public IEnumerator WateringTorch(float wateringTime, float dryTime)
	{
		if(dryingCoroutine != null)
		{
			StopCoroutine(dryingCoroutine);
		}
		torchWet = true;
		float startTime = Time.time;
		while(Time.time - startTime < wateringTime)
		{
			TorchIcon.transform.localScale = new Vector3(Mathf.Lerp(TorchIcon.transform.localScale.x, torchHalfScale.x, (Time.time - startTime)/wateringTime), Mathf.Lerp(TorchIcon.transform.localScale.y, torchHalfScale.y, (Time.time - startTime)/wateringTime), TorchIcon.transform.localScale.z);
			yield return 0;
		}
		dryingCoroutine = DryTorch(dryTime);
		StartCoroutine(dryingCoroutine);

	}

	public IEnumerator DryTorch(float time)
	{
		// Clearing reverseTorch ends the retreat while torchWet stays true, so in endless mode the
		// torch holds still until drying finishes and then resumes advancing.
		reverseTorch = false;
		float startTime = Time.time;
		while(Time.time - startTime < time)
		{
			TorchIcon.transform.localScale = new Vector3(Mathf.Lerp(torchHalfScale.x, torchFullScale.x, (Time.time - startTime)/time), Mathf.Lerp(torchHalfScale.y, torchFullScale.y, (Time.time - startTime)/time), TorchIcon.transform.localScale.z);
			yield return 0;
		}

		torchWet = false;
	}

	/// <summary>
	/// Starts a 3 s watering with 5 s of drying, only while the fuse burns and the player is alive.
	/// </summary>
	void TranslateTorch()
	{
		if(GameManager.DynamiteRunning && !GameManager.IsDead)
		{
			reverseTorch = true;
			if(wateringCoroutine != null)
				StopCoroutine(wateringCoroutine);
			wateringCoroutine = WateringTorch(3f, 5f);
			StartCoroutine(wateringCoroutine);
		}
	}
	#endregion Watering and Drying
	
}
