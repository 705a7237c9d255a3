// Stand-in for the Unity engine (namespace UnityEngine), which is not to be had here: only the members that the
// game's scripts call, and in Host the part of the engine that a host program drives (scenes, frames, clicks).
// Nothing is rendered: GUI calls are recorded as text with their screen rects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Only this flag is set, and only GameObjects are ever checked for it, so destroying a
		/// component changes nothing here, unlike Unity, which removes the component.
		/// </summary>
		public static void Destroy (Object obj) {
			obj.destroyed = true;
		}

		/// <summary>
		/// The clone gets only the name with "(Clone)", the tag, the position and the active state,
		/// plus its own new Transform. This is unlike Unity, whose Instantiate copies every
		/// component and child of the original.
		/// </summary>
		public static GameObject Instantiate (GameObject original) {
			var clone = new GameObject(original.name + "(Clone)");
			clone.tag = original.tag;
			clone.transform.position = original.transform.position;
			clone.SetActive(original.activeSelf);
			return clone;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component>();

		// Like the engine, a new object joins the scene that is loaded; LoadLevel drops them all.
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Awake is not called here but at the start of the next Host.Frame, unlike Unity, which
		/// calls it during AddComponent on an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Any tag is accepted and an unknown one gives an empty array, unlike Unity, which throws
		/// for a tag not defined in the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Host.objects.Where(o => o.tag == tag && o.activeSelf && !o.destroyed).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class Camera : Component {
		public static Camera main {
			get { return Host.objects.Where(o => o.tag == "MainCamera" && !o.destroyed).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) {
			Host.Step(new Host.Timer { owner = this, routine = routine });
		}

		public void Invoke (string methodName, float time) {
			Host.timers.Add(new Host.Timer { owner = this, method = methodName, due = Time.time + time });
		}

		public static void print (object message) {
			Debug.Log(message);
		}

		internal void Call (string method) {
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString () {
			return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
		}
	}

	// Rotation is not applied: the scripts pass only Quaternion.identity.
	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	// Translation and scale only, enough for the GUI's scaling.
	public struct Matrix4x4 {
		Vector3 translation, scale;

		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s) {
			return new Matrix4x4 { translation = pos, scale = s };
		}

		internal Rect ToScreen (Rect r) {
			return new Rect(translation.x + scale.x * r.x, translation.y + scale.y * r.y, scale.x * r.width, scale.y * r.height);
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

		public override string ToString () {
			return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {width:0.##}, {height:0.##})");
		}
	}

	public class Texture : Object {
	}

	public class GUIStyle {
		public string name;
	}

	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));

		public static void DrawTexture (Rect position, Texture image) {
			Host.Draw("texture", image.name, "", position);
		}

		public static void Label (Rect position, string text, GUIStyle style) {
			Host.Draw("label", style.name, text, position);
		}

		// True when this pass holds the host's click inside the button's screen rect; the click is used up.
		public static bool Button (Rect position, string text, GUIStyle style) {
			var r = Host.Draw("button", style.name, text, position);
			if (Host.click is var (cx, cy) && cx >= r.x && cx < r.x + r.width && cy >= r.y && cy < r.y + r.height) {
				Host.click = null;
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Values live only in this dictionary for as long as the process runs, unlike Unity, which
	/// keeps them between runs.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt (string key) {
			return ints.TryGetValue(key, out var value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static int frameCount;
		internal static float time;
	}

	public static class Screen {
		public static int width = 1280, height = 800;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; } = -1;

		public static string loadedLevelName {
			get { return Host.scenes[loadedLevel].name; }
		}

		public static void LoadLevel (int index) {
			if (Host.inFrame) {
				Host.pendingLevel = index;
			} else {
				Host.Load(index);
			}
		}

		public static void LoadLevel (string name) {
			LoadLevel(Host.scenes.FindIndex(s => s.name == name));
		}
	}

	public enum AndroidActivityIndicatorStyle {
		Large
	}

	// No device: the activity indicator is not shown.
	public static class Handheld {
		public static void SetActivityIndicatorStyle (AndroidActivityIndicatorStyle style) {
		}

		public static void StartActivityIndicator () {
		}
	}

	// The host's side of the engine: scenes in build order, frames, clicks, and what the last frame drew.
	public static class Host {
		const float frameTime = 1 / 30f;
		public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<string> draws = new List<string>();
		public static (float x, float y)? click;
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static bool inFrame;
		internal static int? pendingLevel;

		internal class Timer {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string method;
			public float due;
		}

		internal static void Load (int index) {
			if (index < 0 || index >= scenes.Count) {
				throw new ArgumentException("No scene " + index + " in the build.");
			}
			objects.Clear();
			timers.Clear();
			Application.loadedLevel = index;
			scenes[index].build();
		}

		// Runs frames for this many seconds of real time.
		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round(seconds / frameTime); i++) {
				Frame();
			}
		}

		public static void Frame () {
			inFrame = true;
			foreach (var b in Behaviours().Where(b => !b.awoken)) {
				b.awoken = true;
				b.Call("Awake");
			}
			foreach (var b in Behaviours().Where(b => !b.started)) {
				b.started = true;
				b.Call("Start");
			}
			foreach (var b in Behaviours()) {
				b.Call("Update");
			}
			Time.time += frameTime * Time.timeScale;
			foreach (var t in timers.ToList()) {
				if (t.owner.gameObject.destroyed) {
					timers.Remove(t);
				} else if (t.due <= Time.time) {
					timers.Remove(t);
					if (t.method != null) {
						t.owner.Call(t.method);
					} else {
						Step(t);
					}
				}
			}
			draws.Clear();
			foreach (var b in Behaviours()) {
				b.Call("OnGUI");
			}
			click = null;
			objects.RemoveAll(o => o.destroyed);
			Time.frameCount++;
			inFrame = false;
			if (pendingLevel is int level) {
				pendingLevel = null;
				Load(level);
			}
		}

		// Runs a coroutine up to its next yield; a WaitForSeconds puts it back on scaled time.
		internal static void Step (Timer t) {
			if (t.routine.MoveNext()) {
				t.due = Time.time + ((t.routine.Current as WaitForSeconds)?.seconds ?? 0);
				timers.Add(t);
			}
		}

		internal static Rect Draw (string kind, string name, string text, Rect position) {
			var r = GUI.matrix.ToScreen(position);
			draws.Add(kind + " " + name + " \"" + text + "\" " + r);
			return r;
		}

		static List<MonoBehaviour> Behaviours () {
			return objects.Where(o => o.activeSelf && !o.destroyed).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}
	}
}
