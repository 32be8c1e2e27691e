/*
 * Sizes this RectTransform to fit its active children inside a scroll area and, when isGrid is
 * set, sets the GridLayoutGroup cell size from the parent's size. OnEnable caches the grid and
 * rect and works out the cell aspect, then starts the SizeFitter coroutine. Once a second that
 * coroutine waits for at least one active child, resizes with SetMySize and, for grids, calls
 * SetNewElementSize. SetMySize pins the rect to the top-left and sets its size, then 0.3 s later
 * turns its offsets into anchors. A parent ScrollRect is switched off in Awake and switched back
 * on once, 1.5 s after the first enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GridChildrenScaler : MonoBehaviour
{
	/// <summary>
	/// When isGrid is false, this is looked up lazily by SizeFitter; SetMySize reads it, so a
	/// GridLayoutGroup must be on this object.
	/// </summary>
	GridLayoutGroup gridLayoutGroup				= null;
    RectTransform referenceWidthHeight			= null;

	
	/// <summary>
	/// Filled only when isGrid is set; otherwise it stays zero and the aspect falls back to 1.
	/// </summary>
	Vector2 elementSize = new Vector2 ();
    public int spacingPixels;

	public bool isGrid							= false;
    public bool keepAspect						= true;

    int previeousChildCount;
    /// <summary>
    /// Divides child counts and the parent's size into groups; if it is zero, SetNewElementSize
    /// logs an error and leaves the cell size alone.
    /// </summary>
    public int elementsPerGroupModifier;
	
	float elementAspect							= 1f;
    /// <summary>
    /// -1 means no cell width has been recorded yet, so the first SetMySize call always resizes.
    /// </summary>
    float initGridPixels						= -1f;
    ScrollRect scrlRect							= null;
    /// <summary>
    /// Makes sure the ScrollRect is switched back on only once per component lifetime.
    /// </summary>
    bool isRectReenabled;




    // VERTICAL OR HORIZONTAL
    public enum ScrollSide
    {
		vertical, 
		horizontal
	}
	public ScrollSide scrl;


	void Awake()
    {
        scrlRect = transform.parent.GetComponent<ScrollRect>();
        if (scrlRect != null)
        {
			scrlRect.enabled = false;
		}
	}
	void Update ()
    {

	}
	
	IEnumerator SizeFitter()
    {
		while (true)
        {
			if (gridLayoutGroup == null)
            {
				gridLayoutGroup = GetComponent<GridLayoutGroup> ();
			}
			if (referenceWidthHeight == null)
				referenceWidthHeight = GetComponent<RectTransform> ();


			int childCount1 = GetActiveChildCount(transform);
			// With no active children, this polls every second until one appears; SetMySize then
			// runs on the next pass of the outer loop.
			if (childCount1 <= 0)
            {
				int childCount2 = GetActiveChildCount(transform);
				while (childCount2 <= 0)
                {
					yield return new WaitForSeconds (1f);
					childCount2 = GetActiveChildCount (transform);
				}
			}
            else
            {
                SetMySize();
			}

			if (isGrid) 
            {
				SetNewElementSize ();
			}

            yield return new WaitForSeconds(1f);
        }
	}

	void StartMe()
    {
		StopMe ();
		StartCoroutine ("SizeFitter");
	}
	void StopMe()
    {
		StopCoroutine ("SizeFitter");
	}

	void SetMySize()
    {
		int childCount = GetActiveChildCount (transform);

        // Skips the resize when neither the cell width nor the active child count has changed
        // since the last resize.
        if (initGridPixels == gridLayoutGroup.cellSize.x && previeousChildCount == childCount)
        {
			return;
		}
        if (initGridPixels == -1f)
            initGridPixels = gridLayoutGroup.cellSize.x;


        // With both anchors on the top-left point, sizeDelta is the rect's actual size.
        referenceWidthHeight.anchorMin  = new Vector2(0.0f, 1);
		referenceWidthHeight.anchorMax  = new Vector2(0.0f, 1);
        switch (scrl)
        {
            case ScrollSide.vertical:
                Vector2 vert_size = Vector2.one;
                if (keepAspect)
                {
					// The width comes from the parent; the height is rows times cell plus spacing,
					// plus one extra cell. Example: 10 children, cell y 100, spacing 10, modifier
					// 2 gives ceil(1100 / 2) + 100 = 650.
					vert_size = new Vector2(referenceWidthHeight.parent.GetComponent<RectTransform>().rect.width, Mathf.CeilToInt((childCount * (gridLayoutGroup.cellSize.y + spacingPixels)) / elementsPerGroupModifier) + gridLayoutGroup.cellSize.y);
                }
                else
                {
					// The height counts one extra child instead of adding one cell: (10 + 1) * 110
					// / 2 = 605, and the width stays the rect's own.
					vert_size = new Vector2(referenceWidthHeight.rect.width, Mathf.CeilToInt((childCount + 1) * (gridLayoutGroup.cellSize.y + spacingPixels) / elementsPerGroupModifier));
				}
                referenceWidthHeight.sizeDelta = vert_size;
                break;
            case ScrollSide.horizontal:
                Vector2 horiz_size = Vector2.one;
                if (keepAspect)
                {
					// This is the horizontal version of the vertical case: the width grows with
					// the children and the height stays this rect's own.
					horiz_size = new Vector2(Mathf.CeilToInt((childCount * (gridLayoutGroup.cellSize.x + spacingPixels)) / elementsPerGroupModifier + gridLayoutGroup.cellSize.x), referenceWidthHeight.rect.height);
                }
                else
                {
					horiz_size = new Vector2(Mathf.CeilToInt((childCount + 1) * (gridLayoutGroup.cellSize.x + spacingPixels) / elementsPerGroupModifier), referenceWidthHeight.rect.height);
				}
                referenceWidthHeight.sizeDelta = horiz_size;
                break;
        }

        referenceWidthHeight.anchoredPosition = Vector2.zero;


        // Runs after a delay, by method name; it turns the offsets just set into anchors relative
        // to the parent.
        Invoke("InvokeAnchorsOnTarget", 0.3f);

		// Stores the count and cell width that the unchanged-check at the top of SetMySize
		// compares against.
		previeousChildCount = childCount;
        initGridPixels = gridLayoutGroup.cellSize.x;

    }
    void OnEnable()
    {
        if (!isRectReenabled && scrlRect != null)
        {
            // Only when the parent has a ScrollRect; re-enabled once, 1.5 s after the first enable.
            scrlRect.enabled = false;
            Invoke("ReenableScrollRect", 1.5f);
        }

        if (isGrid)
        {
			// The starting cell size sets the aspect that all later cell sizes keep.
			gridLayoutGroup = GetComponent<GridLayoutGroup> ();
            elementSize.x = gridLayoutGroup.cellSize.x;
            elementSize.y = gridLayoutGroup.cellSize.y;
		}

        referenceWidthHeight = GetComponent<RectTransform> ();
		if (transform.childCount > 0) 
        {
			// Example: a 200x100 cell gives aspect 2; a zero height gives NaN or infinity, which
			// is reset to 1.
			elementAspect = elementSize.x / elementSize.y;
            if (float.IsNaN(elementAspect) || float.IsInfinity(elementAspect))
                elementAspect = 1f;
		}
		// StartMe stops SizeFitter before starting it, so enabling the object again never leaves
		// two loops running.
		StartMe ();
    }

    void OnDisable()
    {
        StopMe();
    }

    /// <summary>
    /// Moves the offsets into anchor fractions of the parent and then zeroes them, so the rect
    /// stays where it is but scales with the parent. Example: a parent 1000 wide with offsetMin.x
    /// 100 moves anchorMin.x from 0 to 0.1.
    /// </summary>
    void AnchorsToCorners(RectTransform rect)
    {
        RectTransform t = rect as RectTransform;
        RectTransform p = rect.parent as RectTransform;

        if (t == null || p == null) return;

        Vector2 newAnchorsMin = new Vector2(t.anchorMin.x + t.offsetMin.x / p.rect.width,
                                               t.anchorMin.y + t.offsetMin.y / p.rect.height);
        Vector2 newAnchorsMax = new Vector2(t.anchorMax.x + t.offsetMax.x / p.rect.width,
                                            t.anchorMax.y + t.offsetMax.y / p.rect.height);

        t.anchorMin = newAnchorsMin;
        t.anchorMax = newAnchorsMax;
        t.offsetMin = t.offsetMax = new Vector2(0, 0);
    }

    /// <summary>
    /// Inactive children take no grid space, so only children active in the hierarchy are counted.
    /// </summary>
    int GetActiveChildCount(Transform trans)
    {
        int num = 0;
        for (int i = 0; i < trans.childCount; i++)
        {
            if (trans.GetChild(i).gameObject.activeInHierarchy)
                num++;
        }
        return num;
    }

    /// <summary>
    /// Splits the parent's size among elementsPerGroupModifier cells on the scroll's cross axis.
    /// Example for vertical: parent width 600, modifier 3 and aspect 2 give cells of 200x100. When
    /// keepAspect is off, the other side is the parent's height divided by the modifier.
    /// </summary>
    void SetNewElementSize()
    {
        switch (scrl)
        {
            case ScrollSide.vertical:
                RectTransform referenceWidthHeightDim = referenceWidthHeight.transform.parent.GetComponent<RectTransform>();
				float elementWidth = referenceWidthHeightDim.rect.width / elementsPerGroupModifier;
                float elementHeight = elementWidth / elementAspect;

                // A zero modifier or zero aspect yields NaN or infinity; the method logs it and
                // returns without touching the grid.
                if (float.IsNaN(elementWidth) || float.IsNaN(elementHeight))
                {
					Debug.LogError ("width or height is NaN!");
					Debug.LogError (elementWidth + " " + elementHeight);
                    return;
				}
				if (float.IsInfinity(elementWidth) || float.IsInfinity(elementHeight))
				{
					Debug.LogError ("width or height is infinite!");
					Debug.LogError (elementWidth + " " + elementHeight);
                    return;
				}

                if (keepAspect)
                {
					gridLayoutGroup.cellSize = new Vector2 (elementWidth, elementHeight);
                }
                else
                {
					gridLayoutGroup.cellSize = new Vector2 (elementWidth, referenceWidthHeightDim.rect.height / elementsPerGroupModifier);
				}


                break;
            case ScrollSide.horizontal:
                RectTransform referenceWidthHeightDim2 = referenceWidthHeight.transform.parent.GetComponent<RectTransform>();
                // Horizontal scrolling splits the parent's height into rows; the width is that
                // height times the aspect.
                float elementHeight2 = referenceWidthHeightDim2.rect.height / elementsPerGroupModifier;
                float elementWidth2 = elementHeight2 * elementAspect;

                if (float.IsNaN(elementWidth2) || float.IsNaN(elementHeight2))
                {
                    Debug.LogError("width or height is NaN!");
                    Debug.LogError(elementWidth2 + " " + elementHeight2);
                    return;
                }
                if (float.IsInfinity(elementWidth2) || float.IsInfinity(elementHeight2))
                {
                    Debug.LogError("width or height is infinite!");
                    Debug.LogError(elementWidth2 + " " + elementHeight2);
                    return;
                }

				gridLayoutGroup.cellSize = new Vector2 (elementWidth2, elementHeight2);
                if (keepAspect)
                {
					gridLayoutGroup.cellSize = new Vector2 (elementWidth2, elementHeight2);
                } else
                {
					gridLayoutGroup.cellSize = new Vector2 (referenceWidthHeightDim2.rect.width / elementsPerGroupModifier, elementHeight2);
				}

                break;
            default:
                break;
        }
    }
    void InvokeAnchorsOnTarget()
    {
        AnchorsToCorners(referenceWidthHeight);
    }

    /// <summary>
    /// Runs once, by Invoke, 1.5 s after the first OnEnable.
    /// </summary>
    void ReenableScrollRect()
    {
        if (!isRectReenabled)
        {
            isRectReenabled = true;
            scrlRect.enabled = true;
        }
    }

    /// <summary>
    /// Turns on only the ScrollRect scroll axis that matches scrl.
    /// </summary>
    void fof()
    {
        // VERTICAL OR HORIZONTAL
        #region
        switch (scrl)
        {
            case ScrollSide.vertical:
                scrlRect.vertical = true;
                scrlRect.horizontal = false;
                break;
            case ScrollSide.horizontal:
                scrlRect.vertical = false;
                scrlRect.horizontal = true;
                break;
            default:
                break;
        }
        #endregion

    }

}
