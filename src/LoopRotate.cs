/*
 * Spins the object about y forever with a linear tween to -1080 degrees, three full turns, that
 * restarts on each loop.
 */
using UnityEngine;

public class LoopRotate : MonoBehaviour {

	
	void Start(){

		gameObject.transform.Rotate(new Vector3 (0f, 0f, 0f));
		iTween.RotateTo(gameObject, iTween.Hash("y", -1080f,"loopType", iTween.LoopType.loop, "speed", 95f, "easeType", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
