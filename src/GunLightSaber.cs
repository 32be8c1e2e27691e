/*
 * Drives one weapon entry in the lightsaber selection list. AwakeCall binds it to a GunClass
 * record, loads its icon and copies its boost flag, and every other method reads or changes that
 * record, so AwakeCall must run first. Unlocking, upgrading, boosting and ending a boost each
 * persist the weapon data, using SaveGunDataToPlayerPrefs or SaveCharacterSpecificWeapons
 * depending on Constants.MORE_CHARACTERS. Experience queries compare Experience with the
 * GunLevelup step list, indexed by level. CheckBoost sets the boost time as remaining seconds,
 * Update counts it down each frame while timerRunning is set, and at zero TurnOffBoost saves and
 * reports the change.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class GunLightsaber : MonoBehaviour 
{
	
	public Image image;
    public GameObject pnlLocked;
    string gunName = String.Empty;
	[HideInInspector]
	public GunClass myGunClass;
	[HideInInspector]
	public int gunID = -1;

    /// <summary>
    /// Seconds of boost left, read by the countdown formatters; CheckBoost overwrites it with the
    /// remaining time computed from the stored end time.
    /// </summary>
    float boostTimer = 10;
    /// <summary>
    /// Update decrements the timer only while this is true; AwakeCall copies it from the record's
    /// BoostActive.
    /// </summary>
    public bool timerRunning;

    /// <summary>
    /// Remaining boost seconds; Update subtracts frame time through this property.
    /// </summary>
    public float LevelTimer
    {
        get
        {
            return boostTimer;
        }
        set
        {
            boostTimer = value;
            TimeSpan ts = TimeSpan.FromSeconds(boostTimer);
            string tiemText = string.Format("{0:D1}d:{1:D2}h:{2:D2}m:{3:D2}s", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
        }
    }

    public string GunName
    {
        get { return gunName; }
        set { gunName = value; }
    }

	/// <summary>
	/// Stores the record that all other methods read and change, copies its name and ID, and loads
	/// its icon sprite from Resources by path.
	/// </summary>
	public void AwakeCall (GunClass gunClass)
	{
        myGunClass = gunClass;

        GunName = myGunClass.Name;
        gunID = myGunClass.ID;

        image.sprite = Resources.Load<Sprite> (myGunClass.PathToIcon);

        timerRunning = myGunClass.BoostActive;

        // After the first bind, a 'GunData' key exists in PlayerPrefs, which the list builders
        // test before loading.
        if (!PlayerPrefs.HasKey ("GunData"))
        {
            Helpers.DataCont.SaveGunDataToPlayerPrefs ();
		}	   
	}

	public void UnlockGun()
	{
		// Acts only on a locked gun, so a repeated call neither changes anything nor saves again.
		if(!myGunClass.Unlocked)
		{
			myGunClass.Unlocked = true;

			// MORE_CHARACTERS selects the save routine. Every method here that mutates and
			// persists the record repeats this same switch.
			if(!Constants.MORE_CHARACTERS)
			{
				Helpers.DataCont.SaveGunDataToPlayerPrefs ();
				
			}
			else
			{
				Helpers.DataCont.SaveCharacterSpecificWeapons ();
			}
		}
	}

	public void UpgradeGun()
	{
		// Upgrades only if a next level exists. With 4 entries in gunLevels, GunLevel 2 may go to
		// 3, but GunLevel 3 does nothing. Experience and price are not checked here.
		if(myGunClass.GunLevel+1 < myGunClass.gunLevels.Count)
		{	
			
			// GunDefinition applies the level change by ID. The upgrade achievement then gets +1
			// progress for this gun and is saved before the gun data.
			GunDefinition.UpgradeById (gunID, (myGunClass.GunLevel+1));

			Achivements.singleton.UpdateAchievementProgress (Achivements.AchievementType.WeaponUpgrade, myGunClass.ID, 1);
			Achivements.singleton.SaveAchievements ();

			if(!Constants.MORE_CHARACTERS)
			{
				Helpers.DataCont.SaveGunDataToPlayerPrefs ();
				
			}
			else
			{
				Helpers.DataCont.SaveCharacterSpecificWeapons ();
			}
		}
	}

	/// <summary>
	/// Returns GunLevel+1, or -1 at the top level. The XP helpers below use the -1 to avoid
	/// indexing past the last threshold.
	/// </summary>
	public int GetNextGunLevel()
	{
		if(myGunClass.GunLevel+1 < myGunClass.gunLevels.Count)
		{
			return myGunClass.GunLevel+1;
		}
		return -1; //on top level
	}



	public bool HasEnoughExperienceToUpgrade()
	{
		// Holds the XP threshold for each level index. The count check keeps the GunLevel+1 lookup
		// inside the list; a shorter list only logs an error and returns false.
		List<int> xpGunLevels = Helpers.DataCont.stepLists[(int)DataContainer.StepListType.GunLevelup];
		if(xpGunLevels.Count >= myGunClass.gunLevels.Count) 
		{	
			if(GetNextGunLevel() != -1)
			{
				// Example: GunLevel 1 with thresholds 0, 100, 300 compares against 300; Experience
				// 320 returns true and 250 returns false.
				if(myGunClass.Experience >= xpGunLevels[myGunClass.GunLevel+1])
				{
					return true;
				}
			}
			
		}
		else
		{
			Debug.LogError ("ne valja broj exp stepova i ukupan broj gunlevela");
		}
		return false;
	}

	/// <summary>
	/// Example: threshold 300 and Experience 250 give 50. It returns -1 both at the top level and
	/// when enough XP is already held.
	/// </summary>
	public int GetMissingXP()
	{
		List<int> xpGunLevels = Helpers.DataCont.stepLists[(int)DataContainer.StepListType.GunLevelup];
		if(xpGunLevels.Count >= myGunClass.gunLevels.Count) 
		{	
			if(GetNextGunLevel() != -1)
			{
				if(myGunClass.Experience < xpGunLevels[myGunClass.GunLevel+1])
				{
					return xpGunLevels[myGunClass.GunLevel+1]-myGunClass.Experience;
				}
			}
		}
		else
		{
			Debug.LogError ("ne valja broj exp stepova i ukupan broj gunlevela");
		}
		return -1;
	}

	/// <summary>
	/// x is the current level's threshold, y is the next level's, and z is Experience. At the top
	/// level, or with a short step list, all three stay zero.
	/// </summary>
	public Vector3 GetExperienceRange()
	{
		List<int> xpGunLevels = Helpers.DataCont.stepLists[(int)DataContainer.StepListType.GunLevelup];
		Vector3 outVal = new Vector3();
		if(xpGunLevels.Count >= myGunClass.gunLevels.Count) 
		{	
			if(GetNextGunLevel() != -1)
			{
				outVal.x = xpGunLevels[myGunClass.GunLevel];
				outVal.y = xpGunLevels[myGunClass.GunLevel+1];
				outVal.z = myGunClass.Experience;
				return outVal;
			}
		}
		else
		{
			Debug.LogError ("ne valja broj exp stepova i ukupan broj gunlevela");
		}
		return outVal;
	}

	/// <summary>
	/// Returns the cost stored on the next gunLevels entry, or 0 when no next level exists.
	/// </summary>
	public int GetNextLevelPrice()
	{
		if(myGunClass.GunLevel+1 < myGunClass.gunLevels.Count)
		{
			return myGunClass.gunLevels[myGunClass.GunLevel+1].cost;
		}
		return 0;
	}

    /// <summary>
    /// Subtracts the supplied current time from boostEndTime, both parsed by Convert.ToDateTime
    /// with the current culture. For example, an end of 12:00:00 and a current time of 11:30:00
    /// give 1800 seconds, which restart the countdown.
    /// </summary>
    public void CheckBoost(string time)
    {
        if (myGunClass.BoostActive)
        {
            DateTime ending = Convert.ToDateTime(myGunClass.boostEndTime);
            DateTime current = Convert.ToDateTime(time);

            float remaining = (float)ending.Subtract(current).TotalSeconds;

            // An expired boost is cleared in memory here; unlike TurnOffBoost, this branch neither
            // saves nor calls the server.
            if (remaining <= 0)
            {
                timerRunning = false;
                myGunClass.BoostActive = false;
                myGunClass.boostEndTime = String.Empty;
            }
            else
            {
                timerRunning = true;
                LevelTimer = remaining;
            }



        }
    }

    /// <summary>
    /// A gun that is already boosted is left as is, so its stored end time is not replaced.
    /// </summary>
    public void BoostWeapon(string endTime)
    {
        if (myGunClass.BoostActive)
        return;

        myGunClass.BoostActive = true;
        myGunClass.boostEndTime = endTime;
        timerRunning = true;

        if (!Constants.MORE_CHARACTERS)
        {
            Helpers.DataCont.SaveGunDataToPlayerPrefs();

        }
        else
        {
            Helpers.DataCont.SaveCharacterSpecificWeapons();
        }
    }

    /// <summary>
    /// Returns one unit. Between 1 minute and 1 hour it shows minutes, under 1 minute seconds, and
    /// otherwise hours. For example, 1500 s gives 25m, 45 s gives 45s and 7200 s gives 02h.
    /// </summary>
    public string GetBoostTimeCountDown()
    {
        
        TimeSpan ts = TimeSpan.FromSeconds(boostTimer);
        string outText = string.Empty;
        if(ts.TotalHours < 1 && ts.TotalMinutes > 1)
        {
            outText = ts.Minutes.ToString("D2") + "m";
        }
        else if(ts.TotalMinutes < 1)
        {
            outText = ts.Seconds.ToString("D2") + "s";
        }
        else
        {
            outText = ts.Hours.ToString("D2") + "h";
        }
        
        return outText;
    }

    /// <summary>
    /// Uses the TimeSpan components, so 3725 s gives "01:02:05 remaining"; whole days do not appear
    /// in the hours field.
    /// </summary>
    public string GetBoostFullTime()
    {
        TimeSpan ts = TimeSpan.FromSeconds(boostTimer);
        string fullTime = ts.Hours.ToString("D2") + ":" + ts.Minutes.ToString("D2") + ":" + ts.Seconds.ToString("D2") + " remaining";
        return fullTime;
    }

    /// <summary>
    /// Tests the Hours component; for example, 1800 s returns true and 3600 s returns false.
    /// </summary>
    public bool LessThanHourRemaining()
    {
        TimeSpan ts = TimeSpan.FromSeconds(boostTimer);
        if(ts.Hours < 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clears the flag and persists it, then sends the record to an AutorizationController if one
    /// is found in the scene. boostEndTime is left unchanged.
    /// </summary>
    public void TurnOffBoost()
    {
        myGunClass.BoostActive = false;

        if (!Constants.MORE_CHARACTERS)
        {
            Helpers.DataCont.SaveGunDataToPlayerPrefs();

        }
        else
        {
            Helpers.DataCont.SaveCharacterSpecificWeapons();
        }

        AutorizationController auth = FindObjectOfType<AutorizationController>();
        if (auth)
        {
            auth.SendGunData(myGunClass, true);
        }
    }

    /// <summary>
    /// Reaching zero calls TurnOffBoost once, because timerRunning is cleared right after and stops
    /// further decrements.
    /// </summary>
    void Update()
    {
        if (timerRunning)
        {
            LevelTimer -= Time.deltaTime;
            if(LevelTimer <= 0)
            {
                TurnOffBoost();
                timerRunning = false;
            }
        }
    }
}
