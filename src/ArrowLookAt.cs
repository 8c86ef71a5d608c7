using UnityEngine;

public class ArrowLookAt : MonoBehaviour {

	public GameObject point;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (point.transform);
	}
}
