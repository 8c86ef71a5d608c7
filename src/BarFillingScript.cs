/*
 * Counts how many of the four collider objects named Col1 to Col4 currently overlap an object
 * named "DeliveryPoint", and shows that count as a bar sprite clipped to a shared fill value. Each
 * column adds or removes a quarter of GameManager.Instance.filling, and its own flag keeps a
 * repeated enter or exit from counting twice. The instance flagged uniqueScript watches for all
 * four columns to be inside. It then freezes the truck and either unlocks the next level and shows
 * the result panel, or, for the container end of level 8, resets the bar and runs a loading
 * transition that ends in finishLoading.
 */
using UnityEngine;
using System.Collections;

public class BarFillingScript : MonoBehaviour {

	/// <summary>
	/// Only the instance with this set checks for completion in Update, so the completion sequence
	/// starts from one object rather than from every column.
	/// </summary>
	public bool uniqueScript;
	int intx;

	bool col1In;
	bool col2In;
	bool col3In;
	bool col4In;
	/// <summary>
	/// Set once the level-complete coroutine starts, so later frames where barCount is still 4 do
	/// not start it again.
	/// </summary>
	private bool firstTime;

	public GameObject ckck;

	// Use this for initialization
	void Start () {
		Debug.Log ("jata hai ?");
		// Every column instance writes these shared counters in its Start, and all of them write
		// zero, so the start order does not matter.
		GameManager.Instance.filling = 0f;
		GameManager.Instance.barCount = 0;
	}

	 void OnTriggerEnter(Collider other) {
			Debug.Log (gameObject.transform.name);
			if (gameObject.transform == ckck) {
				Debug.Log ("haha");
			}
		if (other.transform.name == "DeliveryPoint") {
			GameObject.Find ("BgBar").GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);


			// An instance only changes its own column flag, so each column object adds its quarter
			// at most once until it exits again.
			if (gameObject.transform.name == "Col1" && !col1In) {

				GameManager.Instance.barCount++;
				// barCount and filling move together, so filling equals barCount × 0.25 while
				// nothing else writes them. For example, three columns inside give 0.75, and all
				// four give 1.0.
				GameManager.Instance.filling += 0.25f;
				col1In = true;

			}
			if (gameObject.transform.name == "Col2" && !col2In) {
				GameManager.Instance.barCount++;
				GameManager.Instance.filling += 0.25f;
				col2In = true;

			}
			if (gameObject.transform.name == "Col3" && !col3In) {

				GameManager.Instance.barCount++;
				GameManager.Instance.filling += 0.25f;
				col3In = true;

			}
			if (gameObject.transform.name == "Col4" && !col4In) {

				GameManager.Instance.barCount++;
				GameManager.Instance.filling += 0.25f;
				col4In = true;

			}
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.transform.name == "DeliveryPoint") {
			if (gameObject.transform.name == "Col1" && col1In ) {

				GameManager.Instance.barCount--;
				GameManager.Instance.filling -= 0.25f;
				col1In = false;
			}
			if (gameObject.transform.name == "Col2" && col2In) {
				GameManager.Instance.barCount--;
				GameManager.Instance.filling -= 0.25f;
				col2In = false;
			}
			if (gameObject.transform.name == "Col3" && col3In ) {

				GameManager.Instance.barCount--;
				GameManager.Instance.filling -= 0.25f;
				col3In = false;
			}
			if (gameObject.transform.name == "Col4" && col4In   ) {

				GameManager.Instance.barCount--;
				GameManager.Instance.filling -= 0.25f;
				col4In = false;
			}
			// The background is hidden once no column is inside. Entering shows it again.
			if (GameManager.Instance.barCount == 0) {
				GameObject.Find ("BgBar").GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0);
			}
		}
	}
		
	// Update is called once per frame
	void Update () {

		// The clip rect width is the fill fraction. A filling of 0.5 shows the left half of the
		// bar.
		GameObject.Find ("bar").GetComponent<tk2dClippedSprite> ().ClipRect = new Rect (0, 0, GameManager.Instance.filling, 1);


		if (uniqueScript  && GameManager.Instance.barCount == 4 ) {

			if (!firstTime) {

				GameObject.Find ("zeeTruck").GetComponent<Rigidbody> ().isKinematic = true;
				// The normal completion path is taken unless endLevelLoadContainer is true and
				// levelConditions is 8. Only that combination takes the reset branch.
				if (!GameManager.Instance.endLevelLoadContainer || PlayerPrefs.GetInt ("levelConditions") != 8) {
			
					StartCoroutine (WaitForLevelComplete ());
					firstTime = true;
				} else {
			

					// The shared counters are reset at once, so barCount is no longer 4 on the
					// next frame and this branch cannot run again until all four columns enter
					// again.
					GameManager.Instance.barCount = 0;
					GameManager.Instance.filling = 0f;
					GameObject.Find ("0_GAME_CONTROLLER").GetComponent<GamePlayScript> ().init_Game ();
					iTween.MoveTo (GameObject.Find ("Loading"), iTween.Hash ("x", 0f, "y", 0f, "time", 0.1f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.easeOutElastic));
					GameObject.Find ("0_GAME_CONTROLLER").GetComponent<GamePlayScript> ().Last_Level_Cont ();
					GameObject.Find ("BgBar").GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0);
					GameObject.Find ("bar").GetComponent<tk2dClippedSprite> ().ClipRect = new Rect (0, 0, GameManager.Instance.filling, 1);
					Debug.Log ("this is the ....");
					col1In = false;
					col2In = false;
					col3In = false;
					col4In = false;
					firstTime = false;

					iTween.ScaleTo (GameObject.Find ("loadingBar"), iTween.Hash ("x", 1.32f, "time", 2f, "delay", 0.1f, "easetype", iTween.EaseType.linear));
					StartCoroutine (finishLoading ());

				}
			
	
		}
		
		}

	}

	/// <summary>
	/// Waits 2 s, the same time the loadingBar scale tween takes, then clears endLevelLoadContainer
	/// so the next completion takes the normal path.
	/// </summary>
	IEnumerator finishLoading()
	{

		
		yield return new WaitForSeconds (2.0f);

		GameManager.Instance.endLevelLoadContainer = false;
		iTween.MoveTo (GameObject.Find ("Loading"), iTween.Hash ("x", 10f, "y", 10f, "time", 0.1f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.easeOutElastic));
		yield  return new WaitForSeconds (0.2f);
		col1In = false;
		col2In = false;
		col3In = false;
		col4In = false;
		firstTime = false;
		GameObject.Find ("0_GAME_CONTROLLER").GetComponent<GamePlayScript> ().btnOk ();

		// Each instance keeps its own copies of the four flags, so the loop finds Col1 to Col4 by
		// name and clears every flag on each of them.
		for (int i = 1; i < 5; i++) {
			GameObject.Find ("Col" + i).GetComponent<BarFillingScript> ().col1In = false;
			GameObject.Find ("Col" + i).GetComponent<BarFillingScript> ().col2In = false;
			GameObject.Find ("Col" + i).GetComponent<BarFillingScript> ().col3In = false;
			GameObject.Find ("Col" + i).GetComponent<BarFillingScript> ().col4In = false;
		}
	
	}

	IEnumerator WaitForLevelComplete()
	{

		// The next level unlocks only when the level just played equals the highest unlocked one.
		// For example, with Level 3 and levelConditions 3, Level becomes 4. Replaying level 2 or
		// playing at Level 8 changes nothing.
		if (PlayerPrefs.GetInt ("levelConditions") == PlayerPrefs.GetInt ("Level")) {
			if (PlayerPrefs.GetInt ("Level") == 1) {

				 print ("L1");
				PlayerPrefs.SetInt ("Level", 2);
			} else if (PlayerPrefs.GetInt ("Level") == 2) {

				 print ("L2");
				PlayerPrefs.SetInt ("Level", 3);
			} else if (PlayerPrefs.GetInt ("Level") == 3) {

				 print ("L3");
				PlayerPrefs.SetInt ("Level", 4);
			} else if (PlayerPrefs.GetInt ("Level") == 4) {

				 print ("L4");
				PlayerPrefs.SetInt ("Level", 5);
			} else if (PlayerPrefs.GetInt ("Level") == 5) {

				 print ("L5");
				PlayerPrefs.SetInt ("Level", 6);
			} else if (PlayerPrefs.GetInt ("Level") == 6) {

				 print ("L6");
				PlayerPrefs.SetInt ("Level", 7);
			} else if (PlayerPrefs.GetInt ("Level") == 7) {

				 print ("L7");
				PlayerPrefs.SetInt ("Level", 8);
			} 

		}

		yield  return new WaitForSeconds(.5f);

		GameManager.Instance.win = true;


		GameObject.Find ("BgBar").GetComponent<tk2dSprite>().color = new Color (1,1,1,0);
		GameObject.Find ("bar").GetComponent<tk2dClippedSprite>().color = new Color(1,1,1,0);
		GameObject.Find("0_GAME_CONTROLLER").GetComponent<GamePlayScript>().ColorChangeToZero();
		yield return new WaitForSeconds (.5f);
		// levelConditions 8 slides in the Win panel. Any other level slides in LevelComplete.
		if (PlayerPrefs.GetInt ("levelConditions") == 8) {
			iTween.MoveTo (GameObject.Find("Win"), iTween.Hash("x", 0f, "y", 0f, "time", 1f, "islocal",
				true, "delay", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
		} else {
			iTween.MoveTo(GameObject.Find("LevelComplete"),iTween.Hash("x",0f,"y",0f,"time",1f,"islocal",
				true,"delay",0.5f,"easetype",iTween.EaseType.easeOutElastic));
		}
	}

}
