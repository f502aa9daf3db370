using UnityEngine;
public class splashscreen : MonoBehaviour {
	public Texture splashTexture;
	// Use this for initialization
	void Start () {
		
			AdsManager manager = AdsManager.SharedObject();
			
			manager.admobBannerID = "ADMOB_BANNER_ID";
			manager.showBannerAtTop = false;
			manager.admobIntertitialID = "ADMOB_INTERSTITIAL_ID";
			manager.ChartboostAppID = "XXXXXXXXXXXXXXXXXXXXX";
			manager.ChartboostAppSignature = "XXXXXXXXXXXXXXXX";
			manager.LeadboltInterstitialID = "XXXXXXXXX";
			manager.HeyzapPublisherID = "HEYZAP_PUBLISHER_ID";
			
			// All IDs and the banner position are assigned first so Initialize sees them.
			manager.Initialize();
			// Placing an interstitial at the start of game is a good idea.
			manager.ShowAdmobInterstitial();
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width ,Screen.height),splashTexture);
		// OnGUI runs on every GUI event, so the load is queued only once: the menu scene, build
		// index 1, loads about five seconds after the splash first draws.
		if(!IsInvoking("LoadMenueScene"))
			Invoke("LoadMenueScene",5f);
	}
	void LoadMenueScene()
	{
		Application.LoadLevel(1);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
