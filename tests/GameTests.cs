using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's statics are shared, so every test is in this one class and they run one at a time.
public class GameTests
{
	// Builds a level as the start does, with the saved settings given and the engine's statics as at launch.
	static void Start (int level, string soundOn = "True", string dualMode = "True", string gyroOn = "True")
	{
		// The settings are stored before Load, so the scripts' Start methods read them on the
		// first frame.
		PlayerPrefs.SetString ("SoundOn", soundOn);
		PlayerPrefs.SetString ("DualMode", dualMode);
		PlayerPrefs.SetString ("GyroOn", gyroOn);
		Time.timeScale = 1;
		AudioListener.volume = 1;
		AudioListener.pause = false;
		Input.gyro.enabled = false;
		Event.current.mousePosition = new Vector2 ();
		Engine.quit = false;
		// Clearing here keeps events left over from an earlier test out of this test's assertions.
		Engine.events.Clear ();
		Engine.build = Program.Build;
		Engine.Load (level);
	}

	static Rect Drawn (string what)
	{
		// Single throws when the name was drawn zero times or more than once, so calling Drawn
		// alone already asserts that the item was drawn exactly once.
		return GUI.drawn.Single (d => d.what == what).rect;
	}

	// Clicks the middle of what the last OnGUI drew under that name.
	static void Click (string what)
	{
		var rect = Drawn (what);
		// For example, a rect at (10, 20) that is 100 wide and 50 high is clicked at (60, 45).
		Engine.Click (rect.x + rect.width / 2, rect.y + rect.height / 2);
	}

	[Fact]
	public void SplashSetsUpAdsDrawsAndLoadsTheMenu ()
	{
		Start (0);
		// This first frame runs Start, then Update, then OnGUI, so the setup events and the first
		// drawing are both in place.
		Engine.Frame ();
		var manager = AdsManager.SharedObject ();
		Assert.Equal ("ADMOB_BANNER_ID", manager.admobBannerID);
		Assert.Equal ("HEYZAP_PUBLISHER_ID", manager.HeyzapPublisherID);
		Assert.Equal (new[] { "AdsManager.Initialize", "AdsManager.ShowAdmobInterstitial" }, Engine.events);
		Assert.Equal (new Rect (0, 0, 1280, 720), Drawn ("splashTexture"));
		// Counting the first frame, 4.92 s have passed here with level 0 still loaded. After 0.2 s
		// more (5.12 s) level 1 is loaded, so the switch falls between those two times.
		Engine.Run (4.9f);
		Assert.Equal (0, Engine.level);
		Engine.Run (0.2f);
		Assert.Equal (1, Engine.level);
	}

	[Fact]
	public void MenuOpensWithItsSettingsMusicBannerAndIconsInTurn ()
	{
		// SoundOn: a saved "False" stays, anything else becomes "True"; DualMode and GyroOn change only when empty.
		foreach (var saved in new[] { "False", "x", "" }) {
			Start (1, saved, saved, saved);
			Engine.Frame ();
			// Traced: a saved "x" gives SoundOn "True" but keeps DualMode and GyroOn at "x". A
			// saved "" sets all three to "True".
			var sound = saved == "False" ? "False" : "True";
			Assert.Equal (sound, PlayerPrefs.GetString ("SoundOn"));
			Assert.Equal (saved == "" ? "True" : saved, PlayerPrefs.GetString ("DualMode"));
			Assert.Equal (saved == "" ? "True" : saved, PlayerPrefs.GetString ("GyroOn"));
			Assert.Contains (sound == "True" ? "AudioSource.Play Menu" : "AudioSource.Stop Menu", Engine.events);
			Assert.Contains ("AdsManager.ShowBanner", Engine.events);
			Assert.Equal ("title", GUI.drawn [0].what);
		}
		// Each icon grows in its window while the one before becomes a button.
		foreach (var (icon, button) in new[] { ("soundTexture", "button 20"), ("moreTexture", "button 13"), ("shareTexture", "button 16"), ("playTexture", "button 17"), ("title", "button 15") }) {
			// Run(1.8) is 90 frames, and each later step of 0.3 s is 15 frames.
			Engine.Run (icon == "soundTexture" ? 1.8f : 0.3f);
			Drawn (icon);
			Drawn (button);
		}
		var small = Drawn ("button 15");
		// The mouse is moved over the play button without a click. The button is expected at x
		// 750.08 and y 532.8, 179.2 wide and about 176.78 high, that is 179.2 × 146 / 148.
		Event.current.mousePosition = new Vector2 (small.x + 1, small.y + 1);
		Engine.Frame ();
		Assert.Equal (new Rect (1280 * 0.586f, 720 * 0.74f, 1280 * 0.14f, 1280 * 0.14f * 146 / 148), Drawn ("button 15"));
	}

	[Fact]
	public void SoundButtonSwitchesSoundOnAndTheVolumeFollows ()
	{
		Start (1);
		// Three seconds is enough for every icon and button of the menu to have appeared.
		Engine.Run (3);
		// The click is handled in OnGUI, which runs after Update in the same frame. So the volume
		// is checked only after one more frame.
		Click ("button 13");
		Assert.Equal ("False", PlayerPrefs.GetString ("SoundOn"));
		Engine.Frame ();
		Assert.Equal (0, AudioListener.volume);
		Engine.events.Clear ();
		Click ("button 14");
		Assert.Equal ("True", PlayerPrefs.GetString ("SoundOn"));
		// Turning the sound back on is expected to record only the start of the menu's music.
		Assert.Equal (new[] { "AudioSource.Play Menu" }, Engine.events);
		Engine.Frame ();
		Assert.Equal (1, AudioListener.volume);
	}

	[Fact]
	public void SplitScreenAndMotionControlButtonsSwitchTheirSettings ()
	{
		Start (1);
		Engine.Run (3);
		// Each tuple is read as: clicking button 18 sets DualMode to "False", and the next frame
		// draws button 19 in its place. The last step brings back button 20, the first one clicked
		// for GyroOn.
		foreach (var (button, key, value, shown) in new[] { ("18", "DualMode", "False", "19"), ("19", "DualMode", "True", "18"), ("20", "GyroOn", "False", "21"), ("21", "GyroOn", "True", "20") }) {
			Click ("button " + button);
			Assert.Equal (value, PlayerPrefs.GetString (key));
			Engine.Frame ();
			Drawn ("button " + shown);
		}
	}

	[Fact]
	public void MoreOpensTheDeveloperPageAndShareSharesTheStoreAddress ()
	{
		Start (1);
		Engine.Run (3);
		Engine.events.Clear ();
		Click ("button 16");
		// Assert.Single also requires that the click recorded exactly one event.
		Assert.StartsWith ("Application.OpenURL https://play.google.com/store/apps/developer?id=", Assert.Single (Engine.events));
		Engine.events.Clear ();
		Click ("button 17");
		Assert.Matches ("^SocialNetworks.ShareURL .+:\\s+https://play.google.com/store/apps/details\\?id=", Assert.Single (Engine.events));
	}

	[Fact]
	public void PlayHidesTheAdsShowsTheChosenLoadingScreenAndLoadsTheRide ()
	{
		// Motion control off: Bg; on with split screen: splashBg; on without it: nothing.
		foreach (var (gyroOn, dualMode, screen) in new[] { ("False", "True", "Bg"), ("True", "True", "splashBg"), ("True", "False", null) }) {
			Start (1, "True", dualMode, gyroOn);
			Engine.Run (3);
			Engine.events.Clear ();
			Click ("button 15");
			// Both the content and the order of the ad calls are checked.
			Assert.Equal (new[] { "AdsManager.HideBanner", "AdsManager.HideAdmobInterstitial" }, Engine.events);
			Engine.Frame ();
			// On the frame after the click, only the chosen loading screen is drawn, or nothing at
			// all.
			Assert.Equal (screen == null ? new string[0] : new[] { screen }, GUI.drawn.Select (d => d.what));
			Assert.Contains ("Handheld.SetActivityIndicatorStyle Large", Engine.events);
			Assert.Contains ("Handheld.StartActivityIndicator", Engine.events);
			// The load was queued by Application.LoadLevel, and the engine performs it at the end
			// of this frame.
			Engine.Frame ();
			Assert.Equal (2, Engine.level);
		}
	}

	[Fact]
	public void EscapeOpensTheQuitDialogWhichEscapeOrNoClosesAndYesQuits ()
	{
		Start (1);
		Engine.Run (3);
		// The dialog is opened twice: the first time it is closed with Escape, the second time
		// with button 12.
		foreach (var close in new[] { "key", "button 12" }) {
			Engine.Press (KeyCode.Escape);
			Assert.Equal (0, Time.timeScale);
			Assert.True (AudioListener.pause);
			// While the dialog is open, only its background, text and two buttons are drawn, in
			// this order.
			Assert.Equal (new[] { "texQuit", "quit", "button 11", "button 12" }, GUI.drawn.Select (d => d.what));
			if (close == "key")
				Engine.Press (KeyCode.Escape);
			else
				Click (close);
			Assert.Equal (1, Time.timeScale);
			Assert.False (AudioListener.pause);
		}
		Engine.Press (KeyCode.Escape);
		Click ("button 11");
		Assert.True (Engine.quit);
		Assert.Contains ("Application.Quit", Engine.events);
	}

	[Fact]
	public void EricWalksHisPathThenStopsAndPlaysIdleB ()
	{
		Start (1);
		Engine.Frame ();
		var eric = GameObject.Find ("Eric");
		var animation = eric.GetComponent<Animation> ();
		// The layer is checked after the first frame has run the scripts' Start methods.
		Assert.Equal (1, animation ["idle B"].layer);
		// At 1.02 s Eric is about halfway along his 2-unit path, so the walker is still enabled
		// and nothing plays yet. At 2.12 s he has reached the end.
		Engine.Run (1);
		Assert.True (eric.GetComponent<hoMove> ().enabled);
		Assert.Null (animation.playing);
		Engine.Run (1.1f);
		Assert.Equal (new Vector3 (1, 0, 1), eric.transform.position);
		Assert.False (eric.GetComponent<hoMove> ().enabled);
		Assert.Equal ("idle B", animation.playing);
	}

	[Fact]
	public void BoatMovesAlongXAndShowsItsMessageOnlyAtAMessageTrigger ()
	{
		Start (2);
		Engine.Frame ();
		var boat = GameObject.Find ("Boat").transform;
		var message = GameObject.Find ("Message");
		Assert.False (message.activeSelf);
		Engine.Run (1);
		// x is checked to 3 decimals against -1.8 × 1.02, the time of the 51 frames run so far. y
		// and z must match exactly.
		Assert.Equal (-1.8 * 1.02, boat.position.x, 3);
		Assert.Equal (-1.93239f, boat.position.y);
		Assert.Equal (1.676492f, boat.position.z);
		Engine.Trigger ("Other");
		Assert.False (message.activeSelf);
		// The tag is used as spelled. A trigger with any other tag leaves the message hidden.
		Engine.Trigger ("Messgaetrigger");
		Assert.True (message.activeSelf);
	}

	[Fact]
	public void TrackSpawnsTheNextSegmentAtEachTimeFinishAndDropsTheOneItReplaces ()
	{
		// print writes to standard error, so that stream is captured to count the "in collision"
		// messages.
		var log = Console.Error;
		var written = new StringWriter ();
		Console.SetError (written);
		Start (2);
		Engine.Frame ();
		Func<GameObject[]> clones = () => Engine.objects.Where (o => o.name.EndsWith ("(Clone)")).ToArray ();
		var first = Assert.Single (clones ());
		Assert.Matches ("^Track[0-3]\\(Clone\\)$", first.name);
		// The first segment's clone is expected at x ≈ 153.369, with each later one 157.99274
		// further along x.
		Assert.Equal (153.369155, first.transform.position.x, 3);
		Assert.Equal (new[] { -2.047481f, 12.33742f }, new[] { first.transform.position.y, first.transform.position.z });
		Engine.Trigger ("Other");
		Assert.Single (clones ());
		// The first TimeFinish fills the empty slot, so nothing is dropped.
		Engine.Trigger ("TimeFinish");
		Assert.Equal (Time.time, GameObject.Find ("Boat").GetComponent<trackInstantiation> ().timeInt);
		Assert.Equal (153.369155 + 157.99274, clones () [1].transform.position.x, 3);
		// Nothing is dropped in the 10.1 s after the first TimeFinish, because that segment only
		// filled the empty slot.
		Engine.Run (10.1f);
		Assert.Equal (2, clones ().Length);
		Engine.Trigger ("TimeFinish");
		Assert.Equal (153.369155 + 2 * 157.99274, clones () [2].transform.position.x, 3);
		// The first clone is still present 9.9 s after the second TimeFinish and gone 0.2 s later.
		// The second and third clones remain.
		Engine.Run (9.9f);
		Assert.Contains (first, Engine.objects);
		Engine.Run (0.2f);
		Assert.Equal (2, clones ().Length);
		Assert.DoesNotContain (first, Engine.objects);
		Console.SetError (log);
		// Three triggers were sent, and three "in collision" messages are expected. Splitting on
		// the phrase gives one more piece than the phrase has matches.
		Assert.Equal (3, written.ToString ().Split ("in collision").Length - 1);
	}

	[Fact]
	public void EscapePausesTheRideAndResumeRestartAndMenuLeaveThePause ()
	{
		Start (2);
		Engine.Frame ();
		Engine.Press (KeyCode.Escape);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (0, AudioListener.volume);
		// In the pause menu only its background, title and three buttons are drawn, in this order.
		Assert.Equal (new[] { "pauseBgTexture", "texpause", "button 1", "button 3", "button 2" }, GUI.drawn.Select (d => d.what));
		Engine.Press (KeyCode.Escape);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (1, AudioListener.volume);
		// With SoundOn not "True" the volume stays off.
		PlayerPrefs.SetString ("SoundOn", "False");
		Engine.Press (KeyCode.Escape);
		// Button 3 resumes the ride, but because SoundOn is "False" the volume stays at 0.
		Click ("button 3");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (0, AudioListener.volume);
		// Restart from the pause reloads the ride with the sound back on.
		PlayerPrefs.SetString ("SoundOn", "True");
		Engine.Press (KeyCode.Escape);
		Engine.events.Clear ();
		Click ("button 1");
		// The extra frame runs the reloaded scene's Start methods. Across the click and this
		// frame, only the load is recorded.
		Engine.Frame ();
		Assert.Equal (new[] { "Application.LoadLevel 2" }, Engine.events);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (1, AudioListener.volume);
		Engine.Press (KeyCode.Escape);
		// Button 2 leaves the pause, and the menu level is loaded by the end of the click's frame.
		Click ("button 2");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (1, Engine.level);
	}
}
