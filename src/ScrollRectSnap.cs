using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Horizontal coverflow scroller. It sits on the scroll view; its content (the ScrollRect's content,
/// or else its first child) holds one item per active child, one step apart: the cell width plus
/// spacing of the content's GridLayoutGroup, as SimpleSlideshow assumes. Item i is selected when the
/// content's left offset is at -i * step (index 2 of 200 + 20 cells sits at x = -440).
/// SimpleSlideshow (the menu's slide buttons) moves the content; when the content comes to rest the
/// index takes the item it rests on, and a change raises OnIndexChanged.
/// Setting currentSelectedIndex or calling SnapFromRandomWeapon jumps the content to that item.
/// </summary>
public class ScrollRectSnap : MonoBehaviour
{
    public delegate void IndexChanged(int index);

    /// <summary>Raised with the new index when the selected item changes by a slide or SnapFromRandomWeapon.</summary>
    public event IndexChanged OnIndexChanged;

    /// <summary>The items of the scroller: the active children of the content, in order.</summary>
    public List<GameObject> objectsInScroller = new List<GameObject>();

    private int selectedIndex;
    private Transform content;
    private float lastContentX;
    private bool moving;

    /// <summary>
    /// The selected item. Setting it moves the content straight to that item (clamped to the items
    /// when there are any) without raising OnIndexChanged: the caller already knows the new index.
    /// </summary>
    public int currentSelectedIndex
    {
        get { return selectedIndex; }
        set { JumpTo(value, false); }
    }

    void Awake()
    {
        FindContent();
    }

    void Start()
    {
        RefreshItems();
    }

    /// <summary>
    /// Called once all items have been added to the content: collects them, keeps the selected
    /// index within them and puts the content on that item.
    /// </summary>
    public void InitializeMe()
    {
        FindContent();
        RefreshItems();
        JumpTo(selectedIndex, false);
    }

    /// <summary>
    /// Jumps to the item of a weapon chosen elsewhere (a random or the next gun) and reports the new
    /// index through OnIndexChanged.
    /// </summary>
    public void SnapFromRandomWeapon(int index)
    {
        FindContent();
        RefreshItems();
        JumpTo(index, true);
    }

    void Update()
    {
        if (content == null)
        {
            FindContent();
            if (content == null)
            {
                return;
            }
        }
        RefreshItems();

        float step = GetStep();
        if (step <= 0f)
        {
            lastContentX = GetContentX();
            return;
        }

        // The index follows the content once something has moved it and it has come to rest, so a
        // slide reports the item it stops on (a wrap from the last item to the first passes the
        // others without selecting them), and a content that starts between two items does not
        // change the selection by itself.
        float contentX = GetContentX();
        if (!Mathf.Approximately(contentX, lastContentX))
        {
            lastContentX = contentX;
            moving = true;
        }
        else if (moving)
        {
            moving = false;
            SetIndex(ClampIndex(Mathf.RoundToInt(-contentX / step)), true);
        }
    }

    private void JumpTo(int index, bool notify)
    {
        if (objectsInScroller.Count > 0)
        {
            index = ClampIndex(index);
        }
        float step = GetStep();
        if (content != null && step > 0f)
        {
            MoveContentTo(-index * step);
        }
        SetIndex(index, notify);
    }

    private void SetIndex(int index, bool notify)
    {
        if (index == selectedIndex)
        {
            return;
        }
        selectedIndex = index;
        if (notify && OnIndexChanged != null)
        {
            OnIndexChanged(index);
        }
    }

    private int ClampIndex(int index)
    {
        return Mathf.Clamp(index, 0, Mathf.Max(0, objectsInScroller.Count - 1));
    }

    private void FindContent()
    {
        if (content != null)
        {
            return;
        }
        ScrollRect scrollRect = GetComponent<ScrollRect>();
        if (scrollRect != null && scrollRect.content != null)
        {
            content = scrollRect.content;
        }
        else if (transform.childCount > 0)
        {
            content = transform.GetChild(0);
        }
        if (content != null)
        {
            lastContentX = GetContentX();
        }
    }

    /// <summary>Rebuilds objectsInScroller from the content's active children when they changed.</summary>
    private void RefreshItems()
    {
        if (content == null)
        {
            return;
        }
        int active = 0;
        bool same = true;
        for (int i = 0; i < content.childCount; i++)
        {
            GameObject child = content.GetChild(i).gameObject;
            if (!child.activeSelf)
            {
                continue;
            }
            if (active >= objectsInScroller.Count || objectsInScroller[active] != child)
            {
                same = false;
            }
            active++;
        }
        if (same && active == objectsInScroller.Count)
        {
            return;
        }
        objectsInScroller.Clear();
        for (int i = 0; i < content.childCount; i++)
        {
            GameObject child = content.GetChild(i).gameObject;
            if (child.activeSelf)
            {
                objectsInScroller.Add(child);
            }
        }
    }

    /// <summary>
    /// The distance between two items: cell width plus spacing of a grid, otherwise the width of the
    /// first item; 0 when there is nothing to measure.
    /// </summary>
    private float GetStep()
    {
        if (content == null)
        {
            return 0f;
        }
        GridLayoutGroup grid = content.GetComponent<GridLayoutGroup>();
        if (grid != null)
        {
            return grid.cellSize.x + grid.spacing.x;
        }
        if (objectsInScroller.Count > 0)
        {
            RectTransform item = objectsInScroller[0].transform as RectTransform;
            if (item != null)
            {
                return item.rect.width;
            }
        }
        return 0f;
    }

    private float GetContentX()
    {
        RectTransform rect = content as RectTransform;
        return rect != null ? rect.offsetMin.x : content.localPosition.x;
    }

    /// <summary>Shifts the whole content so that its left offset is x; its size is kept.</summary>
    private void MoveContentTo(float x)
    {
        RectTransform rect = content as RectTransform;
        if (rect != null)
        {
            rect.anchoredPosition += new Vector2(x - rect.offsetMin.x, 0f);
        }
        else
        {
            Vector3 p = content.localPosition;
            content.localPosition = new Vector3(x, p.y, p.z);
        }
        lastContentX = x;
        moving = false;
    }
}
