/*
 * Tracks one achievement's progress. A plain achievement is either completed or not. A stepped one
 * holds ascending thresholds in StepList and moves CurrentStep as a running TrackingValue crosses
 * them. Progress arrives through UpdateTrackingValue or, for achievements that count distinct
 * items, UpdateUniqueTrackingValue; both recompute the step in CheckForNewStep and then raise
 * onTrackingChanged. A change of step raises onAchievementUpdate with the current points, and
 * reaching the last threshold also marks the achievement completed. The display helpers read
 * CurrentStep and StepList to build counter text, descriptions and progress values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class Achievement
{
    public int ID;
    public string Name;
    public string Description;
    public Achivements.AchievementType Type;
    public int BasePoints;
    public bool Completed;
    public string PictureComplete;
    public string MiniPicture;
    public string PictureIncomplete;
    public bool HasSteps;
    public int CurrentStep;
    /// <summary>
    /// Remembers the last step already reported, so CheckForNewStep raises an update only when the
    /// step it computes differs from this one.
    /// </summary>
    private int PreviousStep;
    /// <summary>
    /// Ascending thresholds, where entry i is the value needed for step i. The list is copied in
    /// only when HasSteps is set; otherwise it stays null.
    /// </summary>
    public List<int> StepList;
    private int TrackingValue;
    public bool hasUniques;
    public List<int> uniqueIDsCollected;

    public Achievement(int ID, string Name, string Description, Achivements.AchievementType Type, int BasePoints, bool Completed, string PicturePathCompleted, string PicturePathUncomplete, bool HasSteps, List<int> StepList, bool hasUniques, string MiniPicture)
    {
        this.ID = ID;
        this.Name = Name;
        this.Description = Description;
        this.Type = Type;
        this.BasePoints = BasePoints;
        this.Completed = Completed;
        this.PictureComplete = PicturePathCompleted;
        this.MiniPicture = MiniPicture;
        this.PictureIncomplete = PicturePathUncomplete;
        this.HasSteps = HasSteps;
        this.hasUniques = hasUniques;
        // A stepped achievement with a null list is accepted and keeps StepList null, while a list
        // of 0 or 1 entries throws. The list is copied, so later changes to the caller's list have
        // no effect here. TrackingValue is still 0 at this point, so with {0, 10, 25} the initial
        // step is 0.
        if (HasSteps && StepList != null)
        {
            if (StepList.Count > 1)
            {
                this.StepList = new List<int>(StepList);
                SetInitialCurrentStep();
            }
            else
            {
                throw new Exception("Step list must have at least 2 elements!");
            }
        }
    }

    public int GetPoints()
    {
        if (!HasSteps)
        {
            return Completed ? BasePoints : 0;
        }
        else if (StepList != null && StepList.Count > 0 && CurrentStep < StepList.Count)
        {
            // Points scale with the step index: step 2 with BasePoints 10 gives 20, and step 0
            // gives 0.
            return CurrentStep * BasePoints;
        }
        else
        {
            throw new UnexpectedExecutionException("Something is wrong with the logic, this should not be called. Check achievement information to debug.");
        }
    }

    public void UpdateTrackingValue(int val)
    {
        TrackingValue += val;
        CheckForNewStep();
        OnTrackingChanged();
    }

    public void UpdateUniqueTrackingValue(int val, int id)
    {
        if(hasUniques)
        {
            if (uniqueIDsCollected == null)
            {
                uniqueIDsCollected = new List<int>();
            }
            // Each id counts only once, so a repeated id changes nothing and raises no events.
            if (!uniqueIDsCollected.Contains(id))
            {
                uniqueIDsCollected.Add(id);
                TrackingValue += val;
                CheckForNewStep();
                OnTrackingChanged();
            }
        }
    }

    public bool ContainsUniqueCollectedID(int id)
    {
        if (hasUniques && uniqueIDsCollected != null)
        {
            if(uniqueIDsCollected.Contains(id))
            {
                return true;
            }
        }
        return false;
    }

    public void SetTrackingValue(int val)
    {
        // Adds to the existing value instead of replacing it. It then places the step without
        // raising any event, because PreviousStep is synced as well.
        TrackingValue += val;
        SetInitialCurrentStep();
    }

    private void SetInitialCurrentStep()
    {
        if (HasSteps && StepList != null && StepList.Count > 1)
        {
            // Finds the half-open interval [StepList[i], StepList[i+1]) that holds the value, or
            // the last index if the value is at or past the last threshold. With {0, 10, 25}, a
            // value of 12 gives step 1 and 30 gives step 2. A value below StepList[0] leaves
            // CurrentStep unchanged.
            for (int i = 0; i < StepList.Count; i++)
            {
                if (i + 1 < StepList.Count)
                {
                    if (TrackingValue >= StepList[i] && TrackingValue < (StepList[i + 1]))
                    {
                        CurrentStep = i;
                        PreviousStep = CurrentStep;
                        break;
                    }
                }
                else
                {
                    if ((i - 1) >= 0)
                    {
                        if (TrackingValue >= StepList[i])
                        {
                            CurrentStep = i;
                            PreviousStep = CurrentStep;
                        }
                    }
                    else if (i == StepList.Count - 1)
                    {
                        Debug.LogError("WTF init");
                    }
                }
            }
        }
    }

    public string GetCounterText()
    {
        if (HasSteps && StepList != null)
        {
            // Shows progress against the next threshold, with the value clamped to the list's
            // range. With {0, 10, 25}, a value of 12 gives "12/25", and a value of 40 on the last
            // step gives "25/25".
            if (CurrentStep + 1 < StepList.Count)
            {
                return Mathf.Clamp(TrackingValue, StepList[0], StepList[StepList.Count - 1]) + "/" + StepList[CurrentStep + 1];
            }
            else if (CurrentStep == StepList.Count - 1)
            {
                return Mathf.Clamp(TrackingValue, StepList[0], StepList[StepList.Count - 1]) + "/" + StepList[CurrentStep];
            }
        }
        return string.Empty;
    }

    public string GetDescription()
    {
        if (HasSteps && StepList != null)
        {
            // Fills the _step_ placeholder with the next target, or with the last threshold once
            // it is reached. Non-stepped achievements get an empty string.
            if (CurrentStep + 1 < StepList.Count)
            {
                return Description.Replace("_step_", StepList[CurrentStep + 1].ToString());
            }
            else if (CurrentStep == StepList.Count - 1)
            {
                return Description.Replace("_step_", StepList[CurrentStep].ToString());
            }
        }
        return string.Empty;
    }

    public string GetDescriptionForDisplay()
    {
        if (HasSteps && StepList != null)
        {
            // Uses the threshold just reached rather than the next one, matching what the update
            // notification announces.
            return Description.Replace("_step_", StepList[CurrentStep].ToString());
        }
        return string.Empty;
    }

    public Vector3 GetProgressValues()
    {
        if(HasSteps && StepList != null)
        {
            if (CurrentStep + 1 < StepList.Count)
            {
                // x is the current step's threshold, y is the next one and z is the raw value. On
                // the last step x and y are equal, and non-stepped achievements get zero.
                return new Vector3(StepList[CurrentStep], StepList[CurrentStep + 1], TrackingValue);
            }
            else if (CurrentStep == StepList.Count - 1)
            {
                return new Vector3(StepList[CurrentStep], StepList[CurrentStep], TrackingValue);
            }
        }
        return Vector3.zero;
    }

    private void CheckForNewStep()
    {
        if (HasSteps && StepList != null && StepList.Count > 1)
        {
            // Uses the same interval search as SetInitialCurrentStep, but any step that differs
            // from PreviousStep, up or down, is reported through onAchievementUpdate.
            for (int i = 0; i < StepList.Count; i++)
            {
                if (i + 1 < StepList.Count)
                {
                    if (TrackingValue >= StepList[i] && TrackingValue < (StepList[i + 1]))
                    {
                        CurrentStep = i;
                        if (CurrentStep != PreviousStep)
                        {
                            PreviousStep = CurrentStep;
                            OnAchievementUpdate(Name, GetDescriptionForDisplay(), PictureComplete, GetPoints());
                        }
                        break;
                    }
                }
                else
                {
                    if ((i - 1) >= 0)
                    {
                        if (TrackingValue >= StepList[i])
                        {
                            CurrentStep = i;
                            if (CurrentStep != PreviousStep)
                            {
                                PreviousStep = CurrentStep;
                                OnAchievementUpdate(Name, GetDescriptionForDisplay(), PictureComplete, GetPoints());
                                // Reaching the last threshold also completes the achievement,
                                // which raises a second onAchievementUpdate.
                                SetToCompleted();
                            }
                        }
                    }
                    else if(i == StepList.Count - 1)
                    {
                        Debug.LogError("WTF");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Being public, this also serves plain achievements, whose points become BasePoints once
    /// Completed is set.
    /// </summary>
    public void SetToCompleted()
    {
        this.Completed = true;
        OnAchievementUpdate(Name, GetDescriptionForDisplay(), PictureComplete, GetPoints());
    }

    public int GetTrackingValue()
    {
        return TrackingValue;
    }

    public delegate void AchievementDelegate(string name, string description, string imagePath, int points);

    public delegate void TrackingValueUpdateDelegate();

    /// <summary>
    /// The event's backing field is left out of serialization, so handlers are not carried through
    /// a serialize and deserialize round trip and have to be attached again.
    /// </summary>
    [field: NonSerialized]
    public event AchievementDelegate onAchievementUpdate;

    [field: NonSerialized]
    public event TrackingValueUpdateDelegate onTrackingChanged;

    public void OnAchievementUpdate(string name, string description, string imagePath, int points)
    {
        if (onAchievementUpdate != null)
        {
            onAchievementUpdate(name, description, imagePath, points);
        }
    }

    private void OnTrackingChanged()
    {
        if (onTrackingChanged != null)
        {
            onTrackingChanged();
        }
    }
}
