/*
 * Holds one daily quest's target, reward and running count, and raises two events: one on every
 * count change and one when the count first reaches the target. The manager subscribes to both and
 * feeds counts in through UpdateTrackingValue. It also stores these objects with binary
 * serialization, which is why the event fields are kept out of it.
 */
using System;
using UnityEngine;
[System.Serializable]
public class DailyQuest
{
    public int ID;
    private DailyQuestsManager.DailyQuestType myType;

    public string description;
    private int trackingValue;
    private int completitionValue;
    private bool completed;
    private int reward;

    /// <summary>
    /// uniqueID is set only when hasUniques is true, as for the per-map quests, where it holds a
    /// map ID; otherwise it stays 0, not -1.
    /// </summary>
    public bool hasUniques;
    public int uniqueID;

    /// <summary>
    /// The backing field is excluded from serialization, so subscribers are not saved with the
    /// quest and must be attached again after loading.
    /// </summary>
    [field: NonSerialized]
    public event TrackingValueChanged onTrackingValueChanged;
    //tracked quest id, track value
    public delegate void TrackingValueChanged(int id, int trackingValue);

    [field: NonSerialized]
    public event QuestCompletedDelegate onQuestCompleted;
    public delegate void QuestCompletedDelegate(DailyQuestsManager.DailyQuestType type, int id);



    public DailyQuest(int id, string description, int completitionValue, int rewardValue, DailyQuestsManager.DailyQuestType type, bool hasUniques, int uniqueID = -1)
    {
        this.ID = id;
        this.description = description;
        this.reward = rewardValue;
        this.completitionValue = completitionValue;
        this.myType = type;
        this.hasUniques = hasUniques;
        if (this.hasUniques)
            this.uniqueID = uniqueID;
    }

    public bool IsCompleted()
    {
        return completed;
    }

    public int GetRewardValue() { return reward; }

    public DailyQuestsManager.DailyQuestType GetMyType() { return myType; }

    /// <summary>
    /// Sets the flag and raises completion; UpdateTrackingValue calls it once the count reaches
    /// completitionValue.
    /// </summary>
    public void SetToCompleted()
    {
        completed = true;
        OnQuestCompleted(this.myType, ID);
    }

    public void UpdateTrackingValue(int val)
    {
        // The count event fires on every call, before the completion check. The !completed guard
        // makes completion fire only once: with a target of 30 and +1 per kill, the 30th call
        // completes the quest, and a 31st call only raises the count event.
        trackingValue += val;
        OnTrackingValueChanged(ID, trackingValue);
        if (!completed && trackingValue >= completitionValue)
            SetToCompleted();
    }

    /// <summary>
    /// Starts the count again from zero (a quest of one game counts each game on its own).
    /// </summary>
    public void ResetTrackingValue()
    {
        // The completed flag is left as it is, so a finished quest stays finished.
        trackingValue = 0;
    }

    private void OnTrackingValueChanged(int id, int value)
    {
        if (onTrackingValueChanged != null)
        {
            onTrackingValueChanged.Invoke(id, value);
        }
    }
    private void OnQuestCompleted(DailyQuestsManager.DailyQuestType type, int id)
    {
        if (onQuestCompleted != null)
        {
            onQuestCompleted.Invoke(type, id);
        }
    }
}
