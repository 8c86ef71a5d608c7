/*
 * Runs one gameplay level. Start reads the chosen level from the levelConditions preference,
 * places the truck, sets the time limit and enables that level's stop, then holds the truck frozen
 * until btnOk releases it and hands the time limit to the timeManager on this object. Stops are
 * scene objects named Stp1 to Stp4, switched through their BarFillingScript_point components, and
 * ANIMATION plays the passenger sequence at a stop. Pause, resume, time-out and the map camera
 * share one pattern: freeze the truck's rigidbody, pause audio, hide the on-screen controls and
 * set timeManager.pause. GameManager.Instance holds the shared round state.
 */
using UnityEngine;
using System.Collections;

public class GamePlayScript : MonoBehaviour 
{
	/// <summary>
	/// Time limit handed to timeManager in btnOk; this 10 s default stays only when levelConditions
	/// matches none of the branches in Start.
	/// </summary>
	float levelTime = 10.0f ;
	bool onetime;
	bool twotime;
	timeManager tm;
	public GameObject renrelia_Game_Truck_container ;
	public GameObject[] LPlay;
	public GameObject Truck;
	public GameObject FOR_ANIM;
	public GameObject Delivery_Point;
	public GameObject CAM_MAP;
	public GameObject Destination_cube;
	public GameObject Ann_walk;
	public GameObject Ann_jump;
	GameObject firstStop;
	/// <summary>
	/// Stop number set by LEVEL_INIT_ and read by the parameterless ANIMATION to find the StpN
	/// object to face.
	/// </summary>
	int it_is_a_variable_to_rotate_the_bus_according_to_busstop = 1;
	
	/// <summary>
	/// Ends a stop's sequence by clearing all four stops and hiding the animation rig.
	/// </summary>
	public void OPPO() {
		disable_dPoints();
		FOR_ANIM.SetActive(false);
	}

	/// <summary>
	/// Freezes the truck, puts the animation rig at the truck's pose and turns it to face away from
	/// the current stop. A stop with yaw 90 gives a rig yaw of -90, that is 270. The stop's marker
	/// is then hidden and passengers start.
	/// </summary>
	public void ANIMATION () {
		Truck.GetComponent<Rigidbody>().isKinematic = true;
		FOR_ANIM.SetActive(true);
		FOR_ANIM.transform.position = Truck.transform.position;
		FOR_ANIM.transform.rotation = Truck.transform.rotation;
		FOR_ANIM.transform.eulerAngles = new Vector3(FOR_ANIM.transform.eulerAngles.x, GameObject.Find("Stp"+it_is_a_variable_to_rotate_the_bus_according_to_busstop).transform.eulerAngles.y-180, 0);
		GameObject.Find("Stp"+it_is_a_variable_to_rotate_the_bus_according_to_busstop).GetComponent<BarFillingScript_point>().stop.SetActive(false);
		startPassengers();
	}

	/// <summary>
	/// Same steps as the parameterless overload, but for an explicitly given stop number instead of
	/// the one stored by LEVEL_INIT_.
	/// </summary>
	public void ANIMATION (int i) {
		Truck.GetComponent<Rigidbody>().isKinematic = true;
		FOR_ANIM.SetActive(true);
		FOR_ANIM.transform.position = Truck.transform.position;
		FOR_ANIM.transform.rotation = Truck.transform.rotation;
		FOR_ANIM.transform.eulerAngles = new Vector3(FOR_ANIM.transform.eulerAngles.x, GameObject.Find("Stp"+i).transform.eulerAngles.y-180, 0);
		GameObject.Find("Stp"+i).GetComponent<BarFillingScript_point>().stop.SetActive(false);
		startPassengers();
	}
	
	void startPassengers () {
		// Levels 1 and 5 use the jumping passenger set under ANIMS_X; every other level uses the
		// walking set under ANIMS_XY.
		if (PlayerPrefs.GetInt ("levelConditions") == 1 || PlayerPrefs.GetInt ("levelConditions") == 5) {
			Debug.Log ("nanananannanaa");
			Ann_jump.SetActive (true);
			GameObject.Find ("ANIMS_X").GetComponent<control_anim_childs> ().init_walk ();
		} else {
			Debug.Log ("ananananannanaa");
			Ann_walk.SetActive (true);
			GameObject.Find ("ANIMS_XY").GetComponent<control_anim_walk> ().init_walk ();
		}
	}

	/// <summary>
	/// Time-out handler. The GAME_OVER_ONCE guard runs the game-over steps at most once per round
	/// and not after a win, and blocks them before btnOk because Start raises the flag. BgBar is
	/// hidden in every case.
	/// </summary>
	public void endFunc()
	{
		GameObject.Find ("BgBar").SetActive(false);
		print (5);
		if(!GameManager.Instance.win && !GameManager.Instance.GAME_OVER_ONCE)
		{
			GameManager.Instance.GAME_OVER_ONCE = true;
			Truck.GetComponent<Rigidbody>().isKinematic = true;
			GameManager.Instance.gameover = true;
			ColorChangeToZero();
			AudioListener.pause = true;
			GameManager.Instance.GAME_OVER_ONCE = true;
			iTween.MoveTo(GameObject.Find("TimeOver"),iTween.Hash("x",0f,"y",0f,"time",1f,"islocal",true,"easetype",iTween.EaseType.easeOutElastic));
			// TimeZero waits one second so the TimeOver tween can run first, and sets timeScale to
			// 0 only if timeManager.pause is set by then.
			StartCoroutine(TimeZero());		
		}
		onetime=true;
		twotime = true;
	}
	/// <summary>
	/// Resets per-round state: all stops off, GameManager counters to zero, the fill bar clipped to
	/// zero width, its background made transparent and the on-screen controls hidden.
	/// </summary>
	public void init_Game()
	{
		disable_dPoints ();
		GameManager.Instance.filling =0f;
		GameManager.Instance.barCount=0;
		GameManager.Instance.Counter=0;
		GameManager.Instance.gameover=false;
		GameManager.Instance.win = false;
		onetime=true;
		twotime=false;
		GameObject.Find("BgBar").GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
		GameObject.Find("bar").GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0f,0f,0f,1f);
		GameObject.Find("bar").GetComponent<tk2dClippedSprite>().color = new Color(1,1,1,1);
		ColorChangeToZero();
	}
	
	public void Last_Level_Cont()
	{
		levelTime = 98f;
		Delivery_Point.transform.localPosition = new Vector3 (305.2f,-2.65f,-125.2f);
		Delivery_Point.transform.localRotation = Quaternion.Euler (0, 180, 0);
	}
	void Debug_brakeInput()
	{
		Debug.Log (Truck.GetComponent<RCCCarControllerV2>().brakeInput);
	}
	/// <summary>
	/// Order matters: init_Game disables every stop before the level branch enables one through
	/// LEVEL_INIT_, and GAME_OVER_ONCE is raised so pausing and time-out stay blocked until btnOk.
	/// </summary>
	void Start () 
	{
		firstStop = GameObject.Find ("Stp"+1);
		GameManager.Instance.GAME_OVER_ONCE = true;
		levels_data_RESET ();
		GameManager.Instance.ifLevelContinued = false;
		Debug_brakeInput ();
		init_Game ();
		// Shows the level number by switching L_X to the sprite named Level-N in its collection,
		// e.g. Level-3 for level 3.
		GameObject.Find ("L_X").GetComponent<tk2dSprite> ().SetSprite (GameObject.Find ("L_X").GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("Level-"+ PlayerPrefs.GetInt("levelConditions")));
		iTween.MoveTo(GameObject.Find("Level_X"),iTween.Hash("x",0f,"y",0f,"time",1f,"islocal",true,"delay",0.5f,"easetype",iTween.EaseType.linear));
		// Each branch sets the time limit, the stop to enable, the truck's start pose and the
		// LPlay entry at index level minus one. Levels 4, 5 and 8 reuse stop 1, level 6 reuses
		// stop 2 and level 7 uses stop 4.
		if(PlayerPrefs.GetInt ("levelConditions") == 1)
		{
			levelTime = 95f;
			LEVEL_INIT_(1);
			Truck.transform.localPosition = new Vector3(481.8514f,-0.8489036f,-154.2755f);
			Truck.transform.localRotation = Quaternion.Euler(0.001118978f, 91.11138f, -4.447361e-05f);
			LPlay [ 0 ].SetActive (true);			
		}
		else if(PlayerPrefs.GetInt ("levelConditions") == 2)
		{
			levelTime = 80f;
			LEVEL_INIT_(2);
			Truck.transform.localPosition = new Vector3(698.3241f,-0.8491199f,-438.9694f);
			Truck.transform.localRotation = Quaternion.Euler(-0.001383652f, 181.064f, 2.114221e-05f);
			LPlay [ 1 ].SetActive (true);
		}
		else if(PlayerPrefs.GetInt ("levelConditions") == 3)
		{
			levelTime = 75f;
			LEVEL_INIT_(3);
			Truck.transform.localPosition = new Vector3(331.06f,-0.848929f,-446.2111f);
			Truck.transform.localRotation = Quaternion.Euler(-0.005160674f,0.8954574f,-0.004499965f );
			LPlay [ 2 ].SetActive (true);
		}
		else if(PlayerPrefs.GetInt ("levelConditions") == 4)
		{
			levelTime = 85f;
			LEVEL_INIT_(1);
			Truck.transform.localPosition = new Vector3(354.6389f,-0.8489431f,-59.45438f);
			Truck.transform.localRotation = Quaternion.Euler(-0.001761332f, 90.04866f, -3.498273e-05f);
			LPlay [ 3 ].SetActive (true);
		}

		else if(PlayerPrefs.GetInt ("levelConditions") == 5)
		{
			levelTime = 215f;
			LEVEL_INIT_(1);
			Truck.transform.localPosition = new Vector3(83.73141f,-0.8970512f,-383.3958f);
			Truck.transform.localRotation = Quaternion.Euler(-1.94504e-05f, 264.8206f, -5.258524e-05f );
			LPlay [ 4 ].SetActive (true);
		}
		else if(PlayerPrefs.GetInt ("levelConditions") == 6)
		{
			levelTime = 140f;
			LEVEL_INIT_(2);
			Truck.transform.localPosition = new Vector3(444.6404f,-0.8489422f,-184.8347f);
			Truck.transform.localRotation = Quaternion.Euler(6.288597e-05f, 270.8691f, -6.869995e-06f );
			LPlay [ 5 ].SetActive (true);
		}
		else if(PlayerPrefs.GetInt ("levelConditions") == 7)
		{
			levelTime = 170f;
			LEVEL_INIT_(4);
			Truck.transform.localPosition = new Vector3(698.8082f,-0.8489838f,-393.282f);
			Truck.transform.localRotation = Quaternion.Euler(4.734673e-05f,1.502455f,-8.25715e-05f);
			LPlay [ 6 ].SetActive (true);
		} else if(PlayerPrefs.GetInt ("levelConditions") == 8) {
			levelTime = 78f;
			LEVEL_INIT_(1);
			Truck.transform.localPosition = new Vector3 (10.48371f,-.896f,-603.2542f);
			Truck.transform.localRotation = Quaternion.Euler(0,90,0);
			LPlay[7].SetActive(true);
		}
		// Keeps the truck frozen while the intro panel is shown; btnOk releases it.
		Truck.GetComponent<Rigidbody>().isKinematic = true;
		// Loads a fresh interstitial for this scene.
		TsAdsManager.InitializeAdmobInterstitial();
	}
	/// <summary>
	/// Starts play after the intro. Level_X slides away and, when that tween completes, iTween
	/// calls ColorChangeToOne on this object to bring the controls back. Lowering GAME_OVER_ONCE
	/// here is what enables btnPause and endFunc.
	/// </summary>
	public void btnOk()
	{
		onetime = false;
		Time.timeScale = 1f;
		iTween.MoveTo(GameObject.Find("Level_X"),iTween.Hash("x",0f,"y",10f,"time",1f,"islocal",true,"easetype",iTween.EaseType.linear,"oncomplete","ColorChangeToOne","oncompletetarget",this.gameObject));
		Truck.GetComponent<Rigidbody>().isKinematic = false;
		GameManager.Instance.tag = true;
		gameObject.GetComponent<timeManager>().LevelTime = levelTime;
		gameObject.GetComponent<timeManager>().pause = false;
		twotime = false;
		GameManager.Instance.GAME_OVER_ONCE = false;
	}

	/// <summary>
	/// Like btnOk but without passing the time limit or lowering GAME_OVER_ONCE; it also runs
	/// btnResume, which slides the GameOver and PauseMenu panels away.
	/// </summary>
	public void btnOk111()
	{
		onetime = false;
		iTween.MoveTo(GameObject.Find("Level_X"),iTween.Hash("x",0f,"y",10f,"time",1f,"islocal",true,"easetype",iTween.EaseType.linear,"oncomplete","ColorChangeToOne","oncompletetarget",this.gameObject));
		gameObject.GetComponent<timeManager>().pause = false;
		twotime = false;
		Time.timeScale = 1f;
		Truck.GetComponent<Rigidbody>().isKinematic = false;
		btnResume();
	}
	void Update()
	{
		Input.GetKey(KeyCode.Escape);
	}

	/// <summary>
	/// Advances the stored level by one, e.g. 3 to 4, then reloads scene index 2 so Start reads the
	/// new value.
	/// </summary>
	void btnNextLevel()
	{
		TsAdsManager.ShowChartboost();
		PlayerPrefs.SetInt ("levelConditions", PlayerPrefs.GetInt ("levelConditions") + 1);
		Debug.Log (PlayerPrefs.GetInt ("levelConditions"));
		Application.LoadLevel(2);
	}

	/// <summary>
	/// Ignored before btnOk and after a time-out, since GAME_OVER_ONCE is true then.
	/// </summary>
	void btnPause()
	{
		if(!GameManager.Instance.GAME_OVER_ONCE) {
			ColorChangeToZero();
			AudioListener.pause = true;
			iTween.MoveTo(GameObject.Find("PauseMenu"),iTween.Hash("x",0f,"y",0f,"time",1f,"islocal",true,"delay",0.5f,"easetype",iTween.EaseType.easeOutElastic));
			StartCoroutine(TimeZero());
			Truck.GetComponent<Rigidbody>().isKinematic = true;
			GetComponent<timeManager>().pause = true;
		}
	}
	
	/// <summary>
	/// Waits on scaled time, then freezes the game only if pause is still set, so a resume within
	/// that second cancels the freeze.
	/// </summary>
	IEnumerator TimeZero()
	{
		yield return new WaitForSeconds(1f);
		if (GetComponent<timeManager>().pause)
			Time.timeScale = 0 ;
	}

	void btnMenu()
	{
		TsAdsManager.ShowAdmobInterstitial();
		
		Time.timeScale = 1f ;
		AudioListener.pause = false ;
		Application.LoadLevel("0_MainMenu");
	}

	/// <summary>
	/// Reloads scene index 2 without changing levelConditions, so the same level restarts.
	/// timeScale and audio pause are global and carry across scene loads, hence the reset first.
	/// </summary>
	void btnReplay()
	{
		TsAdsManager.ShowUnityAd();
		
		Time.timeScale = 1f ;
		AudioListener.pause = false ;
		Application.LoadLevel(2);
	}

	void btnResume()
	{
		Time.timeScale = 1f ;
		AudioListener.pause = false;
		ColorChangeToOne();
		iTween.MoveTo(GameObject.Find("GameOver"),iTween.Hash("x",0f,"y",10f,"time",1f,"islocal",true,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(GameObject.Find("PauseMenu"),iTween.Hash("x",0f,"y",10f,"time",1f,"islocal",true,"easetype",iTween.EaseType.linear));
		Truck.GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<timeManager>().pause = false;
	}


	/// <summary>
	/// Shows the controls: alpha 1 on the four control images when Gas exists, and the timer, pause
	/// and map buttons slid to y 1.9, 1.9 and 0.38. ColorChangeToZero uses the same objects with
	/// alpha 0 and y 4, 4 and 4.38, so the two must be kept in step.
	/// </summary>
	public void ColorChangeToOne()
	{
		if (GameObject.Find ("Gas")) {
			GameObject.Find ("Gas").GetComponent<UnityEngine.UI.Image> ().color = new Color (1,1,1,1);
			GameObject.Find ("Brake").GetComponent<UnityEngine.UI.Image> ().color = new Color (1,1,1,1);
			GameObject.Find ("Left").GetComponent<UnityEngine.UI.Image> ().color = new Color (1,1,1,1);
			GameObject.Find ("Right").GetComponent<UnityEngine.UI.Image> ().color = new Color (1,1,1,1);
		}
		iTween.MoveTo(GameObject.Find("TimerBg"),iTween.Hash("y",1.9f,"time",1f,"easetype",iTween.EaseType.easeOutElastic));
		iTween.MoveTo(GameObject.Find("Pause"),iTween.Hash("y",1.9f,"time",1f,"easetype",iTween.EaseType.easeOutElastic));
		iTween.MoveTo(GameObject.Find("map_ pause"),iTween.Hash("y",0.38f,"time",.3f,"easetype",iTween.EaseType.linear));
	}

	public void ColorChangeToZero()
	{
		if (GameObject.Find ("Gas")) {
			GameObject.Find ("Gas").GetComponent<UnityEngine.UI.Image> ().color = new Color (1,1,1,0);
			GameObject.Find ("Brake").GetComponent<UnityEngine.UI.Image> ().color = new Color (1,1,1,0);
			GameObject.Find ("Left").GetComponent<UnityEngine.UI.Image> ().color = new Color (1,1,1,0);
			GameObject.Find ("Right").GetComponent<UnityEngine.UI.Image> ().color = new Color (1,1,1,0);
		}
		
		iTween.MoveTo(GameObject.Find("TimerBg"),iTween.Hash("y",4f,"time",1f,"easetype",iTween.EaseType.easeOutElastic));
		iTween.MoveTo(GameObject.Find("Pause"),iTween.Hash("y",4f,"time",1f,"easetype",iTween.EaseType.easeOutElastic));
		iTween.MoveTo(GameObject.Find("map_ pause"),iTween.Hash("y",4.38f,"time",.3f,"easetype",iTween.EaseType.linear));
	}
	
	/// <summary>
	/// Sets the named object's local position but its world rotation.
	/// </summary>
	void moveDeliveryPoint(string name, Vector3 pos, Vector3 rot)
	{
		GameObject.Find(name).transform.localPosition = pos;
		GameObject.Find(name).transform.eulerAngles = rot;
	}
	
	/// <summary>
	/// Relies on Stp1 to Stp4 all existing in the scene, each with a SpriteRenderer on child index
	/// 1.
	/// </summary>
	public void disable_dPoints() {
		for (int i = 1; i < 5; i++) {
			GameObject.Find("Stp"+i).GetComponent<BarFillingScript_point>().stop.SetActive(false);
			GameObject.Find("Stp"+i).GetComponent<BarFillingScript_point>().Script_On = false;
			GameObject.Find("Stp"+i).GetComponent<BarFillingScript_point>().uniqueScript = false;
			GameObject.Find("Stp"+i).transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	/// <summary>
	/// Reverse of disable_dPoints for one stop. It also moves Destination_cube over the stop's x
	/// and z while keeping the cube's own height.
	/// </summary>
	public void enable_dPoint(int i) {
		GameObject.Find("Stp"+i).GetComponent<BarFillingScript_point>().stop.SetActive(true);
		GameObject.Find("Stp"+i).GetComponent<BarFillingScript_point>().Script_On = true;
		GameObject.Find("Stp"+i).GetComponent<BarFillingScript_point>().uniqueScript = true;
		GameObject.Find("Stp"+i).transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
		GameObject dPoint = GameObject.Find ("Stp" + i); 
		Destination_cube.transform.position = new Vector3(dPoint.transform.position.x,Destination_cube.transform.position.y,dPoint.transform.position.z);
	}

	void levels_data_RESET () {
		GameManager.Instance.level1 = 0;
		GameManager.Instance.level2 = 0;
		GameManager.Instance.ifLevelContinued = false;
		GameManager.Instance.next_stop = 0;
	}

	/// <summary>
	/// The stored number must be set before ANIMATION() runs, and ARROW__ is pointed at the same
	/// stop.
	/// </summary>
	void LEVEL_INIT_ (int x) {
		it_is_a_variable_to_rotate_the_bus_according_to_busstop = x;
		enable_dPoint (x);
		GameObject.Find ("ARROW__").GetComponent<ArrowLookAt>().point = GameObject.Find ("Stp" + x);
	}

	/// <summary>
	/// Opening the map pauses like btnPause but with no panel, no GAME_OVER_ONCE check and no
	/// timeScale freeze.
	/// </summary>
	void CAM_MAP_ON() {
		Debug_brakeInput ();
		btnPause1 ();
		CAM_MAP.SetActive (true);
	}
	
	void CAM_MAP_OFF() {
		Debug.Log ("off");
		CAM_MAP.SetActive(false);
		btnResume1 ();
	}

	void btnPause1()
	{
		ColorChangeToZero();
		AudioListener.pause = true;
		Truck.GetComponent<Rigidbody>().isKinematic = true;
		GetComponent<timeManager>().pause = true;
	}
	
	/// <summary>
	/// btnResume without the panel tweens; it pairs with btnPause1.
	/// </summary>
	void btnResume1()
	{
		Time.timeScale = 1f ;
		AudioListener.pause = false;
		ColorChangeToOne();
		Truck.GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<timeManager>().pause = false;
	}
}
