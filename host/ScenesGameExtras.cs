// What boss races, endless runs, the prologue tutorial and the ghost car add to the race: the tutorial's manager in the
// GameScene's "Tutorial Object", the ghost recorder, the bosses, the endless levels, the prologue's triggers and the
// tutorial and ghost prefabs. Art is blank.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	// Boss layout: body box, tire offset, body mass (tires as the cars'); the generator sets the boss's root 5 below the
	// road, so its parts sit BossLift above the root.
	static readonly Vector2 BossBodySize = new Vector2(4f, 1f), BossTireOffset = new Vector2(1.5f, -0.9f);
	const float BossBodyMass = 10f, BossLift = 7f;

	// Endless ground: the master's slow swell, then two noise layers ("EndlessTerrain") added in parallel.
	const float EndlessAmplitude = 0.1f, EndlessFrequency = 10f;
	static readonly float[,] EndlessLayers = { { 3f, 0.03f }, { 1f, 0.1f } }; // amplitude, frequency

	// The prologue's triggers, placed with its ramp's objects (x in the ramp's drawn units; past 100 they stand on the
	// pieces after it): the tutorial's steps, and the slow motion
	// (TimeTrigger) before the spin and boost steps, which the manager's NormalTime speeds up again.
	static readonly (Enums.TutorialArrows step, float x)[] TutorialSteps =
	{
		(Enums.TutorialArrows.ShowBrake, 5f), (Enums.TutorialArrows.BrakeSpin, 25f), (Enums.TutorialArrows.GasSpin, 35f),
		(Enums.TutorialArrows.ShowBoost, 100f), (Enums.TutorialArrows.ShowSpring, 160f), (Enums.TutorialArrows.CoinTrigger, 230f),
	};
	static readonly float[] TutorialSlowDowns = { 18f, 90f };
	const float TutorialSlowTimeScale = 0.3f;

	static partial void GameSceneExtras()
	{
		// TutorialManager: the pedals it slides in and waits for (found by the names TouchInput reads), its arrow and spin.
		GameObject tutorial = FindInactive("Tutorial Object");
		TutorialManager t = tutorial.AddComponent<TutorialManager>();
		t.GUICamera = GameObject.Find("GUI Camera").GetComponent<Camera>();
		t.GasPedal = GameObject.Find("Gas").transform;
		t.BrakePedal = GameObject.Find("Break").transform;
		t.BoostPedal = GameObject.Find("Boost").transform;
		t.SpringPedal = GameObject.Find("Spring").transform;
		t.arrow = Obj("Arrow", tutorial);
		SpriteObj("Arrow Sprite", t.arrow).AddComponent<Animation>();
		t.spin = SpriteObj("Spin", tutorial);
		t.spin.AddComponent<Animation>();

		Obj("Ghost Car").AddComponent<GhostCarScript>();
	}

	// GameObject.Find sees active objects only; the inactive roots of the set-up are found by name.
	static GameObject FindInactive(string name)
	{
		return Engine.Roots.FirstOrDefault(r => r.name == name);
	}

	static partial void RegisterBossEndlessPrefabs()
	{
		foreach (FreakData.Episode episode in BellariaUtils.CreateBaseEpisodes())
		{
			FreakData.Episode e = episode;
			Resources.Register("Episodes/" + e.Code + "/Boss", () => Boss(e.Code));
			Resources.Register(e.LevelFolder + "/Endless", () => EndlessLevel(e.Code));
		}
		Resources.Register("Tutorial/Tutorial Gas", () => Spotlight("Tutorial Gas", "Tutorial.Gas"));
		Resources.Register("Tutorial/Tutorial boost", () => Spotlight("Tutorial boost", "Tutorial.Boost"));
		Resources.Register("Tutorial/Tutorial Spring", () => Spotlight("Tutorial Spring", "Tutorial.Spring"));
		Resources.Register("Tutorial/Tutorial Spin", TutorialSpin);
		Resources.Register("Vehicles/Ghost", () => SpriteObj("Ghost"));
		BossLayers();
	}

	// The project's collision matrix: the boss drives through the player's car and driver (episode 4's boss blocks by
	// moving its body to Default).
	static void BossLayers()
	{
		foreach (string ai in new[] { "AiWheel", "AiFrame", "AiHead" })
			foreach (string player in new[] { "Wheel", "Frame", "Head", "NewDude", "Magnet" })
				Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer(ai), LayerMask.NameToLayer(player));
	}

	// A boss: the root's name holds "Boss" (FinishLine tells the boss by it); "Body" with AiCar, AiBossBase, its wheel
	// joints (front, then rear) and AiCarBody; tires tagged front_tire_ai / rear_tire_ai beside it (AiCar finds "Front
	// Tire" under the root); the driver AiDude with its head AiHead. Episode 5's boss has its "Harvester" beside the body.
	static GameObject Boss(Enums.Episode episode)
	{
		GameObject root = Obj("Boss");
		root.AddComponent<AiCarInfo>();
		GameObject body = Obj("Body", root);
		body.layer = LayerMask.NameToLayer("AiFrame");
		body.transform.localPosition = new Vector3(0f, BossLift, 0f);
		body.AddComponent<Rigidbody2D>().mass = BossBodyMass;
		body.AddComponent<BoxCollider2D>().size = BossBodySize;
		body.AddComponent<AiCarBody>();
		PhysicsMaterial2D tire = new PhysicsMaterial2D("Boss Tire");
		Wheel<AiTire>(body, "Front Tire", "front_tire_ai", BossTireOffset, tire, "AiWheel");
		Wheel<AiTire>(body, "Rear Tire", "rear_tire_ai", new Vector2(-BossTireOffset.x, BossTireOffset.y), tire, "AiWheel");
		body.AddComponent<AiCar>().centerOfMass = Obj("Center Of Mass", body).transform;
		body.AddComponent<AiBossBase>();

		AiDude dude = Obj("Dude", body).AddComponent<AiDude>();
		GameObject head = Obj("Head", dude.gameObject);
		head.layer = LayerMask.NameToLayer("AiHead");
		head.transform.localPosition = new Vector3(-0.3f, 1.2f, 0f);
		head.AddComponent<CircleCollider2D>().radius = 0.45f;
		dude.Face = SpriteObj("Face", head).GetComponent<SpriteRenderer>();
		dude.Mouth = SpriteObj("Mouth", head).GetComponent<SpriteRenderer>();
		AiHead aiHead = head.AddComponent<AiHead>();
		aiHead.dude = dude;
		aiHead.hitParticle = Obj("Hit Particle", head);
		aiHead.hitParticle.AddComponent<ParticleSystem>();
		if (episode == Enums.Episode.Escobar) Obj("Harvester", root).layer = LayerMask.NameToLayer("AiFrame");
		return root;
	}

	// An endless level: a generator that drops pieces left behind, with one EndlessGeneratorMaster and its noise layers.
	static GameObject EndlessLevel(Enums.Episode episode)
	{
		GameObject level = Obj("Endless");
		RalvarexGenerator generator = level.AddComponent<RalvarexGenerator>();
		generator.CurrentEpisode = episode;
		generator.EndlessLevel = true;
		generator.DeletePastTerrains = true;
		EndlessGeneratorMaster master = Obj("Endless Generator", level).AddComponent<EndlessGeneratorMaster>();
		master.Amplitude = EndlessAmplitude;
		master.Frequency = EndlessFrequency;
		for (int i = 0; i < EndlessLayers.GetLength(0); i++)
		{
			EndlessGeneratorTerrain layer = Obj("EndlessTerrain", master.gameObject).AddComponent<EndlessGeneratorTerrain>();
			layer.Amplitude = EndlessLayers[i, 0];
			layer.Frequency = EndlessLayers[i, 1];
		}
		generator.BlockTypes = new TerrainBlock[] { master };
		return level;
	}

	// The prologue's tutorial and time triggers, tall ones across the road, placed with its ramp's objects.
	static partial void PrologueExtras(GameObject level)
	{
		DrawnBlock ramp = level.GetComponent<RalvarexGenerator>().BlockTypes.OfType<DrawnBlock>().First();
		List<TerrainObject> objects = new List<TerrainObject>(ramp.Objects ?? new TerrainObject[0]);
		foreach ((Enums.TutorialArrows step, float x) in TutorialSteps)
		{
			TutorialTrigger t = RampTrigger(step + " Trigger", ramp, x).AddComponent<TutorialTrigger>();
			t.Arrows = step;
			objects.Add(t);
		}
		foreach (float x in TutorialSlowDowns)
		{
			TimeTrigger t = RampTrigger("Slow Motion Trigger", ramp, x).AddComponent<TimeTrigger>();
			t.ScaleMode = Enums.TimeScale.Slow;
			t.Timer = TutorialSlowTimeScale;
			objects.Add(t);
		}
		ramp.Objects = objects.ToArray();
	}

	static GameObject RampTrigger(string name, DrawnBlock ramp, float x)
	{
		GameObject go = Obj(name, ramp.gameObject);
		go.transform.localPosition = new Vector3(x, 0f, 0f);
		BoxCollider2D trigger = go.AddComponent<BoxCollider2D>();
		trigger.isTrigger = true;
		trigger.size = new Vector2(1f, 60f);
		return go;
	}

	// A tutorial prompt: the spotlight over the control and the tip beside it.
	static GameObject Spotlight(string name, string tipKey)
	{
		GameObject go = Obj(name);
		SpriteObj("Spotlight", go);
		Translated("TextBottom", Obj("TipText", go), tipKey);
		return go;
	}

	// The spin prompt: the manager writes the texts ("Spotlight/TextSpin", "TipText/TextBottom").
	static GameObject TutorialSpin()
	{
		GameObject go = Obj("Tutorial Spin");
		Translated("TextSpin", SpriteObj("Spotlight", go));
		Translated("TextBottom", Obj("TipText", go));
		return go;
	}
}
