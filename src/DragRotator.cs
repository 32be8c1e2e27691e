/*
 * Lets a pointer drag spin objectToRotate around its local Y axis, optionally easing it back to
 * zero rotation on release. Pointer down cancels any return animation, each drag event turns the
 * object by the movement since the previous event, and pointer up starts a half-second return
 * coroutine.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class DragRotator : MonoBehaviour , IPointerDownHandler , IPointerUpHandler , IDragHandler {

	public enum MouseRotationAxis
	{
		Horizontal , Vertical , Both
	}
	
	public enum RotationAxis
	{
		X , Y , Z
	}

	public Transform objectToRotate;
	public RotationAxis axisToRotate;
	public bool RotateToZeroOnRelease = true;
	public MouseRotationAxis mouseAxisTrigger;

	private bool dragging;
	private Vector2 initialPointerPosition;
	private Vector3 delta;

	public void OnPointerDown(PointerEventData eventData)
	{
		StopInitialRotation ();
		dragging = true;
		initialPointerPosition = eventData.position;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		dragging = false;
		if (RotateToZeroOnRelease)
			RotateToInitialState ();
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (dragging)
		{
			// Delta is previous minus current, so moving the pointer 10 pixels right lowers the Y
			// angle by 10 degrees; storing the new position keeps each step incremental.
			delta = initialPointerPosition - eventData.position;
			objectToRotate.transform.localEulerAngles = new Vector3(objectToRotate.transform.localEulerAngles.x , objectToRotate.transform.localEulerAngles.y + delta.x , objectToRotate.transform.localEulerAngles.z);
			initialPointerPosition = eventData.position;
		}
	}

	IEnumerator RotateToInitial()
	{
		float timer = 0;
		float time = 0.5f;
		Vector3 currentRotation = Vector3.zero;
		// Unity reports Y in 0 to 360, so 350 becomes -10 and the lerp takes the short 10-degree
		// path instead of sweeping back through 180.
		if (objectToRotate.transform.localEulerAngles.y >= 0 && objectToRotate.transform.localEulerAngles.y < 180)
			currentRotation = objectToRotate.transform.localEulerAngles;
		else
			currentRotation = new Vector3(objectToRotate.transform.localEulerAngles.x,objectToRotate.transform.localEulerAngles.y - 360,objectToRotate.transform.localEulerAngles.z);
		while (timer < time)
		{
			objectToRotate.transform.localEulerAngles = Vector3.Lerp(currentRotation, Vector3.zero, timer / time);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		// The loop exits before the lerp factor reaches 1, so zero is set explicitly here.
		objectToRotate.transform.localEulerAngles = Vector3.zero;
	}

	void RotateToInitialState()
	{
		StopInitialRotation ();
		StartCoroutine ("RotateToInitial");
	}

	void StopInitialRotation()
	{
		StopCoroutine ("RotateToInitial");
	}
}
