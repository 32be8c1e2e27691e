/*
 * Counts down once a second on a text label for a trophy timer. StartTime (re)starts the
 * coroutine, and StopTime halts it. When the count ends on exactly zero the coroutine sets a flag,
 * and on the next frame Update puts the timer back under GameManager's trophy timer parent and
 * deactivates it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class RemainingTimer : MonoBehaviour {

    public TextMeshProUGUI timerText;
    public RaidLoot loot;

    Transform timerPool;
    GameManager gman;
    public bool inUse;

    bool checkActiveState;

    public float customStartTime = -1;

    void Awake()
    {
        gman = FindObjectOfType<GameManager>();
        loot = FindObjectOfType<RaidLoot>();
        timerText = GetComponent<TextMeshProUGUI>();
    }

    void Update()
    {
        // Resetting is left to the next Update rather than done inside the coroutine.
        if (checkActiveState)
        {
            if (inUse)
            {
                transform.parent = gman.trophyTimerLblParent;
                inUse = false;
                gameObject.SetActive(false);
            }

            checkActiveState = false;
        }
    }

    public void StartTime()
    {
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }

        // Stopping first makes a repeat call restart from the top instead of running two
        // countdowns.
        StopCoroutine("StartTimer");
        StartCoroutine("StartTimer");
    }

    public void StopTime()
    {
        StopCoroutine("StartTimer");
        
    }

    void OnDisable()
    {
    }

    IEnumerator StartTimer()
    {
        float timer = 10;
        inUse = true;

        // The sentinel -1 means no custom time was set, so the default of 10 applies. For example,
        // 10 shows "10" down to "01", one second apart, and then reaches 0.
        if (customStartTime != -1)
        {
            timer = customStartTime;
        }
        else
        {
            timer = 10;
        }
        while (timer >= 0)
        {
            // Only a count that lands exactly on 0 reaches the branch that sets checkActiveState,
            // so whole-number start times are needed for the reset.
            if (timer > 0)
            {
                timerText.text = string.Format("{0:00}", timer);
                timer--;
                yield return new WaitForSeconds(1);
            }
            else
            {
                timer--;
                checkActiveState = true;
            }
        }
    }

    public void SetCustomStartTime(float time)
    {
        customStartTime = time;

    }
}
