/*
 * Runs the main menu scene: it restores saved settings, animates the menu icons in, handles the
 * quit dialog, and starts the move to the next level. Start fixes every button rectangle once from
 * the screen size and normalises the SoundOn, DualMode and GyroOn PlayerPrefs strings. OnGUI reads
 * those strings on each pass to choose button styles, and writes them back when a toggle is
 * pressed. Update reads SoundOn to set the volume. Pressing play sets showTex, and from then on
 * OnGUI draws a loading screen and queues LoadScene. Escape in Update either cancels that loading
 * state or opens and closes the quit dialog.
 */
using UnityEngine;
using Holoville.HOTween;

public class mainmenu : MonoBehaviour
{
	public Texture texQuit;
	public Texture title;
	public Texture splashBg;
	public Texture VRglasses;
	public Texture Bg;
	public Texture quit;
	/// <summary>
	/// Static, so the quit-dialog state is shared by every instance and outlives this object; Start
	/// resets it to false.
	/// </summary>
	public static bool isQuit = false;
	private bool isHelp = false;
	private bool isBgshow = false;
	private bool showTex = false;
	
	/// <summary>
	/// Each button has a small rectangle and a big one. OnGUI uses the big one while the pointer is
	/// over the small one, so the button seems to grow on hover.
	/// </summary>
	private Rect smallyesRect;
	private Rect bigyesRect;
	private Rect smallnoRect;
	private Rect bignoRect;
	
	public int loadLevel;
	
	public static bool isMainMenu = true;
	
	private bool playEnabled = true;
	private float myTimer;
	
	/// <summary>
	/// Assigned in the field initializer, so the shared ads object exists before Start calls
	/// ShowBanner on it.
	/// </summary>
	AdsManager manager = AdsManager.SharedObject();
	
	Rect yesRect;
	Rect noRect;
	
	private Rect smallPlayRect;
	private Rect bigPlayRect;
	private Rect playRect;
	
	private Rect MoreRect;
	private Rect ShareRect;
	
	private Rect smallMoreRect;
	private Rect smallShareRect;
	private Rect bigMoreRect;
	private Rect bigShareRect;
	
	public Texture soundTexture;
	public Texture moreTexture;
	public Texture shareTexture;
	public Texture playTexture;
	
	public GUISkin skin;

	private int iconGrowth;
	private bool showPlay = false;
	
	private bool showSound = false;
	private bool showMore = false;
	private bool showShare = false;
	
	// Use this for initialization 
	void Start ()
	{
		showTex = false;
		isBgshow = false;
		isHelp = false;
		
		showSound = false;
		showShare = false;
		showMore = false;
		showPlay = false;
		
		
		// The big rectangle starts 1% of the width further left and is 2% wider, which keeps the
		// same horizontal centre. With width 1000 the small button spans 596 to 716 and the big
		// one 586 to 726, both centred on 656. Heights are derived from the width times 146/148,
		// so the icons keep their shape on any aspect ratio.
		smallPlayRect = new Rect (Screen.width * 0.596f, Screen.height * 0.75f, Screen.width * 0.12f, Screen.width * 0.12f * 146 / 148);
		bigPlayRect = new Rect (Screen.width * 0.586f, Screen.height * 0.74f, Screen.width * 0.14f, Screen.width * 0.14f * 146 / 148);
		
		smallMoreRect = new Rect (Screen.width * 0.232f, Screen.height * 0.75f, Screen.width * 0.12f, Screen.width * 0.12f * 146 / 148);
		bigMoreRect = new Rect (Screen.width * 0.222f, Screen.height * 0.74f, Screen.width * 0.14f, Screen.width * 0.14f * 146 / 148);
		
		smallShareRect = new Rect (Screen.width * 0.414f, Screen.height * 0.75f, Screen.width * 0.12f, Screen.width * 0.12f * 146 / 148);
		bigShareRect = new Rect (Screen.width * 0.404f, Screen.height * 0.74f, Screen.width * 0.14f, Screen.width * 0.14f * 146 / 148);
		
		// The vertical position centres a panel of height width*0.5*447/951 and then moves down by
		// 20% of the height. For 1000x600 that is (600-235)/2+120, or about 302.
		smallyesRect = new Rect(Screen.width*0.25f+Screen.width*0.14f,(Screen.height-Screen.width*0.5f*447/951)/2+Screen.height*0.2f,Screen.width*0.1f,Screen.width*0.1f*148/151);
		bigyesRect = new Rect(Screen.width*0.25f+Screen.width*0.14f-Screen.width*0.01f,(Screen.height-Screen.width*0.5f*447/951)/2+Screen.height*0.2f-Screen.height*0.01f,Screen.width*0.12f,Screen.width*0.12f*148/151);
		
		smallnoRect = new Rect(Screen.width*0.65f-Screen.width*0.1f,(Screen.height-Screen.width*0.5f*447/951)/2+Screen.height*0.2f,Screen.width*0.1f,Screen.width*0.1f*148/151);
		bignoRect = new Rect(Screen.width*0.65f-Screen.width*0.1f-Screen.width*0.01f,(Screen.height-Screen.width*0.5f*447/951)/2+Screen.height*0.2f-Screen.height*0.01f,Screen.width*0.12f,Screen.width*0.12f*148/151);
		
		
		playEnabled =true;
		isMainMenu = true;
		isQuit = false;
		myTimer = 2.0f;
		Time.timeScale = 1.0f;
		
		// Any value other than "False", including the empty string PlayerPrefs returns for a
		// missing key, is rewritten as "True". After this block SoundOn holds exactly one of the
		// two strings.
		if(PlayerPrefs.GetString("SoundOn")=="False"){
			PlayerPrefs.SetString ("SoundOn","False");
			PlayerPrefs.Save ();
		}
		else{
			PlayerPrefs.SetString ("SoundOn","True");
			PlayerPrefs.Save ();
		}
		
		if(PlayerPrefs.GetString("SoundOn")=="True"){
			audio.Play ();
		}
		
		
		if(PlayerPrefs.GetString("SoundOn")=="False"){
			audio.Stop ();
		}
		
		// An empty string means the key was never saved, so DualMode and GyroOn both default to
		// "True" on first launch.
		if(PlayerPrefs.GetString("DualMode")==string.Empty){
			PlayerPrefs.SetString ("DualMode","True");
			PlayerPrefs.Save ();
		}
		
		
		if(PlayerPrefs.GetString("GyroOn")==string.Empty){
			PlayerPrefs.SetString ("GyroOn","True");
			PlayerPrefs.Save ();
		}
		

		manager.ShowBanner();
	}
	
	// Update is called once per frame
	void Update ()
	{
		print(PlayerPrefs.GetString("SoundOn"));
		if(Input.GetKeyDown (KeyCode.Escape)){
			// While the loading screen is up, Escape cancels the pending LoadScene and stops the
			// activity indicator that Load started. showTex is only cleared when the gyro is off,
			// so with the gyro on the loading branch in OnGUI keeps running.
			if(isBgshow)
			{
				if(!Input.gyro.enabled){
					showTex = false;
				}
				isMainMenu = true;
				isBgshow = false;
				Time.timeScale = 1.0f;
				CancelInvoke("LoadScene");
				Handheld.StopActivityIndicator();
				print ("abc");
			}
				
			else if(isMainMenu){
				// Opening the dialog freezes time and pauses all audio, and closing it restores
				// both. The No button in OnGUI does the same undo.
				isQuit = !isQuit;
				if(isQuit)
				{
					Time.timeScale = 0.0f;
					AudioListener.pause= true;
				}
				else if(!isQuit){
					AudioListener.pause= false;
					Time.timeScale = 1.0f;
				}
			}
		}


		// The volume is re-applied every frame, so a sound toggle made in OnGUI takes effect on
		// the next Update.
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			AudioListener.volume = 1;
		}
		
		else if(PlayerPrefs.GetString("SoundOn")=="False")
		{
			AudioListener.volume = 0;
		}
		// The motion-control button's saved GyroOn drives the gyroscope the same way.
		Input.gyro.enabled = PlayerPrefs.GetString("GyroOn")=="True";
	}
	
	void OnGUI()
	{
		GUI.skin = skin;		
		
		// Event.current.mousePosition is in GUI coordinates with the origin at the top left, the
		// same space as these rectangles, so no y flip is needed.
		yesRect = smallyesRect;
		if(smallyesRect.Contains(Event.current.mousePosition))
		{
			yesRect = bigyesRect;
		}
		
		noRect = smallnoRect;
		if(smallnoRect.Contains(Event.current.mousePosition))
		{
			noRect = bignoRect;
		}

		MoreRect = smallMoreRect;
		if(smallMoreRect.Contains(Event.current.mousePosition))
		{
			MoreRect = bigMoreRect;
		}
		
		ShareRect = smallShareRect;
		if(smallShareRect.Contains(Event.current.mousePosition))
		{
			ShareRect = bigShareRect;
		}
		
		playRect = smallPlayRect;
		if(smallPlayRect.Contains(Event.current.mousePosition))
		{
			playRect = bigPlayRect;
		}
		
		// Once play is pressed this runs on every OnGUI event, so Load repeats until the level
		// changes; LoadScene is queued only when none is pending.
		if (showTex)
		{			
            // With the gyro off, the plain Bg image covers the screen and isBgshow becomes true,
            // which lets Escape cancel the load. With the gyro on, splashBg is drawn only in dual
            // mode, and isBgshow is left false.
            if (!Input.gyro.enabled){
                isBgshow = true;
                if (isBgshow)
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Bg);
                    Load();
                    if (!IsInvoking("LoadScene"))
                        Invoke("LoadScene", 0.0f);
                }
            }
            else{
                if(PlayerPrefs.GetString ("DualMode") == "True"){
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), splashBg);
                }
                Load();
                if (!IsInvoking("LoadScene"))
                    Invoke("LoadScene", 0.0f);
            }
		}
		
		
		// The menu is hidden while loading, while the quit dialog is open, or while the loading
		// background is shown.
		if(isMainMenu && !showTex && !isQuit && !isBgshow)
		{
			GUI.DrawTexture(new Rect(Screen.width*0.01f,Screen.height*0.148f,Screen.width*0.7f,Screen.width*0.7f*128/717), title);
			
			// Each time window draws the next icon while the one before it becomes a live button,
			// so sound, more, share and play appear in turn. iconGrowth rises by four per draw, which
			// makes each icon swell over its 0.3 seconds.
			if(Time.timeSinceLevelLoad > 1.7 && Time.timeSinceLevelLoad < 2.0f)
			{
				
				// iconGrowth is incremented four times inside this call, so each component gets a
				// different value; the offset is in whole pixels because iconGrowth++/2 is integer
				// division.
				GUI.DrawTexture(new Rect(Screen.width*0.01f-iconGrowth++/2, Screen.height*0.7f-iconGrowth++/2, Screen.width*0.1f+iconGrowth++, Screen.height*0.1f+iconGrowth++), soundTexture);
			}
			
			
			// showSound is set here and never cleared, so the sound button stays live once its
			// window has passed. The same holds for showMore, showShare and showPlay.
			if(Time.timeSinceLevelLoad > 2.0f && Time.timeSinceLevelLoad <2.3)
			{
				showSound = true;
				GUI.DrawTexture(new Rect(Screen.width*0.26f-iconGrowth++/2, Screen.height*0.7f-iconGrowth++/2, Screen.width*0.1f+iconGrowth++, Screen.height*0.1f+iconGrowth++), moreTexture);
			}
			
			if(Time.timeSinceLevelLoad > 2.3 && Time.timeSinceLevelLoad <2.6)
			{
				showMore = true;
				GUI.DrawTexture (new Rect(Screen.width*0.51f-iconGrowth++/2, Screen.height*0.7f-iconGrowth++/2, Screen.width*0.1f+iconGrowth++, Screen.height*0.1f+iconGrowth++), shareTexture);
			}
			
			if(Time.timeSinceLevelLoad >2.6 && Time.timeSinceLevelLoad <2.9)
			{
				showShare = true;
				GUI.DrawTexture(new Rect(Screen.width*0.76f-iconGrowth++/2, Screen.height*0.7f-iconGrowth++/2, Screen.width*0.1f+iconGrowth++, Screen.height*0.1f+iconGrowth++), playTexture);
			}
			
			if(Time.timeSinceLevelLoad > 2.9 && Time.timeSinceLevelLoad <3.2)
			{
				showPlay=true;
			}
			
			if(playEnabled && showPlay)
			{
				// The button styles are picked by fixed indices into skin.customStyles, from 11 to
				// 21, so the assigned skin needs at least 22 custom styles in that order.
				if(GUI.Button(playRect, string.Empty, skin.customStyles[15]))
				{
					// The banner and interstitial ads are hidden before the loading screen takes
					// over on the next OnGUI pass.
					showTex =true;
					manager.HideBanner();
				    manager.HideAdmobInterstitial();
				}
			}
			
			if(PlayerPrefs.GetString("DualMode")=="True")
			{
				// Each press flips the saved string. On the next pass the other branch draws the
				// button with the opposite style, so one rectangle acts as a two-state toggle.
				if(GUI.Button(new Rect (Screen.width*0.85f ,Screen.height*0.78f, Screen.width*0.12f, Screen.width*0.12f*146/148), string.Empty, skin.customStyles[18]))
				{
					PlayerPrefs.SetString ("DualMode","False");
					PlayerPrefs.Save ();
				}
			}
			else{
				if(GUI.Button(new Rect (Screen.width*0.85f  ,Screen.height*0.78f,Screen.width*0.12f, Screen.width*0.12f*146/148), string.Empty, skin.customStyles[19]))
				{
					PlayerPrefs.SetString ("DualMode","True");
					PlayerPrefs.Save ();
				}
			}
			
			if(PlayerPrefs.GetString("GyroOn")=="True")
			{
				if(GUI.Button(new Rect (Screen.width*0.85f,Screen.height*0.58f, Screen.width*0.12f, Screen.width*0.12f*146/148), string.Empty, skin.customStyles[20]))
				{
					PlayerPrefs.SetString ("GyroOn","False");
					PlayerPrefs.Save ();
				}
			}
			else{
				if(GUI.Button(new Rect (Screen.width*0.85f , Screen.height*0.58f, Screen.width*0.12f, Screen.width*0.12f*146/148), string.Empty, skin.customStyles[21]))
				{
					PlayerPrefs.SetString ("GyroOn","True");
					PlayerPrefs.Save ();
				}
			}
			
			if(showSound)
			{
				if(PlayerPrefs.GetString ("SoundOn") == "True")
				{
					if(GUI.Button(new Rect (Screen.width*0.05f, Screen.height*0.75f, Screen.width*0.12f, Screen.width*0.12f*146/148), string.Empty, skin.customStyles[13]))
					{
						PlayerPrefs.SetString ("SoundOn","False");
						PlayerPrefs.Save ();
					}
				}
				
				else{
					if(GUI.Button(new Rect (Screen.width*0.05f, Screen.height*0.75f, Screen.width*0.12f, Screen.width*0.12f*146/148), string.Empty, skin.customStyles[14]))
					{
						PlayerPrefs.SetString ("SoundOn","True");
						PlayerPrefs.Save ();
						// Start stops the audio source when sound is saved as off, so turning
						// sound on must also restart playback. Turning it off only needs Update to
						// set the volume to 0.
						audio.Play ();
					}
				}
			}
					
			if(showMore)
			{
				if(GUI.Button(MoreRect, string.Empty, skin.customStyles[16]))
				{
					Application.OpenURL ("https://play.google.com/store/apps/developer?id=Zalbedex+Apps");
				}
			}
			
			if(showShare)
			{
				if(GUI.Button(ShareRect, string.Empty,skin.customStyles[17]))
				{
					SocialNetworks.ShareURL("VR City Boat Stream: ","https://play.google.com/store/apps/details?id=com.zalbedex.city.boat.adventure");
				}
			}
		}
		
		else if(isQuit)
		{
			// The quit panel is 60% of the screen width, with its height scaled by 447/951, and is
			// centred vertically. The text image inside it keeps a 59/727 aspect ratio.
			GUI.DrawTexture(new Rect(Screen.width*0.22f,(Screen.height-Screen.width*0.6f*447/951)/2,Screen.width*0.6f,Screen.width*0.6f*447/951), texQuit);
			GUI.DrawTexture (new Rect(Screen.width*0.25f+Screen.width*0.07f,(Screen.height-Screen.width*0.5f*447/951)/2+Screen.height*0.04f,Screen.width*0.4f,Screen.width*0.4f*59/727), quit);
			
			if(GUI.Button(yesRect, string.Empty, skin.customStyles[11]))
			{
				// Application.Quit has no effect in the editor, so this path only ends the app in
				// a build.
				Application.Quit();
			}
			
			if(GUI.Button(noRect, string.Empty, skin.customStyles[12]))
			{
				// Here isMainMenu is set back to true, and time and audio resume, mirroring the
				// second Escape press in Update.
				isQuit = false;
				isMainMenu =true;
				Time.timeScale = 1.0f;
				AudioListener.pause= false;
			}
		}
	}
	
	void reset()
	{	
		playEnabled =true;
		myTimer = 2.0f;
	}
	
	/// <summary>
	/// Blocks the play button for half a second. The reset call, invoked by name after 0.5 seconds,
	/// turns it back on.
	/// </summary>
	void reset1()
	{	
		playEnabled =false;
        Invoke("reset",0.5f);
	}

    void LoadScene() {
        // Loads the scene at build index 2 in the build settings. It is reached only through
        // Invoke, which lets Update cancel it with CancelInvoke.
        Application.LoadLevel(2);
    }

    void Load() {
			// Android activity indicator settings. Escape in Update stops the indicator that this
			// starts.
			Handheld.SetActivityIndicatorStyle ( AndroidActivityIndicatorStyle.Large );
			Handheld.StartActivityIndicator();
    }
}
