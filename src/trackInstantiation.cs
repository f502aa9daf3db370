using UnityEngine;
public class trackInstantiation : MonoBehaviour {
	 bool trackBool=true;
	GameObject FirstTrack;
    GameObject SecondTrack;
	GameObject base1;
	GameObject base2;
	Vector3 position=new Vector3(-4.623585f,-2.047481f,12.33742f);
	float endPoint=-4.623585f;
	float other=157.99274f;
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
	endPoint+=other;
	Destroy (SecondTrack);
	SecondTrack=(GameObject)Instantiate(Track[rand], new Vector3(endPoint,position.y,position.z), Quaternion.identity);
	trackBool=!trackBool;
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
					endPoint+=other;
			// trackBool alternates the two slots: the previous segment is parked in base1 or base2
			// and destroyed ten seconds later, after the player has left it.
			if (trackBool==true)
			{
					base2=SecondTrack;
			SecondTrack=(GameObject)Instantiate(Track[rand], new Vector3(endPoint,position.y,position.z), Quaternion.identity);
			Invoke("destroytrack2", 10f);
			}
			else
			{
base1=FirstTrack;
				FirstTrack=(GameObject)Instantiate(Track[rand], new Vector3(endPoint,position.y,position.z), Quaternion.identity);
Invoke("destroytrack1",10f );	
			}
			trackBool=!trackBool;
			// The time since the previous finish, or since the start for the first.
			timeInt=Time.time-previousTime;
			previousTime=Time.time;
                       }
	
	}
	void destroytrack1(){
		Destroy(base1);
	}
		void destroytrack2(){
		Destroy(base2);
	}
	
}
