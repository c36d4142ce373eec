// Plays the host's part, Unity's: builds one scene as the inspector would wire it, starts every script and
// runs the frames. There is no physics engine, so the triggers and collisions are sent from here.
using System.Linq;
using UnityEngine;
using static System.Console;

static class Program
{
	/// <summary>
	/// Sets the tag, world position and parent; the stub keeps positions in world space, so a
	/// parent set here never moves the child.
	/// </summary>
	static GameObject Make (string name, Vector3 position = default, Transform parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject (name) { tag = tag };
		g.transform.position = position;
		g.transform.parent = parent;
		return g;
	}

	// Kept out of play, as a prefab or a hidden part.
	static GameObject Prefab (string name, string tag = "Untagged")
	{
		GameObject g = Make (name, tag: tag);
		// An inactive object gets no message from Send and is skipped by GameObject.Find, while
		// Instantiate makes an active copy, so Find ("Explosion") can only find a spawned copy.
		g.SetActive (false);
		return g;
	}

	static void Send (string message)
	{
		// Each GameObject gets one Transform when it is built, so each active object is reached
		// once; the array is taken before the loop, so objects created during the message miss
		// this round.
		foreach (Transform t in Object.FindObjectsOfType<Transform> ())
			t.gameObject.SendMessage (message);
	}

	/// <summary>
	/// One frame in Unity's order: physics step, Update, coroutines, LateUpdate.
	/// Time.fixedDeltaTime stays 0.02 whatever the frame length, so a force added in a 0.1 s frame
	/// still adds force times 0.02.
	/// </summary>
	static void Frame (float seconds)
	{
		Time.deltaTime = seconds;
		Send ("FixedUpdate");
		Send ("Update");
		MonoBehaviour.ResumeCoroutines ();
		Send ("LateUpdate");
		// A press lasts one frame, while keysHeld stays until the host changes it.
		Input.keysDown.Clear ();
	}

	static void Main ()
	{
		GameObject terrain = Make ("Terrain");
		// 32 units across with 33 heightmap points puts a point every unit, 32 / (33 - 1) = 1; the
		// alphamap has one cell per unit.
		TerrainData data = terrain.AddComponent<Terrain> ().terrainData = new TerrainData { size = new Vector3 (32, 100, 32), heightmapWidth = 33, heightmapHeight = 33, alphamapWidth = 32, alphamapHeight = 32 };
		PlaceStuff place = terrain.AddComponent<PlaceStuff> ();
		// Five rocks and five flowers; the number of trees follows the noise instead.
		place.numberOfEachObjectToPlace = 5;
		place.objects = new [] { Prefab ("Rock") };
		place.trees = new [] { Prefab ("Tree") };
		place.flowers = new [] { Prefab ("Flower", "flower") };

		GameObject taxi = Make ("Taxi", tag: "Player");
		taxi.AddComponent<Rigidbody> ();
		// The collider sent in the trigger messages below; the taxi's Rigidbody starts still, slow
		// enough for pickup and drop-off.
		Collider taxiCollider = taxi.AddComponent<Collider> ();
		CarPassengerController car = taxi.AddComponent<CarPassengerController> ();
		car.passengerSeat = Make ("Seat", Vector3.up, taxi.transform).transform;
		car.exitPoint = Make ("Exit", Vector3.right, taxi.transform).transform;
		car.pointer = Prefab ("Pointer");
		ScriptAndLifeController life = taxi.AddComponent<ScriptAndLifeController> ();
		Transform hand = taxi.AddComponent<PickUpFlowers> ().hand = Make ("Hand", Vector3.one, taxi.transform).transform;

		TaxiPassenger[] passengers = new TaxiPassenger[2];
		for (int i = 0; i < 2; i++) {
			BuildingYouCanEndAt building = Make ("Building " + i, new Vector3 (40 * i - 20, 0, 30)).AddComponent<BuildingYouCanEndAt> ();
			building.TargetArea = Make ("Drop-off area", parent: building.transform);
			building.TargetArea.AddComponent<BuildingTargetAreaController> ();
			// Hidden until a passenger bound for this building is picked up.
			building.TargetArea.SetActive (false);
			passengers[i] = Make ("Passenger " + i, new Vector3 (5 * i, 0, 5)).AddComponent<TaxiPassenger> ();
			passengers[i].TargetBuilding = building.gameObject;
			passengers[i].fare = 12 + 3 * i;
			passengers[i].TargetArea = Make ("Pickup area", parent: passengers[i].transform);
			passengers[i].TargetArea.AddComponent<NPCTargetAreaController> ();
		}

		CamSwitcher switcher = Make ("Cameras").AddComponent<CamSwitcher> ();
		// Both cameras are tagged MainCamera; Camera.main gives the first enabled one, and
		// CamSwitcher leaves only its current camera enabled.
		switcher.cameras = new [] {
			Make ("Camera 0", new Vector3 (0, 3, -6), tag: "MainCamera").AddComponent<Camera> (),
			Make ("Camera 1", new Vector3 (0, 40, 0), tag: "MainCamera").AddComponent<Camera> ()
		};

		GameObject planet = Make ("Planet", new Vector3 (0, -100, 0));
		GravityBody rock = Make ("Planet rock", new Vector3 (0, -80, 0)).AddComponent<GravityBody> ();
		// The rock is 20 units above the planet, so the pull points straight down; the attractor's
		// default strength of 10 makes it (0, -10, 0).
		rock.CurrentAttraction = planet.AddComponent<GravityAttractor> ();
		rock.objectBody = rock.gameObject.AddComponent<Rigidbody> ();

		GameObject ball = Make ("Ball", planet.transform.position);
		ball.AddComponent<Rigidbody> ();
		ball.AddComponent<AudioSource> ();
		Player player = ball.AddComponent<Player> ();
		player.gravityCenter = planet.transform;
		player.gravity = 20;
		player.speed = player.maxSpeed = 6;
		player.planetDistance = 12;
		player.approachSpeed = 3;
		player.jumpClip = new AudioClip ();
		player.landClips = new [] { new AudioClip () };
		player.feetSource = ball.AddComponent<AudioSource> ();
		player.whistleSource = ball.AddComponent<AudioSource> ();
		player.animator = ball.AddComponent<Animator> ();
		player.explosion = Prefab ("Explosion");

		Send ("Start");
		Frame (0.02f);
		// GetHeight scales by size.y, so dividing by it gives back the stored fraction; i % 33 is
		// x and i / 33 is y.
		float[] heights = Enumerable.Range (0, 33 * 33).Select (i => data.GetHeight (i % 33, i / 33) / data.size.y).ToArray ();
		WriteLine ($"Terrain raised to {heights.Min ():F3}..{heights.Max ():F3} of its full height; {place.everything.Count} objects placed");

		passengers[0].TargetArea.SendMessage ("OnTriggerStay", taxiCollider);
		WriteLine ($"Passenger 0 picked up: fare pending {life.currentFare}");
		Frame (0.02f);
		WriteLine ($"Pointer faces {car.pointer.transform.forward}, toward Building 0");
		passengers[0].TargetBuilding.GetComponent<BuildingYouCanEndAt> ().TargetArea.SendMessage ("OnTriggerStay", taxiCollider);
		WriteLine ($"Passenger 0 delivered: fare pending {life.currentFare}, money {life.moneyLeft}");

		Input.keysDown.Add ("c");
		Frame (0.02f);
		WriteLine ($"C pressed: camera {switcher.currentCam} renders now");

		GameObject flower = place.everything.First (o => o.tag == "flower");
		// Placed copies carry no collider, so one is added before the message reaches the taxi's
		// PickUpFlowers.
		taxi.SendMessage ("OnTriggerEnter", flower.AddComponent<Collider> ());
		// The picked flower has left the placed list, so RegenMap replaces the rest and keeps it.
		place.RegenMap ();
		WriteLine ($"Flower picked up; map regenerated: {place.everything.Count} objects, the flower in hand: {flower.transform.parent == hand}");
		WriteLine ($"Planet rock pulled by {rock.getGravVector ()}");

		// R counts as pressed only in the loop's first frame, and as held in every frame.
		Input.keysDown.Add ("r");
		Input.keysHeld.Add ("r");
		float held = 0;
		for (; GameObject.Find ("Explosion") == null; held += 0.1f)
			Frame (0.1f);
		WriteLine ($"R held {held:F1} s: explosion at {GameObject.Find ("Explosion").transform.position}, before the main camera");
		// LoadLevel empties the scene and drops waiting coroutines, so Ball can no longer be
		// found.
		for (; GameObject.Find ("Ball") != null; held += 0.1f)
			Frame (0.1f);
		WriteLine ($"R held {held:F1} s: level {Application.loadedLevel} reloaded, the scene emptied");
	}
}
