/*
 * Holds the settings of one campaign objective as private fields that Unity serializes because of
 * [SerializeField] on a [System.Serializable] class, so the data can be stored and edited in the
 * Inspector. Each field is exposed by a property that reads and writes it with no checks, and Node
 * groups these objects in its AllQuests list. Only the fields are serialized, not the properties,
 * so renaming a field loses stored data while renaming a property does not.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CampaignObjectives {

    [SerializeField]
    int id;
    [SerializeField]
    int predecessors = -1;
    [SerializeField]
    bool mandatory;
    [SerializeField]
    string description = string.Empty;
    [SerializeField]
    CampaigneType campaignType;
    [SerializeField]
    CollectableCampaigneType triggerModelType;
    [SerializeField]
    float questDuration;
    [SerializeField]
    int killsOverTime;
    [SerializeField]
	string prefabTriggerPath = string.Empty;
    [SerializeField]
    List<Collectable> giftItems;
    [SerializeField]
    StateOFCampain stateOfCampaign;
    [SerializeField]
    QuestLogType questType;
    [SerializeField]
    WhenDialog whenDialog;

    /// <summary>
    /// Sets only the id; every other field keeps its initializer value: predecessors -1,
    /// description and prefabTriggerPath empty, enums at their zero value, giftItems null.
    /// </summary>
    public CampaignObjectives(int tID) {
        id = tID;
    }

    /// <summary>
    /// Leaves every field at its initializer value, including id at 0.
    /// </summary>
    public CampaignObjectives()
    {
    }

    public int ID {
        get {
            return id;
        }
        set {
            id = value;
        }
    }

    public bool Mandatory {
        get {
            return mandatory;
        }
        set {
            mandatory = value;
        }
    }

    public int Predecessors {
        get {
            return predecessors;
        }
        set {
            predecessors = value;
        }
    }

    /// <summary>
    /// Reads and writes the description field.
    /// </summary>
    public string Decription {
        get {
            return description;
        }
        set {
            description = value;
        }
    }

    public CampaigneType CampaignType {
        get {
            return campaignType;
        }
        set {
            campaignType = value;
        }
    }

    public float QuestDuration {
        get {
            return questDuration;
        }
        set {
            questDuration = value;
        }
    }

    public QuestLogType QuestType
    {
        get
        {
            return questType;
        }
        set
        {
            questType = value;
        }
    }

    public StateOFCampain State {
        get {
            return stateOfCampaign;
        }
        set {
            stateOfCampaign = value;
        }
    }

    public WhenDialog WhenDialogTalk {
        get {
            return whenDialog;
        }
        set {
            whenDialog = value;
        }
    }

	public string PrefabTriggerPath {
        get {
			return prefabTriggerPath;
        }
        set {
			prefabTriggerPath = value;
        }
    }

    public CollectableCampaigneType TriggerModelType {
        get {
            return triggerModelType;
        }
        set {
            triggerModelType = value;
        }
    }

    public int KillsOverTime {
        get {
            return killsOverTime;
        }
        set {
            killsOverTime = value;
        }
    }

    public List<Collectable> AllGiftItems {
        get {
            return giftItems;
        }
        set {
            giftItems = value;
        }
    }
}
