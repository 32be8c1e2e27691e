/*
 * Drives a BGTween on the same object as a sweeping GUI effect configured by a GUIAnimationHelper
 * entry matched by id. The tween moves the anchored position across the parent rect, vertically or
 * horizontally. When the entry's time is positive a coroutine alternates tween runs with pauses;
 * otherwise the tween simply loops.
 */
using UnityEngine;
using System.Collections;

public class GUIEffects : MonoBehaviour {

	public enum AnimationType
	{
		Vertical,Horizontal
	}

	public AnimationType animationType;
    public int id;

	private RectTransform myRect;
	private RectTransform rParent;

	private GUIAnimationHelper refGAH;
	private BGTween bgTween;
	public float timer ;

	void Awake()
	{
		myRect = GetComponent<RectTransform> ();
		// GetComponentInParent also checks the object it is called on, so this is normally the
		// parent's own RectTransform; a root object uses its own.
		rParent = transform.parent != null ? transform.parent.GetComponentInParent<RectTransform> () : myRect;
		bgTween = GetComponent<BGTween> ();
	}

	void Start () 
	{
        for (int i = 0; i < Helpers.DataCont.guiAnimations.Count; i++)
        {
            if (Helpers.DataCont.guiAnimations[i].id == id)
            {
                refGAH = Helpers.DataCont.guiAnimations[i];
                break;
            }
        }
        if (refGAH.time > 0)
        {
            timer = refGAH.time;
            // OnEnable runs before Start and has already started this coroutine, so stopping first
            // avoids running two copies.
            StopCoroutine("TurnOffOnBGTween");
            StartCoroutine("TurnOffOnBGTween");
        }
        else
            bgTween.loop = true;

        SetupPositions();
    }

	void OnEnable()
	{
		if (refGAH == null) 
		{
			// Unlike Start, this path loads the data container from Resources when none is set
			// yet.
			if (Helpers.DataCont == null)
                Helpers.DataCont = (DataContainer)Resources.Load("dataContainer");
			for (int i = 0; i < Helpers.DataCont.guiAnimations.Count; i++) 
			{
				if (Helpers.DataCont.guiAnimations [i].id == id) {
					refGAH = Helpers.DataCont.guiAnimations [i];
					break;
				}
			}	
		}
		if (refGAH.time > 0) {
			timer = refGAH.time;
			StartCoroutine ("TurnOffOnBGTween");
		} else
			bgTween.loop = true;
	}

	void OnDisable()
	{
		StopCoroutine ("TurnOffOnBGTween");
	}

	void Update () 
	{
	}

    IEnumerator TurnOffOnBGTween()
    {
        while (true)
        {
            yield return new WaitForSeconds(bgTween.timeDuration);
            bgTween.enabled = false;
            float time = timer;
            if (!bgTween.enabled)
            {
                // The count runs from timer down to 0 inclusive, so timer 3 gives a pause of four
                // seconds.
                while (time >= 0)
                {
                    yield return new WaitForSeconds(1f);
                    time--;
                }
            }
            bgTween.enabled = true;
            time = timer;
        }
    }

    void SetupPositions()
	{
		myRect.sizeDelta = new Vector2 (0, 0);
		bgTween.transformEdit = BGTween.TransformEdit.AnchoredPosition;
		switch (animationType) 
		{
		case AnimationType.Vertical :
			// For a parent 200 units tall the tween runs from y -200 to y 200.
			bgTween.vector3ValueStart = new Vector3 (0, -rParent.rect.height, 0);
			bgTween.vector3ValueEnd = new Vector3 (0, rParent.rect.height, 0);
			break;
		case AnimationType.Horizontal :
			bgTween.vector3ValueStart = new Vector3 (-rParent.rect.width, 0, 0);
			bgTween.vector3ValueEnd = new Vector3 (rParent.rect.width, 0, 0);
			break;
		default:
			break;
		}
	}
}
