using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One item of a campaign objective (a gift, a character to kill or talk to, a path to walk ...).
/// DataCampaigns builds them; CampaignManager spawns them in order of Predecessors and marks them
/// Finished. Also used as the item a character holds (CharacterData).
/// </summary>
[Serializable]
public class Collectable
{
    public int ID;
    /// <summary>ID of the CampaignObjectives this item belongs to.</summary>
    public int ObjectiveID;
    public string Name = string.Empty;
    /// <summary>A Resources path, a gun ID or a character ID as text, or a method name, by item type.</summary>
    public string IdOrOtherValueData = string.Empty;
    /// <summary>Quest-log text, fields separated by ';'.</summary>
    public string Info = string.Empty;
    public StateOFCampain State = StateOFCampain.Await;
    public CollectableItemType TypeOfItem;
    public CollectableCondition MyCondition;
    public QuestLogType QuestType;
    public WhenDialog WhenDialogTalk;
    /// <summary>ID of the item that must be Finished before this one appears; -1 for none.</summary>
    public int Predecessors = -1;
    /// <summary>True for the player's side (a friend or a gift), false for an enemy.</summary>
    public bool MyOrEnemy;
    public Vector3 PositionSpawn;
    public List<Collectable> AllCollectableIds = new List<Collectable>();

    // Settings of a character that walks a path (NavMeshPathFollow.SetMeUp).
    /// <summary>Name of the path object the character follows.</summary>
    public string pathToInstantiate = string.Empty;
    public NavMeshPathFollow.PatrolState patrolState;
    public NavMeshPathFollow.FriendlyInterruptionType friendlyInterruption;
    public NavMeshPathFollow.EnemyInterruptionType enemyInterruption;
    public NavMeshPathFollow.TalkInterruptionType talkType;
    public NavMeshPathFollow.PanicAction panicAction;
    public int collisionsRequiredForConversation;
    public int collisitonsRequiredForWaitState;
    public float pathWaitTime;
    public float pathMinimumAttackRange;
    public float pathMaximumAttackRange;
    public float pathAttackSpeed;
    public bool pathDetectEnemiesByTag;
    public bool loopPath;
    /// <summary>Tags separated by ';'.</summary>
    public string friendlyTags = string.Empty;
    public string enemyTags = string.Empty;

    public Collectable()
    {
    }

    /// <summary>An item standing for the gun or object with this ID.</summary>
    public Collectable(int id)
    {
        ID = id;
        IdOrOtherValueData = id.ToString();
    }
}
