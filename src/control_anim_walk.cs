/*
 * Sends three objects walking along local z to -8 at 1, 1.5 and 1.3 units per second. Each tween
 * calls jump1 on arrival, and jump1 has no body.
 */
using UnityEngine;

public class control_anim_walk : MonoBehaviour {

	public GameObject wlk;
	public GameObject wlk2;
	public GameObject wlk3;
	public int total_child;
	private int count;
	private bool bool1;
	// Use this for initialization
	void Start () {
		init_walk ();
	}
	
	public void init_walk()
	{

		// Because a speed is given instead of a time, iTween works out each duration from the
		// distance, so the three walkers arrive at different times.
		iTween.MoveTo(wlk, iTween.Hash("z", -8f, "speed", 1f, "delay", 0f, "easetype", iTween.EaseType.linear, "isLocal", true, "oncomplete", "jump1", "oncompletetarget", gameObject));
		iTween.MoveTo(wlk2, iTween.Hash("z", -8f, "speed", 1.5f, "delay", 0f, "easetype", iTween.EaseType.linear, "isLocal", true, "oncomplete", "jump1", "oncompletetarget", gameObject));
		iTween.MoveTo(wlk3, iTween.Hash("z", -8f, "speed", 1.3f, "delay", 0f, "easetype", iTween.EaseType.linear, "isLocal", true, "oncomplete", "jump1", "oncompletetarget", gameObject));
	}
	
	void jump1()
	{

	}
	
	// Update is called once per frame
	void Update () {



	}

}
