/*
 * Shows a trophy's details through the scene's GameManager while the button is held. Pressing it
 * calls ClickTrophyButton with the button and this component, which carries Name and Description,
 * and releasing it calls HideTrophyDetailsPanel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DinoButtonInfo : MonoBehaviour {

    GameManager gman;
    Button btn;
    public string Name;
	public string Description;
    EventTrigger eventTrigger;

	// Use this for initialization
	void Start () {
        btn = GetComponent<Button>();
        gman = FindObjectOfType<GameManager>();
        AddEvents();

    }
	
	public void ClickMe()
    {
        if (gman == null)
        {
            gman = FindObjectOfType<GameManager>();
        }
        
        gman.ClickTrophyButton(btn, this);
    }

    /// <summary>
    /// An EventTrigger component must already be on this object. The release handler uses gman as
    /// it is when fired, and Start or a press has normally set it by then.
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
        entry.callback.AddListener((eventData) => { gman.HideTrophyDetailsPanel();});


        trigger.triggers.Add(entry2);
        trigger.triggers.Add(entry);
    }
}
