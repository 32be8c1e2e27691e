/*
 * Drives part of the in-game HUD and trophy UI. It fills quick-bar slots and the weapon scroller
 * from gun data, and runs a once-per-second countdown coroutine that writes mm:ss to two labels.
 * Score rows, trophy timer labels and supplements are pooled and reused by switching their active
 * state; the getters take the first inactive entry and grow the pool when none is free. Trophy
 * panels built by SetTrophyData are named with a character ID string, and later lookups by name
 * rely on that. Booster state reads the server time that the GetTimeDate coroutine stores in
 * PlayerPrefs.
 */
using System.Collections;
using TMPro;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour {
    /// <summary>
    /// Copies active gun data into the quick-bar slots in order and fills as many slots as the
    /// smaller of the two counts. For example, 5 guns and 3 slots fill slots 0 to 2, while 2 guns
    /// and 3 slots fill slots 0 and 1 and leave slot 2 unchanged.
    /// </summary>
    public void SetDefaultGuns()
    {
        List<GunClass> activeGuns = GunDefinition.AllActivateGuns();
        if (activeGuns.Count>this.allQuickBarSlots.Count)
        {
            // With more guns than slots, the loop stops at the slot count so that indexing
            // allQuickBarSlots stays in range.
            for (int i =0; i<this.allQuickBarSlots.Count;i++)
            {
                InventoryItem invItem = this.allQuickBarSlots[i];
                invItem.itemID = activeGuns[i].ID;
                invItem.ItemName = activeGuns[i].Name;
                invItem.Icon = activeGuns[i].PathToIcon;
                invItem.description = activeGuns[i].Description;
                invItem.fromScrollerBar = true;
                invItem.Refresh();
            }
        }
        else
        {
            // When the guns fit, only the first activeGuns.Count slots are written and any
            // remaining slots keep their old contents.
            for (int i = 0; i < activeGuns.Count; i++)
            {
                InventoryItem invItem = this.allQuickBarSlots[i];
                invItem.itemID = activeGuns[i].ID;
                invItem.ItemName = activeGuns[i].Name;
                invItem.Icon = activeGuns[i].PathToIcon;
                invItem.description = activeGuns[i].Description;
                invItem.fromScrollerBar = true;
                invItem.Refresh();
            }
        }
    }

    /// <summary>
    /// Spawns one icon prefab per gun in the ActiveGuns list under scrollerWeaponsParent. The snap
    /// scroller is initialized once, after every icon has been parented.
    /// </summary>
    public void SetScrollerGunSelection () {
        GameObject tempGO = Resources.Load<GameObject>("gunPrefabGameLSGUI");
        // The ActiveGuns component is looked up once and cached in aGuns. Later calls reuse it but
        // still call InitializeList before reading glist.
        if (aGuns == null)
        {
            aGuns = GetActiveGuns();
        }
        aGuns.InitializeList();
        List<GunClass> lista = aGuns.glist;
        for (int i = 0; i < lista.Count; i++)
        {
            GameObject itemClone = Instantiate(tempGO) as GameObject;
            itemClone.transform.parent = scrollerWeaponsParent;
            Image it = itemClone.GetComponent<Image>();
            it.sprite = Resources.Load<Sprite>(lista[i].PathToIcon); //set icon
        }
        scrollerWeaponsSnap.InitializeMe();
    }

    /// <summary>
    /// Returns both team sizes: index 0 is red and index 1 is blue. For example, 3 red and 4 blue
    /// players give {3, 4}.
    /// </summary>
    public int[] GetRedTeamPlayerCount() {
        int[] playerCount = new int[2];
        playerCount[0] = allRedPlayers.Count;
        playerCount[1] = allBluePlayers.Count;
        return playerCount;
    }

    /// <summary>
    /// Hide-and-seek and egg-hunt modes get no countdown. Stopping by name before starting restarts
    /// the timer instead of letting two coroutines each decrement tdmTimer.
    /// </summary>
    public void StartMyTDMTimer() {
        if (Constants.GAMEMODE == ModType.HnS || Constants.GAMEMODE == ModType.eggHunt)
            return;
        StopCoroutine("StartTDMTimer");
        StartCoroutine("StartTDMTimer");
    }

    public void CancelShooterTDMTimer() {
        StopCoroutine("StartTDMTimer");
    }



    /// <summary>
    /// Only the server resets tdmTimer, to 1800 seconds for deathmatch and 120 otherwise; clients
    /// count down from whatever tdmTimer already holds. The value is decremented before drawing, so
    /// from 120 the first label reads 01:59 and the last reads 00:00, about one second before the
    /// coroutine ends.
    /// </summary>
    private IEnumerator StartTDMTimer() {

        if (Network.isServer) {
            if (Constants.DEATHMACH) {
                tdmTimer = 1800;
            } else {
                tdmTimer = 120;
            }
        }

        while (tdmTimer > 0) {
            tdmTimer--;
            DrawTimer(tdmTimer);
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Splits a seconds count into floored minutes and seconds. For example, 125 gives 2 and 5,
    /// shown as 02:05 on both the HUD label and the scoreboard label.
    /// </summary>
    void DrawTimer(float time) {


        lblTime.gameObject.SetActive(true);
        float minutes = Mathf.Floor(time / 60);
        float seconds = Mathf.Floor(time % 60);
        lblTime.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        txtScoreboardRealTimer.text= string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    public void RefreshGunsAmmoInfo() {
    }

    /// <summary>
    /// Searches the already-loaded usedTextures list by substring, so the first sprite whose name
    /// contains assetName wins, even if another sprite would match more exactly. Names containing
    /// "none", and empty names, return null without logging. Two spaced names are mapped to their
    /// underscore forms. A name that matches nothing logs an error and returns null.
    /// </summary>
    public Sprite GetSpriteFromAssets(string assetName) {
        Sprite mySprite = null;
        if (assetName.Contains("none") || assetName == string.Empty) {
            return null;
        }
        if (assetName == "arrow right") {
            assetName = "arrow_right";
        }
        if (assetName == "arrow left") {
            assetName = "arrow_left";
        }
        for (int i = 0; i < usedTextures.Count; i++) {
            if (usedTextures[i] != null && usedTextures[i].name.Contains(assetName)) {
                mySprite = usedTextures[i];
                break;
            }
        }
        if (mySprite == null) {
            Debug.LogError("Nisam uspeo da ucitam sprite: " + assetName);
        }
        return mySprite;
    }

    /// <summary>
    /// Hides every listed panel and overlay, including the sniper view, the weapons panel and the
    /// radar. The notification is hidden through its label's parent object.
    /// </summary>
    private void TurnOffUnsusedPanels() {
        pnlGameOver.gameObject.SetActive(false);
        pnlOptions.SetActive(false);
        pnlTeam.SetActive(false);
        pnlDeathMatch.SetActive(false);
        pnlShop.gameObject.SetActive(false);
        pnlWarning.gameObject.SetActive(false);
        pnlLoading.gameObject.SetActive(false);
        pnlCoins.gameObject.SetActive(false);
        lblGNotificationText.transform.parent.gameObject.SetActive(false);
        pnlHitFlash.gameObject.SetActive(false);
        sniper.gameObject.SetActive(false);
        spnlWeapons.gameObject.SetActive(false);
        radarMain.gameObject.SetActive(false);
    }

    /// <summary>
    /// Pre-creates 10 inactive score rows under the deathmatch list and assigns a new list to
    /// deathMatchScorePool.
    /// </summary>
    private void PoolDeathMatchScore() {
        deathMatchScorePool = new List<GameObject>();
        for (int i = 0; i < 10; i++) {
            GameObject go = Instantiate(lblPNameDM) as GameObject;
            // Scale is reset after parenting because assigning transform.parent keeps the world
            // scale, which would otherwise carry into the row.
            go.transform.parent = spnlDeathMatch;
            go.transform.localScale = Vector3.one;
            go.SetActive(false);
            deathMatchScorePool.Add(go);
        }
    }

    /// <summary>
    /// Returns the first row that is inactive in the hierarchy and activates it. If every row is in
    /// use, a new row is created, added to the pool and activated, so the pool only grows.
    /// </summary>
    private GameObject GetFreeDeathMatchScore() {
        GameObject go = null;
        for (int i = 0; i < deathMatchScorePool.Count; i++) {
            if (!deathMatchScorePool[i].activeInHierarchy) {
                go = deathMatchScorePool[i];
                go.SetActive(true);
                return go;
            }
        }
        // Reached only when no free row was found, because the loop returns on the first hit.
        if (go == null) {
            GameObject newGo = Instantiate(lblPNameDM) as GameObject;
            newGo.transform.parent = spnlDeathMatch;
            newGo.transform.localScale = Vector3.one;
            newGo.SetActive(false);
            deathMatchScorePool.Add(newGo);
            go = newGo;
            go.SetActive(true);
            return go;
        }
        return go;
    }


    /// <summary>
    /// Same pattern as the deathmatch pool, but the 10 rows go under the red score list and into
    /// redScorePool.
    /// </summary>
    private void PoolRedTeamScore() {
        redScorePool = new List<GameObject>();
        for (int i = 0; i < 10; i++) {
            GameObject go = Instantiate(lblPNameDM) as GameObject;
            go.transform.parent = spnlScoreRed;
            go.transform.localScale = Vector3.one;
            go.SetActive(false);
            redScorePool.Add(go);
        }
    }

    /// <summary>
    /// Same lookup and growth rule as GetFreeDeathMatchScore, applied to redScorePool and
    /// spnlScoreRed.
    /// </summary>
    private GameObject GetFreeRedScore() {
        GameObject go = null;
        for (int i = 0; i < redScorePool.Count; i++) {
            if (!redScorePool[i].activeInHierarchy) {
                go = redScorePool[i];
                go.SetActive(true);
                return go;
            }
        }
        if (go == null) {
            GameObject newGo = Instantiate(lblPNameDM) as GameObject;
            newGo.transform.parent = spnlScoreRed;
            newGo.transform.localScale = Vector3.one;
            newGo.SetActive(false);
            redScorePool.Add(newGo);
            go = newGo;
            go.SetActive(true);
            return go;
        }
        return go;
    }

    /// <summary>
    /// Same pattern again for the blue list: 10 inactive rows under spnlScoreBlue, held in
    /// blueScorePool.
    /// </summary>
    private void PoolBlueTeamScore() {
        blueScorePool = new List<GameObject>();
        for (int i = 0; i < 10; i++) {
            GameObject go = Instantiate(lblPNameDM) as GameObject;
            go.transform.parent = spnlScoreBlue;
            go.transform.localScale = Vector3.one;
            go.SetActive(false);
            blueScorePool.Add(go);
        }
    }

    /// <summary>
    /// Same lookup and growth rule as the other score getters, applied to blueScorePool and
    /// spnlScoreBlue.
    /// </summary>
    private GameObject GetFreeBlueScore() {
        GameObject go = null;
        for (int i = 0; i < blueScorePool.Count; i++) {
            if (!blueScorePool[i].activeInHierarchy) {
                go = blueScorePool[i];
                go.SetActive(true);
                return go;
            }
        }
        if (go == null) {
            GameObject newGo = Instantiate(lblPNameDM) as GameObject;
            newGo.transform.parent = spnlScoreBlue;
            newGo.transform.localScale = Vector3.one;
            newGo.SetActive(false);
            blueScorePool.Add(newGo);
            go = newGo;
            go.SetActive(true);
            return go;
        }
        return go;
    }

    /// <summary>
    /// Frees every pooled row in all three lists and resets its Name and Score text to black, so a
    /// row recolored earlier keeps no color when it is reused. Each row needs children named Name
    /// and Score that carry TextMeshProUGUI, or the chained access throws.
    /// </summary>
    private void TurnOffAllScoreElements() {
        for (int i = 0; i < blueScorePool.Count; i++) {
            blueScorePool[i].transform.FindChild("Name").GetComponent<TextMeshProUGUI>().color = Color.black;
            blueScorePool[i].transform.FindChild("Score").GetComponent<TextMeshProUGUI>().color = Color.black;
            blueScorePool[i].SetActive(false);
        }
        for (int i = 0; i < redScorePool.Count; i++) {
            redScorePool[i].transform.FindChild("Name").GetComponent<TextMeshProUGUI>().color = Color.black;
            redScorePool[i].transform.FindChild("Score").GetComponent<TextMeshProUGUI>().color = Color.black;
            redScorePool[i].SetActive(false);
        }
        for (int i = 0; i < deathMatchScorePool.Count; i++) {
            deathMatchScorePool[i].transform.FindChild("Name").GetComponent<TextMeshProUGUI>().color = Color.black;
            deathMatchScorePool[i].transform.FindChild("Score").GetComponent<TextMeshProUGUI>().color = Color.black;
            deathMatchScorePool[i].SetActive(false);
        }
    }
    /// <summary>
    /// Must run before any GetFree*Score or TurnOffAllScoreElements call, because those read the
    /// three pool lists.
    /// </summary>
    private void PoolScores() {
        PoolDeathMatchScore();
        PoolRedTeamScore();
        PoolBlueTeamScore();
    }

    /// <summary>
    /// Sets a non-interactable slider from 0 to MaxHealth. For example, Health 75 and MaxHealth 100
    /// set the value to 75 and the optional label to 75/100.
    /// </summary>
    public void SetHealthSlider() {
        playerProgressBar.interactable = false;
        playerProgressBar.minValue = 0;
        playerProgressBar.maxValue = MaxHealth;
        playerProgressBar.value = Health;
        if (lblHealth != null) {
            lblHealth.text = Health + "/" + MaxHealth;
        }
    }

    /// <summary>
    /// Stops both crosshair scale coroutines before starting this one, so the up and down
    /// animations never run together.
    /// </summary>
    public void ScaleCrossUp() {
        StopCoroutine("CScaleCrossUp");
        StopCoroutine("CScaleCrossDown");
        StartCoroutine("CScaleCrossUp");

    }

    /// <summary>
    /// Mirror of ScaleCrossUp: it stops both coroutines, then starts only the down animation.
    /// </summary>
    public void ScaleCrossDown() {
        StopCoroutine("CScaleCrossDown");
        StopCoroutine("CScaleCrossUp");
        StartCoroutine("CScaleCrossDown");

    }

    /// <summary>
    /// Finds ActiveGuns by a fixed child path under spnlWeapons. If those children are renamed,
    /// Find returns null and GetComponent throws.
    /// </summary>
    public ActiveGuns GetActiveGuns() {
        return (ActiveGuns)spnlWeapons.transform.Find("spnlWeaponsContainer/spnlWeapons").GetComponent<ActiveGuns>();
    }


    /// <summary>
    /// Sets Jump for 0.3 seconds. JumpDown is invoked by its name string, so renaming the method
    /// stops the reset. Each call queues its own reset, 0.3 seconds after that call.
    /// </summary>
    public void JumpUp() {
        Jump = true;
        Invoke("JumpDown", 0.3f);
    }

    public void JumpDown() {
        Jump = false;
    }

    /// <summary>
    /// When the chick notification object is inactive, it is moved to the end position of its
    /// second tween, so tweens must have at least two entries.
    /// </summary>
    void HideNotificationOnDisable() {
        if (chickShow != null) {
            if (!chickShow.gameObject.activeInHierarchy) {
                Vector3 posEnd = chickShow.tweens[1].gameObjectEnd.transform.localPosition;
                chickShow.gameObject.transform.localPosition = posEnd;


            }
        }
    }

    /// <summary>
    /// Applies a booster to the gun with gunID using the server time stored in PlayerPrefs, and an
    /// unknown gunID throws. The fetch started here finishes only after its web request returns, so
    /// hadResponse and timeAndDateNow below come from an earlier fetch. The boost is cleared when
    /// today's day of year equals the end day; otherwise it is set to end BOOST_ACTIVE_DAYS from
    /// now.
    /// </summary>
    public void SetBoosterActivated(int gunID, bool bActive) {

        StartCoroutine(GetTimeDate(true));
        GunClass g = GunDefinition.FindMyByID(gunID);
        if (g == null) {
            throw new InvalidCastException();
        }
        int boosterEndDay = -1;

        if (hadResponse) {
            string now = PlayerPrefs.GetString("timeAndDateNow");
            DateTime GetTime = Helpers.GetTimeFromString(now);
            
            if (bActive)
            {
                PlayerPrefs.SetString("boostActivated", now);

                string boosterActivated = PlayerPrefs.GetString("boostActivated");
                // The end day is the activation day of year plus BOOST_ACTIVE_DAYS. For example,
                // activation on day 100 with a 3-day boost gives end day 103.
                boosterEndDay = Helpers.GetTimeFromString(boosterActivated).DayOfYear + Constants.BOOST_ACTIVE_DAYS;
            }
            


            if (boosterEndDay != 0)
            {
                
                if (GetTime.DayOfYear == boosterEndDay)
                {
                    g.BoostActive = false;
                    g.boostEndTime = string.Empty;
                }
                else
                {
                    // The end time stored on the gun is the current server time plus
                    // BOOST_ACTIVE_DAYS, formatted with DateTime.ToString.
                    GetTime = GetTime.AddDays(Constants.BOOST_ACTIVE_DAYS);
                    g.boostEndTime = GetTime.ToString();
                    g.BoostActive = true;
                }

                
            }
        }
    }

    #region Time
    public void CallGetTimeDate() {
        StartCoroutine(GetTimeDate(true));
    }

    /// <summary>
    /// Fetches the server time over HTTP, extracts it with GetStringForResponse and parses it with
    /// Helpers.GetTimeFromString. The value is stored under timeAndDateNow when Now is true, or
    /// under lastPlayedDateTime otherwise. The same DateTime.ToString text, which depends on the
    /// current culture, goes to the gun scroller and to onTimeReceived listeners.
    /// </summary>
    IEnumerator GetTimeDate(bool Now) {

        WWW www = new WWW("http://gameservice.example:11148/Service/UserService/GetTimeAndDate");

        // Suspends until the request completes, so everything below runs in a later frame, after
        // the caller has already moved on.
        yield return www;
        string response = this.GetStringForResponse(www.text);

        DateTime dt = Helpers.GetTimeFromString(response);

        if (dt.ToString() != null)
        {
            hadResponse = true;
            if (Now)
            {
                PlayerPrefs.SetString("timeAndDateNow", dt.ToString());
            }
            else
            {
                PlayerPrefs.SetString("lastPlayedDateTime", dt.ToString());

            }
            scrollerGuns.SetBoosterDataAftherGetTimeResponce(dt.ToString());

            if(onTimeReceived != null)
                onTimeReceived(dt.ToString());
        }
        else
        {
            if (onTimeReceived != null)
                onTimeReceived(DateTime.Now.ToString());
            GlobalNotification("There is no internet connection!", false);
        }
    }
    #endregion

    public void ShootOver()
    {
    }
    /// <summary>
    /// Forwards the attack button state to shootEnabled subscribers, and does nothing when there
    /// are none.
    /// </summary>
    public void BtnAttackReleased(bool val)
    {
        if(shootEnabled != null)
            shootEnabled(val);
    }



    #region Trophies

    /// <summary>
    /// Loads every sprite under Trophies/Icons into trophySprites. It must run before
    /// GetTrophyImageSprite, which searches that array.
    /// </summary>
    void LoadAllTrophySprites()
    {
        trophySprites = Resources.LoadAll<Sprite>("Trophies/Icons").Cast<Sprite>().ToArray();
    }

    /// <summary>
    /// Looks for an exact sprite name of the form name_state and returns null when it is absent.
    /// This file uses the states potraga for list panels, opis for the details view and uhvacen for
    /// caught panels.
    /// </summary>
    Sprite GetTrophyImageSprite(string name, string state) {
        Sprite trophySprite = null;
        string sname = name + "_" + state;

        for (int i = 0; i < trophySprites.Length; i++)
        {
            if (trophySprites[i].name == sname)
            {
                trophySprite = trophySprites[i];
                return trophySprite;
            }
        }
        return trophySprite;
    }

    /// <summary>
    /// Builds one trophy list panel named with the character's display name. The count label shows
    /// num only when it is greater than 1, and the name and description are stored on the button's
    /// DinoButtonInfo.
    /// </summary>
    private void MakeTrophyInfoButtons(int id, string desc, int num)
    {

        CharacterData cd = Helpers.CharactersData.GetMonsterForID(id);
        String name = cd.Name;
        GameObject go = Instantiate(trophyPanelPrefab) as GameObject;
        go.transform.parent = trophyPanelContainer;
        go.name = name;

        trophyPanelList.Add(go.transform);

        Button button = go.GetComponentInChildren<Button>();


        if (num > 1)
        {
            button.transform.FindChild("dinoLeft").GetComponent<TextMeshProUGUI>().text = num.ToString();
        }
        else
        {
            button.transform.FindChild("dinoLeft").GetComponent<TextMeshProUGUI>().text = string.Empty;
        }
        button.image.overrideSprite = GetTrophyImageSprite(name, "potraga");

        DinoButtonInfo dbi = button.GetComponent<DinoButtonInfo>();

        dbi.Name = name;
        dbi.Description = desc;
    }

    /// <summary>
    /// Rebuilds the trophy list from the owned-monster database and the current loot. It counts
    /// owned monsters per character ID, adds loot IDs with a count of 0, and hides panels whose IDs
    /// appear in neither. For each counted ID it then updates the matching panel or creates one.
    /// Panel names must parse as integers, or Int32.Parse throws.
    /// </summary>
    public void SetTrophyData()
    {

        List<PlayerDataClass> allMonsters = new List<PlayerDataClass>(pDatabase.GetAllMonsters());
        Dictionary<int, int> monsterAmountDictionary = new Dictionary<int, int>();
        // For example, owned monsters with IDs 4, 4 and 7 give {4: 2, 7: 1}, and loot with ID 9
        // then adds {9: 0}.
        foreach (PlayerDataClass pd in allMonsters)
        {
           
            if (!monsterAmountDictionary.ContainsKey(pd.idCharacter))
            {
                monsterAmountDictionary.Add(pd.idCharacter, 1);
            }
            else
            {
                monsterAmountDictionary[pd.idCharacter] = monsterAmountDictionary[pd.idCharacter] + 1;
            }
        }
        
        foreach(RaidLoot rl in lootList.Values)
    {
            if (!monsterAmountDictionary.ContainsKey(rl.id))
            {
                monsterAmountDictionary.Add(rl.id, 0);
            }
        }

        int count = 0;
        // Works on a copy, so panels created in the loop below are added to trophyPanelList
        // without changing the list being indexed.
        List<Transform> panels = new List<Transform>(trophyPanelList);
        for (int i = 0; i < panels.Count; i++)
        {

            bool isFromloot = false;
            foreach (RaidLoot lootInstance in lootList.Values)
            {
                if (lootInstance.id.ToString() == panels[i].name)
                {
                    isFromloot = true;
                    break;
                }
            }
            // A panel is left as it is when its ID is owned or in loot; otherwise it is hidden.
            if (!monsterAmountDictionary.ContainsKey(Int32.Parse(panels[i].name)) && !isFromloot)
            {
             
            panels[i].gameObject.SetActive(false);
            }
                
        }
        // IDs that have no character data are skipped.
        foreach (int monsterId in monsterAmountDictionary.Keys)
        {
            CharacterData cd = Helpers.CharactersData.GetMonsterForID(monsterId);
 
            if (cd == null)
                continue;
            bool hadInTrophyList = false;

            int indexOfPanel = -1;
            for (int i = 0; i < panels.Count; i++)
            {
                if (panels[i].name == cd.ID.ToString())
                {
                    hadInTrophyList = true;
                    indexOfPanel = i;
                    break;
                }
            }
            if (hadInTrophyList)
            {
                GameObject go = panels[indexOfPanel].gameObject;
                go.SetActive(true);
                Button button = go.GetComponentInChildren<Button>();
                // Existing panels always show their count label, including a count of 0 for
                // loot-only IDs.
                button.transform.Find("dinoLeft").GetComponent <TextMeshProUGUI>().enabled = true;
                int existingMonsterInTrophy = Int32.Parse(button.transform.Find("dinoLeft").GetComponent <TextMeshProUGUI>().text);
                button.transform.Find("dinoLeft").GetComponent<TextMeshProUGUI>().text = monsterAmountDictionary[monsterId].ToString();
            

            }
            else
            {
             
                // New panels are named with the character ID so that later lookups by name, such
                // as ClickTrophyButton parsing dbi.Name, resolve to it. Their count label starts
                // hidden.
                GameObject go = Instantiate(trophyPanelPrefab) as GameObject;
                go.transform.parent = trophyPanelContainer;
                go.name = cd.ID.ToString();
                trophyPanelList.Add(go.transform);

                Button button = go.GetComponentInChildren<Button>();
                button.transform.Find("dinoLeft").GetComponent<TextMeshProUGUI>().text = monsterAmountDictionary[monsterId].ToString();
                button.transform.Find("dinoLeft").GetComponent<TextMeshProUGUI>().enabled = false;

                button.image.overrideSprite = GetTrophyImageSprite(cd.Name, "potraga");

                DinoButtonInfo dbi = button.GetComponent<DinoButtonInfo>();

                dbi.Name = cd.ID.ToString();
                dbi.Description = cd.Description;
            }
            count++;
        }
    }

    public void DataReceivedFromServerOnJoin() {

        if (onServerDataReceived != null)
            onServerDataReceived();
    }

    /// <summary>
    /// The id argument is ignored; the whole list is rebuilt from current data.
    /// </summary>
    public void MakeTrophyInfoButtons(int id)
    {
            SetTrophyData();
    }

    /// <summary>
    /// Like MakeTrophyInfoButtons(int), this ignores id and rebuilds the whole list.
    /// </summary>
    public void RemoveTrophyInfoButtons(int id)
    {
        SetTrophyData();
    }

    /// <summary>
    /// Reads the character ID from dbi.Name and fills the details view with that character's name,
    /// description and opis sprite. It then shows the panel, which pauses the game and blocks
    /// movement and shooting.
    /// </summary>
    public void ClickTrophyButton(Button btn, DinoButtonInfo dbi)
    {
        dinoInfoPanel.gameObject.SetActive(false);
        CharacterData cd = Helpers.CharactersData.GetMonsterForID(Int32.Parse(dbi.Name));
        m_nameDinoDetails.text = cd.Name;
        descDinoDetails.text = cd.Description;

        Sprite image = GetTrophyImageSprite(cd.Name, "opis");
        imgDinoDetails.sprite = image;
        ShowTrophyDetailsPanel();
    }

    /// <summary>
    /// Finds DinoPanelDetails under Hud on first use, hides it, and restores the pause, movement
    /// and shooting flags that ShowTrophyDetailsPanel cleared.
    /// </summary>
    public void HideTrophyDetailsPanel()
    {

        if (dinoInfoPanel == null)
        {
            dinoInfoPanel = Hud.transform.Find("DinoPanelDetails");
        }
        dinoInfoPanel.gameObject.SetActive(false);

        Constants.PAUSED = false;
        character.PlayerMotor.canControl = true;
        Constants.CAN_SHOOT = true;
    }
    /// <summary>
    /// Counterpart of HideTrophyDetailsPanel: it pauses the game and disables movement and
    /// shooting, so the two calls must be paired or the controls stay locked.
    /// </summary>
    public void ShowTrophyDetailsPanel()
    {


        if (dinoInfoPanel == null)
        {
            dinoInfoPanel = Hud.transform.Find("DinoPanelDetails");

        }
        dinoInfoPanel.gameObject.SetActive(true);

        Constants.PAUSED = true;
        character.PlayerMotor.canControl = false;
        Constants.CAN_SHOOT = false;
    }
    /// <summary>
    /// Creates a new root object holding 10 inactive timer labels and appends them to
    /// trophyTimerLbls; each call adds another root and 10 more labels.
    /// </summary>
    private void CreateTrophyTimerLabels()
    {
        GameObject go = new GameObject();
        go.name = "trophyTimersPool";
        trophyTimerLblParent = go.transform;
        for (int i = 0; i < 10; i++)
        {
            GameObject newGo = Instantiate(trophyTimerLblPrefab) as GameObject;
            
            newGo.transform.parent = go.transform;
            newGo.SetActive(false);
            trophyTimerLbls.Add(newGo);
        }
    }

    /// <summary>
    /// Takes the first inactive timer label, moves it under TimeContainer of the trophy panel whose
    /// name equals name, activates it and returns it. If no panel matches, the search continues. It
    /// then returns the last inactive label, not reparented and still inactive, or a newly created,
    /// unparented, inactive label when none were free.
    /// </summary>
    public GameObject GetFirstAvailableTrophyTimer(string name)
    {
        GameObject go = null;
        for (int i = 0; i < trophyTimerLbls.Count; i++)
        {
            if (!trophyTimerLbls[i].activeSelf)
            {
                go = trophyTimerLbls[i];
                
                Transform t = trophyPanelList.FirstOrDefault(n => n.name == name);
                if (t != null)
                {
                    go.transform.parent = t.FindChild("TimeContainer");
                    go.gameObject.SetActive(true);
                    return go;
                }
            }
        }

        if (go == null)
        {
            GameObject newGo = Instantiate(trophyTimerLblPrefab) as GameObject;
            trophyTimerLbls.Add(newGo);
            go = newGo;
            Transform t = trophyPanelList.FirstOrDefault(n => n.name == name);
            if (t != null)
            {

                go.transform.parent = t.FindChild("TimeContainer");
                go.gameObject.SetActive(true);
                return go;
            }
        }
        return go;
    }

    /// <summary>
    /// Increments the caught count on the existing caught panel for id, or creates a panel with the
    /// text 1 and its label hidden. The label becomes visible from the second catch, showing 2.
    /// Text that is not numeric parses as 0, so the count restarts at 1.
    /// </summary>
    public void AddTrophyToCatchedList(int id)
    {

        CharacterData cd = Helpers.CharactersData.GetMonsterForID(id);
        string name = cd.Name;

        Transform existing = trophyPanelList.FirstOrDefault(u => u.name == id.ToString());

        Transform existingCatched = trophyCatchedPanelList.FirstOrDefault(a => a.name == id.ToString());
        if (existingCatched != null)
        {
            TextMeshProUGUI countLabel = existingCatched.FindChild("dinoInfoButton").FindChild("dinoLeft").GetComponent<TextMeshProUGUI>();
            countLabel.enabled = true;
            int intMonstersCount;
            String monstersCountString = countLabel.text;
            Int32.TryParse(monstersCountString, out intMonstersCount);
            intMonstersCount++;
            countLabel.text = intMonstersCount.ToString();

        }
        else
        {
            GameObject tempGo = Resources.Load<GameObject>("Trophies/Prefabs/DinoPanelCatched");
            GameObject itemClone = Instantiate(tempGo) as GameObject;
            TextMeshProUGUI countPath = itemClone.transform.FindChild("dinoInfoButton").FindChild("dinoLeft").GetComponent<TextMeshProUGUI>();
            itemClone.name = id.ToString();
            countPath.text = "1";
            trophyCatchedPanelList.Add(itemClone.transform);
            itemClone.transform.parent = trophyPanelContainerCatched;
            countPath.enabled = false;
            Button button = itemClone.transform.Find("dinoInfoButton").GetComponent<Button>();
            button.image.sprite = GetTrophyImageSprite(name, "uhvacen");
        }
    
    }

    /// <summary>
    /// Collects active children tagged Loot under go, or under the shooter when go is null, and
    /// calls ParentDied on each. Collecting before calling ParentDied keeps the index loop reading
    /// a fixed set of children.
    /// </summary>
    private void ClearAllTrophyIfIHave(GameObject go)
    {
        
        int count =0;
        GameObject characterModel = null;
        if (go == null)
        {
            characterModel = Helpers.GetShooter().gameObject;
           count = characterModel.transform.childCount;
      }
        else
        {
            characterModel = go;
           count = characterModel.transform.childCount;
        }
        List<GameObject> removeList = new List<GameObject>();
        for(int i=0;i<count;i++)
        {
            GameObject loot = characterModel.transform.GetChild(i).gameObject;
            if(loot.tag== "Loot" && loot.activeInHierarchy)
            {
                removeList.Add(loot);
            }
        }
        for(int i=0;i<removeList.Count;i++)
        {
            RemainingTimer remainingTimer= removeList[i].GetComponent<RaidLoot>().rm;
            removeList[i].GetComponent<RaidLoot>().ParentDied(false,string.Empty);
        }
    }


    #endregion

    #region SPECIJALNI PAKETI

    /// <summary>
    /// Adds each unlocked supplement type to collSuplementsList, builds a pool of 15 instances for
    /// it, and then sets poolIsCreated.
    /// </summary>
    public void GetAvailableCollectableSuplements()
    {
        for (int i = 0; i < Helpers.DataCont.collectableSuplemetsList.Count; i++)
        {
            if (Helpers.DataCont.collectableSuplemetsList[i].UnLocked == true)
            {
                collSuplementsList.Add(Helpers.DataCont.collectableSuplemetsList[i]);
                 MakePollOfSupplements(Helpers.DataCont.collectableSuplemetsList[i]);
            }
        }
        poolIsCreated = true;
    }

    /// <summary>
    /// Creates 15 inactive instances of the prefab under a new root named Name + "Pool", with
    /// consecutive ids that continue from indexOfSuplement. For example, the first type gets ids 1
    /// to 15 and the next gets 16 to 30. Each instance stores the root name so
    /// TurnOffSupplementOverNetwork can find the root with GameObject.Find. If the prefab fails to
    /// load, the empty root stays and indexOfSuplement is unchanged.
    /// </summary>
    private void MakePollOfSupplements(CollectableSuplements supplement)
    {
        int id = 1;
        // A value of 0 means no pool has been built yet, so the ids start at 1.
        if (indexOfSuplement != 0)
        {
             id = indexOfSuplement;
        }
        GameObject parent = new GameObject();
        GameObject spl = (GameObject)Resources.Load(supplement.PrefabPath, typeof(GameObject));
        parent.name = supplement.Name + "Pool";
        if (spl == null)
        {
            Debug.LogError("Supplement prefab: " + supplement.Name + "is null.");
            return;
        }

        for (int i = 0; i < 15; i++)
        {
            GameObject go = (GameObject)Instantiate(spl, Vector3.zero, Quaternion.identity);
            go.transform.parent = parent.transform;
            Supplement supplementInstance = go.GetComponent<Supplement>();
            supplementInstance.myParent = parent.name;
            supplementInstance.id = id;
            supplementInstance.baseID = supplement.id;
            allSupplementsInGame.Add(supplementInstance);
            go.SetActive(false);

            id++;
        }
        indexOfSuplement = id;
    }

    /// <summary>
    /// Only multiplayer forwards the request to ServerControl; in single player this does nothing.
    /// </summary>
    public void CallTurnSupplementOverNetwork(int id)
    {
        if (!Constants.IS_SINGLE_PLAYER)
        {
            ServerControl.instance.CallTurnSupplementOverNetwork(id);

        }
    }
    /// <summary>
    /// Deactivates the supplement with this id, marks its first matching drop record inactive, and
    /// moves it back under its pool root. An id that matches no supplement leaves go null, so
    /// SetActive throws.
    /// </summary>
    public void TurnOffSupplementOverNetwork(int id)
    {
        
        Supplement go = allSupplementsInGame.FirstOrDefault(s => s.id == id);
        
        
        for (int i = 0; i < allSupplementsDroppedEver.Count; i++)
        {
            if (allSupplementsDroppedEver[i].id == id)
            {
                allSupplementsDroppedEver[i].isActive = false;
                break;
            }
        }
        go.gameObject.SetActive(false);
        go.transform.parent = GameObject.Find(go.myParent).transform;
        
    }

    /// <summary>
    /// For each loot item whose parent view ID text equals netId, this writes the server time into
    /// its timer text and restarts its timer from that time. Every matching item is updated, not
    /// just the first.
    /// </summary>
    public void SetTimeForNetViewID(string netId, float timeOnServer)
    {
        
        
        foreach (RaidLoot go in lootList.Values)
        {
            if (go.myParentViewID.ToString() == netId)
            {
                go. rm.timerText.text = timeOnServer.ToString();
                go.rm.SetCustomStartTime(timeOnServer);
                go.rm.StartTime();

            }
        }
    }

    #endregion

}
