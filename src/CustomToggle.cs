using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// An on/off switch of the settings panels (mute sound, damage and blood effects). A click flips it;
/// every change of IsOn, from a click or from code, shows the checkmark when on and raises
/// OnValueChanged. Listeners read the new state from IsOn.
/// </summary>
public class CustomToggle : MonoBehaviour, IPointerClickHandler
{
    public delegate void ValueChanged();

    /// <summary>Raised after IsOn has changed.</summary>
    public event ValueChanged OnValueChanged;

    /// <summary>Shown while the toggle is on; may be left empty.</summary>
    public Graphic checkmark;

    [SerializeField]
    private bool isOn;

    public bool IsOn
    {
        get { return isOn; }
        set
        {
            if (isOn == value)
            {
                return;
            }
            isOn = value;
            ShowState();
            if (OnValueChanged != null)
            {
                OnValueChanged();
            }
        }
    }

    void Awake()
    {
        ShowState();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        IsOn = !IsOn;
    }

    private void ShowState()
    {
        if (checkmark != null)
        {
            checkmark.enabled = isOn;
        }
    }
}
