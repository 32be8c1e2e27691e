/*
 * Shows an entry's details through the scene's DfManager while the button is held. Pressing it
 * passes the button and this component, with its Name and Description, to ClickDetailButton, and
 * releasing it hides the details panel again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DetailsButtonTrophyRoom : MonoBehaviour
{

    DfManager df;
    Button btn;
    public string Name;
    public string Description;
    EventTrigger eventTrigger;

    void Start()
    {
        df = FindObjectOfType<DfManager>();
        btn = GetComponent<Button>();

        AddEvents();

    }

    public void ClickMe()
    {
        if (df == null)
        {
            df = FindObjectOfType<DfManager>();
        }
        df.ClickDetailButton(btn, this);
  
    }

    /// <summary>
    /// An EventTrigger component must already be on this object. The PointerDown entry is added
    /// before the PointerUp entry, so the details show on press and hide on release.
    /// </summary>
    public void AddEvents()
    {
        EventTrigger trigger;
        trigger = GetComponent<EventTrigger>();

        EventTrigger.Entry entry = new EventTrigger.Entry();
        EventTrigger.Entry entry2 = new EventTrigger.Entry();

        entry2.eventID = EventTriggerType.PointerDown;
        entry.eventID = EventTriggerType.PointerUp;

        entry2.callback.AddListener((eventData) => { ClickMe(); });
        entry.callback.AddListener((eventData) => { df.HideDinoDetailsPanel(); });

        trigger.triggers.Add(entry2);
        trigger.triggers.Add(entry);
    }
}
