/*
 * Escape toggles a pause that freezes time and mutes audio. While paused, a menu is drawn whose
 * buttons reload scene 2, resume, or load scene 1. Sound returns only when the SoundOn preference
 * holds the string True. isPause is public and static, and Start resets it in each scene.
 */
using UnityEngine;

public class GameUI : MonoBehaviour
{
	public GUISkin skin;
	public static bool isPause ;
	public Texture pauseBgTexture;
	public Texture texpause;
	private bool isShowAd ;
	// Use this for initialization
	void Start ()
	{	
		isPause = false;
		isShowAd = false;
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update ()
	{
		 if(Input.GetKeyDown(KeyCode.Escape)){
			isPause = !isPause;
			if(isPause){
					Time.timeScale = 0;	
					AudioListener.volume = 0;
				isShowAd = true;
				 if (isShowAd) {
					isShowAd = false ;
				}
			}else{
				Time.timeScale = 1;	
				if(PlayerPrefs.GetString("SoundOn")=="True")
					AudioListener.volume = 1; 
			}
		}
	
	}
	void OnGUI(){
		GUI.skin=skin;
		if(isPause){		

			// Heights come from width times the art's aspect ratio, so at 1000 px wide the panel
			// is 850 by about 400.
			GUI.DrawTexture(new Rect(Screen.width*0.08f,Screen.height*0.15f,Screen.width*0.85f,Screen.width*0.85f*447f/951f),pauseBgTexture);
			GUI.DrawTexture(new Rect(Screen.width*0.4f,Screen.height*0.22f,Screen.width*0.19f,Screen.width*0.19f*67f/246f),texpause);

			if( GUI.Button(new Rect(Screen.width*0.23f,Screen.height*0.48f,Screen.width*0.15f,Screen.width*0.15f*146f/148f),string.Empty,skin.customStyles[1])){
				// The listener volume is global, so the pause's mute is lifted before the reload.
				if(PlayerPrefs.GetString("SoundOn")=="True")
					AudioListener.volume = 1;
				Application.LoadLevel(2);
			}
			if( GUI.Button(new Rect(Screen.width*0.64f,Screen.height*0.48f,Screen.width*0.15f,Screen.width*0.15f*146f/148f),string.Empty,skin.customStyles[3])){
					if(PlayerPrefs.GetString("SoundOn")=="True")
						AudioListener.volume = 1; 
					isPause = false;
					Time.timeScale = 1;	
			}
			if( GUI.Button(new Rect(Screen.width*0.44f,Screen.height*0.48f,Screen.width*0.15f,Screen.width*0.15f*146f/148f),string.Empty,skin.customStyles[2])){
				// Time.timeScale is global and would otherwise stay zero in the next scene.
				Time.timeScale = 1;
				Application.LoadLevel(1);
			}
		}
	}
}
