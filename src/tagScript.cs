/*
 * When the levelConditions pref is 1 and GameManager's tag and onetime flags are both set, grows
 * tag1 to tag5 to full scale once and then shrinks them.
 */
using UnityEngine;

public class tagScript : MonoBehaviour {

	
	// Use this for initialization
	void Start () {

		   
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerPrefs.GetInt ("levelConditions") == 1 && GameManager.Instance.tag && GameManager.Instance.onetime) {
						for (int i =1 ; i<=5 ; i++){
							iTween.ScaleTo (GameObject.Find("tag"+i), iTween.Hash ("x", 1f, "y", 1f, "z", 1f, "time", 2f, "delay", 2f, "easetype", iTween.EaseType.linear,"oncomplete", "ScaleZero", "oncompletetarget", gameObject));		
				}
							// Clearing onetime stops Update from restarting the tweens on later
							// frames.
							GameManager.Instance.onetime=false;
						}
	}

	void ScaleZero()
	{
		for (int i =1 ; i<=5 ; i++){
			iTween.ScaleTo (GameObject.Find("tag"+i), iTween.Hash ("x", 0f, "y", 0f, "z", 0f, "time", 2f, "delay", 4f, "easetype", iTween.EaseType.linear));		
		}
	}
}
