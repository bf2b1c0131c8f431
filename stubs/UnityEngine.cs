// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which can't be had here: only the
// members the game's scripts and the example call. Nothing is drawn, simulated or played aloud.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// As in the engine, a destroyed object equals null.
		public static bool operator == (Object a, Object b) { return ReferenceEquals (a, b) || Dead (a) && Dead (b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		static bool Dead (Object o) { return ReferenceEquals (o, null) || o.destroyed; }
		public override bool Equals (object other) { return base.Equals (other); }
		public override int GetHashCode () { return base.GetHashCode (); }

		/// <summary>
		/// Without seconds at once: a GameObject goes with its components and every object parented
		/// under it, and its scripts get OnDestroy. With seconds, on the first frame that far on.
		/// </summary>
		public static void Destroy (Object obj, float t = 0) {
			if (t > 0) {
				Player.doomed.Add ((Time.time + t, obj));
				return;
			}
			if (obj == null)
				return;
			obj.destroyed = true;
			if (obj is GameObject go) {
				foreach (var child in GameObject.all.Where (o => ReferenceEquals (o.transform.parent, go.transform)).ToList ())
					Destroy (child);
				GameObject.all.Remove (go);
				go.components.ForEach (c => Destroy (c));
			} else {
				Call (obj, "OnDestroy");
			}
		}

		/// <summary>A prefab is an inactive GameObject; its copy is active and its scripts wake.</summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject (original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			foreach (var c in original.components) {
				var clone = (Component) c.MemberwiseClone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			copy.components.OfType<MonoBehaviour> ().ToList ().ForEach (m => Call (m, "Awake"));
			return copy;
		}

		public static void DontDestroyOnLoad (Object target) {
			Application.kept.Add (target);
		}

		public static T[] FindObjectsOfType<T> () {
			return GameObject.all.Where (g => g.activeSelf).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}

		internal static void Call (object target, string method, params object[] args) {
			target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (target, args);
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject { get { return this; } }

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			all.Add (this);
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			Call (component, "Awake");
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>Calls the method, private or not, on each of its components.</summary>
		public void SendMessage (string methodName, object value) {
			components.ToList ().ForEach (c => Call (c, methodName, value));
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public new string name { get { return gameObject.name; } }
	}

	public class Transform : Component {
		public Vector3 position;
		public Transform parent;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>Runs to the first yield; the rest resumes on the frames the waits end.</summary>
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ())
				Player.routines.Add ((Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), this, routine));
		}

		public static void print (object message) {
			Debug.Log (message);
		}
	}

	/// <summary>The part the Unity player runs: the clock and the frame loop.</summary>
	public static class Player {
		internal static List<(float due, MonoBehaviour owner, IEnumerator routine)> routines = new List<(float, MonoBehaviour, IEnumerator)> ();
		internal static List<(float due, Object target)> doomed = new List<(float, Object)> ();

		/// <summary>
		/// One frame of 1/60 s: Start once, then Update, on each enabled script of an active object;
		/// then the coroutines and Destroys that are due. tap holds the mouse button down.
		/// </summary>
		public static void Frame (bool tap) {
			Time.time += 1f / 60;
			Input.tap = tap;
			foreach (var script in GameObject.all.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ()) {
				if (script == null || !script.enabled || !script.gameObject.activeSelf)
					continue;
				if (!script.started) {
					script.started = true;
					Object.Call (script, "Start");
				}
				Object.Call (script, "Update");
			}
			foreach (var due in routines.Where (r => r.due <= Time.time).ToList ()) {
				routines.Remove (due);
				if (due.owner != null)
					due.owner.StartCoroutine (due.routine);
			}
			foreach (var due in doomed.Where (d => d.due <= Time.time).ToList ()) {
				doomed.Remove (due);
				Object.Destroy (due.target);
			}
			Input.tap = false;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Input {
		internal static bool tap;

		public static bool GetMouseButtonDown (int button) {
			return tap && button == 0;
		}
	}

	/// <summary>No physics step: the forces given are only summed in force.</summary>
	public class Rigidbody2D : Component {
		public bool isKinematic;
		public Vector2 force;

		public void AddForce (Vector2 force) {
			this.force = new Vector2 (this.force.x + force.x, this.force.y + force.y);
		}

		public void AddForceAtPosition (Vector2 force, Vector2 position) {
			AddForce (force);
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D {
	}

	public class Animator : Behaviour {
		public void Stop () {
		}
	}

	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play () {
			Debug.Log ("Sound: " + clip.name);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public static class Debug {
		public static void Log (object message) {
			System.Console.WriteLine (message);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	/// <summary>Save writes key=value lines to a file in the current folder, read on the next start.</summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1])) : new Dictionary<string, int> ();

		public static int GetInt (string key) {
			values.TryGetValue (key, out var value);
			return value;
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
		}

		public static void Save () {
			File.WriteAllLines (file, values.Select (p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>Scenes are not shipped: loading one only unloads the last.</summary>
	public static class Application {
		internal static HashSet<Object> kept = new HashSet<Object> ();
		public static string loadedLevelName { get; private set; }

		public static void LoadLevel (string name) {
			foreach (var go in GameObject.all.ToList ())
				if (!kept.Contains (go))
					Object.Destroy (go);
			loadedLevelName = name;
		}
	}

	/// <summary>Stand-in for the platform leaderboard, a sign-in service: keeps the scores reported and prints them when shown.</summary>
	public static class Social {
		static List<string> scores = new List<string> ();

		public static void ReportScore (long score, string board, System.Action<bool> callback) {
			scores.Add (board + ": " + score);
			callback (true);
		}

		public static void ShowLeaderboardUI () {
			Debug.Log ("Leaderboard " + string.Join (", ", scores));
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public Image image { get { return gameObject.GetComponent<Image> (); } }
	}
}
