using System.Linq;
using UnityEngine;
using Xunit;

// The engine's statics are shared, so every test is in this one class and they run one at a time.
public class GameTests
{
	// Builds a level as the start does, with the saved settings given and the engine's statics as at launch.
	static void Start (int level, string soundOn = "True", string dualMode = "True", string gyroOn = "True")
	{
		PlayerPrefs.SetString ("SoundOn", soundOn);
		PlayerPrefs.SetString ("DualMode", dualMode);
		PlayerPrefs.SetString ("GyroOn", gyroOn);
		Time.timeScale = 1;
		AudioListener.volume = 1;
		AudioListener.pause = false;
		Input.gyro.enabled = false;
		Event.current.mousePosition = new Vector2 ();
		Engine.quit = false;
		Engine.events.Clear ();
		Engine.build = Program.Build;
		Engine.Load (level);
	}

	static Rect Drawn (string what)
	{
		return GUI.drawn.Single (d => d.what == what).rect;
	}

	[Fact]
	public void SplashSetsUpAdsDrawsAndLoadsTheMenu ()
	{
		Start (0);
		Engine.Frame ();
		var manager = AdsManager.SharedObject ();
		Assert.Equal ("ADMOB_BANNER_ID", manager.admobBannerID);
		Assert.Equal ("HEYZAP_PUBLISHER_ID", manager.HeyzapPublisherID);
		Assert.Equal (new[] { "AdsManager.Initialize", "AdsManager.ShowAdmobInterstitial" }, Engine.events);
		Assert.Equal (new Rect (0, 0, 1280, 720), Drawn ("splashTexture"));
		Engine.Run (4.9f);
		Assert.Equal (0, Engine.level);
		Engine.Run (0.2f);
		Assert.Equal (1, Engine.level);
	}
}
