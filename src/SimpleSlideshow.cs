/*
 * Slides a grid of cells horizontally by one cell width plus spacing, wrapping from the last cell
 * to the first and back. It animates the left offset of this RectTransform over half a second,
 * taking positions from the parent ScrollRectSnap's currentSelectedIndex and item count. A new
 * slide stops any running one, and if the previous slide had not finished, the new one starts from
 * the current offset.
 */
using System.Collections;
using System.Collections.Generic;
 using UnityEngine;
 using UnityEngine.UI;

public class SimpleSlideshow : MonoBehaviour {

    private ScrollRectSnap scrollRect;
    private IEnumerator coroutine;
    private RectTransform rect;
    private Vector2 oldPos, newPos;
    private bool isFinished = true;

    // Use this for initialization
    void Start () {
        scrollRect = this.transform.parent.GetComponent<ScrollRectSnap>();
        rect = this.GetComponent<RectTransform>();
    }

    public void Next()
    {
        GridLayoutGroup grid = base.GetComponent<GridLayoutGroup>();
        Vector2 cellSize = grid.cellSize;
        Vector2 spacing = grid.spacing;

        if (scrollRect == null)
        {
            scrollRect = this.transform.parent.GetComponent<ScrollRectSnap>();
        }
        int count = scrollRect.objectsInScroller.Count;
        float length = grid.cellSize.x + spacing.x;
        float ourLength = length * count;
        // Example: cell width 200 and spacing 20 give a length of 220. At index 2 of 5 the slide
        // runs from -440 to -660. At index 4, 1100 is not below the 1100 total, so it wraps to 0.
        float currentLength = length * scrollRect.currentSelectedIndex;
        oldPos = new Vector2(-currentLength, 0);
        float newLength = length * (scrollRect.currentSelectedIndex + 1);
        newPos = new Vector2(-newLength, 0);
        if (newLength < ourLength)//onda je ok mrdnuti napred
        {
           
            if (isFinished)
            {
                ManageCoroutine();
            }
            else
            {
                oldPos = rect.offsetMin;
                ManageCoroutine();
            }
        }
        else
        {
            newPos = new Vector2(0, 0);
            if (isFinished)
            {
                ManageCoroutine();
            }
            else
            {
                oldPos =rect.offsetMin;
                ManageCoroutine();
            }
        }
    }

    public void Prev()
    {
        GridLayoutGroup grid = base.GetComponent<GridLayoutGroup>();
        Vector2 cellSize = grid.cellSize;
        Vector2 spacing = grid.spacing;

        if (scrollRect == null)
        {
            scrollRect = this.transform.parent.GetComponent<ScrollRectSnap>();
        }
        int count = scrollRect.objectsInScroller.Count;
        float length = grid.cellSize.x + spacing.x;
        float ourLength = length * count;
        float lastIndex = length * (count - 1);
        float currentLength = length * scrollRect.currentSelectedIndex;
        oldPos = new Vector2(-currentLength, 0);
        float prevLength = length * (scrollRect.currentSelectedIndex - 1);
        newPos = new Vector2(-prevLength, 0);
        // Moving back is allowed while the previous offset is below 0.5, which holds from index 1
        // upward. From index 0 the target becomes the last cell.
        if ((-prevLength) < 0.5f)//onda je ok mrdnuti u nazad
        {
				if (isFinished)
				{
					ManageCoroutine();
				}
				else
				{
					oldPos = rect.offsetMin;
					ManageCoroutine();
				}
        }
        else
        {
				newPos = new Vector2(-lastIndex, 0);
				if (isFinished)
				{
					ManageCoroutine();
				}
				else
				{
					oldPos = rect.offsetMin;
					ManageCoroutine();
				}

        }
    }

    private IEnumerator SlideObjects(Vector2 from, Vector2 to)
    {
		// If a DfManager is present, its cm component is played at the start of each slide.
		DfManager df = GameObject.FindObjectOfType<DfManager>();
		if (df != null)
		{
			df.cm.Play();
		}

        isFinished = false;
        float timer = 0.0f;
        float time = 0.5f;

        while (timer < time)
        {
            rect.offsetMin = Vector2.Lerp(from, to, (timer / time));
            timer = timer + Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // Snaps to the exact target, because the last lerp step runs before the timer reaches 0.5.
        this.GetComponent<RectTransform>().offsetMin = to;
        isFinished = true;
    }

    void ManageCoroutine()
    {
        // Stopping the old coroutine leaves isFinished false, which tells Next and Prev to start
        // from the current offset.
        if(coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = SlideObjects(oldPos, newPos);
            StartCoroutine(coroutine);
        }
        else
        {
            coroutine = SlideObjects(oldPos, newPos);
            StartCoroutine(coroutine);
        }
    }
}
