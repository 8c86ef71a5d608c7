/*
 * Counts LevelTime down while pause is false and shows it as mm:ss in a tk2dTextMesh. Once less
 * than a second remains, it pauses and calls GamePlayScript.endFunc.
 */
using UnityEngine;

public class timeManager : MonoBehaviour {


	public tk2dTextMesh timer;
	public float LevelTime = 100.0f;
	public bool pause = true;

	public timeManager(float levelT)
	{
		LevelTime = levelT;
	}

	void init(float levelT)
	{
		LevelTime = levelT;
	}


	void Start () {
	}



	void Update () 
	{
		if (!pause) {
			if (LevelTime < 1)
			{
				pause = true;
				GetComponent<GamePlayScript> ().endFunc ();
			}
			
			LevelTime -= Time.deltaTime;
			
			// For example, 100 s gives 1 minute and 40 seconds and shows as 01:40.
			float minutes = Mathf.FloorToInt(LevelTime / 60);  
			float seconds = Mathf.FloorToInt(LevelTime % 60);
			
			//update the label value
			timer.text =  string.Format("{0:00}:{1:00}", minutes, seconds);
		}	
	}
}
