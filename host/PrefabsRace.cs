// The prefabs a race loads: each checkpoint's level, the start / checkpoint / finish objects, the vehicles, the drivers
// and the small effect prefabs the GameScene binds. Numbers come from the short tables below; art is blank.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// What the prologue adds along its level (its tutorial triggers).
	static partial void PrologueExtras(GameObject level);

	// A level: a drawn ramp of RampWidth units of 2 points, then a hill of HillWidth points (Height rising by episode and
	// checkpoint, over Scale points), then the checkpoint the generator adds.
	const int RampWidth = 101, HillWidth = 202;
	const float RampRise = 4f, HillHeight = 0.12f, HillHeightStep = 0.01f, HillScale = 80f;

	// Car layout: body box, tire offset and radius, masses.
	static readonly Vector2 BodySize = new Vector2(4f, 1f), TireOffset = new Vector2(1.5f, -0.6f);
	const float TireRadius = 0.7f, BodyMass = 10f, TireMass = 1f, HeadMass = 0.5f;
	static readonly Vector2 HeadOffset = new Vector2(0f, 1f);

	// Episode 5's load on the Escobar car: three sacks in a basket on the body's back, behind the driver.
	static readonly Vector2 BasketCentre = new Vector2(-1.45f, 0.6f), BasketSize = new Vector2(1.1f, 0.2f), SackSize = new Vector2(0.3f, 0.3f);
	const int SackNumber = 3;
	const float BasketWallHeight = 1f, SackMass = 0.5f;

	static partial void RegisterRacePrefabs()
	{
		List<FreakData.Episode> episodes = BellariaUtils.CreateBaseEpisodes();
		episodes.Insert(0, BellariaUtils.CreateEpisode(Enums.Episode.Prologue));
		foreach (FreakData.Episode episode in episodes)
		{
			FreakData.Episode e = episode;
			for (int n = 1; n <= e.Checkpoints.Count; n++)
			{
				int checkpoint = n;
				Resources.Register(e.LevelFolder + "/" + n, () => Level(e.Code, checkpoint));
			}
			Resources.Register(e.ObjectPath + "/Startpoint", Startpoint);
			Resources.Register(e.ObjectPath + "/Checkpoint", () => Goal<Checkpoint>("Checkpoint"));
			Resources.Register(e.ObjectPath + "/FinishLine", () => Goal<FinishLine>("FinishLine"));
			foreach (string sound in new[] { e.AmbientPath, e.MusicPath, e.BossMusicPath }) SoundAsset(sound);
		}
		List<FreakData.Vehicle> vehicles = BellariaUtils.CreateBaseVehicles();
		vehicles.Add(new FreakData.DolanCar());
		foreach (FreakData.Vehicle vehicle in vehicles)
		{
			FreakData.Vehicle v = vehicle;
			Resources.Register(v.Path, () => Vehicle(v));
			SoundAsset(v.EngineSoundPath);
		}
		foreach (FreakData.Character character in BellariaUtils.CreateBaseCharacters())
		{
			FreakData.Character c = character;
			Resources.Register(c.path, () => Driver(c));
		}
		Resources.Register("Prefabs/Camera Spot", () => { GameObject go = Obj("Camera Spot"); go.AddComponent<CameraSpot>(); return go; });
		Resources.Register("Prefabs/Vehicle Icon", () => SpriteObj("Vehicle Icon"));
		Resources.Register("Prefabs/Water Dripping", () => { GameObject go = Obj("Water Dripping"); go.AddComponent<ParticleSystem>(); return go; });
		Resources.Register("Prefabs/Small Water Splash", () => { GameObject go = Obj("Small Water Splash"); go.AddComponent<ParticleSystem>(); return go; });
	}

	// A sound GameSoundManager loads by its Resources path.
	static void SoundAsset(string path)
	{
		if (!string.IsNullOrEmpty(path)) Resources.Register(path, () => Sound(path));
	}

	static GameObject Level(Enums.Episode episode, int checkpoint)
	{
		GameObject level = Obj(checkpoint.ToString());
		RalvarexGenerator generator = level.AddComponent<RalvarexGenerator>();
		generator.CurrentEpisode = episode;

		DrawnBlock ramp = Obj("Ramp", level).AddComponent<DrawnBlock>();
		ramp.Width = RampWidth;
		ramp.Vertices = new Vector3[2 * RampWidth];
		for (int i = 0; i < ramp.Vertices.Length; i++)
		{
			float t = i / (ramp.Vertices.Length - 1f);
			ramp.Vertices[i] = new Vector3(t * 100f, RampRise * (float)System.Math.Sin(t * System.Math.PI));
		}
		// A token stack along the ramp, drawn just above its crest.
		GameObject tokens = TokenStackObj("Token Stack", false);
		tokens.transform.SetParent(ramp.transform, false);
		tokens.transform.localPosition = new Vector3(44f, RampRise + 1.5f, 0f);
		ramp.Objects = new[] { tokens.AddComponent<TerrainObject>() };

		HillGenerator2000 hill = Obj("Hill", level).AddComponent<HillGenerator2000>();
		hill.Length = hill.Width = HillWidth;
		hill.Height = HillHeight + HillHeightStep * ((int)episode + checkpoint);
		hill.Scale = HillScale;
		generator.BlockTypes = new TerrainBlock[] { ramp, hill };
		if (episode == Enums.Episode.Prologue) PrologueExtras(level);
		return level;
	}

	// The start: its sign shows the map and a message.
	static GameObject Startpoint()
	{
		GameObject go = Obj("Startpoint");
		go.AddComponent<StartpointBlock>();
		GameObject sign = Obj("Sign", Obj("Caravan", go));
		Text("Episode Text", sign);
		Text("Level Text", sign);
		return go;
	}

	// A tall trigger across the road at the end of its piece.
	static GameObject Goal<T>(string name) where T : MonoBehaviour
	{
		GameObject go = Obj(name, null, "checkpoint");
		BoxCollider2D trigger = go.AddComponent<BoxCollider2D>();
		trigger.isTrigger = true;
		trigger.size = new Vector2(2f, 80f);
		trigger.center = new Vector2(0f, 20f);
		go.AddComponent<T>();
		return go;
	}

	// "Car Container" root; "Body" (Player) with Car, its joints and the children Car reads; its collider tagged Body, tires
	// front_tire / rear_tire (the finish line and checkpoints take these as the player's car).
	static GameObject Vehicle(FreakData.Vehicle v)
	{
		GameObject root = Obj(v.PrefabName, null, "Car Container");
		GameObject body = Obj("Body", root, "Player");
		body.layer = LayerMask.NameToLayer("Frame");
		body.AddComponent<Rigidbody2D>().mass = BodyMass;
		GameObject colliders = Obj("Body Colliders", body, "Body");
		colliders.layer = body.layer;
		BoxCollider2D box = colliders.AddComponent<BoxCollider2D>();
		box.size = BodySize;
		box.sharedMaterial = new PhysicsMaterial2D("Body");
		GameObject particles = Obj("Particles", body);
		foreach (string p in new[] { "Gravel", "Brake Gravel", "Boom", "spring_effect", "Boost" }) Obj(p, particles).AddComponent<ParticleSystem>();
		Obj("Ballon", body, null, false);
		Obj("character_point", body).transform.localPosition = new Vector3(-0.3f, 0.5f, 0f);
		Car car = body.AddComponent<Car>();
		car.centerOfMass = Obj("Center Of Mass", body).transform;
		PhysicsMaterial2D tire = new PhysicsMaterial2D("Tire");
		Wheel<Tire>(body, "Front Tire", "front_tire", TireOffset, tire, "Wheel");
		Wheel<Tire>(body, "Rear Tire", "rear_tire", new Vector2(-TireOffset.x, TireOffset.y), tire, "Wheel");
		if (IsSixWheel(v)) Wheel<Tire>(body, "Middle Tire", null, new Vector2(0f, TireOffset.y), tire, "Wheel");
		body.AddComponent<DownForce>();
		body.AddComponent<StatsCounter>();
		body.AddComponent<CarBody>();
		body.AddComponent<MeshPenetration>();
		body.AddComponent<HingeJoint2D>().anchor = new Vector2(-0.3f, 0.5f) + HeadOffset;
		if (v is FreakData.EscobarCar) SackLoad(body);
		return root;
	}

	// The basket (PickupBasket: floor and two walls on the body), the SackCounter's trigger over it (BackCounterArea) and the
	// sacks beside the body, each a "Middlesack" with Sacks, its ground check at its bottom and the body it rides on.
	static void SackLoad(GameObject body)
	{
		GameObject basket = Obj("Basket", body);
		basket.layer = LayerMask.NameToLayer("PickupBasket");
		BoxCollider2D floor = basket.AddComponent<BoxCollider2D>();
		floor.size = BasketSize;
		floor.center = BasketCentre;
		foreach (float side in new[] { -1f, 1f })
		{
			BoxCollider2D wall = basket.AddComponent<BoxCollider2D>();
			wall.size = new Vector2(0.1f, BasketWallHeight);
			wall.center = BasketCentre + new Vector2(side * BasketSize.x / 2f, BasketWallHeight / 2f);
		}
		GameObject area = Obj("Sack Counter", body);
		area.layer = LayerMask.NameToLayer("BackCounterArea");
		BoxCollider2D trigger = area.AddComponent<BoxCollider2D>();
		trigger.isTrigger = true;
		trigger.size = new Vector2(BasketSize.x, BasketWallHeight);
		trigger.center = BasketCentre + new Vector2(0f, BasketWallHeight / 2f);
		area.AddComponent<SackCounter>();
		for (int i = 0; i < SackNumber; i++)
		{
			GameObject sack = Obj("Middlesack", body.transform.parent.gameObject);
			sack.layer = LayerMask.NameToLayer("Sacks");
			sack.transform.localPosition = BasketCentre + new Vector2((i - 1) * (SackSize.x + 0.05f), (BasketSize.y + SackSize.y) / 2f);
			sack.AddComponent<Rigidbody2D>().mass = SackMass;
			sack.AddComponent<BoxCollider2D>().size = SackSize;
			Sacks s = sack.AddComponent<Sacks>();
			s.groundCheck = Obj("Ground Check", sack).transform;
			s.groundCheck.localPosition = new Vector3(0f, -SackSize.y / 2f, 0f);
			s.whatIsBasket = LayerMask.GetMask("PickupBasket");
			s.carBodyT = body.transform;
		}
	}

	static bool IsSixWheel(FreakData.Vehicle v)
	{
		Car.CarSettings s = new Car.CarSettings();
		v.CarSettings.GetSettings(ref s, v);
		return s.carType == Enums.CarType.SixWheelDrive;
	}

	// A tire (Tire, or AiTire for a boss) beside the body, joined to it by a WheelJoint2D on the body (front first, then
	// rear, then middle).
	static void Wheel<T>(GameObject body, string name, string tag, Vector2 offset, PhysicsMaterial2D material, string layer) where T : Component
	{
		GameObject tire = Obj(name, body.transform.parent.gameObject, tag);
		tire.layer = LayerMask.NameToLayer(layer);
		tire.transform.localPosition = (Vector2)body.transform.localPosition + offset;
		tire.AddComponent<Rigidbody2D>().mass = TireMass;
		CircleCollider2D circle = tire.AddComponent<CircleCollider2D>();
		circle.radius = TireRadius;
		circle.sharedMaterial = material;
		tire.AddComponent<T>();
		WheelJoint2D joint = body.AddComponent<WheelJoint2D>();
		joint.anchor = offset;
		joint.connectedBody = tire.GetComponent<Rigidbody2D>();
	}

	// The driver: the head (with the helmet, the magnet trigger and its particles) is the body hung on the car's hinge, at
	// its centre, so it stays where the car holds it and a flip puts it on the ground.
	static GameObject Driver(FreakData.Character c)
	{
		GameObject root = Obj(c.path.Substring(c.path.LastIndexOf('/') + 1));
		IngameCharacterController controller = root.AddComponent<IngameCharacterController>();
		DudeGraphics graphics = root.AddComponent<DudeGraphics>();
		graphics.heads = Sprites(3);
		graphics.faces = Sprites(5);
		graphics.bodies = Sprites(3);
		GameObject body = SpriteObj("Body", root);
		body.layer = LayerMask.NameToLayer("NewDude");
		controller.Body = body.GetComponent<SpriteRenderer>();
		controller.RedBullCan = SpriteObj("Red Bull Can", body, false);

		GameObject headObj = Obj("Dude Head", root, "Head");
		headObj.layer = LayerMask.NameToLayer("Head");
		headObj.transform.localPosition = HeadOffset;
		headObj.AddComponent<Rigidbody2D>().mass = HeadMass;
		headObj.AddComponent<CircleCollider2D>().radius = 0.45f;
		Head head = headObj.AddComponent<Head>();
		head.ingameCharacterController = controller;
		SpriteObj("Extra", headObj, false);
		SpriteObj("Head Sprite", headObj);
		controller.Face = SpriteObj("Face", headObj).GetComponent<SpriteRenderer>();
		controller.Mouth = SpriteObj("Dude Mouth", headObj).GetComponent<SpriteRenderer>();
		head.HelmetHolder = Obj("Helmet Holder", headObj, null, false);
		SpriteObj("Helmet Sprite", head.HelmetHolder);
		Obj("Helmet Particles", head.HelmetHolder).AddComponent<ParticleSystem>();
		head.Magnet = Obj("Magnet", headObj, "Attract Collect", false);
		head.Magnet.layer = LayerMask.NameToLayer("Magnet");
		CircleCollider2D magnet = head.Magnet.AddComponent<CircleCollider2D>();
		magnet.isTrigger = true;
		magnet.radius = 8f;
		head.hitParticle = Obj("Hit Particle", headObj);
		head.hitParticle.AddComponent<ParticleSystem>();
		return root;
	}
}
