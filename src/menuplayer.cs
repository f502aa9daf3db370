using UnityEngine;
public class menuplayer : MonoBehaviour {

bool playAnim;
	public AnimationClip idle;
   
		// Use this for initialization
		void Start () {
			playAnim=false;
			// Layer 1 lets idle B override base-layer clips when it plays.
			transform.animation["idle B"].layer=1;
		}
	
		// Update is called once per frame
		void Update () {
			// The static flag is never cleared here, so once set, idle B replays every frame.
			if(hoMove.disable)
			{
				GameObject.Find("Eric").GetComponent<hoMove>().Stop();
				GameObject.Find("Eric").GetComponent<hoMove>().enabled=false;
				playAnim=true;
			}
			if(playAnim)
			{
				transform.animation.Play("idle B");
			}
		}
	}
