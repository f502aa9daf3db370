// The start: does the engine's part. It builds the three levels from the scripts in src/, reads typed
// commands (wait S, key escape, click X Y, trigger TAG) and after each prints what is on screen.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	// Textures, skins and clips are blank placeholders named after the fields that hold them.
	static T Add<T> (GameObject gameObject) where T : MonoBehaviour, new()
	{
		var behaviour = gameObject.AddComponent<T> ();
		// GetFields with no flags returns public fields only. A public field named splashTexture
		// is therefore reported by GUI.DrawTexture as "splashTexture".
		foreach (var field in typeof (T).GetFields ()) {
			if (field.FieldType == typeof (Texture))
				field.SetValue (behaviour, new Texture { name = field.Name });
			if (field.FieldType == typeof (AnimationClip))
				field.SetValue (behaviour, new AnimationClip { name = field.Name });
			if (field.FieldType == typeof (GUISkin))
				field.SetValue (behaviour, new GUISkin { customStyles = Enumerable.Range (0, 22).Select (i => new GUIStyle { name = i.ToString () }).ToArray () });
		}
		return behaviour;
	}

	public static void Build (int level)
	{
		if (level == 0)
			Add<splashscreen> (new GameObject ("Splash"));
		if (level == 1) {
			var menu = new GameObject ("Menu");
			menu.AddComponent<AudioSource> ();
			Add<mainmenu> (menu);
			var eric = new GameObject ("Eric");
			var walker = eric.AddComponent<hoMove> ();
			walker.speed = 1;
			// Eric starts at the origin and walks 1 unit to (1, 0, 0), then 1 unit to (1, 0, 1).
			// At speed 1 the path takes about 2 s.
			walker.waypoints = new[] { new Vector3 (1, 0, 0), new Vector3 (1, 0, 1) };
			eric.AddComponent<Animation> ();
			Add<menuplayer> (eric);
		}
		if (level == 2) {
			var boat = new GameObject ("Boat");
			Add<Boatcontroller> (boat).textfadein1 = new GameObject ("Message");
			var track = Add<trackInstantiation> (boat);
			for (int i = 0; i < track.Track.Length; i++) {
				// Prefabs are assets, not scene objects.
				track.Track [i] = new GameObject ("Track" + i);
				// Taking it out of the list keeps it out of Print, GameObject.Find and the frame
				// loop. Instantiate still reads its name and tag.
				Engine.objects.Remove (track.Track [i]);
			}
			Add<GameUI> (new GameObject ("GameUI"));
		}
	}

	public static void Main ()
	{
		Engine.build = Build;
		Engine.Load (0);
		// The loop ends at end of input, or once Application.Quit has set Engine.quit.
		for (string line; !Engine.quit && (line = Console.ReadLine ()) != null;) {
			var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			// For example, "wait 1" runs Math.Round(1 / 0.02) = 50 frames.
			if (words.Length == 2 && words [0] == "wait")
				Engine.Run (float.Parse (words [1]));
			else if (words.Length == 2 && words [0] == "key" && Enum.TryParse (words [1], true, out KeyCode key))
				Engine.Press (key);
			else if (words.Length == 3 && words [0] == "click")
				Engine.Click (float.Parse (words [1]), float.Parse (words [2]));
			else if (words.Length == 2 && words [0] == "trigger")
				Engine.Trigger (words [1]);
			else {
				Console.WriteLine ("commands: wait S, key escape, click X Y, trigger TAG");
				continue;
			}
			Print ();
		}
	}

	static void Print ()
	{
		Console.WriteLine ($"level {Engine.level}, time {Time.time:0.00}, time scale {Time.timeScale}, volume {AudioListener.volume}, pause {AudioListener.pause}");
		Console.WriteLine ("settings " + string.Join (", ", new[] { "SoundOn", "DualMode", "GyroOn" }.Select (k => k + " " + PlayerPrefs.GetString (k))));
		foreach (var drawn in GUI.drawn)
			Console.WriteLine ($"  drawn {drawn.what} {drawn.rect}");
		foreach (var o in Engine.objects) {
			var plays = o.GetComponent<Animation> ()?.playing ?? (o.GetComponent<AudioSource> ()?.isPlaying == true ? "music" : null);
			Console.WriteLine ($"  object {o.name}, active {o.activeSelf}, at {o.transform.position}" + (plays == null ? "" : ", plays " + plays));
		}
		foreach (var e in Engine.events)
			Console.WriteLine ("  event " + e);
		Engine.events.Clear ();
	}
}
