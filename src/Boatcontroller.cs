/*
 * Slides the boat along its local left each frame and shows the hidden text object once it touches
 * a tagged message trigger.
 */
using UnityEngine;

public class Boatcontroller : MonoBehaviour
{
	public GameObject textfadein1;

	private float temp;

	private float speed = 1.8f;

	// Use this for initialization
	void Start ()
	{
		textfadein1.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.Translate (Vector3.left * speed * Time.deltaTime);

		// Pins y and z after each move, so only x drifts.
		transform.position = new Vector3 (transform.position.x, -1.93239f, 1.676492f);
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.tag.Contains ("Messgaetrigger")) {	
			textfadein1.SetActive (true);	
		}
	}
}
