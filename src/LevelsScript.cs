/*
 * Level select screen. Buttons animate in, entries up to the highest unlocked level stored in the
 * Level preference are revealed, and picking one stores it as levelConditions and loads the next
 * scene behind a loading bar.
 */
using UnityEngine;
using System.Collections;

public class LevelsScript : MonoBehaviour
{
	bool btnPress;
	
	public GameObject loadingMenu;
	
	float barFill;
	
	void Start ()
	{
		START_UP ();
		btnPress = false;
		// A missing Level preference reads as 0, so level 1 is always unlocked.
		if (PlayerPrefs.GetInt ("Level") == 0) {
			PlayerPrefs.SetInt ("Level", 1);
		}
		Debug.Log (PlayerPrefs.GetInt ("Level"));
		for (int i=1; i <= PlayerPrefs.GetInt("Level"); i++) {
			GameObject.Find("u"+i).SetActive(false);
		}
	}
	
	void Update ()
	{
		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel (Application.loadedLevel-1);
		}
	}
	
	void btnPlay (int num)
	{
		// btnPress makes the choice one-shot, and levels above the unlocked one are ignored.
		if (!btnPress && num <= PlayerPrefs.GetInt ("Level")) {
			btnPress = true;
			iTween.MoveTo(GameObject.Find("selectL"),iTween.Hash("x",-8f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
			iTween.MoveTo(GameObject.Find("Levels"),iTween.Hash("x",7f,"time",0.4f,"easetype",iTween.EaseType.linear));
			
			iTween.MoveTo(GameObject.Find ("bar1"),iTween.Hash("y",0f,"time",0.3f,"delay",0.6f,"easetype",iTween.EaseType.easeOutBack,"isLocal",true));
			iTween.MoveTo(GameObject.Find ("txt1"),iTween.Hash("y",0.8f,"time",0.3f,"delay",0.6f,"easetype",iTween.EaseType.easeOutBack,"isLocal",true));
			
			TsAdsManager.ShowAdmobInterstitial();
			
			PlayerPrefs.SetInt ("levelConditions", num);
			StartCoroutine(loadNextScene());
		}
	}
	IEnumerator loadNextScene() {
		// The wait outlasts the slide tweens, the last of which ends at 0.9 s (0.6 delay plus
		// 0.3).
		yield return new WaitForSeconds (1.1f);
		StartCoroutine (fillLoadingBar ());
		Application.LoadLevelAsync (Application.loadedLevel + 1);
	}
	
	IEnumerator fillLoadingBar ()
	{
		float time = 0.01F;
		float val = 0.0025F;
		// 400 steps of 0.0025 take the clip width from 0 to 1 over about 4 s.
		for (int i=0; i<400; i++) {
			barFill = barFill + val;
			yield return new WaitForSeconds (time);
			GameObject.Find("loadingBar1").GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0f,0f,barFill,1f);
		}
		
	}
	
	void START_UP () {
		Vector3 pos;
		GameObject level;
		float delay = 0f;
		// Slides lve1 to lve4 onto l1 to l4 with delays of 0, 0.1, 0.2 and 0.3 s.
		for(int i = 1; i < 5; i++) {
			level = GameObject.Find ("lve"+i);
			pos = GameObject.Find("l"+i).transform.position;
			iTween.MoveTo(level,iTween.Hash("position",pos,"time",0.1f,"delay",delay,"easetype",iTween.EaseType.easeOutElastic));
			delay = delay+0.1f;
		}
	}
}
