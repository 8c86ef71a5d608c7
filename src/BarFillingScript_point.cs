/*
 * Fills a shared bar as the player vehicle's four tire objects enter this trigger. Tires are
 * matched by name against the tires array, and each slot's state is kept in tireInside. Script_On
 * gates all behaviour. When the uniqueScript instance sees all four tires inside, it either moves
 * on to another stop or finishes the level. For levelConditions 1 and 5, the stage counters level1
 * and level2 on GameManager send extra stops through CONTINUE_LEVEL, nextStop and set_pos_dpoint,
 * which move the Stp1 object and hand control back after 3 s. Otherwise it finishes through
 * WaitForLevelComplete and showLevelComplete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BarFillingScript_point : MonoBehaviour {


	public GameObject[] tires = new GameObject[4];
	/// <summary>
	/// tireInside[a] belongs to tires[a]. It stops one tire from adding its quarter twice before it
	/// exits.
	/// </summary>
	bool[] tireInside = new bool[4];

	private GameObject firstStop;
	public GameObject main_player;


	public GameObject stop;

	public bool uniqueScript;
	public bool Script_On;
	/// <summary>
	/// Set before branching in Update, so it guards both the continue path and the finish path.
	/// nextStop clears it so the next stop can complete.
	/// </summary>
	private bool firstTime;
	void init()
	{

		for (int a = 0; a < 4; a++) {
			tireInside [a] = false;
		}

	}
	// Use this for initialization
	void Start () {

		// Cached once, so set_pos_dpoint can later move this stop object without finding it again.
		firstStop = GameObject.Find ("Stp1");






		// Instances with Script_On false never touch the shared counters here or in any callback.
		if (Script_On) {
			GameManager.Instance.filling = 0f;
			GameManager.Instance.barCount = 0;
			firstTime = false;
			init ();

		}


	}

	void OnTriggerEnter(Collider other) {

		if (Script_On) {


			print (other.transform.name);

				if (GameObject.Find ("BgBar")) {
		            // The background shows only for colliders tagged col1 or Player, while filling
		            // below counts by tire name.
		            if (other.transform.tag == "col1" || other.transform.tag == "Player")
		            {
					GameObject.Find ("BgBar").GetComponent <tk2dSprite>().color = new Color (1, 1, 1, 1);
		            }
				}


			for (int a = 0; a < 4; a++) {

				// Matching is by name, so any collider whose name equals a tire's name fills that
				// tire's slot.
				if (other.transform.name == tires [a].name && !tireInside[a] ) {
				
					
					GameManager.Instance.barCount++;
					GameManager.Instance.filling += 0.25f;
					tireInside[a] = true;
				}

			}



		}
	}

	void OnTriggerExit(Collider other) {


		if (Script_On) {

			for (int a = 0; a < 4; a++) {

				if (other.transform.name == tires [a].name && tireInside[a]) {
				
					GameManager.Instance.barCount--;
					GameManager.Instance.filling -= 0.25f;
					tireInside[a] = false;
				}

			}



			// Once no tire remains inside, the background is hidden. The null check avoids calling
			// GetComponent on a missing object.
			if (GameManager.Instance.barCount == 0) {
				if (GameObject.Find ("BgBar")) {
					GameObject.Find ("BgBar").GetComponent <tk2dSprite>().color = new Color (1, 1, 1, 0);
				}
			}

		}
	}

	// Update is called once per frame
	void Update () {

		if (Script_On) {

			// Width equals filling, so four tires give a full bar (4 × 0.25 = 1).
			if (GameObject.Find ("bar")) {
				GameObject.Find ("bar").GetComponent<tk2dClippedSprite> ().ClipRect = new Rect (0, 0, GameManager.Instance.filling, 1);
			}

			if (this.uniqueScript && GameManager.Instance.barCount == 4 && !firstTime) {

				firstTime = true;
				Debug.Log ("GARLARA BHAI *********************************");



				// Stage trace for levelConditions 1: level1 0 → 1 and then 1 → 2 each continue to
				// a new stop. When level1 is 2, the level finishes, which takes three full fills
				// in all.
				if ((PlayerPrefs.GetInt ("levelConditions") == 1)) {

					if (GameManager.Instance.level1 == 0) {
						GameManager.Instance.level1 = 1;
						CONTINUE_LEVEL (1);


					} else if (GameManager.Instance.level1 == 1) {

						GameManager.Instance.level1 = 2;
						CONTINUE_LEVEL (1);
					} else {
						StartCoroutine (WaitForLevelComplete ());
						firstTime = true;

					}


				} else if ((PlayerPrefs.GetInt ("levelConditions") == 5)) {

					// For levelConditions 5, level2 steps from 0 through 4, giving four continued
					// stops. The level finishes on the fifth fill.
					if (GameManager.Instance.level2 == 0) {
						GameManager.Instance.level2 = 1;
						CONTINUE_LEVEL (1);


					} else if (GameManager.Instance.level2 == 1) {

						GameManager.Instance.level2 = 2;
						CONTINUE_LEVEL (1);
					} else if (GameManager.Instance.level2 == 2) {
						GameManager.Instance.level2 = 3;
						CONTINUE_LEVEL (1);

					} else if (GameManager.Instance.level2 == 3) {

						GameManager.Instance.level2 = 4;
						CONTINUE_LEVEL (1);
					} else {
						StartCoroutine (WaitForLevelComplete ());
						firstTime = true;
					}

				
				}  else {



						StartCoroutine (WaitForLevelComplete ());
						firstTime = true;

				}

			}
		}

	}

	/// <summary>
	/// Waits 3 s after CONTINUE_LEVEL, then re-enables the delivery point and points the arrow at
	/// Stp1. It also clears the counters and firstTime, restores timeScale to 1 and releases the
	/// car's kinematic lock and brake.
	/// </summary>
	IEnumerator nextStop(int stop)
	{


		yield return new WaitForSeconds (3f);
		GameObject.Find ("0_GAME_CONTROLLER").GetComponent<GamePlayScript> ().OPPO ();
		GameObject.Find ("0_GAME_CONTROLLER").GetComponent<GamePlayScript> ().enable_dPoint (1);
		GameObject.Find ("ARROW__").GetComponent<ArrowLookAt> ().point = GameObject.Find ("Stp1");

		// Update has already incremented level1 or level2 by now, so this places Stp1 at the next
		// stop's position.
		set_pos_dpoint ();
		GameManager.Instance.filling = 0f;
		GameManager.Instance.barCount = 0;
		firstTime = false;
		init ();


		GameObject.Find ("0_GAME_CONTROLLER").GetComponent<GamePlayScript> ().btnOk111 ();
		Debug.Log ("yahaaaaaaaaaaaaaaaan");
		Time.timeScale = 1;
		main_player.GetComponent<Rigidbody> ().isKinematic = false;
		main_player.GetComponent<RCCCarControllerV2> ().brakeInput = 0f;
		Debug.Log ("THIS IS" + main_player.GetComponent<RCCCarControllerV2> ().brakeInput);

	}
		
	IEnumerator WaitForLevelComplete()
	{
		// Freezes the player car while the completion sequence runs.
		main_player.GetComponent<Rigidbody> ().isKinematic = true;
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

		Debug.Log (GameManager.Instance.next_stop);

		// ifLevelContinued becomes true after any CONTINUE_LEVEL, so the animation then receives
		// next_stop.
		if (GameManager.Instance.ifLevelContinued) {

			GameObject.Find ("0_GAME_CONTROLLER").GetComponent<GamePlayScript> ().ANIMATION (GameManager.Instance.next_stop);
		} else {
			GameObject.Find ("0_GAME_CONTROLLER").GetComponent<GamePlayScript> ().ANIMATION ();
		}
		GameObject.Find ("0_GAME_CONTROLLER").GetComponent<GamePlayScript> ().init_Game ();
		GameManager.Instance.win = true;
		StartCoroutine (showLevelComplete ());

	}

	/// <summary>
	/// After 3 s, resets the shared bar, slides in Win for levelConditions 8 or LevelComplete
	/// otherwise, and keeps the car frozen.
	/// </summary>
	IEnumerator showLevelComplete()
	{
		yield return new WaitForSeconds (3f);
		GameObject.Find ("0_GAME_CONTROLLER").GetComponent<GamePlayScript> ().OPPO ();

		GameManager.Instance.filling = 0f;
		GameManager.Instance.barCount = 0;
		GameObject.Find ("BgBar").GetComponent<tk2dSprite>().color = new Color (1,1,1,0);
		GameObject.Find ("bar").GetComponent<tk2dClippedSprite>().color = new Color(1,1,1,0);
		 if (PlayerPrefs.GetInt ("levelConditions") == 8) {
			iTween.MoveTo (GameObject.Find("Win"), iTween.Hash("x", 0f, "y", 0f, "time", 1f, "islocal",
				true, "delay", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
		} else {
			iTween.MoveTo(GameObject.Find("LevelComplete"),iTween.Hash("x",0f,"y",0f,"time",1f,"islocal",
				true,"delay",0.5f,"easetype",iTween.EaseType.easeOutElastic));
		}
		main_player.GetComponent<Rigidbody> ().isKinematic = true;
	}

	/// <summary>
	/// Clears the shared counters and tire flags before init_Game and before the delayed nextStop,
	/// so leftover overlap does not count toward the next stop.
	/// </summary>
	void CONTINUE_LEVEL(int stop)
	{
		GameManager.Instance.filling = 0f;
		GameManager.Instance.barCount = 0;
		init ();
		GameObject.Find ("0_GAME_CONTROLLER").GetComponent<GamePlayScript> ().ANIMATION ();
		GameManager.Instance.ifLevelContinued = true;
		print (stop);
		GameObject.Find ("0_GAME_CONTROLLER").GetComponent<GamePlayScript> ().init_Game ();
		GameManager.Instance.next_stop = stop;
		init ();
		StartCoroutine (nextStop (stop));
	}


	/// <summary>
	/// Moves Stp1 to a fixed local position and yaw for the current stage. Stages with no match
	/// leave it where it is.
	/// </summary>
	void set_pos_dpoint()
	{


		if (PlayerPrefs.GetInt ("levelConditions") == 1) {


			if (GameManager.Instance.level1 == 1) {

				firstStop.transform.localPosition = new Vector3 (642.71f, -2.65f, -535.54f);
				firstStop.transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
			} else if (GameManager.Instance.level1 == 2) {
				firstStop.transform.localPosition = new Vector3 (442.08f, -2.65f, -672.91f);
				firstStop.transform.localRotation = Quaternion.Euler (0.0f, 90f, 0f);
			}





		} else if (PlayerPrefs.GetInt ("levelConditions") == 5) {

			if (GameManager.Instance.level2 == 1) {

				firstStop.transform.localPosition = new Vector3 (550.49f, -2.65f, -430.74f);
				firstStop.transform.localRotation = Quaternion.Euler (0f, 0f, 0f);

			} else if (GameManager.Instance.level2 == 2) {

				firstStop.transform.localPosition = new Vector3 (542.51f, -2.65f, -269.66f);
				firstStop.transform.localRotation = Quaternion.Euler (0f, 270f, 0f);
			} else if (GameManager.Instance.level2 == 3) {
				firstStop.transform.localPosition = new Vector3 (639.3f, -2.65f, -278.09f);
				firstStop.transform.localRotation = Quaternion.Euler (0f, 353.02f, 0f);
			
			} else if (GameManager.Instance.level2 == 4) {
				firstStop.transform.localPosition = new Vector3 (697.99f, -2.65f, -430.74f);
				firstStop.transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
			}

		} 
			


	}
}
