// Stand-in for the Unity engine (namespace UnityEngine), which is not on this machine: only the members
// the scripts in src/ call, plus Engine, a small frame loop of its own that the start and the tests drive.
// Nothing is rendered: GUI keeps what the last OnGUI drew, and calls that reach outside the game are recorded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Removes a GameObject from the scene at once, and ignores anything else. Unity instead
		/// destroys an object only after the current Update loop, and destroying a component there
		/// removes that component.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj is GameObject gameObject)
				Engine.objects.Remove (gameObject);
		}

		// Prefabs here hold no components: a clone copies the name and tag and takes the position.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var clone = new GameObject (original.name + "(Clone)") { tag = ((GameObject)original).tag };
			clone.transform.position = position;
			return clone;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		public List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add (this);
		}

		public void SetActive (bool value) { activeSelf = value; }
		/// <summary>
		/// This stub also finds inactive objects, unlike Unity, whose GameObject.Find returns only
		/// active ones.
		/// </summary>
		public static GameObject Find (string name) { return Engine.objects.Find (o => o.name == name); }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		// Objects here are never rotated, so local and world directions are the same.
		public void Translate (Vector3 translation) { position = position + translation; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void Invoke (string methodName, float time) { Engine.invokes.Add ((this, methodName, Time.time + time)); }
		public bool IsInvoking (string methodName) { return Engine.invokes.Exists (i => i.behaviour == this && i.method == methodName); }
		public void CancelInvoke (string methodName) { Engine.invokes.RemoveAll (i => i.behaviour == this && i.method == methodName); }
		/// <summary>
		/// Writes to standard error, where Unity's print logs through Debug.Log.
		/// </summary>
		public static void print (object message) { Console.Error.WriteLine (message); }
	}

	public class Collider : Component { }
	public class Texture : Object { }
	public class AnimationClip : Object { }
	public class GUIStyle { public string name; }
	public class GUISkin : Object { public GUIStyle[] customStyles; }
	public class AnimationState { public int layer; }
	public class Gyroscope { public bool enabled; }
	public class Event { public static Event current = new Event (); public Vector2 mousePosition; }
	public enum KeyCode { Escape }
	public enum AndroidActivityIndicatorStyle { Large }

	/// <summary>
	/// identity here is the default all-zero struct, unlike Unity's (0, 0, 0, 1).
	/// </summary>
	public struct Quaternion { public static Quaternion identity; }

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 left = new Vector3 (-1, 0, 0);
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator * (Vector3 v, float d) { return new Vector3 (v.x * d, v.y * d, v.z * d); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public override string ToString () { return $"({x}, {y}, {z})"; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
		public override string ToString () { return $"({x}, {y}, {width}, {height})"; }
	}

	public static class Time
	{
		public static float deltaTime, time, timeSinceLevelLoad, timeScale = 1;
	}

	public static class Input
	{
		// Off until the game turns it on, as on a device.
		public static Gyroscope gyro = new Gyroscope ();
		public static bool GetKeyDown (KeyCode key) { return Engine.key == key; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 × 720 screen, where Unity reports the real screen's size.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play () { isPlaying = true; Engine.Record ("AudioSource.Play " + gameObject.name); }
		public void Stop () { isPlaying = false; Engine.Record ("AudioSource.Stop " + gameObject.name); }
	}

	public class Animation : Behaviour
	{
		public string playing;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		public AnimationState this [string name] {
			get {
				// An unknown name creates a new state here, where Unity's indexer returns null.
				if (!states.ContainsKey (name))
					states [name] = new AnimationState ();
				return states [name];
			}
		}

		/// <summary>
		/// Only stores the name. Unity's Play returns false and plays nothing when no clip has that
		/// name.
		/// </summary>
		public void Play (string animation) { playing = animation; }
	}

	// Saved to PlayerPrefs.txt beside the program, one key=value a line, and read back at the next start.
	public static class PlayerPrefs
	{
		static string path = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> values = File.Exists (path)
			? File.ReadLines (path).Select (l => l.Split ('=', 2)).ToDictionary (p => p [0], p => p [1])
			: new Dictionary<string, string> ();

		public static string GetString (string key) { return values.GetValueOrDefault (key, ""); }
		public static void SetString (string key, string value) { values [key] = value; }
		/// <summary>
		/// This is the only write to the file here. Unity also saves PlayerPrefs when the
		/// application quits.
		/// </summary>
		public static void Save () { File.WriteAllLines (path, values.Select (p => p.Key + "=" + p.Value)); }
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static List<(string what, Rect rect)> drawn = new List<(string, Rect)> ();

		public static void DrawTexture (Rect position, Texture image) { drawn.Add ((image.name, position)); }

		public static bool Button (Rect position, string text, GUIStyle style)
		{
			drawn.Add (("button " + style.name, position));
			// Returns true in any click frame whose point lies inside the rect, and the text is
			// ignored. Unity's button reports a press when the mouse is released over it.
			return Engine.click && position.Contains (Event.current.mousePosition);
		}
	}

	public static class Application
	{
		public static void LoadLevel (int index) { Engine.Record ("Application.LoadLevel " + index); Engine.pending = index; }
		public static void Quit () { Engine.Record ("Application.Quit"); Engine.quit = true; }
		public static void OpenURL (string url) { Engine.Record ("Application.OpenURL " + url); }
	}

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle (AndroidActivityIndicatorStyle style) { Engine.Record ("Handheld.SetActivityIndicatorStyle " + style); }
		public static void StartActivityIndicator () { Engine.Record ("Handheld.StartActivityIndicator"); }
		public static void StopActivityIndicator () { Engine.Record ("Handheld.StopActivityIndicator"); }
	}

	// The stand-in's own frame loop, not Unity's API: frames of 1/50 s, key presses, clicks and triggers,
	// level loads through build, and one list of the events that reach outside the game.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject> ();
		public static List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		public static List<string> events = new List<string> ();
		public static Action<int> build;
		public static int level, pending = -1;
		public static KeyCode? key;
		public static bool click, quit;

		public static void Record (string what) { events.Add (what); }

		public static void Load (int index)
		{
			objects.Clear ();
			invokes.Clear ();
			Time.timeSinceLevelLoad = 0;
			level = index;
			pending = -1;
			build (index);
		}

		static List<MonoBehaviour> Live ()
		{
			return objects.Where (o => o.activeSelf).SelectMany (o => o.components).OfType<MonoBehaviour> ().Where (b => b.enabled).ToList ();
		}

		static void Send (MonoBehaviour behaviour, string method, params object[] args)
		{
			behaviour.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (behaviour, args);
		}

		public static void Frame ()
		{
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (var behaviour in Live ().Where (b => !b.started)) {
				behaviour.started = true;
				Send (behaviour, "Start");
			}
			foreach (var behaviour in Live ())
				Send (behaviour, "Update");
			foreach (var due in invokes.Where (i => i.time <= Time.time).ToList ()) {
				invokes.Remove (due);
				if (objects.Contains (due.behaviour.gameObject))
					Send (due.behaviour, due.method);
			}
			GUI.drawn.Clear ();
			foreach (var behaviour in Live ())
				Send (behaviour, "OnGUI");
			key = null;
			click = false;
			if (pending >= 0)
				Load (pending);
		}

		public static void Run (float seconds)
		{
			for (int frames = (int)Math.Round (seconds / 0.02f); frames > 0 && !quit; frames--)
				Frame ();
		}

		public static void Press (KeyCode pressed)
		{
			key = pressed;
			Frame ();
		}

		public static void Click (float x, float y)
		{
			Event.current.mousePosition = new Vector2 (x, y);
			click = true;
			Frame ();
		}

		// As physics would: the collider that was entered, with its tag, goes to the scene's behaviours.
		public static void Trigger (string tag)
		{
			var other = new GameObject (tag) { tag = tag };
			objects.Remove (other);
			var collider = other.AddComponent<Collider> ();
			foreach (var behaviour in Live ())
				Send (behaviour, "OnTriggerEnter", collider);
		}
	}
}
