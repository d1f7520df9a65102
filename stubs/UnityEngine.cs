// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): not the
// engine, only the members the game's scripts call, written from those calls, plus a small host side
// (Engine) that runs frames, loads scenes and prints the screen for the start and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public float this [int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	// Holds the Euler angles in degrees; nothing here needs more of a rotation than that.
	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color red { get { return new Color (1, 0, 0, 1); } }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	/// <summary>
	/// Only Escape is defined here, unlike Unity's full key list, so "key" with any other name
	/// fails to parse.
	/// </summary>
	public enum KeyCode { Escape }

	public class Object {
		public string name { get; set; }

		/// <summary>
		/// The copy is always made active here, unlike Unity, which keeps the original's active
		/// state. Only a GameObject can be copied.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = Engine.Copy (original as GameObject, null);
			copy.activeSelf = true;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Refresh (copy);
			return copy as T;
		}

		/// <summary>
		/// Only a GameObject can be destroyed here, since the cast throws for a component; Unity
		/// removes a destroyed component from its object.
		/// </summary>
		public static void Destroy (Object obj)
		{
			Engine.destroyed.Add ((GameObject)obj);
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			((GameObject)obj).kept = true;
		}

		public static Object[] FindObjectsOfType (Type type)
		{
			var found = Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.Cast<Object> ().Prepend (o)).Where (type.IsInstanceOfType).ToArray ();
			var result = (Object[])Array.CreateInstance (type, found.Length);
			found.CopyTo (result, 0);
			return result;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool kept, gone;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			components.Add (new Transform { gameObject = this });
			Engine.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && !gone && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
			Engine.Refresh (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			Engine.Refresh (this);
			return component;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy)
				return new T[0];
			return components.OfType<T> ().Concat (transform.children.SelectMany (c => c.gameObject.GetComponentsInChildren<T> (includeInactive))).ToArray ();
		}

		// Calls the method, private or public, on each script of the object; the argument is left
		// out for a method that takes none.
		public void SendMessage (string methodName, object value = null)
		{
			// A method name that no script has is skipped silently here, unlike Unity, whose
			// SendMessage logs an error by default when nothing receives it.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ()) {
				MethodInfo method = Engine.Method (script, methodName);
				if (method == null)
					continue;
				ParameterInfo[] parameters = method.GetParameters ();
				method.Invoke (script, parameters.Length == 0 ? null : new[] { Convert.ChangeType (value, parameters [0].ParameterType) });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) { return gameObject.GetComponentsInChildren<T> (includeInactive); }
		public bool CompareTag (string tag) { return gameObject.tag == tag; }

		public T GetComponentInParent<T> ()
		{
			T found = GetComponent<T> ();
			return found != null || transform.parent == null ? found : transform.parent.GetComponentInParent<T> ();
		}

		internal Component CopyTo (GameObject owner)
		{
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			if (copy is MonoBehaviour script)
				script.awoken = script.live = script.started = false;
			return copy;
		}

		// What the screen print shows of this component.
		internal virtual string Show () { return ""; }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, live, started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = this, routine = routine };
			if (Engine.Step (coroutine))
				Engine.coroutines.Add (coroutine);
			return coroutine;
		}

		public Coroutine StartCoroutine (string methodName)
		{
			Coroutine coroutine = StartCoroutine ((IEnumerator)Engine.Method (this, methodName).Invoke (this, null));
			coroutine.name = methodName;
			return coroutine;
		}

		public void StopCoroutine (string methodName)
		{
			Engine.coroutines.RemoveAll (c => c.owner == this && c.name == methodName);
		}

		public static void print (object message) { Debug.Log (message); }
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal float until;
		internal int frame;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform> ();
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion rotation;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// The parent's position is added without its rotation or scale here, unlike Unity.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }

		public Vector3 forward {
			get {
				float pitch = rotation.eulerAngles.x * (float)Math.PI / 180, yaw = rotation.eulerAngles.y * (float)Math.PI / 180;
				return new Vector3 ((float)(Math.Cos (pitch) * Math.Sin (yaw)), (float)-Math.Sin (pitch), (float)(Math.Cos (pitch) * Math.Cos (yaw)));
			}
		}

		public void SetParent (Transform newParent)
		{
			Vector3 world = position;
			if (parent != null)
				parent.children.Remove (this);
			parent = newParent;
			if (parent != null)
				parent.children.Add (this);
			position = world;
			Engine.Refresh (gameObject);
		}

		public void Rotate (float x, float y, float z)
		{
			rotation.eulerAngles = rotation.eulerAngles + new Vector3 (x, y, z);
		}
	}

	public class Material : Object { }

	public class MeshRenderer : Component {
		public bool enabled = true;
	}

	public class Animation : Behaviour {
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Animator : Behaviour { }

	public class AudioSource : Behaviour {
		public bool loop;
		// The length of the clip, which is a blank placeholder here.
		public float length = 1;
		bool playing;
		float startedAt;
		public bool isPlaying { get { return playing && (loop || Engine.realTime - startedAt < length); } }
		public void Play () { playing = true; startedAt = Engine.realTime; }
		public void Stop () { playing = false; }
		internal override string Show () { return isPlaying ? " (playing)" : ""; }
	}

	public class ParticleSystem : Component {
		public float startSize = 1, startSpeed = 1, startLifetime = 1;
		public bool isPlaying, emitting = true;
		public EmissionModule emission { get { return new EmissionModule { system = this }; } }
		/// <summary>
		/// Clear does nothing here, while Unity's removes the live particles.
		/// </summary>
		public void Clear () { }
		public void Play () { isPlaying = true; }

		public struct EmissionModule {
			internal ParticleSystem system;
			public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
		}
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	// An axis-aligned box of the given size around its transform's position.
	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;

		// Where the line from a to b first meets the box, as a fraction of the line; infinity for a miss.
		internal float Enter (Vector3 a, Vector3 b)
		{
			float near = 0, far = 1;
			for (int i = 0; i < 3; i++) {
				float low = transform.position [i] - size [i] / 2, high = transform.position [i] + size [i] / 2, d = b [i] - a [i];
				if (d == 0) {
					if (a [i] < low || a [i] > high)
						return float.PositiveInfinity;
					continue;
				}
				float t1 = (low - a [i]) / d, t2 = (high - a [i]) / d;
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			return near <= far ? near : float.PositiveInfinity;
		}

		internal bool Overlaps (BoxCollider other)
		{
			for (int i = 0; i < 3; i++)
				if (Math.Abs (transform.position [i] - other.transform.position [i]) > (size [i] + other.size [i]) / 2)
					return false;
			return true;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		/// <summary>
		/// useGravity starts false here, while Unity's Rigidbody starts with gravity on.
		/// </summary>
		public bool useGravity;

		// A force over one physics step of 0.02 s on a mass of 1.
		public void AddForce (Vector3 force) { velocity = velocity + force * 0.02f; }
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		// The nearest box that is not a trigger on the line from start to end.
		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit ();
			float nearest = float.PositiveInfinity;
			foreach (BoxCollider box in Engine.Live<BoxCollider> ().Where (b => !b.isTrigger)) {
				float t = box.Enter (start, end);
				if (t < nearest) {
					nearest = t;
					hitInfo.transform = box.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	/// <summary>
	/// Values live only in memory for this run, and only ints are stored, unlike Unity, which saves
	/// preferences to disk.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue = 0) { return ints.TryGetValue (key, out int value) ? value : defaultValue; }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Time {
		public static float timeScale = 1, time, deltaTime;
	}

	public static class Random {
		static System.Random generator = new System.Random ();
		public static int Range (int min, int max) { return generator.Next (min, max); }
		public static float Range (float min, float max) { return min + (float)generator.NextDouble () * (max - min); }
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp (t, 0, 1); }
	}

	public static class Debug {
		public static void Log (object message) { Engine.Print (message + ""); }
		public static void LogError (object message) { Engine.Print ("Error: " + message); }
		/// <summary>
		/// Nothing is drawn here, while Unity draws the line in the scene view.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
	}

	public static class Application {
		public static void OpenURL (string url) { Engine.Print ("OpenURL " + url); }

		public static void Quit ()
		{
			Engine.Print ("Quit");
			Engine.quit = true;
		}
	}

	public static class Resources {
		/// <summary>
		/// Nothing is unloaded here, while Unity frees unused assets and returns an operation to
		/// wait on.
		/// </summary>
		public static void UnloadUnusedAssets () { }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Input {
		public static bool GetKeyDown (KeyCode key) { return Engine.keys.Contains (key); }
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState ();
	}

	public class GUISkin {
		public GUIStyle button = new GUIStyle ();
	}

	public static class GUI {
		public static GUISkin skin = new GUISkin ();

		// Drawn buttons show in the screen print; one is pressed when this frame's click is inside it.
		public static bool Button (Rect position, string text, GUIStyle style)
		{
			Engine.buttons.Add (text);
			(float x, float y) = Engine.click ?? (-1, -1);
			return x >= position.x && x <= position.x + position.width && y >= position.y && y <= position.y + position.height;
		}
	}

	public class AndroidJavaObject {
		protected string className;

		/// <summary>
		/// The call is only printed here; Unity calls the static Java method.
		/// </summary>
		public void CallStatic (string methodName, params object[] args)
		{
			Engine.Print ("Android " + className + "." + methodName + "(" + string.Join (", ", args) + ")");
		}

		/// <summary>
		/// The field is only printed and the type's default is returned here; Unity reads the Java
		/// static field.
		/// </summary>
		public T GetStatic<T> (string fieldName)
		{
			Engine.Print ("Android " + className + "." + fieldName);
			return default (T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) { this.className = className; }
	}

	// The host side: the frames, the scene loads and the screen print.
	public static class Engine {
		public const float frameTime = 0.02f;
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<GameObject> destroyed = new List<GameObject> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)> ();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static (float, float)? click;
		public static List<string> buttons = new List<string> (), log = new List<string> ();
		public static Action<string> builder;
		public static string sceneToLoad;
		public static bool quit, building;
		public static float realTime;
		static int frameCount;

		public static void Print (string line)
		{
			log.Add (line);
			Console.WriteLine (line);
		}

		public static List<T> Live<T> ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToList ();
		}

		// Brings the scripts of the object and its children in line with whether each is active in
		// the hierarchy: Awake once and OnEnable on the way in, OnDisable and the end of its
		// coroutines on the way out.
		internal static void Refresh (GameObject gameObject)
		{
			if (building)
				return;
			foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour> ().ToList ()) {
				if (gameObject.activeInHierarchy && !script.live) {
					script.live = true;
					if (!script.awoken) {
						script.awoken = true;
						Call (script, "Awake");
					}
					Call (script, "OnEnable");
				} else if (!gameObject.activeInHierarchy && script.live) {
					script.live = false;
					coroutines.RemoveAll (c => c.owner == script);
					Call (script, "OnDisable");
				}
			}
			foreach (Transform child in gameObject.transform.children.ToList ())
				Refresh (child.gameObject);
		}

		// A script's method by name, private or public.
		internal static MethodInfo Method (MonoBehaviour script, string methodName)
		{
			return script.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		static void Call (MonoBehaviour script, string methodName, params object[] args)
		{
			MethodInfo method = Method (script, methodName);
			if (method != null)
				method.Invoke (script, args);
		}

		static void CallAll (string methodName)
		{
			foreach (MonoBehaviour script in Live<MonoBehaviour> ())
				if (script.live && script.enabled && script.started)
					Call (script, methodName);
		}

		internal static GameObject Copy (GameObject original, Transform parent)
		{
			bool wasBuilding = building;
			building = true;
			var copy = new GameObject (original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.SetParent (parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localScale = original.transform.localScale;
			copy.components.AddRange (original.components.Skip (1).Select (c => c.CopyTo (copy)));
			foreach (Transform child in original.transform.children)
				Copy (child.gameObject, copy.transform);
			building = wasBuilding;
			return copy;
		}

		// Runs a coroutine to its next yield; false once it has ended.
		internal static bool Step (Coroutine coroutine)
		{
			if (!coroutine.routine.MoveNext ())
				return false;
			var wait = coroutine.routine.Current as WaitForSeconds;
			coroutine.until = Time.time + (wait == null ? 0 : wait.seconds);
			coroutine.frame = frameCount;
			return true;
		}

		public static void Frame ()
		{
			Time.deltaTime = frameTime * Time.timeScale;
			buttons.Clear ();
			foreach (MonoBehaviour script in Live<MonoBehaviour> ())
				if (script.live && script.enabled && !script.started) {
					script.started = true;
					Call (script, "Start");
				}
			CallAll ("Update");
			foreach (Rigidbody body in Live<Rigidbody> ()) {
				if (body.useGravity)
					body.velocity.y -= 9.81f * Time.deltaTime;
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
			}
			List<BoxCollider> boxes = Live<BoxCollider> ();
			foreach (BoxCollider trigger in boxes.Where (b => b.isTrigger))
				foreach (BoxCollider other in boxes.Where (b => b != trigger)) {
					if (!trigger.Overlaps (other))
						touching.Remove ((trigger, other));
					else if (touching.Add ((trigger, other)))
						foreach (MonoBehaviour script in trigger.gameObject.components.OfType<MonoBehaviour> ())
							Call (script, "OnTriggerEnter", (Collider)other);
				}
			foreach (Coroutine coroutine in coroutines.ToList ())
				if (coroutines.Contains (coroutine) && coroutine.frame < frameCount && Time.time >= coroutine.until && !Step (coroutine))
					coroutines.Remove (coroutine);
			CallAll ("LateUpdate");
			CallAll ("OnGUI");
			keys.Clear ();
			click = null;
			frameCount++;
			realTime += frameTime;
			Time.time += Time.deltaTime;
			foreach (GameObject gameObject in destroyed.ToList ())
				Remove (gameObject);
			destroyed.Clear ();
			if (sceneToLoad != null)
				Load (sceneToLoad);
		}

		public static void Run (float seconds)
		{
			for (float t = 0; t < seconds - frameTime / 2 && !quit; t += frameTime)
				Frame ();
		}

		static void Remove (GameObject gameObject)
		{
			gameObject.gone = true;
			Refresh (gameObject);
			foreach (Transform part in gameObject.GetComponentsInChildren<Transform> (true))
				objects.Remove (part.gameObject);
			gameObject.transform.SetParent (null);
		}

		// Every object not kept goes, then the builder makes the scene's objects; their scripts wake
		// once the whole scene is built.
		public static void Load (string scene)
		{
			sceneToLoad = null;
			foreach (GameObject gameObject in objects.Where (o => o.transform.parent == null && !o.kept).ToList ())
				Remove (gameObject);
			Print ("Scene " + scene);
			List<GameObject> before = objects.ToList ();
			building = true;
			builder (scene);
			building = false;
			foreach (GameObject gameObject in objects.Except (before).Where (o => o.transform.parent == null).ToList ())
				Refresh (gameObject);
		}

		// Ends every object, kept ones too, and sets the engine's state back, for the tests.
		public static void Reset ()
		{
			foreach (GameObject gameObject in objects.Where (o => o.transform.parent == null).ToList ())
				Remove (gameObject);
			sceneToLoad = null;
			coroutines.Clear ();
			destroyed.Clear ();
			touching.Clear ();
			log.Clear ();
			PlayerPrefs.DeleteAll ();
			Time.timeScale = 1;
			AudioListener.volume = 1;
			quit = false;
		}

		public static void Send (string objectName, string methodName, object value = null)
		{
			GameObject target = GameObject.Find (objectName);
			if (target == null)
				Print ("No active object " + objectName);
			else
				target.SendMessage (methodName, value);
			Frame ();
		}

		// The renderer's stand-in: the active hierarchy, one object a line, and the GUI buttons.
		public static string Screen ()
		{
			var screen = new StringBuilder ();
			foreach (GameObject root in objects.Where (o => o.transform.parent == null))
				Show (root, 0, screen);
			foreach (string button in buttons)
				screen.AppendLine ("[" + button + "]");
			return screen.ToString ();
		}

		static void Show (GameObject gameObject, int depth, StringBuilder screen)
		{
			if (!gameObject.activeInHierarchy)
				return;
			screen.AppendLine (new string (' ', depth * 2) + gameObject.name + string.Concat (gameObject.components.Select (c => c.Show ())));
			foreach (Transform child in gameObject.transform.children)
				Show (child.gameObject, depth + 1, screen);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		internal override string Show () { return " \"" + text + "\""; }
	}

	public class Image : Behaviour {
		public float fillAmount = 1;
		public Color color = Color.white;
		internal override string Show () { return " fill " + fillAmount; }
	}

	public class Button : Behaviour {
		public bool interactable = true;
		internal override string Show () { return interactable ? "" : " [off]"; }
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// The scene is loaded at the end of the frame.
		public static void LoadScene (string sceneName) { Engine.sceneToLoad = sceneName; }
	}
}
