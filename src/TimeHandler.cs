/*
 * Caches the object's tk2dTextMesh on Start. Its public minute, second and millisecond fields are
 * settable in the Inspector.
 */
using UnityEngine;

public class TimeHandler : MonoBehaviour {
	
	tk2dTextMesh timer;
	public float f_Seconds = 50;
	public float f_Munites = 0;
	public float f_Miliseconds = 0;

	// Use this for initialization
	void Start () {
		timer = gameObject.GetComponent<tk2dTextMesh> ();

	
	}
	void Update () {

	}

}
