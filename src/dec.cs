/*
 * Triggers game over on the first collision with anything not tagged "roads". GameManager's
 * GAME_OVER_ONCE flag blocks any later hits.
 */
using UnityEngine;
using System.Collections;

public class dec : MonoBehaviour {

	public void toDO(string objectName,string tagName, GameObject obj){

		if (tagName !="roads") 
		{
			if(GameManager.Instance.GAME_OVER_ONCE==false)
			{
				GameManager.Instance.GAME_OVER_ONCE =true;
				
				// Slides the GameOver object to its local origin with an elastic ease. The
				// passed-in object's rigidbody is then made kinematic so that it stops moving.
				iTween.MoveTo(GameObject.Find("GameOver"),iTween.Hash("x", 0f,"y",0f,"time" , 1.0f , "islocal" , true , "easetype" , iTween.EaseType.easeOutElastic)) ;
				
				Debug.Log(tagName);
				GameManager.Instance.gameover = true;
				GameObject.Find ("0_GAME_CONTROLLER").GetComponent<GamePlayScript> ().ColorChangeToZero ();
				obj.GetComponent<Rigidbody>().isKinematic = true;
			}



		}
	}
	
	IEnumerator TimeZero1 () {

		yield return new WaitForSeconds(.4f);
		AudioListener.pause=true;
	}
}
