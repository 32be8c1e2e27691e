/*
 * Stores the settings of one campaign level as serialized private fields behind plain get/set
 * properties: identity and map, unlock flag, icon path and description, gun lists, timing and wave
 * limits, and a list of CampaignObjectives. LevelCampaignControlGUI pairs each Node with a level
 * button by list position, shows Decription as text and loads PathIcon as a Sprite with
 * Resources.Load. No property validates or copies its value, so the lists are shared by reference
 * with whoever sets or reads them.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class Node {

    [SerializeField]
    int id;
    [SerializeField]
    int mapID;
    [SerializeField]
    string name = string.Empty;
    [SerializeField]
    bool unlocked;
	[SerializeField]
	string pathIcon = string.Empty;
	[SerializeField]
	string description = string.Empty;

    [SerializeField]
    List<GunClass> allAvailableGuns;

    [SerializeField]
    List<GunClass> allMyGuns;

    [SerializeField]
    float gameDuration;
    [SerializeField]
    int maxWaveCount;
    [SerializeField]
    int numOfMonstersPerMap;
    [SerializeField]
    int numOfMonstersPerWave;
    [SerializeField]
    float delayForNextVawe;


    [SerializeField]
    List<CampaignObjectives> allObjectives;

    public Node() {

    }

    public int ID {
        get {
            return id;
        }
        set {
            id = value;
        }
    }

    public int MapID {
        get {
            return mapID;
        }
        set {
            mapID = value;
        }
    }

    public string Name {
        get {
            return name;
        }
        set {
            name = value;
        }
    }

    public bool Unlocked {
        get {
            return unlocked;
        }
        set {
            unlocked = value;
        }
    }

    /// <summary>
    /// Resources path, without extension, that ShowLevel loads as a Sprite; a path that matches
    /// nothing yields a null sprite.
    /// </summary>
    public string PathIcon {
        get {
            return pathIcon;
        }
        set {
            pathIcon = value;
        }
    }

	public string Decription {
		get {
			return description;
		}
		set {
			description = value;
		}
	}

    public List<GunClass> AllAvailableGuns {
        get {
            return allAvailableGuns;
        }
        set {
            allAvailableGuns = value;
        }
    }

    public List<GunClass> AllMyGuns {
        get {
            return allMyGuns;
        }
        set {
            allMyGuns = value;
        }
    }

    public float GameDuration {
        get {
            return gameDuration;
        }
        set {
            gameDuration = value;
        }
    }

    public int MaxWaveCount {
        get {
            return maxWaveCount;
        }
        set {
            maxWaveCount = value;
        }
    }

    public int NumOfEnemiesPerMap {
        get {
            return numOfMonstersPerMap;
        }
        set {
            numOfMonstersPerMap = value;
        }
    }

    public int NumOfEnemiesPerWave {
        get {
            return numOfMonstersPerWave;
        }
        set {
            numOfMonstersPerWave = value;
        }
    }

    public float DelayForNextVawe {
        get {
            return delayForNextVawe;
        }
        set {
            delayForNextVawe = value;
        }
    }

    /// <summary>
    /// Exposes the allObjectives field, which is the one that gets serialized.
    /// </summary>
    public List<CampaignObjectives> AllQuests {
        get {
            return allObjectives;
        }
        set {
            allObjectives = value;
        }
    }


}
