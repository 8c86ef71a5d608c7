using UnityEngine;
using System.Collections;

public class SlideEffect : MonoBehaviour {

	public static bool isSlideEffectDone=true; 

	private float angle;
	private float time;
	private float speed;
	private string axis;

	public SlideEffect(float angle, float time, float speed,string axis)
	{
		this.angle = angle;
		this.time = time;
		this.axis = axis;
		this.speed = speed;
	}

	// Use this for initialization
	void Start () {
		StartCoroutine(slideEffect(angle, time, speed, axis));
	}

	IEnumerator slideEffect(float angle, float time, float speed,string axis)
	{
		// Static flag shared by all instances: false while a slide runs, reset by rotateDone.
		isSlideEffectDone = false;
		yield return new WaitForSeconds(0.5f);
		iTween.RotateTo(gameObject,iTween.Hash(axis,angle,"time",time,"speed",speed,"onComplete","rotateDone","onCompleteTarget",gameObject));
		yield return new WaitForSeconds(time);
		while (!isSlideEffectDone)
			yield return null;
		// Removes only this component once the rotation is done; the GameObject stays.
		Destroy(gameObject.GetComponent<SlideEffect>());
	}

	public static void rotateDone()
	{
		isSlideEffectDone = true;
	}

	~SlideEffect() 
	{
		angle=0;
		speed=0;
		time=0;
		axis=null;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
