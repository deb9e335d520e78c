// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement). It holds
// only the members that the game's scripts call, and a small player loop that the host drives frame by
// frame. It renders nothing and plays no sound: art and sound are blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object {

		public string name;

		/// <summary>
		/// Keeps the target's whole object tree when a scene is unloaded.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}
	}

	public class GameObject : Object {

		// Every object of the loaded scenes, in creation order.
		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool isKept => kept || (transform.parent != null && transform.parent.gameObject.isKept);

		public bool CompareTag (string value)
		{
			return tag == value;
		}

		/// <summary>
		/// Each object of the tree whose activeInHierarchy changes is woken or disabled.
		/// </summary>
		public void SetActive (bool value)
		{
			var tree = Tree ().ToList ();
			var was = tree.Select (g => g.activeInHierarchy).ToList ();
			active = value;
			for (int i = 0; i < tree.Count; i++) {
				if (was [i] != tree [i].activeInHierarchy) {
					PlayerLoop.Activated (tree [i], !was [i]);
				}
			}
		}

		// This object, then its descendants depth first.
		IEnumerable<GameObject> Tree ()
		{
			yield return this;
			foreach (var child in transform.children) {
				foreach (var g in child.gameObject.Tree ()) {
					yield return g;
				}
			}
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour script && activeInHierarchy) {
				PlayerLoop.Wake (script);
			}
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// The first T on this object or an active descendant, depth first.
		/// </summary>
		public T GetComponentInChildren<T> ()
		{
			return Tree ().Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).FirstOrDefault ();
		}

		public static GameObject Find (string name)
		{
			return all.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return all.Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object {

		// A property, as in the engine, so that filling a script's GameObject fields never replaces it.
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Transform : Component {

		internal readonly List<Transform> children = new List<Transform> ();
		public Transform parent { get; private set; }
		// Relative to the parent.
		public Vector3 localPosition;
		public Quaternion rotation;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount => children.Count;

		public Transform GetChild (int index)
		{
			return children [index];
		}

		/// <summary>
		/// Keeps the world position, as the engine does by default.
		/// </summary>
		public void SetParent (Transform newParent)
		{
			var world = position;
			parent?.children.Remove (this);
			parent = newParent;
			parent?.children.Add (this);
			position = world;
		}
	}

	public class MonoBehaviour : Behaviour {

		internal bool awake, started, enableSent;
		internal readonly List<Routine> routines = new List<Routine> ();

		/// <summary>
		/// Runs the routine at once up to its first yield; the player loop resumes it in later frames.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Begin (new Routine { body = routine });
		}

		/// <summary>
		/// Starts this script's method of that name; StopCoroutine with the same name stops it.
		/// </summary>
		public void StartCoroutine (string methodName)
		{
			var m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			Begin (new Routine { body = (IEnumerator)m.Invoke (this, null), name = methodName });
		}

		public void StopCoroutine (string methodName)
		{
			routines.RemoveAll (r => r.name == methodName);
		}

		void Begin (Routine r)
		{
			routines.Add (r);
			Step (r);
		}

		internal void Step (Routine r)
		{
			r.frame = PlayerLoop.frameCount;
			bool more;
			try {
				more = r.body.MoveNext ();
			} catch (Exception e) {
				PlayerLoop.Report (e);
				more = false;
			}
			if (!more) {
				routines.Remove (r);
				return;
			}
			// Anything but WaitForSeconds resumes in the next frame.
			r.resumeAt = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
		}
	}

	internal class Routine {
		public IEnumerator body;
		public string name;
		public double resumeAt;
		public int frame;
	}

	public class WaitForSeconds {

		internal readonly double seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The host's side of the stand-in. Frame advances scaled time, holds the input for that frame, and
	/// calls the scripts' methods by name in the engine's order: Start once, FixedUpdate, Update, the
	/// coroutines, then LateUpdate. An exception in a script is printed, and play goes on.
	/// </summary>
	public static class PlayerLoop {

		internal static int frameCount;

		public static void Frame (double realSeconds, Touch[] touches = null, KeyCode? key = null)
		{
			frameCount++;
			Input.touches = touches ?? new Touch[0];
			Input.key = key;
			Time.time += realSeconds * Time.timeScale;
			Each (b => {
				if (!b.started) {
					b.started = true;
					Call (b, "Start");
				}
			});
			Each (b => Call (b, "FixedUpdate"));
			Each (b => Call (b, "Update"));
			Each (b => {
				foreach (var r in b.routines.ToList ()) {
					if (b.routines.Contains (r) && r.frame < frameCount && Time.time >= r.resumeAt) {
						b.Step (r);
					}
				}
			});
			Each (b => Call (b, "LateUpdate"));
			Input.touches = new Touch[0];
			Input.key = null;
		}

		// Each enabled script on an active object of the loaded scenes, as they stand when it is reached.
		static void Each (Action<MonoBehaviour> act)
		{
			foreach (var b in GameObject.all.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ()) {
				if (b.enabled && b.gameObject.activeInHierarchy && GameObject.all.Contains (b.gameObject)) {
					act (b);
				}
			}
		}

		internal static void Activated (GameObject g, bool on)
		{
			foreach (var b in g.components.OfType<MonoBehaviour> ().ToList ()) {
				if (on) {
					Wake (b);
				} else {
					b.routines.Clear ();
					if (b.enableSent) {
						b.enableSent = false;
						Call (b, "OnDisable");
					}
				}
			}
		}

		/// <summary>
		/// Awake the first time, then OnEnable; held back while a scene is being built.
		/// </summary>
		internal static void Wake (MonoBehaviour b)
		{
			if (SceneManagement.SceneManager.loading) {
				return;
			}
			if (!b.awake) {
				b.awake = true;
				Call (b, "Awake");
			}
			if (b.enabled && !b.enableSent && b.gameObject.activeInHierarchy) {
				b.enableSent = true;
				Call (b, "OnEnable");
			}
		}

		static void Call (MonoBehaviour b, string method)
		{
			var m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try {
				m?.Invoke (b, null);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
			}
		}

		internal static void Report (Exception e)
		{
			Console.WriteLine ("Exception: " + e);
		}
	}

	public struct Vector2 {

		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion {
	}

	/// <summary>
	/// Filled by the host for one frame.
	/// </summary>
	public static class Input {

		internal static Touch[] touches = new Touch[0];
		internal static KeyCode? key;

		public static int touchCount => touches.Length;

		public static Touch GetTouch (int index)
		{
			return touches [index];
		}

		public static bool GetKeyDown (KeyCode code)
		{
			return key == code;
		}
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public enum TouchPhase {
		Moved
	}

	public enum KeyCode {
		// Android's Back key.
		Escape
	}

	public class Renderer : Component {

		/// <summary>
		/// True while the object is active and inside Camera.main's view box.
		/// </summary>
		public bool isVisible {
			get {
				var cam = Camera.main;
				if (cam == null || !gameObject.activeInHierarchy) {
					return false;
				}
				var d = transform.position - cam.transform.position;
				return Math.Abs (d.x) <= cam.orthographicSize * cam.aspect && Math.Abs (d.y) <= cam.orthographicSize;
			}
		}
	}

	public class Camera : Behaviour {

		// Half the view's height, in world units, and its width over its height.
		public float orthographicSize = 5;
		public float aspect = 1;

		// The first enabled camera on an active object.
		public static Camera main => GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<Camera> ()).FirstOrDefault (c => c.enabled);
	}

	/// <summary>
	/// Scaled time, counted in double: a float clock would not move at the time scale of 1e-7.
	/// </summary>
	public static class Time {
		public static float timeScale = 1;
		public static double time;
	}

	/// <summary>
	/// Kept in memory for the life of the process.
	/// </summary>
	public static class PlayerPrefs {

		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue)
		{
			return values.TryGetValue (key, out var value) && value is int number ? number : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static void SetString (string key, string value)
		{
			values [key] = value;
		}
	}

	public static class Debug {

		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("Error: " + message);
		}
	}

	public static class Application {

		public static void OpenURL (string url)
		{
			Console.WriteLine ("OpenURL: " + url);
		}
	}

	public static class Handheld {

		public static void Vibrate ()
		{
			Console.WriteLine ("Vibrate");
		}
	}

	// A blank placeholder: there is no sound here.
	public class AudioClip : Object {
	}

	public class AudioListener : Behaviour {
	}

	/// <summary>
	/// Keeps the state of a source; nothing is heard.
	/// </summary>
	public class AudioSource : Behaviour {

		public AudioClip clip;
		public bool loop;
		bool paused;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			paused = false;
		}

		public void Pause ()
		{
			paused = isPlaying;
			isPlaying = false;
		}

		public void UnPause ()
		{
			isPlaying |= paused;
			paused = false;
		}

		public void Stop ()
		{
			isPlaying = false;
			paused = false;
		}

		public void PlayOneShot (AudioClip clip)
		{
		}
	}

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header)
		{
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour {
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene {
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager {

		// The host registers a builder for each scene index; an index with none is an empty scene.
		public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action> ();
		internal static bool loading;
		static Scene active;

		public static Scene GetActiveScene ()
		{
			return active;
		}

		/// <summary>
		/// Unloads every object not kept by DontDestroyOnLoad, with OnDisable for the active ones, then
		/// builds the scene and wakes its active objects.
		/// </summary>
		public static void LoadScene (int sceneBuildIndex)
		{
			var unloaded = GameObject.all.Where (g => !g.isKept).ToList ();
			foreach (var g in unloaded.Where (g => g.activeInHierarchy)) {
				PlayerLoop.Activated (g, false);
			}
			GameObject.all.RemoveAll (unloaded.Contains);
			active = new Scene { buildIndex = sceneBuildIndex };
			int first = GameObject.all.Count;
			loading = true;
			try {
				if (builders.TryGetValue (sceneBuildIndex, out var build)) {
					build ();
				}
			} finally {
				loading = false;
			}
			foreach (var g in GameObject.all.Skip (first).ToList ()) {
				if (g.activeInHierarchy) {
					PlayerLoop.Activated (g, true);
				}
			}
		}
	}
}

// Imported by the mission handler, which calls nothing in them.
namespace UnityEngine.Advertisements
{
	public class Advertisement {
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser {
	}
}
