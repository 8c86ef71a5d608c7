using UnityEngine;

public class control_anim_childs : MonoBehaviour {
	
	public GameObject wlk;
	public GameObject jmp;
	public int total_child;
	private int count;
	private bool jumpShown;
	// Use this for initialization
	void Start () {
		init_walk ();
	}

	public void init_walk()
	{
		wlk.SetActive(true);
		jmp.SetActive(false);
		
		wlk.transform.localPosition = new Vector3(0,0,0);
		
		// Walk reaches local z -2 in 2 seconds, then jump1 swaps in the jump object at the same
		// spot.
		iTween.MoveTo(wlk, iTween.Hash("z", -2f, "time", 2f, "delay", 0f, "easetype", iTween.EaseType.linear, "isLocal", true, "oncomplete", "jump1", "oncompletetarget", gameObject));
	}

	void jump1()
	{
		wlk.SetActive(false);
		jmp.transform.position = wlk.transform.position;
		jmp.SetActive(true);
		jumpShown=true;
	}

	// Update is called once per frame
	void Update () {

		// Hides the jump once its first child's animation stops; jumpShown makes this run once.
		if(jumpShown)
		if(jmp)
		if(jmp.transform.GetChild(0).GetComponent<Animation>().isPlaying==false)
		{ 
				jumpShown=false;
				Debug.Log("aya");
				hide(jmp);

		}			


	}

	void hide(GameObject d)
	{
		count++;
		d.SetActive (false);
	}
	void show(GameObject d)
	{
		d.SetActive (true);
	}
}
