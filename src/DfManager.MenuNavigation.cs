/*
 * Drives the main menu's panel switching: each navigation method hides one panel, shows another
 * and sets static flags in Constants (single-player, game mode, deathmatch) that later scenes and
 * room setup can read. Many of them bump ClickCounter when Helpers.DataCont.useAnnoyingAds is on.
 * Those returning to the main panel re-show backgroundFront and then hide it again if the game
 * type has no front background. Map choice turns a coverflow's ScrollRectSnap index into the
 * 1-based tableNumber and checks that map's Unlocked flag before starting. Achievement tabs refill
 * a pooled list and recolor the five tab labels so only the chosen one looks active.
 */
using GameAnalyticsSDK;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class DfManager : MonoBehaviour
{

    /// <summary>
    /// Runs each frame but does nothing; menu work happens only in the event methods.
    /// </summary>
    private void Update()
    {
    }

    /// <summary>
    /// For each vision option enabled in DataCont, finds its shop button and decides by its
    /// PlayerPrefs flag. A value of 1 hides the button. Any other stored value wires the button to
    /// the shop purchase. A missing key is first written as 0, and the button is wired and shown.
    /// Each call adds one more onClick listener to a button it wires.
    /// </summary>
    public void SetUpVisionControl()
    {
        if(Helpers.DataCont.useThermal)
        {
            // If this path is missing under pnlShop, Find yields null and GetComponent throws.
            btnThermalUGUI = pnlShop.transform.Find("scrlPnlFunctionalityContainer/scrlPnlFunctionality/btnThermalUGUI").GetComponent<Button>();

            if (PlayerPrefs.HasKey("ThermalVision"))
            {
                // Any stored value other than 1, such as the 0 seeded below, counts as not bought;
                // this branch leaves the button's active state as the scene set it.
                if (PlayerPrefs.GetInt("ThermalVision") != 1)
                {
                    btnThermalUGUI.onClick.AddListener(() => {
                        shop.BuyThermalVision();
                    });
                }
                else
                    btnThermalUGUI.gameObject.SetActive(false);
            }
            else
            {
                // Seeding the key with 0 sends later runs into the HasKey branch; only this
                // first-run branch activates the button explicitly.
                PlayerPrefs.SetInt("ThermalVision", 0);
                btnThermalUGUI.onClick.AddListener(() => {
                    shop.BuyThermalVision();
                });
                btnThermalUGUI.gameObject.SetActive(true);
            }
        }

        // Night vision follows the same three cases under the NightVision key and its own button.
        if (Helpers.DataCont.useNightVision)
        {
            btnNightVisionUGUI = pnlShop.transform.Find("scrlPnlFunctionalityContainer/scrlPnlFunctionality/btnNightVisionUGUI").GetComponent<Button>();

            if (PlayerPrefs.HasKey("NightVision"))
            {
                if (PlayerPrefs.GetInt("NightVision") != 1)
                {
                    btnNightVisionUGUI.onClick.AddListener(() => {
                        shop.BuyNightVision();
                    });
                }
                else
                    btnNightVisionUGUI.gameObject.SetActive(false);
            }
            else
            {
                PlayerPrefs.SetInt("NightVision", 0);
                btnNightVisionUGUI.onClick.AddListener(() => {
                    shop.BuyNightVision();
                });
                btnNightVisionUGUI.gameObject.SetActive(true);
            }
        } 
    }

    /// <summary>
    /// Records -1 under rateUs, then hands storeLink to Application.OpenURL.
    /// </summary>
    public void OpenRateLink()
    {
        PlayerPrefs.SetInt("rateUs", -1);
        Application.OpenURL(storeLink);
    }

    /// <summary>
    /// Only sends an analytics design event; no panel changes here.
    /// </summary>
    public void OpenLevelEditorMenu()
    {
        GameAnalytics.NewDesignEvent("UI:Menu:Open Level EditorMenu");
    }
    /// <summary>
    /// With a valid player name, switches to single-player. It deactivates, but does not destroy,
    /// the ServerControl object, enables the survival grid's scaler and shows the survival panel.
    /// Without a valid name it only stores "Survival" in goToPanel.
    /// </summary>
    public void SurvivalFromMainMenu()
    {
        if (CheckPlayerName())
        {
            cm.Play();

            ServerControl.instance.gameObject.SetActive(false);
            Constants.IS_SINGLE_PLAYER = true;
            GridChildrenScaler scaler = coverflowMapsSurvival.GetComponent<GridChildrenScaler>();
            scaler.enabled = true;
            pnlSurvival.SetActive(true);
            pnlMain.SetActive(false);
            SetChestVisibility();
            // StartSurvival parses this text back with int.Parse, so it must stay numeric.
            maxEnemiesTexBox.text = maxEnemies.ToString();
            backgroundFront.SetActive(false);
        }
        else
        {
            goToPanel = "Survival";
        }
    }

    /// <summary>
    /// The mode is a static field, so setting it before LoadScene carries it into the editor scene.
    /// An invalid name sends the player to the avatar panel instead.
    /// </summary>
    public void LevelEditorFromMainMenu()
    {
        if (CheckPlayerName())
        {
            Constants.GAMEMODE = ModType.levelEditor;
            SceneManager.LoadScene(Constants.EDITOR_LEVEL);
        }
        else
        {
            AvatarFromMain();
        }
    }

    /// <summary>
    /// Reverses SurvivalFromMainMenu: clears the single-player flag and reactivates the
    /// ServerControl object before showing the main panel.
    /// </summary>
    public void MainMenuFromSurvival()
    {
        if(Helpers.DataCont.useAnnoyingAds) ClickCounter ++;
        cm.Play();
        Constants.IS_SINGLE_PLAYER = false;
        ServerControl.instance.gameObject.SetActive(true);
        pnlMain.SetActive(true);
        SetChestVisibility();
        pnlSurvival.SetActive(false);
        // backgroundFront is shown and then hidden again when the game type has no front
        // background, so it stays visible only when one is defined.
        backgroundFront.SetActive(true);
        if(Helpers.DataCont.gameType.BackgroundFront == null)
        {
            backgroundFront.SetActive(false);
        }
    }

    /// <summary>
    /// With ads on, this route raises ClickCounter by 2, because GameModesFromMain increments it
    /// again.
    /// </summary>
    public void HunterFromMain()
    {
        if (Helpers.DataCont.useAnnoyingAds) ClickCounter++;
        Constants.GAMEMODE = ModType.hunter;
        GameModesFromMain();
    }

    /// <summary>
    /// The kart race starts while it is bought or its free plays last (the race counts them in
    /// TimesPlayedCarsGame); else the panel tells that it is locked.
    /// </summary>
    private void PlayCarsGame()
    {
        timesPlayedCarsGame = PlayerPrefs.GetInt("TimesPlayedCarsGame");
        // GetInt returns 0 for a missing key, so a fresh install counts as not bought with 0
        // plays. Example: with freeTimesForPlayCarsGame 3 and TimesPlayedCarsGame 3, 3 < 3 fails,
        // so play needs battlecall_cars to be 1.
        canPlayCarsGame = PlayerPrefs.GetInt("battlecall_cars") == 1 || timesPlayedCarsGame < freeTimesForPlayCarsGame;
        if (canPlayCarsGame) SceneManager.LoadScene("CarsScene1");
        else GlobalNotification("The kart race is locked", false);
    }

    /// <summary>
    /// As PlayCarsGame, for the hunter mode (a match counts its plays in TimesPlayedHunterGame).
    /// </summary>
    private void PlayHunterGame()
    {
        timesPlayedHunterGame = PlayerPrefs.GetInt("TimesPlayedHunterGame");
        canPlayHunterGame = PlayerPrefs.GetInt("battlecall_hunter") == 1 || timesPlayedHunterGame < freeTimesForPlayHunterGame;
        // The locked overlay is shown exactly when play is refused.
        pnlVideoRewardLockedHunter.gameObject.SetActive(!canPlayHunterGame);
        if (canPlayHunterGame) HunterFromMain();
        else GlobalNotification("The hunter mode is locked", false);
    }


    /// <summary>
    /// Network reachability is checked before anything else, and a missing connection only shows a
    /// notification. Reachability reports a network route, not a server; StartMultiplayer checks
    /// the server separately through canConnect.
    /// </summary>
    public void GameModesFromMain()
    {
        if(Helpers.DataCont.useAnnoyingAds) ClickCounter ++;
        if(backgroundFront != null){
            backgroundFront.SetActive(false);
        }
        Debug.LogError("reachability? " + Application.internetReachability);
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Debug.LogError("serverctrl is null? " + ServerControl.instance);
           // Reactivates the ServerControl object that SurvivalFromMainMenu deactivates.
           if(!ServerControl.instance.gameObject.activeSelf)
            {
                ServerControl.instance.gameObject.SetActive(true);
            }
            Constants.IS_SINGLE_PLAYER = false;
            // CheckPlayerName runs twice here, once for the log and once for the branch.
            Debug.LogError("name is valid? " + CheckPlayerName());
            if (CheckPlayerName())
            {
                cm.Play();
                pnlMain.SetActive(false);
                SetChestVisibility();
                pnlGameModes.SetActive(true);
                // Restores the mode checkbox from TeamDeath: 0 selects teamfight, any other value
                // deathmatch.
                if (TeamDeath == 0) CheckedTeamfight();
                else CheckedDeathmatch();
            }
            else
            {
                // An invalid name leaves the panels unchanged and only records "GameModesFromMain"
                // in goToPanel.
                goToPanel = "GameModesFromMain";
            }
        }
        else
        {
            GlobalNotification("You must be connected to internet to play with other players!", false);
        }
    }

    /// <summary>
    /// Unlocking costs 30 Crystals. The map comes from the multiplayer or the survival coverflow,
    /// depending on IS_SINGLE_PLAYER. The 0-based snap index becomes the 1-based tableNumber: index
    /// 2 gives tableNumber 3, which reads mapsForGame[2].
    /// </summary>
    public void BuyMap()
    {
        Shop shop = GetShop();
        if (shop.Crystals >= 30)
        {
            if (!Constants.IS_SINGLE_PLAYER)
            {
                tableNumber = coverflowMaps.parent.GetComponent<ScrollRectSnap>().currentSelectedIndex + 1;
            }

            else
            {
                tableNumber = coverflowMapsSurvival.parent.GetComponent<ScrollRectSnap>().currentSelectedIndex + 1;
            }

            // Both coverflows name each child after its map's Name, so the lock overlay is hidden
            // in both lists.
            if (!Helpers.DataCont.allMapsForGame.mapsForGame[tableNumber - 1].Unlocked)
            {
                Helpers.DataCont.allMapsForGame.mapsForGame[tableNumber - 1].Unlocked = true;
                coverflowMaps.transform.FindChild(Helpers.DataCont.allMapsForGame.MapsForGame[tableNumber - 1].Name).FindChild("pnlLocked").gameObject.SetActive(false);
                coverflowMapsSurvival.transform.FindChild(Helpers.DataCont.allMapsForGame.MapsForGame[tableNumber - 1].Name).FindChild("pnlLocked").gameObject.SetActive(false);
            }
            // The 30 Crystals are taken and the success notice shown even when the map was already
            // unlocked.
            shop.Crystals -= 30;

            // Persists the unlock through DataCont, keyed by the map name.
            Helpers.DataCont.SaveMapDataToPlayerPrefs(Helpers.DataCont.allMapsForGame.mapsForGame[tableNumber - 1].Name);

            GlobalNotification("Map Unlocked", true);
        }

        else
        {
            GlobalNotification("You don't have enough Block coins. Get some more!", false);
        }
    }

    /// <summary>
    /// Return path from the multiplayer panel, with the same backgroundFront rule as the other
    /// returns to the main panel.
    /// </summary>
    public void MainFromMultiplayer()
    {
        if(Helpers.DataCont.useAnnoyingAds) ClickCounter ++;
        cm.Play(); 
        Constants.IS_SINGLE_PLAYER = false;
        pnlMain.SetActive(true);
        SetChestVisibility();
        pnlMultiplayer.SetActive(false);
        backgroundFront.SetActive(true);
        if(Helpers.DataCont.gameType.BackgroundFront == null)
        {
            backgroundFront.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike the returns to the main panel, this one leaves backgroundFront and chest visibility
    /// untouched.
    /// </summary>
    public void GameModesFromMultiplayer()
    {
        if(Helpers.DataCont.useAnnoyingAds) ClickCounter ++;
        cm.Play();
        Constants.IS_SINGLE_PLAYER = false;
        pnlMultiplayer.SetActive(false);
        pnlGameModes.SetActive(true);
    }

    /// <summary>
    /// Return path from the game modes panel, mirroring MainFromMultiplayer.
    /// </summary>
    public void MainFromGameMode()
    {
        if(Helpers.DataCont.useAnnoyingAds) ClickCounter ++;
        cm.Play();
        Constants.IS_SINGLE_PLAYER = false;
        pnlMain.SetActive(true);
        SetChestVisibility();
        pnlGameModes.SetActive(false);
        backgroundFront.SetActive(true);
        if(Helpers.DataCont.gameType.BackgroundFront == null)
        {
            backgroundFront.SetActive(false);
        }
    }

    /// <summary>
    /// This method and CheckedTeamfight keep cbxDeathmatch.isOn and TeamDeath in step: 1 means
    /// deathmatch and 0 teamfight. StartMultiplayer turns TeamDeath into Constants.DEATHMACH.
    /// </summary>
    public void CheckedDeathmatch()
    {
        cm.Play();
        cbxDeathmatch.isOn = true;
        TeamDeath = 1;
    }

    public void CheckedTeamfight()
    {
        cm.Play();
        cbxDeathmatch.isOn = false;
        TeamDeath = 0;
    }

    /// <summary>
    /// The three team grids' scalers are enabled before the password check, so they are on even
    /// when the check fails.
    /// </summary>
    public void TeamFromLocalRooms()
    {
        GridChildrenScaler spNone = spnlNeutralTeam.GetComponent<GridChildrenScaler>();
        GridChildrenScaler spRed = spnlRedTeam.GetComponent<GridChildrenScaler>();
        GridChildrenScaler spBlue = spnlBlueTeam.GetComponent<GridChildrenScaler>();

        spNone.enabled = true;
        spRed.enabled = true;
        spBlue.enabled = true;

        password = passwordTextBox.text;
        // An empty box and the two prompt texts the field may show all count as no password.
        if (password == string.Empty || password == "enter password" || password == "you must enter password !")
        {
             GlobalNotification("You must enter password!", false);
        }
        else
        {
            // Team games go to team selection with a cap of 6, the local create button shown and
            // the global one hidden. Deathmatch skips team choice and creates the local game
            // directly.
            if (!Constants.DEATHMACH)
            {
                cm.Play();
                pnlLocalRooms.SetActive(false);
                pnlSelectTeam.SetActive(true);
                btnCreateGameLocal.gameObject.SetActive(true);
                btnCreateGameGlobal.gameObject.SetActive(false);
                maxPlayersTexBox.text = 6.ToString();
                PlayerOnStartTeamPanel();
            }
            else
            {
                CreateDeathMatchLocal();
            }
        }
    }

    /// <summary>
    /// Back from team selection to the local rooms panel.
    /// </summary>
    public void LocalRoomsFromTeam()
    {
        cm.Play();
        pnlSelectTeam.SetActive(false);
        pnlLocalRooms.SetActive(true);
    }

    /// <summary>
    /// The game-mode index stays 0-based and indexes allGameModesForGame directly, unlike map
    /// indexes, which are shifted to the 1-based tableNumber.
    /// </summary>
    public void StartMapChoice()
    {
        if(Helpers.DataCont.useAnnoyingAds) ClickCounter ++;
        pnlGameModes.SetActive(false);
        gameModeNumber = coverflowGameModes.parent.GetComponent<ScrollRectSnap>().currentSelectedIndex;
        Constants.GAMEMODE = Helpers.DataCont.allGameModesForGame[gameModeNumber].id;
        MultiplayerFromGlobalRooms();
    }

    /// <summary>
    /// The checks run in this order: player name, server connection, map unlocked. A failed name
    /// check does nothing further here, and the other failures only show a notification.
    /// </summary>
    public void StartMultiplayer()
    {
        cm.Play();
        if (CheckPlayerName())
        {
            Debug.LogError("can connect? " + ServerControl.instance.canConnect);
            if (ServerControl.instance.canConnect)
            {
                tableNumber = coverflowMaps.parent.GetComponent<ScrollRectSnap>().currentSelectedIndex + 1;
                if (Helpers.DataCont.allMapsForGame.mapsForGame[tableNumber - 1].Unlocked)
                {
                    // Copies TeamDeath into Constants.DEATHMACH before GlobalRoomsFromTable runs.
                    if (TeamDeath == 1)
                    {
                        Constants.DEATHMACH = true;
                    }
                    else
                    {
                        Constants.DEATHMACH = false;
                    }

                    GlobalRoomsFromTable();
                }
                else
                {
                    GlobalNotification("You need to unlock this map", false);
                }
            }
            else
            {
                GlobalNotification("Searching for available servers, please try again", false);
            }
           
        }
    }

    public void StartMultiplayerRandomMap()
    {
        cm.Play();
        if (CheckPlayerName())
        {
            if (ServerControl.instance.canConnect)
            {
                // The int overload of Random.Range excludes its maximum, so with 5 maps it yields
                // 1 to 5, a valid 1-based tableNumber. A locked pick only reports and does not
                // retry. With an empty list, Range(1, 1) returns 1 and mapsForGame[0] throws.
                tableNumber = UnityEngine.Random.Range(1, Helpers.DataCont.allMapsForGame.mapsForGame.Count + 1);
                if (Helpers.DataCont.allMapsForGame.mapsForGame[tableNumber - 1].Unlocked)
                {
                    if (TeamDeath == 1)
                    {
                        Constants.DEATHMACH = true;
                    }
                    else
                    {
                        Constants.DEATHMACH = false;
                    }

                    GlobalRoomsFromTable();
                }
                else
                {
                    GlobalNotification("You need to unlock this map", false);
                }
            }
            else
            {
                GlobalNotification("Searching for available servers, please try again", false);
            }
        }
    }

    /// <summary>
    /// Shows the multiplayer panel in place of the global rooms panel.
    /// </summary>
    public void MultiplayerFromGlobalRooms()
    {
        cm.Play();
        pnlGlobalRooms.SetActive(false);
        pnlMultiplayer.SetActive(true);
    }

    /// <summary>
    /// Always reads the survival coverflow, whatever IS_SINGLE_PLAYER holds.
    /// </summary>
    public void StartSurvival()
    {
        cm.Play();
        tableNumber = coverflowMapsSurvival.parent.GetComponent<ScrollRectSnap>().currentSelectedIndex + 1;

        if (Helpers.DataCont.allMapsForGame.mapsForGame[tableNumber - 1].Unlocked)
        {
            // The parse runs before the ServerControl object is destroyed, so non-numeric text
            // throws FormatException while the server object still exists.
            Constants.NUMBER_OF_ENEMIES = int.Parse(maxEnemiesTexBox.text);
            // Destroys the ServerControl object and clears the static instance.
            Destroy(ServerControl.instance.gameObject);
            ServerControl.instance = null;
            // Survival is every one for himself: its single-player hits and the bots' targets are
            // handled in the deathmatch branches.
            Constants.DEATHMACH = true;
            // Activates the splash's parent and passes tableNumber to the splash screen, which
            // takes over the start.
            splash.transform.parent.gameObject.SetActive(true);
            splashScreen.StartSplash(tableNumber);
          }
        else GlobalNotification("You need to unlock this map", false);
    }

    /// <summary>
    /// Opens the achievements panel on the weapons tab, with the same list and label colors as
    /// WeaponAchivements but its own analytics event.
    /// </summary>
    public void AchivementsFromMain()
    {
        GameAnalytics.NewDesignEvent("UI:Menu:Achievements:Achievement_click");
        cm.Play();
        pnlMain.SetActive(false);
        SetChestVisibility();
        pnlAchivements.SetActive(true);
        GetAchievements(new Achivements.AchievementType[] { Achivements.AchievementType.WeaponKill, Achivements.AchievementType.WeaponUpgrade });
        btnWeaponsAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementActive;
        btnMapsAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        btnExplorationAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        btnKills.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        btnOther.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        backgroundFront.SetActive(false);
    }

    public void MainFromAchivements()
    {
        cm.Play();
        pnlAchivements.SetActive(false);
        pnlMain.SetActive(true);
        backgroundFront.SetActive(true);
        if(Helpers.DataCont.gameType.BackgroundFront == null)
        {
            backgroundFront.SetActive(false);
        }
        SetChestVisibility();
    }

    /// <summary>
    /// Deactivates every pooled entry; null slots, including destroyed objects that compare equal
    /// to null, are skipped.
    /// </summary>
    private void ClearAchivementsList()
    {
        for (int i = 0; i < achivementsPool.Count; i++)
        {
            if(achivementsPool[i] != null)
                achivementsPool[i].SetActive(false);

        }
    }

    /// <summary>
    /// Each tab method loads its achievement types, marks its own label active and the other four
    /// inactive, then logs a design event.
    /// </summary>
    public void WeaponAchivements()
    {
        GetAchievements(new Achivements.AchievementType[] { Achivements.AchievementType.WeaponKill, Achivements.AchievementType.WeaponUpgrade });
        btnWeaponsAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementActive;
        btnMapsAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        btnExplorationAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        btnKills.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        btnOther.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        GameAnalytics.NewDesignEvent("UI:Menu:Achievement:Achievement_weapon");
    }

    public void MapAchivements()
    {
        GetAchievements(new Achivements.AchievementType[] { Achivements.AchievementType.MapPlay, Achivements.AchievementType.MapWin });
        btnMapsAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementActive;
        btnWeaponsAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        btnExplorationAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        btnKills.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        btnOther.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        GameAnalytics.NewDesignEvent("UI:Menu:Achievement:Achievement_maps");
    }

    public void ExplorationAchivements()
    {
        GetAchievements(new Achivements.AchievementType[] { Achivements.AchievementType.Secret });
        btnExplorationAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementActive;
        btnWeaponsAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        btnMapsAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        btnKills.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        btnOther.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        GameAnalytics.NewDesignEvent("UI:Menu:Achievement:Achievement_Explore");
    }

    /// <summary>
    /// Monster-kill achievements join the kills tab only when the game has the hunter mode.
    /// </summary>
    public void KillsAchivements()
    {
        if (Helpers.DataCont.HasSomeGameMode(ModType.hunter))
        {
            GetAchievements(new Achivements.AchievementType[] { Achivements.AchievementType.KillsPlayers, Achivements.AchievementType.KillsMonsters });
            btnKills.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementActive;
            btnWeaponsAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
            btnMapsAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
            btnExplorationAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
            btnOther.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        }
        else
        {
            GetAchievements(new Achivements.AchievementType[] { Achivements.AchievementType.KillsPlayers });
            btnKills.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementActive;
            btnWeaponsAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
            btnMapsAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
            btnExplorationAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
            btnOther.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        }
        GameAnalytics.NewDesignEvent("UI:Menu:Achievement:Achievement_Kills");
    }

    public void OtherAchivements()
    {
        GetAchievements(new Achivements.AchievementType[] { Achivements.AchievementType.Others, Achivements.AchievementType.Supplements });
        btnOther.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementActive;
        btnWeaponsAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        btnMapsAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        btnExplorationAch.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        btnKills.transform.FindChild("Label").GetComponent<TextMeshProUGUI>().color = Helpers.DataCont.clrAchivementInactive;
        GameAnalytics.NewDesignEvent("UI:Menu:Achievement:Achievement_other");
    }

    /// <summary>
    /// Hides the whole pool, asks Achivements.singleton for the listed types and fills one entry
    /// from GetFreeAchivementPrefab per achievement. Each entry is found by the child names
    /// Progress, lblCounter, lblDescription, lblName and AchivementPicture, so the prefab must keep
    /// these names.
    /// </summary>
    public void GetAchievements(Achivements.AchievementType[] list)
    {
        ClearAchivementsList();
        List<Achievement> achievements = Achivements.singleton.GetAchievementCollection(list);

        GameObject achivement;

        for (int i = 0; i < achievements.Count; i++)
        {
            Sprite image;

            if (achievements[i].Completed) image = Resources.Load<Sprite>(achievements[i].PictureComplete);
            else image = Resources.Load<Sprite>(achievements[i].PictureComplete);

            achivement = GetFreeAchivementPrefab();

            Slider progress = achivement.transform.FindChild("Progress").GetComponent<Slider>();
            TextMeshProUGUI counter = achivement.transform.FindChild("lblCounter").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI description = achivement.transform.FindChild("lblDescription").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI lblName = achivement.transform.FindChild("lblName").GetComponent<TextMeshProUGUI>();
            Image img = achivement.transform.FindChild("AchivementPicture").GetComponent<Image>();

            lblName.text = achievements[i].Name;
            img.sprite = image;
            counter.text = achievements[i].GetCounterText();
            description.text = achievements[i].GetDescription();
            // GetProgressValues packs minimum, maximum and current value into x, y and z, and is
            // called three times per entry. The range is set before the value because a Slider
            // clamps its value to the range. Example: (0, 10, 4) fills the bar to 40%.
            progress.minValue = achievements[i].GetProgressValues().x;
            progress.maxValue = achievements[i].GetProgressValues().y;
            progress.value = achievements[i].GetProgressValues().z;

        }
    } 

}
