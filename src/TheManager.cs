/*
 * Holds a serializable list of the four manager names, filled in declaration order when the object
 * is constructed.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TheManager
{
    private enum SingleManager 
    {
        CollectableManager,
        InteractableManager,
        HideAndSeekGameplay,
        ShooterGameplay
    }

    public List<string> allManagers = new List<string>();


    public TheManager()
    {
        Initialize();
    }

    /// <summary>
    /// Appends without clearing the list, so each extra call adds the same four names again.
    /// </summary>
    public void Initialize()
    {
        string[] man = { SingleManager.CollectableManager.ToString(), 
            SingleManager.InteractableManager.ToString(),
            SingleManager.HideAndSeekGameplay.ToString(),
            SingleManager.ShooterGameplay.ToString()
        };
        for (int i = 0; i < man.Length; i++)
        {
            allManagers.Add(man[i]);
        }
    }
    public void ChangeOrderAll(List<string> newArangedList)
    {

    }

}
