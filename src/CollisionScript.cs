using UnityEngine;

public class CollisionScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnCollisionEnter(Collision other) {
		Debug.Log(gameObject.name);
		dec handler = new dec ();
		// dec decides game over from the other object's tag.
		handler.toDO (other.gameObject.name,other.gameObject.tag, gameObject);
	}
}
