// Stand-in for the engine (UnityEngine), not the engine itself: only the members that the scripts and the host
// call. No renderer and no physics. Objects live in one scene; Engine runs their frames, loads scenes through the
// host's builder and records what OnGUI drew; the host (example/) hands it touches and button presses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object {
		public virtual string name { get; set; }

		public static Object Instantiate (Object original) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = source.Clone ();
			return original is Component ? clone.components[source.components.IndexOf ((Component)original)] : clone;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			Object clone = Instantiate (original);
			Transform t = clone is GameObject ? ((GameObject)clone).transform : ((Component)clone).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}

		/// <summary>
		/// Takes effect at once and ignores anything but a GameObject. Unity, by contrast, also
		/// destroys a component passed to it and defers destruction until the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject go = obj as GameObject;
			if (go != null) {
				go.transform.parent = null;
				Engine.roots.Remove (go);
				go.SetActive (false);
			}
		}

		/// <summary>
		/// A component argument fails the cast here, while Unity accepts a component and keeps its
		/// GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).kept = true;
		}

		public override string ToString () {
			return name + " (" + GetType ().FullName + ")";
		}

		internal Object Copy () {
			return (Object)MemberwiseClone ();
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public bool activeSelf = true;
		public string tag = "Untagged";

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.roots.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture> (); } }
		public GUIText guiText { get { return GetComponent<GUIText> (); } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () where T : Component {
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (string className) {
			return AddComponent (AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (className)).First (t => t != null));
		}

		Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public static GameObject Find (string name) {
			return Engine.Objects (true).FirstOrDefault (o => o.name == name);
		}

		internal GameObject Clone () {
			GameObject clone = new GameObject (name) { activeSelf = activeSelf, tag = tag };
			clone.transform.position = transform.position;
			clone.transform.rotation = transform.rotation;
			foreach (Component c in components.Skip (1)) {
				// A shallow field copy: references to other objects are not redirected to their
				// clones. Unity's Instantiate remaps references inside the copied hierarchy.
				Component copy = (Component)c.Copy ();
				copy.gameObject = clone;
				if (copy is Behaviour) ((Behaviour)copy).started = false;
				clone.components.Add (copy);
			}
			foreach (Transform child in transform)
				child.gameObject.Clone ().transform.parent = clone.transform;
			return clone;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture> (); } }
		public Light light { get { return GetComponent<Light> (); } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour {
		public static void print (object message) {
			Engine.log.WriteLine (message);
		}
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();
		public Vector3 position;
		public Quaternion rotation;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove (this); else Engine.roots.Remove (gameObject);
				parentTransform = value;
				if (value != null) value.children.Add (this); else Engine.roots.Add (gameObject);
			}
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			Vector3 e = rotation.eulerAngles;
			rotation = Quaternion.Euler (e.x + xAngle, e.y + yAngle, e.z + zAngle);
		}

		public IEnumerator GetEnumerator () {
			return children.ToList ().GetEnumerator ();
		}
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;

		// The object's position is in viewport units; the inset is in pixels from that point.
		public Rect GetScreenRect () {
			Vector3 p = transform.position;
			return new Rect (p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	public class Texture : Object {
		public int width;
		public int height;
	}

	public class Texture2D : Texture {
		Color[] pixels;
		Color[] applied;

		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
			applied = new Color[width * height];
		}

		public void SetPixel (int x, int y, Color color) {
			pixels[y * width + x] = color;
		}

		public void Apply () {
			pixels.CopyTo (applied, 0);
		}

		// What a draw of this texture shows: its name and its first applied pixel.
		public override string ToString () {
			return (name + " " + applied[0]).Trim ();
		}
	}

	public class Light : Behaviour {
		public Color color;
		public LightShadows shadows;
		public float shadowStrength;
	}

	public enum LightShadows { None, Hard, Soft }

	public class Canvas : Behaviour {
	}

	public class Collider : Component {
	}

	public class Collision {
		public Collider collider;
	}

	public class Material : Object {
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

		public Vector3 (float x, float y) : this (x, y, 0) {
		}

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	// Holds the Euler angles it was made from.
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3 (x, y, z) };
		}

		public static Quaternion Euler (Vector3 euler) {
			return new Quaternion { eulerAngles = euler };
		}
	}

	public struct Color {
		public float r, g, b, a;
		public static Color white { get { return new Color (1, 1, 1, 1); } }

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString () {
			return string.Format ("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color (Color32 c) {
			return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 center { set { x = value.x - width / 2; y = value.y - height / 2; } }

		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString () {
			return string.Format ("({0}, {1}, {2}, {3})", x, y, width, height);
		}
	}

	// Padding is kept by nothing: there is no renderer.
	public class RectOffset {
		public RectOffset (int left, int right, int top, int bottom) {
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		public static int touchCount { get { return Engine.touches.Length; } }

		public static Touch GetTouch (int index) {
			return Engine.touches[index];
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1280 by 720, unlike Unity, where these report the actual screen.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class AudioListener {
		public static float volume = 1;
		public static bool pause;
	}

	public static class Application {
		public static int loadedLevel { get { return Engine.sceneNames.IndexOf (loadedLevelName); } }
		public static string loadedLevelName { get; internal set; }

		// Takes effect at the end of the frame.
		public static void LoadLevel (string name) {
			Engine.loading = name;
		}

		public static void LoadLevel (int index) {
			LoadLevel (Engine.sceneNames[index]);
		}

		public static void OpenURL (string url) {
			Engine.log.WriteLine ("url " + url);
		}

		public static void Quit () {
			Engine.log.WriteLine ("quit");
			Engine.quit = true;
		}
	}

	public static class PlayerPrefs {
		public static int GetInt (string key) {
			object v;
			return Engine.prefs.TryGetValue (key, out v) && v is int ? (int)v : 0;
		}

		public static void SetInt (string key, int value) {
			Engine.prefs[key] = value;
		}

		public static string GetString (string key) {
			object v;
			return Engine.prefs.TryGetValue (key, out v) ? v as string ?? "" : "";
		}

		public static void SetString (string key, string value) {
			Engine.prefs[key] = value;
		}

		public static bool HasKey (string key) {
			return Engine.prefs.ContainsKey (key);
		}
	}

	public static class Resources {
		public static Object Load (string path, Type systemTypeInstance) {
			Object o;
			return Engine.resources.TryGetValue (path, out o) && systemTypeInstance.IsInstanceOfType (o) ? o : null;
		}

		public static Object[] FindObjectsOfTypeAll (Type type) {
			return Engine.Objects (false).SelectMany (o => o.components).Where (type.IsInstanceOfType).ToArray ();
		}
	}

	public static class RenderSettings {
		public static Color ambientLight;
		public static Material skybox;
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState ();
		public RectOffset padding;
	}

	public class GUISkin {
		public GUIStyle button = new GUIStyle ();
	}

	public static class GUI {
		public delegate void WindowFunction (int id);
		public static GUISkin skin = new GUISkin ();

		public static void DrawTexture (Rect position, Texture image) {
			Engine.drawn.Add ("texture " + position + " " + image);
		}
	}

	public class GUILayoutOption {
	}

	public static class GUILayout {
		public static Rect Window (int id, Rect screenRect, GUI.WindowFunction func, string text) {
			Engine.drawn.Add ("window " + screenRect);
			func (id);
			return screenRect;
		}

		public static void Label (string text, GUIStyle style) {
			Engine.drawn.Add ("label " + text.Trim ());
		}

		public static bool Button (string text, params GUILayoutOption[] options) {
			Engine.drawn.Add ("button " + text);
			// Returns true when the host's chosen text matches this label, not on a mouse click as
			// in Unity.
			return text == Engine.pressed;
		}

		public static GUILayoutOption Height (float height) {
			return new GUILayoutOption ();
		}
	}

	// The engine's own part, for the host: the scene, its frames and scene loads.
	public static class Engine {
		public static TextWriter log = Console.Out;
		internal static List<GameObject> roots = new List<GameObject> ();
		public static List<string> sceneNames = new List<string> ();
		public static Action<string> buildScene;
		public static SortedDictionary<string, object> prefs = new SortedDictionary<string, object> ();
		public static Dictionary<string, Object> resources = new Dictionary<string, Object> ();
		public static Touch[] touches = new Touch[0];
		public static string pressed;
		public static List<string> drawn = new List<string> ();
		public static bool quit;
		public static bool loaded;
		internal static string loading;

		public static void NewGame (TextWriter output) {
			log = output;
			roots.Clear ();
			prefs.Clear ();
			quit = false;
			loading = null;
		}

		// Takes a built object and its children out of the scene, to serve as a prefab.
		public static T Prefab<T> (T o) where T : Object {
			roots.Remove (o as GameObject ?? ((Component)(Object)o).gameObject);
			return o;
		}

		public static IEnumerable<GameObject> Objects (bool activeOnly) {
			return Walk (roots.ToList (), activeOnly);
		}

		static IEnumerable<GameObject> Walk (IEnumerable<GameObject> list, bool activeOnly) {
			foreach (GameObject o in list)
				if (o.activeSelf || !activeOnly) {
					yield return o;
					foreach (GameObject c in Walk (o.transform.Cast<Transform> ().Select (t => t.gameObject), activeOnly))
						yield return c;
				}
		}

		// Calls a script's message (public or private) if it has one; an exception is printed, as the engine logs it.
		public static void Call (Component c, string method, params object[] args) {
			MethodInfo m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				if (m != null) m.Invoke (c, args);
			} catch (TargetInvocationException e) {
				log.WriteLine ("error " + e.InnerException);
			}
		}

		/// <summary>
		/// Only Start, Update, LateUpdate and OnGUI are called, so Awake, OnEnable and FixedUpdate
		/// never run, unlike in Unity. deltaTime is also the given step, not scaled by
		/// Time.timeScale as Unity scales it.
		/// </summary>
		public static void Frame (float seconds) {
			Time.deltaTime = seconds;
			List<Behaviour> list = Objects (true).SelectMany (o => o.components.OfType<Behaviour> ()).ToList ();
			Func<Behaviour, bool> live = b => b.enabled && b.gameObject.activeInHierarchy;
			foreach (Behaviour b in list)
				if (!b.started && live (b)) {
					b.started = true;
					Call (b, "Start");
				}
			foreach (string message in new[] { "Update", "LateUpdate" })
				foreach (Behaviour b in list)
					if (b.started && live (b)) Call (b, message);
			drawn.Clear ();
			foreach (Behaviour b in list)
				if (live (b)) Call (b, "OnGUI");
			touches = new Touch[0];
			pressed = null;
			loaded = loading != null;
			if (loaded) {
				roots.RemoveAll (o => !o.kept);
				Application.loadedLevelName = loading;
				loading = null;
				log.WriteLine ("scene " + Application.loadedLevelName);
				buildScene (Application.loadedLevelName);
			}
		}
	}
}
