/*
 * Drives several in-game UI animations and gameplay hooks on the GameManager. Most animation
 * coroutines share one pattern: a timer advances by Time.deltaTime each frame until it reaches a
 * duration, and then the value snaps to its end, because the last loop step stops with timer/time
 * just below 1. A day/night pair flips Sunrise on a fixed period and fades the character's night
 * strength by 0.1 each second. A staged campaign flow picks its stage from the number of unlocked
 * guns, spawns supplements in a loop and changes the AI monsters. When its 120-second invoke
 * fires, it unlocks the cheapest locked gun and calls itself again. Crosshair selection maps gun
 * type to a crosshair object, and the aim helpers raycast from the third-person camera to other
 * players to turn the shooter toward one.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Runs in four phases. Over 1 second the slider fills from min to max while the image spins
    /// four full turns (1440 degrees) and grows from zero scale. The image then pulses up to 1.2
    /// and back, 0.2 seconds each way, holds for 2 seconds, and the slider empties over 0.5
    /// seconds.
    /// </summary>
    IEnumerator AnimateAchievementDisplay()
    {
        float timer = 0;
        float time = 1f;

        // Setting min first makes a replay start from an empty bar even if an earlier run stopped
        // part-way.
        pnlAchievementDisplay.value = pnlAchievementDisplay.minValue;
        while (timer < time)
        {
            pnlAchievementDisplay.value = Mathf.Lerp(pnlAchievementDisplay.minValue, pnlAchievementDisplay.maxValue, timer / time);
            imgAchievementDisplay.transform.localEulerAngles = Vector3.Lerp(Vector3.zero, new Vector3(0, 0, 360 * 4), timer / time);
            imgAchievementDisplay.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        pnlAchievementDisplay.value = pnlAchievementDisplay.maxValue;
        // Zero degrees looks the same as the 1440 reached by the spin, because that is four whole
        // turns.
        imgAchievementDisplay.transform.localEulerAngles = Vector3.zero;
        imgAchievementDisplay.transform.localScale = Vector3.one;

        timer = 0;
        time = 0.2f;
        while (timer < time)
        {
            imgAchievementDisplay.transform.localScale = Vector3.Lerp(Vector3.one, new Vector3(1.2f, 1.2f, 1.2f), timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        imgAchievementDisplay.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

        timer = 0;
        time = 0.2f;
        while (timer < time)
        {
            imgAchievementDisplay.transform.localScale = Vector3.Lerp(new Vector3(1.2f, 1.2f, 1.2f), Vector3.one, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        imgAchievementDisplay.transform.localScale = Vector3.one;

        yield return new WaitForSeconds(2f);

        timer = 0;
        time = 0.5f;
        while (timer < time)
        {
            pnlAchievementDisplay.value = Mathf.Lerp(pnlAchievementDisplay.maxValue, pnlAchievementDisplay.minValue, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        pnlAchievementDisplay.value = pnlAchievementDisplay.minValue;
    }

    /// <summary>
    /// Empties the slider at once. StopCoroutine with a string stops only a run that StartCoroutine
    /// started with the same method-name string.
    /// </summary>
    private void StopAchievementsDisplayAnimation()
    {
        pnlAchievementDisplay.value = pnlAchievementDisplay.minValue;
        StopCoroutine("AnimateAchievementDisplay");
    }


    /// <summary>
    /// Records the level as played, then decides whether it was won. In deathmatch, the local
    /// shooter must hold the highest avarageScore among non-monster players; otherwise
    /// Constants.TEAM_PLAYER must equal the winning team.
    /// </summary>
    void CheckMapPlayWon()
    {
        MapAchivementsPlayed(Application.loadedLevel);

        var allWithoutMonsters = pDatabase.GetAllNotMonsters();

        // Sorting ascending puts the top scorer last. For scores 3, 7 and 5 the order becomes 3,
        // 5, 7, and the entry with 7 is compared by network view ID with the shooter. OrderBy is
        // stable, so among equal scores the entry listed later ends last. The deathmatch branch
        // needs at least one non-monster entry.
        var sortedPlayersFromMinToMax = allWithoutMonsters.OrderBy(s => s.avarageScore).ToList();

        Debug.LogError("Map played");

        if (Constants.DEATHMACH)
        {
            if (sortedPlayersFromMinToMax.ElementAt(sortedPlayersFromMinToMax.Count - 1).networkViewID == shooter.GetComponent<NetworkView>().viewID.ToString())
            {
                MapAchivementsWon(Application.loadedLevel);
                Debug.LogError("Map won");
                RewardVictorious();
            }
        }
        else
        {
            if (Constants.TEAM_PLAYER == pDatabase.GetVinnerTeam())
            {
                MapAchivementsWon(Application.loadedLevel);
                Debug.LogError("Map won");
                RewardVictoriousTeam();
            }
        }
    }

    /// <summary>
    /// Moves the weapon slideshow one step forward; SlideWeaponLeft moves it one step back.
    /// </summary>
    public void SlideWeaponRight()
    {
        var slider = pnlScrollerGuns.GetComponent<SimpleSlideshow>();
        slider.Next();
    }

    public void SlideWeaponLeft()
    {
        var slider = pnlScrollerGuns.GetComponent<SimpleSlideshow>();
        slider.Prev();
    }

    /// <summary>
    /// Converts the seconds since timerForAchievementStart to whole minutes by rounding. For
    /// example, 90 seconds gives 1.5, which rounds to 2. Those minutes are added to progress entry
    /// 2 of the Others achievements and saved.
    /// </summary>
    void TrackTimePlayedAchievement()
    {
        var endTime = Time.time;
        var minutesPlayed = Mathf.RoundToInt((endTime - timerForAchievementStart) / 60);
        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 2, minutesPlayed);
        Achivements.singleton.SaveAchievements();
        // A game's play ends here (its round is over or the player leaves it).
        if (DailyQuestsManager.singleton != null)
            DailyQuestsManager.singleton.ResetOneGameQuests();
    }

    /// <summary>
    /// Uses the first non-null entry of allQuickBarSlots as the object to call RefreshAllSlots on.
    /// When the list is empty or every entry is null, nothing happens.
    /// </summary>
    public void RefreshQuickBarSlots()
    {
        InventoryItem foundSlot = null;
        for (int i = 0; i < allQuickBarSlots.Count; i++)
        {
            if (allQuickBarSlots[i] != null)
            {
                foundSlot = allQuickBarSlots[i];
                break;
            }
        }

        if (foundSlot != null)
        {
            foundSlot.RefreshAllSlots();
        }
    }

    public void PickedUpFullHealth()
    {
        // Skips the refill when no shooter exists yet.
        if (shooter != null)
        {
            shooter.GetComponent<HealthAndDamage>().SetMaxHealth();
        }
    }

    private void SendHimToMainpage()
    {
        // Disconnects from the network session before loading scene 0.
        Network.Disconnect();
        Application.LoadLevel(0);

    }

    #region Day&Night
    /// <summary>
    /// Loops forever, flipping Sunrise every Constants.DAY_NIGHT_SPAN seconds. It ends only when it
    /// is stopped or its object stops running coroutines.
    /// </summary>
    IEnumerator DayLight()
    {
        while (true)
        {
            yield return new WaitForSeconds(Constants.DAY_NIGHT_SPAN);
            Sunrise = !Sunrise;
        }
    }

    public void CicleCoroutine(bool isSunrise)
    {

        // Only a non-AI character runs the light transition. Each call starts a new coroutine
        // without stopping an earlier one.
        if (!character.isAI)
        {
            StartCoroutine(StartDayNight(isSunrise));
        }

    }

    IEnumerator StartDayNight(bool sunrise)
    {
        // For sunrise, NightStrength climbs from 0.4 by 0.1 once a second until it reaches about
        // 1, which takes about six seconds. Day turns true only after that, and then the night
        // effect is disabled.
        if (sunrise)
        {
            //World transition to day light
            var min = 0.4f;
            while (min < 1)
            {
                min += 0.1f;
                character.dayNightSpan.NightStrength = min;
                yield return new WaitForSeconds(1);
            }
            Day = true;
            character.dayNightSpan.enabled = false;
        }
        else
        {
            //World transition to night light
            if (!character.visionControl[0].isActiveAndEnabled)
            {
                character.dayNightSpan.enabled = true;
            }

            var max = 1f;

            // NightStrength falls from 1 by 0.1 once a second until it is no longer above 0.4. Day
            // turns false only at the end.
            while (max > 0.4f)
            {
                max -= 0.1f;
                character.dayNightSpan.NightStrength = max;
                yield return new WaitForSeconds(1);
            }
            Day = false;
        }
    }

    #endregion

    public void AddCollectableToInventory(Collectable collectableItem)
    {
        // Only the weapon case does anything; every other item type is accepted and ignored.
        switch (collectableItem.TypeOfItem)
        {
            case CollectableItemType.hat:
                break;
            case CollectableItemType.body:
                break;
            case CollectableItemType.pants:
                break;
            case CollectableItemType.shield:
                break;
            case CollectableItemType.weapon:
                // IdOrOtherValueData must hold an integer ID, because Int32.Parse throws on any
                // other text.
                var currentGun = Helpers.DataCont.GetGunDataForIDPlayerPrefs(Int32.Parse(collectableItem.IdOrOtherValueData));
                currentGun = GunDefinition.AddNewGunToInventory(currentGun);

                // The gun goes to the scroller before its activation shows the bullets of the gun in
                // hand; with none in hand (a level's start with several guns), it is taken in hand.
                this.GetActiveGuns().AddGunToScroller(currentGun);
                if (GunSelected == null) GunSelected = currentGun;

                var sH = transform.GetComponent<Shop>();

                // The shop activates the gun only after it is in the scroller and, when needed,
                // selected.
                sH.ActivatedGun(currentGun.ID);

                break;
            case CollectableItemType.belt:
                break;
            case CollectableItemType.ring:
                break;
            case CollectableItemType.boots:
                break;
            case CollectableItemType.collectabless:
                break;
            case CollectableItemType.model:
                break;
            case CollectableItemType.character:
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Chooses a stage from GetUnlockedGuns. With 1 gun it spawns supplement id 1 at level 0
    /// (30-second timers). With 2 it sets monster vitality to 3 and spawns id 0 at level 1 (20
    /// seconds). With 3 it runs the deer stage with a 120-second timer at level 2 (10 seconds), and
    /// with 4 it uses level 3 (5 to 10 seconds). Any other count starts no spawner.
    /// </summary>
    public void TempCampagnManager()
    {
        // Each call subscribes StopSupplementCoroutine once more, so repeated calls leave it
        // subscribed several times.
        onGameIsFinished += StopSupplementCoroutine;
        var shop = FindObjectOfType(typeof(Shop)) as Shop;

        // Stops the previous spawn loop, so that spawnActiveCoroutine always refers to the loop
        // that StopSupplementCoroutine and the next call will stop.
        if (spawnActiveCoroutine != null) StopCoroutine(spawnActiveCoroutine);



        int guns = GetUnlockedGuns();

        if(guns == 1)
        {
            ChickNotification("Moras da sakupljas novcice po sceni da bi sakupio dovoljno para da kupis oruzije!", false,false,false);
            spawnActiveCoroutine = SpawnSupplementsCoroutine(1,0);
            StartCoroutine(spawnActiveCoroutine);
        }
        else if (guns == 2)
        {
            ChickNotification("Trenutno imas " +  character.GunSelected.BulletsMax + character.GunSelected.BulletsInClip + " ako ostanes bez nje,trazi je po mapi! Za svaki kil dobijas po jedan coin", false,false,false);
            ChangeMonsterInfo(1);
            spawnActiveCoroutine = SpawnSupplementsCoroutine(0, 1);
            StartCoroutine(spawnActiveCoroutine);
        }
        else if(guns == 3)
        {
            // repeatTmpQuest is set by CancelResetDeerInvoke. On a retry it switches to the retry
            // message and skips changing the deer again.
            if(!repeatTmpQuest)
            {
                ChickNotification("Cestitamo,resili ste uspesno i drugi zadatak,aliiii,sada tek pocinje da se zakuvava. Jeleni su se pobunili i bolje ti je da bezis. Da bi presao misiju,potrebno je da ostanes ziv 2min", false, false, false);
                ChangeMonsterInfo(2);
            }
            else
            {
                ChickNotification("Niste uspeli,morate biti brzi!", false, false, false);
            }
           
            // ResetDeerInfo runs after 120 seconds unless CancelResetDeerInvoke cancels it first.
            Invoke("ResetDeerInfo", 120f);
            spawnActiveCoroutine = SpawnSupplementsCoroutine(0, 2);
            StartCoroutine(spawnActiveCoroutine);
        }
        else if (guns == 4)
        {
            Debug.LogError("Game is over! osvojio si sve");
            spawnActiveCoroutine = SpawnSupplementsCoroutine(0, 3);
            StartCoroutine(spawnActiveCoroutine);
        }
    }

    /// <summary>
    /// Looks up the supplement name by id once; if no entry matches, FirstOrDefault gives null and
    /// reading Name throws. Every 3 seconds it then takes an available object by that name,
    /// detaches it from its parent and places it at spawn position 0 or 1. It then activates the
    /// object and starts its timer for the level. When none is available, it just waits for the
    /// next tick.
    /// </summary>
    IEnumerator SpawnSupplementsCoroutine(int id,int lvl)
    {
        var name = Helpers.DataCont.collectableSuplemetsList.FirstOrDefault(g => g.Id == id).Name;

        while (true)
        {

            var go = GetAvailableSupplement(name);

            if (go != null)
            {
                go.transform.parent = null;
                // The int overload excludes its upper bound, so r is 0 or 1.
                var r = UnityEngine.Random.Range(0,2);
                go.transform.position = GetSpawnPosition(r);
                go.SetActive(true);
                Supplement goSupplement = go.GetComponent<Supplement>();

                goSupplement.timer = GetTimerFromLevel(lvl);
                goSupplement.StartTimer();

            }
            yield return new WaitForSeconds(3);

        }


    }

    /// <summary>
    /// Maps a level to a supplement lifetime: 0 gives 30, 1 gives 20, 2 gives 10, and 3 gives a
    /// random float from 5 to 10. Any other level returns -1.
    /// </summary>
    private float GetTimerFromLevel(int lvl)
    {
        float time = -1;

        switch (lvl)
        {
            case 0:
                time = 30;
                break;
            case 1:
                time = 20;
                break;
            case 2:
                time = 10;
                break;
            case 3:
                time = UnityEngine.Random.Range(5f, 10f);
                break;
            default:
                break;
        }

        return time;
    }

    /// <summary>
    /// Handler for onGameIsFinished that stops the spawn loop only when its argument is true.
    /// </summary>
    private void StopSupplementCoroutine(bool start)
    {
        if (start)
        {
            StopCoroutine(spawnActiveCoroutine);
            Debug.LogError("Ugasio sam coroutine preko eventa");
        }

    }

    /// <summary>
    /// Collects the locked weapons, finds their lowest Cost and returns the first one with that
    /// cost, in list order. For costs 300, 100 and 100 it returns the first 100. It returns null
    /// when every weapon is unlocked.
    /// </summary>
    public GunClass GetGunWithMinPrice()
    {
        int price=0;
        var guns = new List<GunClass>();
        var allGuns = character.Character.weapons; 
        foreach (var item in allGuns)
        {
            if (item.Unlocked == false)
            {
                guns.Add(item);
            }
        }

        if(guns.Count > 0)
        {
            price = guns.Select(p => p.Cost).Min();

            var gun = guns.FirstOrDefault(g => g.Cost == price);

            return gun;
        }
        else
        {
            return null;
        }




    }

    /// <summary>
    /// Selects the gun with this ID in aGuns.
    /// </summary>
    public void SelectUnlockWeapon(int id)
    {
        aGuns.SelectGunByID(id);
    }

    #region Animation//Crosshair

    /// <summary>
    /// Starts from the current scale rather than 1. An interrupted grow or shrink therefore
    /// continues from where it stopped, and either tween takes 0.25 seconds.
    /// </summary>
    IEnumerator CScaleCrossUp()
    {
        float timer = 0;
        float time = 0.25f;

        Vector3 currentScale = currentCrosshair.localScale;
        Vector3 targetScale = new Vector3(1.2f, 1.2f, 1.2f);

        while (timer < time)
        {
            currentCrosshair.localScale = Vector3.Lerp(currentScale, targetScale, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        currentCrosshair.localScale = targetScale;
    }

    IEnumerator CScaleCrossDown()
    {
        float timer = 0;
        float time = 0.25f;

        Vector3 currentScale = currentCrosshair.localScale;
        Vector3 targetScale = Vector3.one;

        while (timer < time)
        {
            currentCrosshair.localScale = Vector3.Lerp(currentScale, targetScale, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        currentCrosshair.localScale = targetScale;
    }

    /// <summary>
    /// Turns the reload object one full turn over 1 second. The final 360 degrees looks the same as
    /// 0. It exits at once when ChangeCrosshair has not assigned a reload object.
    /// </summary>
    IEnumerator CRotateReload()
    {
        if (reloadObject == null) yield break;

        float timer = 0;
        float time = 1f;

        Vector3 initialRotation = Vector3.zero;
        Vector3 targetRotation = new Vector3(0, 0, 360);

        while (timer < time)
        {
            reloadObject.localEulerAngles = reloadObject.localEulerAngles = Vector3.Lerp(initialRotation, targetRotation, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        reloadObject.localEulerAngles = targetRotation;
    }

    private void StartReloadAnim()
    {
        // Stops the previous rotation first, so that two runs never drive the same transform at
        // once.
        if (reloadAnimation != null) StopCoroutine(reloadAnimation);

        reloadAnimation = CRotateReload();
        StartCoroutine(reloadAnimation);
    }
    #endregion

    /// <summary>
    /// Level 1 sets every AI character to vitality 3. Level 2 sets vitality 20 and base attack 15,
    /// and points each one's Deer script at the shooter with attacking on. Both levels also write
    /// the new values into the first CharacterData of allMonstersAvailable. Other levels change
    /// nothing.
    /// </summary>
    private void ChangeMonsterInfo(int lvl)
    {
        switch (lvl)
        {
            case 1:

                var allSkeletons = GetAllCharactersInScene(true);

                foreach (var item in allSkeletons)
                {
                    var chan = item.GetComponent<CharConnector>();
                    var hDmg = item.GetComponent<HealthAndDamage>();

                    chan.Character.Vitality = 3;
                    
                    // SetVitalityPoints must run before MaxVitalityPoints is copied to maxHealth;
                    // SetMaxHealth then refills health to the new maximum.
                    chan.Character.SetVitalityPoints();

                    hDmg.maxHealth = chan.Character.MaxVitalityPoints;

                    hDmg.SetMaxHealth();

                    Debug.LogError("Promenjen mu je vitaliti na 3");

                    var data = Helpers.CharactersData.allMonstersAvailable[0] as CharacterData;
                    data.Vitality = 3;

                }
                break;
            case 2:

                var deers = GetAllCharactersInScene(true);

                foreach (var item in deers)
                {
                    var chan = item.GetComponent<CharConnector>();
                    var hDmg = item.GetComponent<HealthAndDamage>();
                    // Level 2 expects every AI character to carry a Deer component.
                    var deerScript = item.GetComponent<Deer>();
                    chan.Character.Vitality = 20;
                    chan.Character.BaseAttack = 15;
                    

                    chan.Character.SetVitalityPoints();

                    hDmg.maxHealth = chan.Character.MaxVitalityPoints;

                    hDmg.SetMaxHealth();

                    deerScript.target = Helpers.GetShooter().transform;
                    deerScript.attackPlayer = true;

                    Debug.LogError("Promenjen mu je vitaliti na 20");
                }

                var data2 = Helpers.CharactersData.allMonstersAvailable[0] as CharacterData;
                data2.Vitality = 20;
                data2.BaseAttack = 15;

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Finds all objects tagged Player. When monster is true, it keeps only those whose
    /// CharConnector is AI, so each tagged object then needs a CharConnector. When monster is
    /// false, it returns them all.
    /// </summary>
    public  List<GameObject> GetAllCharactersInScene(bool monster)
    {
        var allChars = GameObject.FindGameObjectsWithTag("Player").ToList();

        var returnList = new List<GameObject>();

        foreach (var item in allChars)
        {
            if (monster)
            {
                if (item.GetComponent<CharConnector>().isAI)
                {
                    returnList.Add(item);
                }
            }
            else
            {
                returnList.Add(item);
            }
        }

        return returnList;
    }

    /// <summary>
    /// Used when the deer stage is failed: it cancels the pending timer, marks a retry and calls
    /// the manager again. With the gun count still 3, the manager restarts the 120-second stage.
    /// </summary>
    public void CancelResetDeerInvoke()
    {
        CancelInvoke("ResetDeerInfo");
        repeatTmpQuest = true;
        TempCampagnManager();
    }

    /// <summary>
    /// Runs when the deer-stage timer ends. It calms the deer (attack range 5, no attacking), then
    /// unlocks and selects the cheapest locked gun through the shop and resets the default guns.
    /// Finally it calls TempCampagnManager, which now sees one more unlocked gun and moves to the
    /// next stage.
    /// </summary>
    private void ResetDeerInfo()
    {
        ChickNotification("Cestitamo,resili ste opasnih jelena i osvojili novo oruzije", false,false,false);
        var deers = GetAllCharactersInScene(true);

        foreach (var item in deers)
        {
            var deerScript = item.GetComponent<Deer>();
            if (deerScript == null) return;

            deerScript.attackRangeFromRun = 5f;
            deerScript.attackPlayer = false;
        }

        var gun = GetGunWithMinPrice();

        var Shop = FindObjectOfType<Shop>();
        // When no Shop exists or no gun is left locked, the flow stops here without starting
        // another stage.
        if (Shop != null && gun!= null)
        {
            Shop.ActivateGunForTempCampaign(gun.ID);
            SelectUnlockWeapon(gun.ID);
            SetDefaultGuns();
            repeatTmpQuest = false;
            TempCampagnManager();
        }



       
    }

    /// <summary>
    /// Counts the weapons marked Unlocked; this count decides the campaign stage.
    /// </summary>
    public int GetUnlockedGuns()
    {
        var counter = 0;
        var weapons = character.Character.weapons;
        foreach (var item in weapons)
        {
            if(item.Unlocked)
            {
                counter++;
            }
        }
        return counter;
    }

    /// <summary>
    /// Clears the content alpha and activates the panel. It then grows the panel's Y scale from 0
    /// to localScale over 0.3 seconds, keeping X and Z, and fades the content in over another 0.3
    /// seconds. AnimateWeaponStatsHide plays the same steps in reverse.
    /// </summary>
    IEnumerator AnimateWeaponStatsShow(GameObject panel, CanvasGroup childPanelAlpha, float localScale)
    {
        float timer = 0;
        float time = 0.3f;

        childPanelAlpha.alpha = 0;
        panel.SetActive(true);

        while (timer < time)
        {
            panel.transform.localScale = new Vector3(panel.transform.localScale.x, Mathf.Lerp(0, localScale, timer / time), panel.transform.localScale.z);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        panel.transform.localScale = new Vector3(panel.transform.localScale.x, localScale, panel.transform.localScale.z);


        timer = 0;
        time = 0.3f;

        childPanelAlpha.alpha = 0;

        while (timer < time)
        {
            childPanelAlpha.alpha = Mathf.Lerp(0, 1, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        childPanelAlpha.alpha = 1;
    }

    IEnumerator AnimateWeaponStatsHide(GameObject panel, CanvasGroup childPanelAlpha, float localScale)
    {
        float timer = 0;
        float time = 0.3f;

        childPanelAlpha.alpha = 1;

        while (timer < time)
        {
            childPanelAlpha.alpha = Mathf.Lerp(1, 0, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        childPanelAlpha.alpha = 0;


        timer = 0;
        time = 0.3f;
        while (timer < time)
        {
            panel.transform.localScale = new Vector3(panel.transform.localScale.x, Mathf.Lerp(localScale, 0, timer / time), panel.transform.localScale.z);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        panel.transform.localScale = new Vector3(panel.transform.localScale.x, 0, panel.transform.localScale.z);

        // The panel is deactivated only once it has collapsed to zero height.
        panel.SetActive(false);
    }

    #region WeaponToggle

    /// <summary>
    /// Subscribes to scroller index changes only in scroller mode.
    /// </summary>
    private void SetupWeaponSelectionEvents()
    {
        if (Helpers.DataCont.weaponSelectionGUI != WeaponSelection.Scroller)
            return;



        scrollerWeaponsSnap.OnIndexChanged += ChangeWeaponScroller;
    }

    public void SnapWeaponScrollerToIndex(int index)
    {
        if (Helpers.DataCont.weaponSelectionGUI != WeaponSelection.Scroller)
            return;

        // The handler is removed around the programmatic snap, so that an index change raised by
        // the snap does not reassign GunSelected. It is then added back.
        scrollerWeaponsSnap.OnIndexChanged -= ChangeWeaponScroller;
        scrollerWeaponsSnap.SnapFromRandomWeapon(index);
        scrollerWeaponsSnap.OnIndexChanged += ChangeWeaponScroller;
    }

    private void ChangeWeaponScroller(int gunIndex)
    {
        // The scroller index is used directly as an index into aGuns.glist, so the scroller order
        // must match the order of that list.
        GunSelected = aGuns.glist[gunIndex];
    }
    #endregion

    #region Crosshair

    void TurnOffAllCrosshairs()
    {
        cross.gameObject.SetActive(false);
        sniper.gameObject.SetActive(false);
        dot.gameObject.SetActive(false);
    }


    /// <summary>
    /// Hides every crosshair first. Only cross and dot show an object and set currentCrosshair and
    /// reloadObject, taken from a child named "scale". Sniper, bomb, trench and none leave all
    /// crosshairs hidden and keep the previous currentCrosshair and reloadObject.
    /// </summary>
    private void ChangeCrosshair(CrosshairType ct)
    {
        TurnOffAllCrosshairs();

        switch (ct)
        {
            case CrosshairType.cross:
                cross.gameObject.SetActive(true);
                currentCrosshair = cross.transform;
                currentCrosshair.localEulerAngles = Vector3.zero;
                currentCrosshair.localScale = Vector3.one;
                reloadObject = cross.transform.Find("scale");
                break;
            case CrosshairType.sniper:

                break;
            case CrosshairType.bomb:

                break;
            case CrosshairType.trench:

                break;
            case CrosshairType.dot:
                dot.gameObject.SetActive(true);
                currentCrosshair = dot.transform;
                currentCrosshair.localEulerAngles = Vector3.zero;
                currentCrosshair.localScale = Vector3.one;
                reloadObject = dot.transform.Find("scale");

                break;
            case CrosshairType.none:

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shows the sniper crosshair and makes it the current one, so the scale coroutines act on it.
    /// reloadObject is left unchanged.
    /// </summary>
    void ShowSniperZoomTextures()
    {
        sniper.gameObject.SetActive(true);
        currentCrosshair = sniper.transform;
        currentCrosshair.localEulerAngles = Vector3.zero;
        currentCrosshair.localScale = Vector3.one;
    }

    /// <summary>
    /// Hand maps to none; Pistol, Shotgun, Rifle, RocketLauncher, Bomb and MachineGun map to cross;
    /// Sniper maps to sniper, which hides all crosshairs; and Knife maps to dot. The remaining
    /// types leave the current crosshair as it is.
    /// </summary>
    void ChangeCrosshairFromWeaponType()
    {
        switch (GunSelected.Type)
        {
            case GunType.Hand:
                ChangeCrosshair(CrosshairType.none);
                break;
            case GunType.Pistol:
                ChangeCrosshair(CrosshairType.cross);
                break;
            case GunType.Shotgun:
                ChangeCrosshair(CrosshairType.cross);
                break;
            case GunType.Rifle:
                ChangeCrosshair(CrosshairType.cross);
                break;
            case GunType.Sniper:
                ChangeCrosshair(CrosshairType.sniper);
                break;
            case GunType.RocketLauncher:
                ChangeCrosshair(CrosshairType.cross);
                break;
            case GunType.Bomb:
                ChangeCrosshair(CrosshairType.cross);
                break;
            case GunType.MachineGun:
                ChangeCrosshair(CrosshairType.cross);
                break;
            case GunType.GrenadeLauncher:
                break;
            case GunType.nesto:
                break;
            case GunType.Knife:
                ChangeCrosshair(CrosshairType.dot);

                break;
            case GunType.Tesla:
                break;
            case GunType.ForceLightning:
                break;
            case GunType.StaffShooting:
                break;
            case GunType.ThunderSword:
                break;
            case GunType.nestoNesto:
                break;
            case GunType.Dynamite:
                break;
            case GunType.Egg:
                break;
            case GunType.nestoNestoNesto:
                break;
            default:
                break;
        }
    }
    #endregion

    #region Joystick Data
    /// <summary>
    /// Forwards joystick movement on/off to the character; JoystickData forwards the x and z axes
    /// to the character's Move.
    /// </summary>
    public void JoystickDataOnOff(bool move)
    {
        character.MoveONOFF(move);
    }

    public void JoystickData(float x, float z)
    {
        character.Move(x, z);
    }
    #endregion

    #region AimBot

    /// <summary>
    /// Casts a ray from the third-person camera to each other player. A player counts as visible
    /// when the ray's first hit is that player's own transform, and the last visible player in list
    /// order becomes the target. The shooter's yaw and the camera's pitch and roll are then set to
    /// face the target. A LeftAlt press in the same frame applies 150000 damage to the target.
    /// </summary>
    void AimBot()
    {
        var playersList = allPlayers.Values.ToList();

        Transform target = null;

        GameObject player = Helpers.GetShooter();

        for (int i = 0; i < playersList.Count; i++)
        {
            if (playersList[i] != Helpers.GetShooter())
            {

                if (playersList[i] == null) continue;
                Vector3 direction = playersList[i].transform.position - character.cameraTPS.transform.position;

                RaycastHit hit;
                if (Physics.Raycast(character.cameraTPS.transform.position, direction, out hit, Mathf.Infinity))
                {
                    if (hit.transform == playersList[i].transform)
                    {
                         target = hit.transform;
                    }
                }

            }
        }

        if (target == null) return;
        Quaternion qRotation = Quaternion.LookRotation(target.position - character.cameraTPS.transform.position);


     
        player.transform.eulerAngles = new Vector3(player.transform.eulerAngles.x, qRotation.eulerAngles.y, player.transform.eulerAngles.z);
        character.cameraTPS.transform.eulerAngles = new Vector3(qRotation.eulerAngles.x, character.cameraTPS.transform.eulerAngles.y, qRotation.eulerAngles.z);

        if (Input.GetKeyDown(KeyCode.LeftAlt))
        {
            var damage = target.transform.GetComponent<HealthAndDamage>();
            damage.myAttacker = Helpers.GetShooter().name;
            damage.JustHited(150000, GetHited(Helpers.GetShooter().transform, target.transform), Helpers.NetViewID);
        }

    }
    #endregion

    #region AimAssist

    /// <summary>
    /// Among visible players, keeps the one at the smallest angle between the camera's rotation and
    /// the rotation that looks at it, and stores that rotation's Euler angles. Quaternion.Angle
    /// never exceeds 180, so the starting bound of 359 admits any visible player. The target is
    /// used only when its angle is below deltaAssistRotation.
    /// </summary>
    void AimAssist()
    {
        var playersList = allPlayers.Values.ToList();

        Transform target = null;

        GameObject player = Helpers.GetShooter();

        float distanceToTarget = 359;

        for (int i = 0; i < playersList.Count; i++)
        {
            if (playersList[i] != player)
            {

                if (playersList[i] == null) continue;
                Vector3 direction = playersList[i].transform.position - character.cameraTPS.transform.position;

                RaycastHit hit;

                if (Physics.Raycast(character.cameraTPS.transform.position, direction, out hit, Mathf.Infinity))
                {
                    if (hit.transform == playersList[i].transform)
                    {
                        Quaternion qRotation = Quaternion.LookRotation(hit.transform.position - character.cameraTPS.transform.position);
                        var anglePercent = Quaternion.Angle(character.cameraTPS.transform.rotation,qRotation);

                        if(anglePercent < distanceToTarget && !inAimAssistAnimation)
                        {
                            target = hit.transform;
                            distanceToTarget = anglePercent;
                            targetAimAssistRotation = qRotation.eulerAngles;
                        }
                    }
                }
            }
        }

        if (target == null) return;
        if(distanceToTarget < deltaAssistRotation)
        {
            aimAssistTarget = target.transform;
        }
        else
        {
            aimAssistTarget = null;
        }

        // Starts the turn by method name, and only when no assist turn is running and a target is
        // in range.
        if (!inAimAssistAnimation && aimAssistTarget != null) StartCoroutine("RotateTowards");

    }

    /// <summary>
    /// Blends only the shooter's yaw from its current value to the stored target yaw over 0.2
    /// seconds, keeping X and Z, then snaps to the target. At the end it clears
    /// inAimAssistAnimation.
    /// </summary>
    IEnumerator RotateTowards()
    {
        float timer = 0;
        float time = 0.2f;

        GameObject me = Helpers.GetShooter();


        Vector3 targetRotationCamera = character.cameraTPS.transform.eulerAngles;
        Vector3 targetRotationPlayer = me.transform.eulerAngles;

        while (timer < time)
        {
            me.transform.eulerAngles = new Vector3(targetRotationPlayer.x, Mathf.Lerp(targetRotationPlayer.y, targetAimAssistRotation.y, timer / time), targetRotationPlayer.z);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        me.transform.eulerAngles = new Vector3(targetRotationPlayer.x, targetAimAssistRotation.y, targetRotationPlayer.z);

        inAimAssistAnimation = false;
    }
    #endregion

    /// <summary>
    /// In scroller mode, when the parent rect's size differs from the last recorded size, sets the
    /// container's height to the parent's height and keeps its width. It then records the new size,
    /// so later calls do nothing until the parent resizes again.
    /// </summary>
    private void FitWeaponsToParent()
    {
        if (Helpers.DataCont.weaponSelectionGUI != WeaponSelection.Scroller)
            return;



        if (parentRectWeaponContainer.rect.size != initialSize)
        {
            weaponContainer.sizeDelta = new Vector2(weaponContainer.sizeDelta.x, parentRectWeaponContainer.rect.height);
            initialSize = parentRectWeaponContainer.rect.size;
        }
    }


}
