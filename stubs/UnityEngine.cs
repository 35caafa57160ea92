// Stand-in for the Unity engine, which cannot run here: only what the game's scripts call, plus the
// frame loop (Engine) through which a host builds scenes, runs frames and feeds input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public string name
		{
			get { return this is Component component ? component.gameObject.name : objectName; }
			set { objectName = value; }
		}
		public static implicit operator bool (Object exists) { return !ReferenceEquals (exists, null) && !exists.destroyed; }
		public static bool operator == (Object x, Object y) { return ReferenceEquals (x, y) || !x && !y; }
		public static bool operator != (Object x, Object y) { return !(x == y); }
		public override bool Equals (object other) { return other is Object o && this == o; }
		public override int GetHashCode () { return base.GetHashCode (); }

		// The copy is live, as an instantiated prefab is.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied in this stub, while Unity's Instantiate also clones
			// a component together with its object.
			GameObject copy = ((GameObject)original).Copy (null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// The copy is always set active here, while Unity's clone keeps the original's active
			// state.
			copy.SetActive (true);
			return copy;
		}
		/// <summary>
		/// Only GameObjects can be destroyed here, while Unity's Destroy also removes a single
		/// component or asset.
		/// </summary>
		public static void Destroy (Object obj) { Engine.doomed.Add ((GameObject)obj); }
		public static void DestroyImmediate (Object obj) { Engine.Kill ((GameObject)obj); }
		public static void DontDestroyOnLoad (Object target) { ((GameObject)target).kept = true; }
		public static T FindObjectOfType<T> () where T : Object
		{
			return Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().FirstOrDefault ();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws for a tag not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			Engine.objects.Add (this);
			transform = (Transform)Add (new Transform ());
			foreach (Type type in components)
				Add ((Component)Activator.CreateInstance (type));
		}
		Component Add (Component component)
		{
			component.gameObject = this;
			components.Add (component);
			return component;
		}
		internal GameObject Copy (Transform parent)
		{
			GameObject copy = new GameObject (name) { tag = tag, active = active };
			copy.transform.parent = parent;
			foreach (Component component in components.Skip (1))
				copy.Add (component.Copy ());
			foreach (Transform child in transform)
				child.gameObject.Copy (copy.transform);
			return copy;
		}
		/// <summary>
		/// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive (bool value) { active = value; }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		/// <summary>
		/// This matches the whole name only, while Unity's Find also takes a path with slashes.
		/// </summary>
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy); }

		// Calls the method on every script of this object, private ones too, as Unity does.
		public void SendMessage (string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ())
				received |= Engine.Call (script, methodName, value);
			if (!received)
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.GetComponent<T> ();
				if (found != null)
					return found;
			}
			return default (T);
		}
		internal virtual Component Copy () { return (Component)MemberwiseClone (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;
		internal override Component Copy ()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy ();
			copy.awake = copy.started = false;
			return copy;
		}
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Engine.StartRoutine (this, routine);
			return new Coroutine ();
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();
		public Vector3 position;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}
		public Quaternion rotation
		{
			// Rotation is read from and written to the local angles, so a parent's rotation is
			// ignored, unlike Unity's world rotation.
			get { return new Quaternion { eulerAngles = localEulerAngles }; }
			set { localEulerAngles = value.eulerAngles; }
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public void Rotate (float xAngle, float yAngle, float zAngle) { localEulerAngles += new Vector3 (xAngle, yAngle, zAngle); }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }
	}

	public class Collider : Component { }
	public class Collision { public GameObject gameObject; }
	public class Renderer : Component
	{
		/// <summary>
		/// A plain field here, while reading material in Unity gives the renderer its own instance
		/// of a shared material.
		/// </summary>
		public Material material;
		public bool enabled = true;
	}
	public class Material : Object
	{
		public Material (Material source) { name = source == null ? "" : source.name; }
	}
	public class TextMesh : Component { public string text = ""; }
	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		bool paused;
		public void Play () { isPlaying = true; paused = false; }
		public void Pause () { paused |= isPlaying; isPlaying = false; }
		public void UnPause () { isPlaying |= paused; paused = false; }
	}
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Engine.objects.Where (g => g.tag == "MainCamera" && g.activeInHierarchy).Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}
	}
	public class HideInInspector : Attribute { }
	public class Coroutine { }
	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}
	public struct Quaternion { public Vector3 eulerAngles; }

	public static class Mathf
	{
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Floor (float f) { return (float)Math.Floor (f); }
		public static int RoundToInt (float f) { return (int)Math.Round (f); }
	}
	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}
	public enum KeyCode { Escape }
	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) { return Engine.keys.Contains (key); }
	}
	public static class Time
	{
		public static float deltaTime, timeScale = 1, time;
	}

	// Values are kept in memory for the run; a missing key reads 0.
	public static class PlayerPrefs
	{
		public static int GetInt (string key) { return Engine.prefs.GetValueOrDefault (key) is int value ? value : 0; }
		public static float GetFloat (string key) { return Engine.prefs.GetValueOrDefault (key) is float value ? value : 0; }
		public static void SetInt (string key, int value) { Engine.prefs [key] = value; }
		public static void SetFloat (string key, float value) { Engine.prefs [key] = value; }
		public static bool HasKey (string key) { return Engine.prefs.ContainsKey (key); }
		public static void Save () { }
	}

	public static class Application
	{
		public static int loadedLevel;
		// Takes effect at the end of the frame.
		public static void LoadLevel (int index) { Engine.pendingLevel = index; }
		public static float GetStreamProgressForLevel (int levelIndex) { return Engine.scenes.ContainsKey (levelIndex) ? 1 : 0; }
		public static void Quit () { Engine.quit = true; }
	}

	// The player loop: the host registers a builder for each scene index, loads the first and runs frames.
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		public static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static bool quit;
		internal static int pendingLevel = -1;
		internal static readonly List<GameObject> doomed = new List<GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static int frameCount;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
			public int frame;
		}

		public static void Reset ()
		{
			foreach (GameObject g in objects.ToList ())
				Kill (g);
			routines.Clear ();
			scenes.Clear ();
			prefs.Clear ();
			keys.Clear ();
			doomed.Clear ();
			quit = false;
			pendingLevel = -1;
			Application.loadedLevel = 0;
			Time.timeScale = 1;
			Time.time = 0;
		}

		// Removes every object not kept by DontDestroyOnLoad and builds the scene registered for the index.
		public static void Load (int level)
		{
			pendingLevel = -1;
			foreach (GameObject g in objects.ToList ())
				if (!Kept (g))
					Kill (g);
			Application.loadedLevel = level;
			scenes [level] ();
		}
		static bool Kept (GameObject g) { return g.kept || g.transform.parent != null && Kept (g.transform.parent.gameObject); }

		public static void Frame (float seconds)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			// Awake waits for the next frame here, while Unity calls it as soon as an active
			// object is created or instantiated.
			foreach (MonoBehaviour script in Live ().Where (s => !s.awake)) {
				script.awake = true;
				Call (script, "Awake");
			}
			foreach (MonoBehaviour script in Live ().Where (s => s.awake && !s.started && s.enabled)) {
				script.started = true;
				Call (script, "Start");
			}
			foreach (MonoBehaviour script in Live ().Where (s => s.started && s.enabled))
				Call (script, "Update");
			foreach (Routine routine in routines.ToList ()) {
				if (!routine.owner.gameObject.activeInHierarchy)
					routines.Remove (routine);
				else if (routine.frame != frameCount && (routine.wait -= Time.deltaTime) <= 0 && !Step (routine))
					routines.Remove (routine);
			}
			keys.Clear ();
			foreach (GameObject g in doomed.ToList ())
				Kill (g);
			doomed.Clear ();
			if (pendingLevel >= 0)
				Load (pendingLevel);
		}
		// Scripts of active objects, each checked again as it comes, since an earlier one may destroy it.
		static IEnumerable<MonoBehaviour> Live ()
		{
			return objects.ToList ().SelectMany (g => g.components).OfType<MonoBehaviour> ().Where (s => s.gameObject.activeInHierarchy);
		}

		internal static void StartRoutine (MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body, frame = frameCount };
			if (Step (routine))
				routines.Add (routine);
		}
		static bool Step (Routine routine)
		{
			if (!routine.body.MoveNext ())
				return false;
			routine.wait = routine.body.Current is WaitForSeconds wait ? wait.seconds : 0;
			return true;
		}

		internal static void Kill (GameObject g)
		{
			if (g.destroyed)
				return;
			g.destroyed = true;
			foreach (Transform child in g.transform)
				Kill (child.gameObject);
			foreach (Component component in g.components) {
				component.destroyed = true;
				if (component is MonoBehaviour script && script.awake)
					Call (script, "OnDestroy");
			}
			g.transform.parent = null;
			objects.Remove (g);
		}

		// Lifecycle and message methods are private in the scripts, so they are found by name.
		internal static bool Call (MonoBehaviour script, string name, object value = null)
		{
			(Type, string) key = (script.GetType (), name);
			if (!methods.TryGetValue (key, out MethodInfo method))
				methods [key] = method = key.Item1.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			object[] args = method.GetParameters ().Length == 0 ? null : new[] { value };
			method.Invoke (script, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { }
}

namespace UnityEngine.SceneManagement { }
