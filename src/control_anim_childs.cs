using UnityEngine;

public class control_anim_childs : MonoBehaviour {
	
	public GameObject wlk;
	public GameObject jmp;
	public int total_child;
	private int count;
	private bool bool1;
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
		bool1=true;
	}

	// Update is called once per frame
	void Update () {

		// Hides the jump once its first child's animation stops; bool1 makes this run once.
		if(bool1)
		if(jmp)
		if(jmp.transform.GetChild(0).GetComponent<Animation>().isPlaying==false)
		{ 
				bool1=false;
				Debug.Log("aya");
				dis(jmp);

		}			


	}

	void dis(GameObject d)
	{
		count++;
		d.SetActive (false);
	}
	void enb(GameObject d)
	{
		d.SetActive (true);
	}
}
