/*
 * Serializable record of one quick-bar slot, kept in the saved inventory dictionary under the
 * slot's name.
 */
using System; 
using UnityEngine;
using UnityEngine.UI; 
using LitJson;

[Serializable]
public class InventoryItemHelper
{
    public string ItemName;
    public string Icon;
    /// <summary>
    /// Holds the slot's itemID, which is -1 for an empty slot.
    /// </summary>
    public int WeaponIndex;
    public string Description;
}
