// A stand-in for Unity's engine, not Unity: only the members that the scripts, tests and example call. No
// physics, renderer or scene file: the host (example or test) builds the scene and sends each message.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// A copy of the name, tag and scale, placed there, in the scene.
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject (original.name) { tag = original.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = original.transform.localScale;
			return copy;
		}

		public static void Destroy (Object obj)
		{
			GameObject.scene.Remove (obj as GameObject);
		}

		// The components of that type on active objects.
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return GameObject.scene.Where (g => g.activeSelf).SelectMany (g => g.components).OfType<T> ().ToArray ();
		}
	}

	public class GameObject : Object
	{
		// The scene: a flat list of live objects.
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}

		public void SetActive (bool value) => activeSelf = value;

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public static GameObject Find (string name) => scene.FirstOrDefault (g => g.activeSelf && g.name == name);

		// Calls that method, private ones too, on each script of the object: the host's way to deliver
		// Start, Update, the trigger and collision messages.
		public void SendMessage (string methodName, object value = null)
		{
			foreach (Component c in components.ToArray ()) {
				MethodInfo method = c.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
					method.Invoke (c, method.GetParameters ().Length == 0 ? null : new [] { value });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		class Routine
		{
			public IEnumerator steps;
			public float wait;
		}

		static List<Routine> waiting = new List<Routine> ();

		public static void print (object message) => Console.WriteLine (message);

		public void StartCoroutine (IEnumerator routine) => Resume (routine);

		// Runs the routine to its next yield; a yielded WaitForSeconds holds it that many seconds.
		static void Resume (IEnumerator routine)
		{
			if (routine.MoveNext ())
				waiting.Add (new Routine { steps = routine, wait = (routine.Current as WaitForSeconds)?.seconds ?? 0 });
		}

		// The host calls this once a frame: it resumes each routine whose wait Time.deltaTime has used up.
		public static void ResumeCoroutines ()
		{
			foreach (Routine r in waiting.ToArray ()) {
				r.wait -= Time.deltaTime;
				if (r.wait <= 0 && waiting.Remove (r))
					Resume (r.steps);
			}
		}

		internal static void StopCoroutines () => waiting.Clear ();
	}

	// Positions are world positions: children don't follow their parent.
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		public Transform parent;

		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 right => rotation * Vector3.right;

		public Vector3 up => rotation * Vector3.up;

		public void SetParent (Transform p) => parent = p;

		public void LookAt (Transform target) => rotation = Quaternion.FromToRotation (Vector3.forward, target.position - position);
	}

	public enum ForceMode { Force, Impulse }

	// Mass 1. Nothing moves by itself: there is no physics engine.
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity += mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime;
		}

		public void MoveRotation (Quaternion rot) => transform.rotation = rot;
	}

	public class Collider : Component
	{
	}

	public struct ContactPoint
	{
		public Vector3 normal;
	}

	// Set by the host, which sends the collision messages itself.
	public class Collision
	{
		public ContactPoint[] contacts = new ContactPoint[0];
		public Vector3 relativeVelocity;
	}

	public class Camera : Behaviour
	{
		public static Camera main => FindObjectsOfType<Camera> ().FirstOrDefault (c => c.enabled && c.gameObject.tag == "MainCamera");
	}

	public class AudioClip : Object
	{
	}

	// Plays nothing: it keeps whether it was asked to.
	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1;

		public bool isPlaying { get; private set; }

		public void Play () => isPlaying = true;

		public void Stop () => isPlaying = false;

		public void PlayOneShot (AudioClip clip) => isPlaying = true;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) => bools[name] = value;

		public bool GetBool (string name) => bools.TryGetValue (name, out bool value) && value;
	}

	public class Terrain : Behaviour
	{
		public static Terrain activeTerrain;
		public TerrainData terrainData;

		public Terrain () => activeTerrain = this;

		// The height at the heightmap point nearest that position, both relative to the terrain's position.
		public float SampleHeight (Vector3 worldPosition)
		{
			Vector3 local = worldPosition - transform.position;
			TerrainData d = terrainData;
			int x = Math.Clamp ((int)Math.Round (local.x / d.size.x * (d.heightmapWidth - 1)), 0, d.heightmapWidth - 1);
			int z = Math.Clamp ((int)Math.Round (local.z / d.size.z * (d.heightmapHeight - 1)), 0, d.heightmapHeight - 1);
			return d.GetHeight (x, z);
		}
	}

	// The sizes are set by the host. Heights and alphamaps are kept as given, indexed [y, x] as Unity's are.
	public class TerrainData
	{
		public Vector3 size;
		public int heightmapWidth, heightmapHeight, alphamapWidth, alphamapHeight;
		float[,] heights;
		float[,,] alphamaps;

		public void SetHeights (int xBase, int yBase, float[,] heights) => this.heights = heights;

		public float GetHeight (int x, int y) => heights[y, x] * size.y;

		public void SetAlphamaps (int x, int y, float[,,] map) => alphamaps = map;

		public float[,,] GetAlphamaps (int x, int y, int width, int height) => alphamaps;
	}

	public enum KeyCode { C, Escape }

	// Answers what the host set for this frame: the keys held, those pressed this frame, the axes.
	public static class Input
	{
		public static HashSet<string> keysHeld = new HashSet<string> (), keysDown = new HashSet<string> ();
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static bool GetKey (string name) => keysHeld.Contains (name);

		public static bool GetKeyDown (string name) => keysDown.Contains (name);

		public static bool GetKeyDown (KeyCode key) => GetKeyDown (key.ToString ().ToLower ());

		public static float GetAxis (string axisName) => axes.TryGetValue (axisName, out float value) ? value : 0;
	}

	public static class Time
	{
		public static float deltaTime, fixedDeltaTime = 0.02f;
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public static class Application
	{
		public static int loadedLevel;

		public static event Action quitting;

		public static void Quit () => quitting?.Invoke ();

		// There is no scene file to load back: loading a level empties the scene.
		public static void LoadLevel (int index)
		{
			GameObject.scene.Clear ();
			MonoBehaviour.StopCoroutines ();
			loadedLevel = index;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}
}
