using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings and live state of one kind of pickup (for example the eggs of an egg hunt), run by
/// CollectableManager. The settings list is stored BinaryFormatter-serialized in the Resources text
/// asset "collectableSettings"; scene objects, pools, materials and the pickup handler are not
/// serialized and are filled at run time.
/// </summary>
[Serializable]
public class CollectableObjectSettings
{
    /// <summary>Whether bots walk to these pickups.</summary>
    public enum BotTrackingColectables
    {
        Never,
        Always
    }

    #region Settings
    /// <summary>Only settings with useCollectable on are loaded.</summary>
    public bool useCollectable;
    /// <summary>Name the manager registers its pickup handler under (e.g. "EggCollectable").</summary>
    public string settingName = string.Empty;
    /// <summary>Resources path of the pickup prefab.</summary>
    public string prefab;
    /// <summary>Resources folder of the materials the pickups are skinned with at random.</summary>
    public string materialsFolder = string.Empty;
    /// <summary>Name of the scene object whose children are the spawn positions.</summary>
    public string positionsContainerName = string.Empty;
    public int initialSpawns;
    public bool spawnOverTime;
    /// <summary>Seconds between spawns when spawnOverTime is on.</summary>
    public float respawnDelay;
    public bool isUnique;
    public int uniqueGroupID;
    public int uniqueID;
    public BotTrackingColectables botTracksCollectable;
    /// <summary>HUD elements to create for this pickup, by name.</summary>
    public Dictionary<string, CollectableGUIManager> guiItemsToInstantiate = new Dictionary<string, CollectableGUIManager>();
    #endregion

    #region State
    /// <summary>Key of this setting in CollectableManager.allCollectableInformations.</summary>
    public int settingID;
    public bool isInitialized;
    public int totalUnits;
    public int collectedUnits;
    public Dictionary<int, CollectableObjectPositionManager> collectablePositions = new Dictionary<int, CollectableObjectPositionManager>();
    /// <summary>Pickups as received from the server, applied by SetCollectableListFromServer.</summary>
    public Dictionary<int, CollectableObjectHelper> helperClass = new Dictionary<int, CollectableObjectHelper>();
    /// <summary>Spawns (id to "x;y;z") that arrived before the list was initialized.</summary>
    public Dictionary<int, string> objectToAddAfterNetworkList;
    /// <summary>Pickups (id to player view id) collected before the list was initialized.</summary>
    public Dictionary<int, string> objectsPickedAfterNetworkList;

    [NonSerialized]
    public Dictionary<int, CollectableObject> collectables;
    [NonSerialized]
    public List<GameObject> pool;
    [NonSerialized]
    public Material[] allVisuals;
    /// <summary>Called when a player touches one of these pickups.</summary>
    [NonSerialized]
    public Action<Collider, CollectableObject> myAction;
    #endregion

    /// <summary>Counts one more pickup collected.</summary>
    public void CollectUnit()
    {
        collectedUnits++;
    }

    /// <summary>Shows "collected/total" on the label.</summary>
    public void SetCurrentTottalUnitsToLabel(Text label)
    {
        if (label != null)
        {
            label.text = collectedUnits + "/" + totalUnits;
        }
    }

    /// <summary>The HUD element with this name (key or nameGUI), or null.</summary>
    public CollectableGUIManager GetGUIElementByName(string name)
    {
        if (guiItemsToInstantiate == null)
        {
            return null;
        }
        CollectableGUIManager item;
        if (guiItemsToInstantiate.TryGetValue(name, out item))
        {
            return item;
        }
        foreach (CollectableGUIManager value in guiItemsToInstantiate.Values)
        {
            if (value != null && value.nameGUI == name)
            {
                return value;
            }
        }
        return null;
    }
}
