/*
 * Scrolls the shared material's main texture sideways over time and starts two named particle
 * systems. The starting offset is restored on disable because changes to a shared material reach
 * every renderer that uses it.
 */
using UnityEngine;

public class bgScrollling : MonoBehaviour {

	public float speed;
	Vector2 savedOffset;

	void Start () {
		savedOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset ("_MainTex");
		GameObject.Find ("collision").GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 50;
		GameObject.Find ("collision").GetComponent<ParticleSystem>().Play();
		GameObject.Find ("partical1").GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 50;
		GameObject.Find ("partical1").GetComponent<ParticleSystem>().Play();
	}
	
	void Update()
	{
		// Repeat wraps the value into [0,1). With speed 0.1 at 12 s, x1 is 0.2.
		float x1 = Mathf.Repeat (Time.time * speed, 1);
		Debug.Log ("X1 :" +x1);
		Vector2 offset = new Vector2 (x1, 0);         
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset ("_MainTex", offset);
	}
	
	void OnDisable ()
	{
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset ("_MainTex", savedOffset);	
	}
}
