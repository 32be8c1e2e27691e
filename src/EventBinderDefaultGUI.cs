using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Ovo dodajemo na sva dugmad iz menu-a da bismo redirektovali potrebne metode na drugi skript DfManager kako ne bi morali da police skripte svaki put
/// </summary>
public class EventBinderDefaultGUI : MonoBehaviour
{
    public Component comp;
    public string mName;

    private Button me;

    private Type mType = typeof(DfManager);

    #region METHODS

    private void Awake()
    {
        // A missing target, or one on an object named "DfManager", is replaced by the scene's
        // DfManager.
        if (comp == null || comp.gameObject.name == "DfManager")
        {
            comp = FindObjectOfType<DfManager>();
        }

        if (comp != null)
        {
            mType = comp.GetType();

            if (mName != string.Empty)
            {
                // Finds a public method by name and calls it with no arguments on click, so it
                // must take no parameters. An unknown name gives null and the click throws.
                var m = mType.GetMethod(mName);
                me = GetComponent<Button>();
                me.onClick.AddListener(() => { m.Invoke(comp, null); });
            }
            else
            {
                Debug.LogError("mName je prazan " + gameObject.name);
            }
        }
    }

    #endregion METHODS
}
