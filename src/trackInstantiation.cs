using UnityEngine;
public class trackInstantiation : MonoBehaviour {
	 bool secondSlotNext=true;
	GameObject FirstTrack;
    GameObject SecondTrack;
	GameObject oldFirstTrack;
	GameObject oldSecondTrack;
	Vector3 position=new Vector3(-4.623585f,-2.047481f,12.33742f);
	float endPoint=-4.623585f;
	float segmentLength=157.99274f;
	bool firstTime=true;
	public static AudioSource audioSource;
	public GameObject[] Track=new GameObject[5];
    public float timeInt;
	public float bestTime;
	float previousTime=0f;
	// Use this for initialization
	void Start () {
   int rand=Random.Range(0,5-1);
	// Each spawn moves one segment length along x, e.g. -4.623585 + 157.99274 = 153.369155.
	endPoint+=segmentLength;
	Destroy (SecondTrack);
	SecondTrack=(GameObject)Instantiate(Track[rand], new Vector3(endPoint,position.y,position.z), Quaternion.identity);
	secondSlotNext=!secondSlotNext;
	}


	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider col)
	{
		print("in collision");
		if (col.tag.Contains("TimeFinish"))
		{
		int rand=Random.Range(0,4);
					endPoint+=segmentLength;
			// secondSlotNext alternates the two slots: the previous segment is parked in oldFirstTrack or
			// oldSecondTrack and destroyed ten seconds later, after the player has left it.
			if (secondSlotNext)
			{
					oldSecondTrack=SecondTrack;
			SecondTrack=(GameObject)Instantiate(Track[rand], new Vector3(endPoint,position.y,position.z), Quaternion.identity);
			Invoke("destroytrack2", 10f);
			}
			else
			{
oldFirstTrack=FirstTrack;
				FirstTrack=(GameObject)Instantiate(Track[rand], new Vector3(endPoint,position.y,position.z), Quaternion.identity);
Invoke("destroytrack1",10f );	
			}
			secondSlotNext=!secondSlotNext;
			// The time since the previous finish, or since the start for the first.
			timeInt=Time.time-previousTime;
			previousTime=Time.time;
                       }
	
	}
	void destroytrack1(){
		Destroy(oldFirstTrack);
	}
		void destroytrack2(){
		Destroy(oldSecondTrack);
	}
	
}
