/*
 * Turns presses and drags on an on-screen joystick image into a direction vector. OnPointerDown
 * starts a drag, OnDrag maps the pointer into -1..1 and moves the knob, and OnPointerUp recentres
 * both. The vector is static, so all instances share the value GetJoystickPositions returns.
 * Outside the level editor each change also goes to the GameManager.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JoystickUGUI : MonoBehaviour,IPointerUpHandler,IPointerDownHandler,IDragHandler {

    GameManager manager;

	// Use this for initialization
	void Start () {
		bgImg = GetComponent<Image>();
		joystickImg = transform.GetChild(0).GetComponent<Image>();

        if (Constants.GAMEMODE != ModType.levelEditor)
        {
            // Found only outside the level editor; every manager call below is guarded by the same
            // check.
            manager = FindObjectOfType<GameManager>();
        }

         MakeMeScaleable();
	}

	public virtual void OnPointerDown(PointerEventData ped){
        if (Constants.GAMEMODE != ModType.levelEditor)
        {
            manager.JoystickDataOnOff(true);
        }

        OnDrag(ped);
   }

	public virtual void OnPointerUp(PointerEventData ped){
		inputVector = Vector3.zero;

        if (Constants.GAMEMODE != ModType.levelEditor)
        {
            manager.JoystickDataOnOff(false);
            // Sends the zeroed vector so the manager drops the last drag direction.
            manager.JoystickData(inputVector.x, inputVector.z);
        }

        joystickImg.rectTransform.anchoredPosition = Vector2.zero;
	}

	public virtual void OnDrag(PointerEventData ped)
	{
		Vector2 pos;
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform,ped.position,ped.pressEventCamera, out pos))
		{
			// divide by sizeDelta to get values between 0 and 1 
			pos.x = (pos.x/bgImg.rectTransform.sizeDelta.x);
			pos.y = (pos.y/bgImg.rectTransform.sizeDelta.y);
			
			// Maps a normalised x of -1..0 and y of 0..1 onto -1..1; for example pos (-0.25, 0.75)
			// gives (0.5, 0, 0.5).
			inputVector = new Vector3(pos.x*2+1,0,pos.y*2-1);
			// Clamps to the unit circle: (1, 0, 1) has length 1.41 and becomes about (0.71, 0,
			// 0.71).
			inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;

			//now move the joystick image when we drag
			joystickImg.rectTransform.anchoredPosition = new Vector2(inputVector.x*(bgImg.rectTransform.sizeDelta.x/3), inputVector.z*(bgImg.rectTransform.sizeDelta.y/3));
		}

        if (Constants.GAMEMODE != ModType.levelEditor)
        {
            // If the conversion failed, the previous vector is sent again.
            manager.JoystickData(inputVector.x , inputVector.z);
        }
   }
   public static Vector3 GetJoystickPositions()
   {
	   return inputVector;
   }

    void MakeMeScaleable()
    {
        RectTransform me_rect_transform = this.GetComponent<RectTransform>();
        RectTransform child_rect_transform = transform.GetChild(0).GetComponent<RectTransform>();

        // Sizes are read before the anchors change, because the same sizeDelta means a different
        // size under new anchors; writing them back keeps both rectangles at their current size.
        Vector2 size = me_rect_transform.rect.size;
        Vector2 child_size = child_rect_transform.rect.size;
         
        me_rect_transform.anchorMin = new Vector2(0, 0);
        me_rect_transform.anchorMax = new Vector2(0, 0);
        me_rect_transform.sizeDelta = size;
        // Places the joystick 1.25 widths right of, and a third of its height above, the parent's
        // bottom-left corner.
        me_rect_transform.anchoredPosition = new Vector2(size.x * 1.25f, size.y / 3);

        child_rect_transform.anchorMin = new Vector2(0.5f, 0.5f);
        child_rect_transform.anchorMax = new Vector2(0.5f, 0.5f);
        child_rect_transform.sizeDelta = child_size;
    }

	private Image bgImg;
	private Image joystickImg;
	private static Vector3 inputVector;
}
