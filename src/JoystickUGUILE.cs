/*
 * Performs the same joystick handling as JoystickUGUI without any GameManager. A press starts a
 * drag, each drag maps the pointer into a vector clamped to length 1 and moves the knob, and a
 * release zeroes the vector and recentres the knob. The vector is static, so every instance shares
 * the value GetJoystickPositions returns.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JoystickUGUILE : MonoBehaviour,IPointerUpHandler,IPointerDownHandler,IDragHandler {

	// Use this for initialization
	void Start () {

		bgImg = GetComponent<Image>();
		joystickImg = transform.GetChild(0).GetComponent<Image>();

        MakeMeScaleable();
	}

	public virtual void OnPointerDown(PointerEventData ped){
		OnDrag(ped);
	}

	public virtual void OnPointerUp(PointerEventData ped){
		// Nothing else is notified, so readers see zero only on their next poll.
		inputVector = Vector3.zero;

		joystickImg.rectTransform.anchoredPosition = Vector2.zero;

	}

	public virtual void OnDrag(PointerEventData ped){

		Vector2 pos;
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform,ped.position,ped.pressEventCamera, out pos))
		{
			// divide by sizeDelta to get values between 0 and 1 
			pos.x = (pos.x/bgImg.rectTransform.sizeDelta.x);
			pos.y = (pos.y/bgImg.rectTransform.sizeDelta.y);
			
			// A normalised x of -1..0 and y of 0..1 become -1..1; pos (-0.5, 0.5) gives (0, 0, 0),
			// the centre.
			inputVector = new Vector3(pos.x*2+1,0,pos.y*2-1);
			inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;

			//now move the joystick image when we drag
			joystickImg.rectTransform.anchoredPosition = new Vector2(inputVector.x*(bgImg.rectTransform.sizeDelta.x/3), inputVector.z*(bgImg.rectTransform.sizeDelta.y/3));
		}

	}

	/// <summary>
	/// Returns the last value written by any instance, or zero after a release.
	/// </summary>
	public static Vector3 GetJoystickPositions(){
		return inputVector;
	}

    void MakeMeScaleable()
    {
        RectTransform me_rect_transform = this.GetComponent<RectTransform>();
        RectTransform child_rect_transform = transform.GetChild(0).GetComponent<RectTransform>();

        // Read before re-anchoring so that writing them back as sizeDelta keeps both rectangles
        // the same size.
        Vector2 size = me_rect_transform.rect.size;
        Vector2 child_size = child_rect_transform.rect.size;

        me_rect_transform.anchorMin = new Vector2(0,0);
        me_rect_transform.anchorMax = new Vector2(0, 0);
        me_rect_transform.sizeDelta = size;
        // Offsets the joystick from the parent's bottom-left corner by 1.25 widths and a third of
        // its height.
        me_rect_transform.anchoredPosition = new Vector2(size.x * 1.25f, size.y / 3);

        child_rect_transform.anchorMin = new Vector2(0.5f, 0.5f);
        child_rect_transform.anchorMax = new Vector2(0.5f, 0.5f);
        child_rect_transform.sizeDelta = child_size;
    }

	private Image bgImg;
	private Image joystickImg;
	private static Vector3 inputVector;
}
