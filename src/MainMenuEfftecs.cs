/*
 * Main menu. It slides in the play and rate buttons, and Escape raises a quit dialog; while that
 * dialog is up, btnPress blocks the play, more-games and rate buttons until btnNo closes it.
 */
using UnityEngine;

public class MainMenuEfftecs : MonoBehaviour 
{
	bool btnPress;
	void Start()
	{
		iTween.MoveTo(GameObject.Find("play"),iTween.Hash("x",1.89f,"time",1f,"delay",0.5f,"easetype",iTween.EaseType.easeOutBounce));
		iTween.MoveTo(GameObject.Find("rateUs"),iTween.Hash("x",1.89f,"time",1f,"delay",1f,"easetype",iTween.EaseType.easeOutElastic));
	}
	void Update()
	{
		if (Input.GetKey (KeyCode.Escape)) {
			iTween.MoveTo(GameObject.Find("Dialog"),iTween.Hash("y",0f,"time",1f,"delay",0.5f,"easetype",iTween.EaseType.easeOutElastic));
			btnPress = true;
		}
	}
	void btnPlay()
	{
		if(!btnPress)
		{   
			Application.LoadLevel(1);
		}
	}
	
	void btnFun()
	{
		if(!btnPress)
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Games%20Five&hl=en");
	}
	void btnRate()
	{
		if(!btnPress) {
			TsAdsManager.RateUs();
		}
	}
	void btnYes()
	{
		Application.Quit();
	}
	/// <summary>
	/// Closes the dialog by sliding it down to y -6, and unblocks the other buttons.
	/// </summary>
	void btnNo()
	{
		btnPress = false;
		iTween.MoveTo(GameObject.Find("Dialog"),iTween.Hash("y",-6f,"time",1f,"delay",0.3f,"easetype",iTween.EaseType.linear));
	}
}
