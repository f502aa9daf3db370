// Stand-in for the hoMove waypoint walker, which is not on this machine: each Update it moves its object
// toward the next of its waypoints at its speed; at the last one it sets disable, which menuplayer reads.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public static bool disable;
	public Vector3[] waypoints;
	public float speed;
	int next;
	bool stopped;

	void Start ()
	{
		disable = false;
	}

	void Update ()
	{
		if (stopped || disable)
			return;
		var to = waypoints [next];
		var from = transform.position;
		var gap = new Vector3 (to.x - from.x, to.y - from.y, to.z - from.z);
		float length = (float)System.Math.Sqrt (gap.x * gap.x + gap.y * gap.y + gap.z * gap.z);
		float step = speed * Time.deltaTime;
		if (step >= length) {
			transform.position = to;
			disable = ++next == waypoints.Length;
		} else
			transform.Translate (gap * (step / length));
	}

	public void Stop ()
	{
		stopped = true;
	}
}
