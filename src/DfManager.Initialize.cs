/*
 * Sets up the DfManager menu at startup. Initialize finds the root canvas, then walks its
 * hierarchy by name to store panels, buttons, labels, input fields and tweens in fields that other
 * parts of the class use. It also adds click and tween-finished handlers and loads prefabs and
 * sprites from Resources. Flags on Helpers.DataCont and Constants turn features on or off:
 * campaign and hunter game modes, master notifications, restore-transaction buttons and the front
 * background. Outside the two try blocks near the end, a missing object makes a later GetComponent
 * or Find call throw and stops the rest of the setup. Exceptions inside those blocks are caught
 * and ignored, so setup carries on.
 */
using System;
using Newtonsoft.Json;
using Slate;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class DfManager : MonoBehaviour
{

    /// <summary>
    /// Order matters here because each lookup starts from a transform stored earlier in this
    /// method. For example, mainpage must be set before every panel, pnlMain before its buttons,
    /// and pnlSurvival before maxEnemiesTexBox.
    /// </summary>
    private void Initialize()
    {
        // FindObjectOfType returns the first active loaded object of that type, or null when there
        // is none.
        autorizationController = FindObjectOfType<AutorizationController>();

        this.FindAllCoins();

        // GameObject.Find only returns active objects, so DF2Canvas must be active when this runs.
        // Every mainpage.Find below searches direct children by name, or follows a path when the
        // string has slashes. Transform.Find also matches inactive children.
        this.mainpage = GameObject.Find("DF2Canvas").transform;//main page  ****
        // Maps and game modes are generated right after mainpage is set and before any panel field
        // below is assigned.
        this.GenerateMaps();
        this.GenerateGameModes();

        pnlCoins = mainpage.Find("pnlCoins").gameObject;
        // GetChild(0).GetChild(0) takes the first child of the first child of the scroll
        // container. The GridChildrenScaler must sit at exactly that depth, and reordering those
        // children changes which object is used.
        pnlCoinsScroller = pnlCoins.transform.FindChild("ScrollContainerCoins").GetChild(0).GetChild(0).GetComponent<GridChildrenScaler>();

        pnlLeaderBoard = mainpage.Find("pnlLeaderboard").gameObject;
        spnlLeaderboard = pnlLeaderBoard.transform.Find("scrlPnlLeaderboardContainer/scrlPnlLeaderboardContainer/scrlPnlLeaderboard");

        // Resources.Load returns null for a missing path, and casting null to GameObject gives
        // null rather than throwing.
        playerLeaderBoard = (GameObject)Resources.Load("UGUIPrefabs/lblPlayerLeaderboardUGUI");


        // The campaign fields are only assigned in this branch and stay unassigned when no
        // campaign mode exists. The campaign panel is made active here.
        if (Helpers.DataCont.HasSomeGameMode(ModType.campaign))
        {
            pnlCampaign = mainpage.Find("pnlCampaign").gameObject;

            // GetComponentsInChildren collects active BezierPath components on NavigationPath and
            // all its descendants, in hierarchy order.
            splinePaths = pnlCampaign.transform.Find("ImageCampaign/NavigationPath").GetComponentsInChildren<BezierPath>();
            splineCikica = pnlCampaign.transform.Find("ImageCampaign/NavigationPath/cikica").gameObject;

            fogMask = pnlCampaign.transform.Find("ImageCampaign/FoggedBackgroundMasked").GetComponent<Image>();

            pnlCampaign.SetActive(true);
        }

        // TDM
        dfbtnLeftArrowTDM = GameObject.Find("btnRedTeam").GetComponent<Button>();
        dfbtnRightArrowTDM = GameObject.Find("btnBlueTeam").GetComponent<Button>();

        // Left arrows get the arrow_left image and right arrows get arrow_right, for both the team
        // and the profile buttons.
        ChangeDFButtonImages(dfbtnLeftArrowTDM, "arrow_left");
        ChangeDFButtonImages(dfbtnLeftArrowProfile, "arrow_left");
        ChangeDFButtonImages(dfbtnRightArrowTDM, "arrow_right");
        ChangeDFButtonImages(dfbtnRightArrowProfile, "arrow_right");


        // SHOP Initialisation
        pnlShop = mainpage.Find("pnlShop").gameObject;
        shop = FindObjectOfType<Shop>();
        btnRestoreTransactions = pnlShop.transform.FindChild("btnRestoreTransactions").GetComponent<Button>();


        this.SetUpVisionControl();

        pnlGlobalRooms = mainpage.Find("pnlGlobalRooms").gameObject;
        pnlLocalRooms = mainpage.Find("pnlLocalRooms").gameObject;
        pnlAvatar = mainpage.Find("pnlProfile").gameObject;
        pnlMain = mainpage.Find("pnlMainMenu").gameObject;
        pnlGameModes = mainpage.Find("pnlGameModes").gameObject;
        pnlMultiplayer = mainpage.Find("pnlMultiplayer").gameObject;
        pnlSelectTeam = mainpage.Find("pnlTeam").gameObject;
        pnlOptions = mainpage.Find("pnlOptions").gameObject;
        pnlGlobalNotification = mainpage.Find("pnlGNotification").gameObject;
        lblGNotificationText = pnlGlobalNotification.transform.Find("lblGNotificationText").GetComponent<TextMeshProUGUI>();
        pnlSurvival = mainpage.Find("pnlSurvival").gameObject;

        btnBuyAdsControl = pnlOptions.transform.Find("btnAdsControl").GetComponent<Button>();

        pnlRateUs = mainpage.Find("pnlRateUs").gameObject;

        // The two BGTween components on pnlRateContainer are told apart only by their order on the
        // object: index 0 is used to slide in and index 1 to slide out. Fewer than two components
        // makes the index throw, and reordering them in the Inspector swaps their roles.
        twnRateContainerIn = pnlRateUs.transform.Find("pnlRateContainer").GetComponents<BGTween>()[0];
        twnRateContainerOut = pnlRateUs.transform.Find("pnlRateContainer").GetComponents<BGTween>()[1];
        // The rate buttons are found under the in-tween's transform, which is pnlRateContainer
        // itself because both tweens sit on that object.
        btnRate = twnRateContainerIn.transform.Find("btnRate").GetComponent<Button>();
        btnRate.onClick.AddListener(() =>
       {
           RateUsRate();
       });
        btnRateLater = twnRateContainerIn.transform.Find("btnRateLater").GetComponent<Button>();
        btnRateLater.onClick.AddListener(() =>
        {
            RateUsLater();
        });
        btnRateNever = twnRateContainerIn.transform.Find("btnRateNever").GetComponent<Button>();
        btnRateNever.onClick.AddListener(() =>
        {
            RateUsNever();
        });

        txtRateText = twnRateContainerIn.transform.Find("RateQuestion").GetComponent<TextMeshProUGUI>();
        txtRateText.text = Constants.RATE_US_TEXT;


        btnTrophyRoom = pnlMain.transform.Find("btnTrophyRoom").gameObject;
        pnlTrophyRoom = mainpage.Find("pnlTrophyRoom").gameObject;
        btnBackTrophyRoom = pnlTrophyRoom.transform.Find("btnBack").GetComponent<Button>();
        // RemoveAllListeners clears only listeners added from script, not persistent ones set in
        // the Inspector. MainFromTrophyRoom is therefore the only scripted handler, even if
        // Initialize runs again.
        btnBackTrophyRoom.onClick.RemoveAllListeners();
        btnBackTrophyRoom.onClick.AddListener(() =>
        {
            MainFromTrophyRoom();
        });
        txtTrophyRoomInfo = pnlTrophyRoom.transform.Find("txtTrophyRoomInfo").GetComponent<TextMeshProUGUI>();

        pnlTrophyDetails = mainpage.Find("pnlTrophyDetails").gameObject;
        btnBackFromTrophyInfo = pnlTrophyDetails.transform.Find("btnBack").GetComponent<Button>();

        btnBackFromTrophyInfo.onClick.RemoveAllListeners();
        // Destroy is deferred to the end of the current frame, so the removed component still
        // exists while the rest of this method runs.
        if (btnBackFromTrophyInfo.GetComponent<EventBinderDefaultGUI>())
        {
            Destroy(btnBackFromTrophyInfo.GetComponent<EventBinderDefaultGUI>());
        }
        btnBackFromTrophyInfo.onClick.AddListener(() =>
        {
            TrophyRoomFromTrophyInfo();
        });

        btnFacebook = pnlMain.transform.Find("btnFBProfile").GetComponent<Button>();
        // SetFacebookVisibility runs right after btnFacebook is assigned.
        this.SetFacebookVisibility();
        btnSurvival = pnlMain.transform.Find("btnSurvival").gameObject;

        // The trophy room button shows only when a hunter mode exists. The three detail widgets
        // are assigned only in this branch. GetAllPoinstForTrophy and LoadAllTrophySprites run
        // after those widgets are set.
        if (Helpers.DataCont.HasSomeGameMode(ModType.hunter))
        {
            btnTrophyRoom.SetActive(true);
            imgTrophyDetails = pnlTrophyDetails.transform.FindChild("Panel").FindChild("Image").GetComponent<RawImage>();
            m_nameTrophyDetails = pnlTrophyDetails.transform.FindChild("Panel").FindChild("Name").GetComponent<TextMeshProUGUI>();
            descTrophyDetails = pnlTrophyDetails.transform.FindChild("Panel").FindChild("Desc").GetComponent<TextMeshProUGUI>();

            GetAllPoinstForTrophy();
            LoadAllTrophySprites();
        }
        else
        {
            btnTrophyRoom.SetActive(false);
        }

        // The reward panel is a child of pnlMain, not of mainpage, so it is looked up from the
        // main menu transform.
        pnlRewards = pnlMain.transform.Find("pnlReward").gameObject;
        RewardsScroller = pnlRewards.transform.Find("Scroller").GetComponent<ScrollRectSnap>();

        btnEarnMoney = pnlCoins.transform.Find("btnEarnCoins").GetComponent<Button>();

        pnlAchivements = mainpage.transform.Find("pnlAchievements").gameObject;
        // Chained Find calls each search one level of direct children, so every named object must
        // sit at exactly that depth.
        spnlAchivements = pnlAchivements.transform.Find("pnlAchievementsChild").Find("scrlPnlAchievementsContainer").Find("scrlPnlAchievements");
        var pnlCategories = pnlAchivements.transform.Find("pnlCategories");
        var pnlExpirience = pnlAchivements.transform.Find("pnlExpirience");
        AchivementPrefab = (GameObject)Resources.Load("UGUIPrefabs/AchivementPrefabUGUI");
        AchiCategoryBtnPrefab = (GameObject)Resources.Load("AchivementsBtnPrefab");
        lblCurrentRank = pnlExpirience.Find("lblCurrentRankExp").GetComponent<TextMeshProUGUI>();
        lblFutureRank = pnlExpirience.Find("lblFutureRank").GetComponent<TextMeshProUGUI>();
        sprtRankAchivements = pnlExpirience.Find("sprtRankAchivements").GetComponent<Image>();


        btnWeaponsAch = pnlCategories.transform.Find("btnWeapons").gameObject;
        btnMapsAch = pnlCategories.transform.Find("btnMaps").gameObject;
        btnExplorationAch = pnlCategories.transform.Find("btnExploration").gameObject;
        btnKills = pnlCategories.transform.Find("btnKills").gameObject;
        btnOther = pnlCategories.transform.Find("btnOther").gameObject;

        // This relies on pnlSurvival, assigned earlier in this method.
        maxEnemiesTexBox = pnlSurvival.transform.Find("pnlMaxEnemies").Find("tbMaxEnemies").GetComponent<TMP_InputField>();

        btnBackAvatarFromCoins = pnlCoins.transform.Find("btnBackAvatar").GetComponent<Button>();
        btnBackMainFromCoins = pnlCoins.transform.Find("btnBackMain").GetComponent<Button>();
        btnBackShopFromCoins = pnlCoins.transform.Find("btnBackShop").GetComponent<Button>();
        btnBackMultiplayerFromCoins = pnlCoins.transform.Find("btnBackToMultiplayer").GetComponent<Button>();
        btnBackSurvivalFromCoins = pnlCoins.transform.Find("btnBackToSurvival").GetComponent<Button>();

        btnMultiplayer = pnlMain.transform.Find("btnMultiplayer").GetComponent<Button>();
        btnAvatar = pnlMain.transform.Find("btnAvatar").GetComponent<Button>();
        btnOptions = pnlMain.transform.Find("btnOptions").GetComponent<Button>();
        btnShop = pnlMain.transform.Find("btnShop").GetComponent<Button>();
        btnLeaderboard = pnlMain.transform.Find("btnLeaderboard").GetComponent<Button>();

        spnlNeutralTeam = pnlSelectTeam.transform.Find("spnlNeutralTeamContainer").Find("spnlNeutralTeam");
        spnlRedTeam = pnlSelectTeam.transform.Find("spnlRedTeamContainer").Find("spnlRedTeam");
        spnlBlueTeam = pnlSelectTeam.transform.Find("spnlBlueTeamContainer").Find("spnlBlueTeam");
        // The max-players field is part of the team selection panel, next to the global and local
        // create-game buttons cached below.
        maxPlayersTexBox = pnlSelectTeam.transform.Find("pnlMaxPlayers").Find("tbMaxPlayers").GetComponent<TMP_InputField>();
        btnCreateGameGlobal = pnlSelectTeam.transform.Find("btnCreateGameG").GetComponent<Button>();
        btnCreateGameLocal = pnlSelectTeam.transform.Find("btnCreateGameL").GetComponent<Button>();

        // Calling .transform on a Transform returns the same transform.
        avatarPosition = pnlAvatar.transform.Find("pnlLookAvatar").Find("zombie").Find("AvatarPos").transform;
        dragRotator = pnlAvatar.transform.Find("pnlLookAvatar").GetComponent<DragRotator>();



        btnBackProfile = pnlAvatar.transform.Find("btnBackProfile").GetComponent<Button>();
        var pnlRankingSurvival = pnlAvatar.transform.Find("pnlRankingSurvival");
        lblrankValue = pnlRankingSurvival.Find("lblScoreValue").GetComponent<TextMeshProUGUI>();
        lblkillsEnemiesValue = pnlRankingSurvival.Find("lblKillsSurvivalValue").GetComponent<TextMeshProUGUI>();
        lblkillsPlayersValue = pnlAvatar.transform.Find("pnlRankingMultiplayer").Find("lblKillsPlayersValue").GetComponent<TextMeshProUGUI>();
        lblYourRank = pnlAvatar.transform.Find("pnlRank").Find("lblCurrentRank").GetComponent<TextMeshProUGUI>();
        sprtRank = pnlAvatar.transform.Find("pnlRank").Find("sprtRank").GetComponent<Image>();




        // The game-mode and multiplayer coverflows both end in an object named TablesG, while the
        // survival coverflow ends in one named Tables.
        coverflowGameModes = pnlGameModes.transform.Find("TablesContainer").Find("TablesSmallContainer").Find("TablesG");

        cbxDeathmatch = pnlMultiplayer.transform.Find("pnlTeamDeath").Find("cbxDeathmatch").GetComponent<Toggle>();

        coverflowMaps = pnlMultiplayer.transform.Find("TablesContainer").Find("TablesSmallContainer").Find("TablesG");
        coverflowMapsSurvival = pnlSurvival.transform.Find("TablesContainer").Find("TablesSmallContainer").Find("Tables");



        // txtNick and playerNameTextBox, assigned further down, both point to the same
        // txtbPlayerName input field.
        txtNick = pnlAvatar.transform.Find("txtbPlayerName").GetComponent<TMP_InputField>();
        txtEmail = pnlAvatar.transform.Find("txtbEmail").GetComponent<TMP_InputField>();
        txtPassword = pnlAvatar.transform.Find("txtPassword").GetComponent<TMP_InputField>();
        cbxLogin = pnlAvatar.transform.Find("Checkbox").GetComponent<Toggle>();
        lblEmail = pnlAvatar.transform.Find("lblEmail").GetComponent<TextMeshProUGUI>();
        lblPassword = pnlAvatar.transform.Find("lblPassword").GetComponent<TextMeshProUGUI>();
        lblWarningAvatar = pnlAvatar.transform.Find("lblWarningAvatar").GetComponent<TextMeshProUGUI>();


        scrollPanelGlobal = pnlGlobalRooms.transform.Find("PnlGlobal").Find("scrlPnlGlobal");

        scrollPanelLocal = pnlLocalRooms.transform.Find("PnlLocal").Find("scrlPnlLocal");

        roomItemPrefab = (GameObject)Resources.Load("prefabs/lblOneRoom");
        lblPN = (GameObject)Resources.Load("UGUIPrefabs/lblPNUGUI");
        playerNameTextBox = pnlAvatar.transform.Find("txtbPlayerName").GetComponent<TMP_InputField>();
        passwordTextBox = pnlLocalRooms.transform.Find("tbPassword").GetComponent<TMP_InputField>();


        nameOfTheSkin = pnlAvatar.transform.Find("lblNameOfTheSkin").GetComponent<TextMeshProUGUI>();


        // The static splash instance is preferred, and the scene is searched only when it is null.
        // If both are null, GetComponent on the next line throws.
        if (SplashScreen._splashInstance != null)
        {
            splashScreen = SplashScreen._splashInstance;
        }
        else
        {
            splashScreen = FindObjectOfType<SplashScreen>();
        }
        splash = splashScreen.GetComponent<RawImage>();
        // Deactivating the splash image's parent hides that container and everything under it.
        splash.transform.parent.gameObject.SetActive(false);
        this.OurGamesReferences();

        btnOurGames = GameObject.Find("btnOurGames").GetComponent<Button>();
        // The handler is given as a method-name string, so the compiler will not catch a rename of
        // OpenOurGames here. The same holds for CloseOurGames and CloseGamesPreview below.
        ScriptBinder(btnOurGames, this.gameObject.GetComponent<DfManager>(), "OpenOurGames");

        // check if btnOurGames will be active
        GameObject gamesScroller = GameObject.Find("GamesScroller");
        // GameObject.Find returns null on a miss, so GamesScroller must exist and be active. With
        // zero children there is nothing to list, and the button is hidden.
        if (gamesScroller.transform.childCount == 0)
        {
            btnOurGames.gameObject.SetActive(false);
        }
        else
        {
            btnOurGames.gameObject.SetActive(true);

            // The selected company value picks the button sprite from Resources. Any other value
            // keeps the sprite already on the button.
            switch (Helpers.DataCont.selectedCompany)
            {
                case DataContainer.OurGameCompany.QuadeRio:
                    btnOurGames.GetComponent<Image>().sprite = Resources.Load<Sprite>("btn_quaderio");
                    break;
                case DataContainer.OurGameCompany.BraraRel:
                    btnOurGames.GetComponent<Image>().sprite = Resources.Load<Sprite>("btn_brararels");
                    break;
                default:
                    break;
            }
        }

        btnBackFromOurGames = GameObject.Find("btnBackOurGames").GetComponent<Button>();
        ScriptBinder(btnBackFromOurGames, this.gameObject.GetComponent<DfManager>(), "CloseOurGames");

        // These objects are found with GameObject.Find, so they must still be active at this
        // point. Calling .gameObject on a GameObject returns the object itself.
        pnlOurGames = GameObject.Find("pnlOurGames").gameObject;
        btnGoToLink = GameObject.Find("btnGoToLink").GetComponent<Button>();
        imgGameIcon = GameObject.Find("imgGameIcon").GetComponent<Image>();
        lblOurGameTitle = GameObject.Find("lblOurGameTitle").GetComponent<TextMeshProUGUI>();
        lblOurGameDescription = GameObject.Find("lblOurGameDescription").GetComponent<TextMeshProUGUI>();
        btnBackToOurGames = GameObject.Find("btnBackToOurGames").GetComponent<Button>();
        ScriptBinder(btnBackToOurGames, this.gameObject.GetComponent<DfManager>(), "CloseGamesPreview");

        pnlGamePreview = GameObject.Find("pnlGamePreview").gameObject;


        pnlChest = mainpage.transform.Find("pnlMainMenu").Find("pnlChest").gameObject;
        pnlChestPrize = pnlChest.transform.Find("pnlChestPrize").gameObject;
        // The prize panel and, below, the open-before-timer panel are cached first and then
        // hidden. Transform.Find would still reach them later while inactive, but GameObject.Find
        // would not.
        pnlChestPrize.SetActive(false);
        prizeCard = pnlChestPrize.transform.Find("GunCard").GetComponent<GunCard>();

        pnlOpenChestBeforeTimer = pnlMain.transform.Find("pnlOpenChestBeforeTimer");
        btnYesOpenBeforeTime = pnlOpenChestBeforeTimer.transform.Find("btnYesOpenBeforeTime").GetComponent<Button>();
        btnNoOpenBeforeTime = pnlOpenChestBeforeTimer.transform.Find("btnNoOpenBeforeTime").GetComponent<Button>();
        txtOpenBeforeTime = pnlOpenChestBeforeTimer.transform.Find("txtOpenBeforeTime").GetComponent<TextMeshProUGUI>();
        pnlOpenChestBeforeTimer.gameObject.SetActive(false);


        pnlBtnMasterNotificationsContainer = mainpage.transform.Find("pnlMainMenu/pnlBtnMasterNotificationsContainer").gameObject;
        btnMasterNotifications = pnlBtnMasterNotificationsContainer.transform.Find("btnMasterNotifications").GetComponent<Button>();
        txtNotificationsUnread = pnlBtnMasterNotificationsContainer.transform.Find("imgDot/txtNotificationsCount").GetComponent<TextMeshProUGUI>();
        btnMasterNotifications.onClick.AddListener(() =>
        {
            OpenMasterNotifications();
        });

        pnlMasterNotifications = mainpage.Find("pnlMasterNotifications").gameObject;
        // The notification sidebar and content panels follow the same order rule as the rate
        // panel: component 0 slides in and component 1 slides out.
        twnPnlSideBarNotificationsSlideIn = pnlMasterNotifications.transform.Find("pnlSideBarNotifications").GetComponents<BGTween>()[0];
        twnPnlSideBarNotificationsSlideOut = pnlMasterNotifications.transform.Find("pnlSideBarNotifications").GetComponents<BGTween>()[1];
        twnPnlContentNotificationSlideIn = pnlMasterNotifications.transform.Find("pnlContent").GetComponents<BGTween>()[0];
        twnPnlContentNotificationSlideOut = pnlMasterNotifications.transform.Find("pnlContent").GetComponents<BGTween>()[1];

        btnCloseMasterNotifications = pnlMasterNotifications.transform.Find("btnCloseNotificationsWindow").GetComponent<Button>();
        btnCloseMasterNotifications.onClick.AddListener(() =>
        {
            CloseMasterNotifications();
        });

        // The sidebar container and the notification button prefab are both found under the
        // sidebar in-tween's transform. The prefab is therefore a child of that container.
        parentMasterNotificationsSidebar = twnPnlSideBarNotificationsSlideIn.transform.Find("pnlSideBarNotificationsContainer");
        btnPrefabMasterNotification = twnPnlSideBarNotificationsSlideIn
                                        .transform.Find("pnlSideBarNotificationsContainer/btnPrefabMasterNotification").gameObject;
        imgMasterNotification = twnPnlContentNotificationSlideIn.transform.Find("imgIcon").GetComponent<RawImage>();
        txtMasterNotificationTitle = twnPnlContentNotificationSlideIn.transform.Find("txtTitle").GetComponent<TextMeshProUGUI>();
        txtMasterNotificationDescription = twnPnlContentNotificationSlideIn.transform.Find("txtDescription").GetComponent<TextMeshProUGUI>();
        btnMasterNotificationLink = twnPnlContentNotificationSlideIn.transform.Find("btnMasterNotificationLink").GetComponent<Button>();

        pnlMasterNotificationPopups = mainpage.Find("pnlMasterNotificationsPopup").gameObject;

        //this will scale in the Popup
        twnMasterNotificationPopupsContentScaleIn = pnlMasterNotificationPopups.transform.Find("pnlContent").GetComponents<BGTween>()[0];
        //this will scale out the Popup
        twnMasterNotificationPopupsContentSlideOut = pnlMasterNotificationPopups.transform.Find("pnlContent").GetComponents<BGTween>()[1];
        // ClearAllEventSubscribers is called before the handler is attached, so earlier
        // subscribers on the slide-out tween do not stack with this one. When the slide-out
        // finishes, it calls OpenMasterPopup.
        twnMasterNotificationPopupsContentSlideOut.ClearAllEventSubscribers();
        twnMasterNotificationPopupsContentSlideOut.onTweenFinished += () =>
        {
            OpenMasterPopup();
        };

        btnCloseMasterNotificationPopup = pnlMasterNotificationPopups.transform.Find("btnClose").GetComponent<Button>();
        btnCloseMasterNotificationPopup.onClick.AddListener(() =>
        {
            CloseMasterPopup();
        });

        // The popup's title, description, icon and link button are found under the scale-in
        // tween's transform, which is pnlContent.
        txtMasterNotificationPopupTitle = twnMasterNotificationPopupsContentScaleIn.transform.Find("txtTitle").GetComponent<TextMeshProUGUI>();
        txtMasterNotificationPopupDescription = twnMasterNotificationPopupsContentScaleIn.transform.Find("txtDescription").GetComponent<TextMeshProUGUI>();
        imgMasterNotificationPopupIcon = twnMasterNotificationPopupsContentScaleIn.transform.Find("imgIcon").GetComponent<RawImage>();
        btnPopupNotificationLink = twnMasterNotificationPopupsContentScaleIn.transform.Find("btnPopupNotificationLink").GetComponent<Button>();

        // A stored session number is loaded and bumped once while POPUPS_FOR_THIS_SESSION_SHOWN is
        // false. For example, a stored value of 4 becomes 5 and is saved back. If the key is
        // missing, the count starts from the current value of CURRENT_SESSION.
        if (Helpers.DataCont.useMasterNotifications)
        {
            if (PlayerPrefs.HasKey("CurrentSession"))
            {
                Constants.CURRENT_SESSION = PlayerPrefs.GetInt("CurrentSession");
            }

            if (!Constants.POPUPS_FOR_THIS_SESSION_SHOWN)
            {
                Constants.CURRENT_SESSION++;
                PlayerPrefs.SetInt("CurrentSession", Constants.CURRENT_SESSION);
                Debug.LogError("Current Session: " + Constants.CURRENT_SESSION);
                Debug.LogError("Lokalno vreme za analitiku " + DateTime.Now.Hour.ToString());
            }

            // The time handler is attached before CallGetTimeDate is made, so it is already in
            // place when the time request starts. The sidebar and popups are filled and the button
            // shown before that request.
            onTimeReceived += new GetTimeReceived(ResetAllNotificationTimesIfExpired);
            SetMasterNotificationsSidebar();
            PopulateOnlyPopups();
            pnlBtnMasterNotificationsContainer.SetActive(true);


            this.CallGetTimeDate();
        }
        else
        {
            // With master notifications off, only the entry button is hidden. The panels and
            // tweens cached above remain assigned.
            pnlBtnMasterNotificationsContainer.SetActive(false);
        }

        // The achievement toast is a Slider. Its text, icon and points widgets sit under the
        // slider's fill area at fixed paths.
        pnlAchievementDisplay = mainpage.transform.Find("pnlDisplayAchievements/sldAchievement").GetComponent<Slider>();
        txtAchievementDisplayName = pnlAchievementDisplay.transform.Find("Fill Area/Fill/pnlAchievementSldDisplay/txtName").GetComponent<TextMeshProUGUI>();
        txtAchievementDisplayDescription = pnlAchievementDisplay.transform.Find("Fill Area/Fill/pnlAchievementSldDisplay/txtDescription").GetComponent<TextMeshProUGUI>();
        imgAchievementDisplay = pnlAchievementDisplay.transform.Find("Fill Area/Fill/pnlAchievementSldDisplay/imgIcon").GetComponent<RawImage>();
        txtAchievementDisplayPoints = pnlAchievementDisplay.transform.Find("Fill Area/Fill/pnlAchievementSldDisplay/imgPoints/Text").GetComponent<TextMeshProUGUI>();


        // These run only after every achievement panel, prefab and rank widget above has been
        // assigned.
        ReadjustScrollingSideAchivements();
        PoolAchivementPrefabs();
        CheckLogin();

        // The trophy prefab and parent are set here, before the hunter branch near the end calls
        // PoolTrophyRoom.
        trophyPrefab = Resources.Load<GameObject>("Trophies/Prefabs/DinoModel");
        trophyRoomParent = pnlTrophyRoom.transform.Find("Panel/Panel/Container");

        pnlScrollerGuns = pnlShop.transform.FindChild("ScrollerGunsContainer").FindChild("ScrollerGuns").gameObject;



        backgroundFront = mainpage.FindChild("BackgroundFront").gameObject;
        // The front background is hidden when the current game type has no BackgroundFront value.
        if (Helpers.DataCont.gameType.BackgroundFront == null)
        {
            backgroundFront.SetActive(false);
        }
        pnlParticles = mainpage.FindChild("Particles").gameObject;




        // Any exception in this block is caught and ignored, and the fields and steps after the
        // failing line in the block are skipped.
        try
        {
            // SHOP Initialisation
            btnRestoreTransactions = pnlShop.transform.Find("btnRestoreTransactions").GetComponent<Button>();
            // The same constant controls the restore button in the shop panel and in the coins
            // panel.
            if (Constants.INAPP_RESTORE_TRANSACTIONS)
            {
                btnRestoreTransactions.gameObject.SetActive(true);
            }
            else
            {
                btnRestoreTransactions.gameObject.SetActive(false);
            }


            // btnRestoreTransactions is reassigned, so after this block it refers to the coins
            // panel button, not the shop one.
            btnRestoreTransactions = pnlCoins.transform.Find("btnRestoreTransactions").GetComponent<Button>();
            if (Constants.INAPP_RESTORE_TRANSACTIONS)
            {
                btnRestoreTransactions.gameObject.SetActive(true);
            }
            else
            {
                btnRestoreTransactions.gameObject.SetActive(false);
            }
        }
        catch (Exception ex)
        {
        }

        // If a lookup in this block throws, the fields and listeners after it stay unset, and
        // Initialize continues after the catch.
        try
        {
            btnVideoReward = pnlMain.transform.Find("btnVideoReward").GetComponent<Button>();
            btnCarsGame = pnlMain.transform.Find("btnCarsGame").GetComponent<Button>();
            btnHunterGame = pnlMain.transform.Find("btnHunterGame").GetComponent<Button>();

            pnlVideoRewardLockedCars = mainpage.Find("pnlCarsGame");
            payForCarsGame = pnlVideoRewardLockedCars.Find("battlecall_cars").GetComponent<Button>();
            btnPlayCarsGame = pnlVideoRewardLockedCars.Find("btnPlayCars").GetComponent<Button>();
            btnVideoRewardLockedCars = pnlVideoRewardLockedCars.Find("btnVideoRewardLocked").GetComponent<Button>();
            // The locked video buttons start non-interactable, and both game panels start hidden.
            btnVideoRewardLockedCars.interactable = false;
            pnlVideoRewardLockedCars.gameObject.SetActive(false);
            lblCarsTimer = pnlVideoRewardLockedCars.Find("lblCarsTimer").GetComponent<TextMeshProUGUI>();
            // The main-menu cars and hunter buttons only reveal their panels. Starting the game is
            // left to the play buttons, which call PlayCarsGame or PlayHunterGame.
            btnCarsGame.onClick.AddListener(() => pnlVideoRewardLockedCars.gameObject.SetActive(true));
            btnPlayCarsGame.onClick.AddListener(PlayCarsGame);


            pnlVideoRewardLockedHunter = mainpage.Find("pnlHunterGame");
            payForHunterGame = pnlVideoRewardLockedHunter.Find("battlecall_hunter").GetComponent<Button>();
            btnPlayHunterGame = pnlVideoRewardLockedHunter.Find("btnPlayHunter").GetComponent<Button>();
            btnVideoRewardLockedHunter = pnlVideoRewardLockedHunter.Find("btnVideoRewardLocked").GetComponent<Button>();
            btnVideoRewardLockedHunter.interactable = false;
            pnlVideoRewardLockedHunter.gameObject.SetActive(false);
            lblHunterTimer = pnlVideoRewardLockedHunter.Find("lblHunterTimer").GetComponent<TextMeshProUGUI>();
            btnHunterGame.onClick.AddListener(() => pnlVideoRewardLockedHunter.gameObject.SetActive(true));
            btnPlayHunterGame.onClick.AddListener(PlayHunterGame);
        }
        catch (Exception ec)
        {
        }

        FindAllCoins();

        // Pooling the trophy room uses trophyPrefab and trophyRoomParent, which were assigned
        // above. Only hunter game modes get a trophy room.
        if (Helpers.DataCont.HasSomeGameMode(ModType.hunter))
        {
            PoolTrophyRoom();
            SetTrophyRoomInfo();
        }

        // The top-ten setup runs after the leaderboard panel, its scroll content and the player
        // row prefab have been cached.
        SetupTopTen();

        // pnlDoublePrice is a child of pnlMain and is assigned last.
        pnlDoublePrice = pnlMain.transform.Find("pnlDoublePrice").gameObject;
    }
}
