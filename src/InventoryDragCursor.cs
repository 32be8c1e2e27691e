using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Icon that follows the pointer during a drag; the last one to run Start becomes the shared
/// instance.
/// </summary>
public class InventoryDragCursor : MonoBehaviour
{
    //"data" structure that holds information about the dragging object
    RawImage image;
    GameObject me;
    public InventoryItem data;

    public static InventoryDragCursor singleton; 

    /// <summary>
    /// Setting this also copies the item's texture into the cursor image.
    /// </summary>
    public InventoryItem Data
    {
        get
        {
            return data;
        }
        set
        {
            data = value;
            SetData(data);
        }
    }

    public void Start()
    {
        me = gameObject;
        // Expects the first child to carry the RawImage.
        image = transform.GetChild(0).GetComponent<RawImage>();
        me.gameObject.SetActive(false);

        singleton = this;
        // Drawn last among siblings so it shows above them.
        transform.SetAsLastSibling();
    }

    public void Update()
    {
        // While the object is inactive Update does not run, so this only moves the cursor while
        // shown.
        if (image.gameObject.activeInHierarchy)
        {
            SetPosition(Input.mousePosition);
        }
    }

    //Set the data from the dragging object structure to here
    void SetData(InventoryItem item)
    {
        // A null item leaves the previous texture in place.
        if (item == null)
        {
            return;
        }
        image.texture = item.GetTexture.texture;
    }


    //these three functions are mostly here to make reading other scripts easier and less clunky
    public void Show(Vector2 Position)
    {
        SetPosition(Position);
        me.SetActive(true);
    }

    void UnloadData()
    {
        image.texture = null;
    }

    public void Hide()
    {
        me.SetActive(false);
        UnloadData();
    }

    public void SetPosition(Vector2 position)
    {
        transform.position = position;
    }
}
