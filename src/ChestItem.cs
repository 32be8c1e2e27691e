/*
 * Drives one chest button, silver or gold, through a cycle of waiting, counting down and opening.
 * The cycle runs on server time. Awake subscribes SetChestData to DfManager's time event and
 * requests the time. Each reply unsubscribes and moves the state machine on: it reads or writes
 * the unlock moment in PlayerPrefs and then applies the matching text and animation. Update counts
 * the remaining seconds down on screen. btnClicked acts on the current state: it starts a
 * countdown, offers early opening, or hands out the prize. After a prize, the open and close
 * animations chain back into btnClicked, which starts the next countdown. On pause, a local
 * notification is scheduled for a chest that is still locked.
 */
using System;
using TMPro;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;


public class ChestItem : MonoBehaviour
{
    enum ChestState
    {
        start,
        opened,
        locked,
        unlocked
    }

    /// <summary>
    /// Seconds left until the chest unlocks. Update lowers it each frame while chestInCountdown is
    /// set.
    /// </summary>
    private float chestTime;

    private bool chestInCountdown;
    private bool unlocked;

    private TextMeshProUGUI btnChestText;
    private DfManager dfManager;
    private bool left;

    private Animation animation;
    private string keyName;
    private float delayTime;
    /// <summary>
    /// Silver and Gold keep the unlock moment of this button's own chest. OnApplicationPause uses
    /// them to schedule the reminder.
    /// </summary>
    private DateTime Silver;
    private DateTime Gold;
    
    /// <summary>
    /// Starts at start, the enum's default value, so the first server reply reads any saved state
    /// from PlayerPrefs.
    /// </summary>
    private ChestState chestState;

    void Awake()
    {
        print("chest started");
        dfManager = FindObjectOfType<DfManager>();
        dfManager.onTimeReceived += SetChestData;

        btnChestText = transform.Find("Text").GetComponent<TextMeshProUGUI>();
        btnChestText.text = "Unlock";

        // The GameObject name picks the side. Any button not named btnLeftChest is treated as the
        // gold chest, with its own PlayerPrefs key, animation and delay.
        if (transform.name == "btnLeftChest")
        {
            left = true;
            keyName = "SilverChestTime";
            animation = transform.parent.Find("Chest").Find("ChestLeft").Find("ChestPos").GetChild(0).GetComponent<Animation>();
            delayTime = Constants.CHEST_SILVER_DELAY;
        }
        else
        {
            keyName = "GoldChestTime";
            animation = transform.parent.Find("Chest").Find("ChestRight").Find("ChestPos").GetChild(0).GetComponent<Animation>();
            delayTime = Constants.CHEST_GOLD_DELAY;
        }

        // The reply arrives through onTimeReceived and is handled by SetChestData.
        dfManager.CallGetTimeDate();
    }

    // Update is called once per frame
    void Update()
    {
        if (chestInCountdown)
        {
            chestTime -= Time.deltaTime;
            TimeSpan t = TimeSpan.FromSeconds(chestTime);
            // For example, 3725 seconds left shows as 01h:02m:05s.
            string answer = string.Format("{0:D2}h:{1:D2}m:{2:D2}s", t.Hours, t.Minutes, t.Seconds);
            btnChestText.text = answer;

            // Reaching zero sets the state to unlocked directly. The button then shows Open
            // without another server request.
            if (chestTime <= 0)
            {
                chestInCountdown = false;
                unlocked = true;
                btnChestText.text = "Open";
                chestState = ChestState.unlocked;
            }
        }
    }

    private void SetChestData(string timeFromServer)
    {
        // Unsubscribes at once, so each time request drives one state change. btnClicked
        // subscribes again before it asks for a new time.
        dfManager.onTimeReceived -= SetChestData;

        DateTime currentTime = Helpers.GetTimeFromString(timeFromServer);

        switch (chestState)
        {
            case ChestState.start:
                if (PlayerPrefs.HasKey(keyName))
                {
                    string timeInPref = PlayerPrefs.GetString(keyName);

                    DateTime timeInPrefDateTime = DateTime.Parse(timeInPref);

                    // Remaining time is the saved unlock moment minus the server time. A positive
                    // value means the chest is still locked.
                    chestTime = (float)timeInPrefDateTime.Subtract(currentTime).TotalSeconds;

                    if (!left)
                        Gold = timeInPrefDateTime;
                    else
                        Silver = timeInPrefDateTime;

                    if (chestTime > 0)
                    {
                        chestState = ChestState.locked;
                    }
                    else
                    {
                        chestState = ChestState.unlocked;
                    }
                }
                else
                {
                    // No saved key means no countdown is pending. OpenChestBeforeTime deletes the
                    // key, so this branch is also reached after an early opening.
                    chestState = ChestState.opened;
                }
                break;
            case ChestState.opened:
                // Starting a new countdown: the unlock moment is the server time plus delayTime
                // hours. With a delay of 4, chestTime becomes 14400 seconds.
                chestState = ChestState.locked;

                DateTime time = currentTime.AddHours(delayTime);
                // Saved with ToString in the current culture. The start and locked branches parse
                // it back with DateTime.Parse.
                PlayerPrefs.SetString(keyName, time.ToString());

                chestTime = (float)time.Subtract(currentTime).TotalSeconds;

                if (!left)
                    Gold = time;
                else
                    Silver = time;

                if (chestTime > 0)
                {
                    chestInCountdown = true;
                }
                else
                {
                    // A zero or negative delay marks the chest unlocked, but the state stays
                    // locked. SetChestState then starts the countdown, and Update unlocks the
                    // chest on its first frame.
                    unlocked = true;
                    chestInCountdown = false;
                }
                break;
            case ChestState.locked:
                // Recomputes the remaining time from the saved moment. Without a saved key the
                // state and timer are left as they were.
                if (PlayerPrefs.HasKey(keyName))
                {
                    // Read back as written: time.ToString() in the current culture.
                    DateTime lastTimeSaved = DateTime.Parse(PlayerPrefs.GetString(keyName));
                    chestTime = (float)lastTimeSaved.Subtract(currentTime).TotalSeconds;

                    if (chestTime > 0)
                    {
                        chestInCountdown = true;
                    }
                    else
                    {
                        unlocked = true;
                        chestState = ChestState.unlocked;
                        chestInCountdown = false;
                    }
                }
                break;
            case ChestState.unlocked:
                break;
            default:
                break;
        }

        // Applies the text, countdown flag and animation for whatever state the switch above
        // produced.
        SetChestState();
    }

    void OnApplicationPause()
    {
        if (Constants.HAS_CHEST)
        {
            // Both notifications are sent with id 1. Each button knows only its own chest's unlock
            // moment, so each reminds only of its own chest, while it is still locked.
            TimeSpan timeUntilNotify = Gold - DateTime.Now;
            // Gold or Silver left at their default DateTime value give a large negative span, so
            // that chest schedules nothing.
            TimeSpan timeUntilSilver = Silver - DateTime.Now; ;

            // These spans are measured against the device clock, DateTime.Now, while the unlock
            // moments were computed from server time.
            double remainingTime = timeUntilNotify.TotalSeconds;
            double silverTime = timeUntilSilver.TotalSeconds;

            if (remainingTime > 0)
                LocalNotification.SendRepeatingNotification(1, (long)remainingTime, (long)remainingTime, "Golden Chest!", "Come back and  open your Golden Chest!", new Color32(1, 1, 1, 1), true, true, true, "notify_icon_big");
            if (silverTime > 0)
                LocalNotification.SendRepeatingNotification(1, (long)silverTime, (long)silverTime, "Silver Chest!", "Come back and  open your Silver Chest!", new Color32(1, 1, 1, 1), true, true, true, "notify_icon_big");
        }
    }

    /// <summary>
    /// Also invoked by name at the end of the close animation. In that case the state is opened and
    /// the next countdown starts without a click.
    /// </summary>
    public void btnClicked()
    {
        dfManager.cm.Play();

        switch (chestState)
        {
            case ChestState.opened:
                // Requests server time. The reply, handled in the opened branch of SetChestData,
                // saves a new unlock moment and starts the countdown.
                dfManager.onTimeReceived += SetChestData;
                dfManager.CallGetTimeDate();
                // The Locked animation starts only when nothing is playing, so a click doesn't cut
                // a running clip short.
                if (!animation.isPlaying)
                {
                    animation.Play("Locked");
                    animation["Locked"].wrapMode = WrapMode.Once;
                }
                break;
            case ChestState.locked:
                // Passes this chest and its side to DfManager for the early-opening flow.
                dfManager.SetAndOpenChestBeforeTime(this, left);
                if (!animation.isPlaying)
                {
                    animation.Play("Locked");
                    animation["Locked"].wrapMode = WrapMode.Once;
                }
                break;
            case ChestState.unlocked:
                dfManager.GivePrize(left);
                // Resetting to opened here means the btnClicked call chained after the close
                // animation starts a fresh countdown.
                chestState = ChestState.opened;
                btnChestText.text = "unlock";
                animation.Play("Open");
                animation["Open"].wrapMode = WrapMode.Once;
                // The delay equals the Open clip's length, so Close starts as soon as Open ends.
                Invoke("CloseChestAnimationAndStartNewOpening", animation["Open"].length);
                break;
            default:
                break;
        }
    }

    private void CloseChestAnimationAndStartNewOpening()
    {
        animation.Play("Close");
        animation["Close"].wrapMode = WrapMode.Once;
        // Waits for the Close clip, then runs btnClicked in the opened state. That requests server
        // time and locks the chest again.
        Invoke("btnClicked", animation["Close"].length);
    }

    private void SetChestState()
    {
        switch (chestState)
        {
            case ChestState.opened:
                btnChestText.text = "unlock";
                animation.Play("Locked");
                animation["Locked"].wrapMode = WrapMode.Once;
                break;
            case ChestState.locked:
                // Needed on the start path, where SetChestData sets locked but doesn't turn the
                // countdown on itself.
                chestInCountdown = true;
                animation.Play("Locked");
                animation["Locked"].wrapMode = WrapMode.Once;
                break;
            case ChestState.unlocked:
                chestInCountdown = false;
                btnChestText.text = "Open";
                break;
            default:
                break;
        }
    }

    public void OpenChestBeforeTime()
    {
        dfManager.cm.Play();
        Shop shop = dfManager.GetShop();

        // The early-open price depends on the side: the silver cost for the left button, the gold
        // cost for the other.
        int takeOffCrystals = left ? Constants.SILVER_CHEST_COST_BEFORE_TIME : Constants.GOLD_CHEST_COST_BEFORE_TIME;

        if (shop.Crystals >= takeOffCrystals)
        {
            // For example, with 50 Crystals and a cost of 30, 20 remain.
            shop.Crystals -= takeOffCrystals;

            if (PlayerPrefs.HasKey(keyName))
            {
                // Deleting the saved moment makes the next start-state reply go to opened instead
                // of restoring an old countdown.
                PlayerPrefs.DeleteKey(keyName);
            }

            chestTime = 0;
            unlocked = true;
            chestState = ChestState.unlocked;
            chestInCountdown = false;
            btnChestText.text = "Open";
            dfManager.HideOpenChestBeforeTIme();
        }
        else
        {
            dfManager.GlobalNotification("You don't have enough coins!", false);
            dfManager.HideOpenChestBeforeTIme();
        }
    }
}
