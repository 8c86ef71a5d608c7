/*
 * Lets the mouse drag an object that has a collider, and raises events on press, on each drag
 * frame and on release.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[RequireComponent(typeof(BoxCollider))]
public class Drag : MonoBehaviour {

	public event Action ActionDownEvent;
	public event Action ActionMoveEvent;
	public event Action ActionUpEvent;

	private Vector3 screenPoint;
	private Vector3 offset;

	void OnMouseDown()
	{
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		// Storing the gap between the object's centre and the cursor keeps the object from jumping
		// so that its centre sits under the cursor when grabbed.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

		if(ActionDownEvent != null)
			ActionDownEvent();
	}

	void OnMouseDrag()
	{

		// Reuses the screen depth taken on press so the cursor maps back onto the object's
		// original plane. The offset is then added and z forced to 0.
		Vector3 screenPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(screenPos) + offset;
		gameObject.transform.position = new Vector3(curPosition.x, curPosition.y, 0);

		if(ActionMoveEvent != null)
			ActionMoveEvent();
	}

	void OnMouseUp()
	{
		Cursor.visible = true;

		if(ActionUpEvent != null)
			ActionUpEvent();
	}
}
