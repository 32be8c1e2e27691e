/*
 * Tooltip panel that finds its child icon and description, registers itself as the shared static
 * instance, starts hidden, and is then filled by SetData and shown at a position or hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InventoryTooltip : MonoBehaviour
{
    private RawImage icon;
    private TextMeshProUGUI description;

    public static InventoryTooltip singleton;

    void Start()
    {
        icon = transform.Find("Icon").GetComponent<RawImage>();
        description = transform.Find("Description").GetComponent<TextMeshProUGUI>();
        // Callers rely on Start having run first, since singleton and both UI fields are assigned
        // only here.
        singleton = this;
        gameObject.SetActive(false);
    }
    public void SetData(Texture2D spr, string text)
    {
        icon.texture = spr;
        description.text = text;
    }
    public void Show(Vector2 position)
    {
        transform.position = position;
        gameObject.SetActive(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
