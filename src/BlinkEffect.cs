/*
 * Blinks the object's tk2dSprite forever: it goes fully transparent, waits a random 0 to 1 s,
 * turns opaque, waits again, then repeats.
 */
using UnityEngine;
using System.Collections;

public class BlinkEffect : MonoBehaviour {
	private float time;
	// Use this for initialization
	void Start () {
		StartCoroutine(blinkEffect ());	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator blinkEffect()
	{
		gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
		time = Random.Range (0f, 1f);
		yield return new WaitForSeconds(time);
		gameObject.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);
		time = Random.Range (0f, 1f);
		yield return new WaitForSeconds(time);
		// Starting a fresh coroutine begins the next cycle, and this one then ends.
		StartCoroutine(blinkEffect ());	
	}
}
