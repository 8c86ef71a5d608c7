using UnityEngine;

public class RotateScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// 180 degrees per second around z, independent of frame rate.
		gameObject.transform.Rotate(0, 0,  90 * Time.deltaTime * 2);
	
	}
}
