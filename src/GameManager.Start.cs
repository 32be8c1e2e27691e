/*
 * Startup code for the game scene's manager. Start restores the saved play time, shows or hides
 * HUD parts for single or multiplayer, loads inventory and weapon data, and schedules extras for
 * the hunter and temp-campaign modes. Initialize finds the HUD objects by name and path under the
 * "DF2Canvas_Game" canvas, caches them in fields, wires button listeners and subscribes to
 * achievement events. Start uses fields such as ChatInMenuOptions, lblTime and lblMonstersKilled
 * that Initialize assigns, so those must be set before Start runs. The remaining methods set up
 * the ability buttons and the Hide-and-Seek HUD, show team colours and the list of hiders, and ask
 * scene controllers to request movable-object and lift data from the server.
 */
using System;
using System.Collections.Generic;
using Com.Ericmway.CircularProgressBar;
using DinoFarm;
using DinosaursData;
using DragonFarm;
using Newtonsoft.Json.Linq;
using GARTETO.Abilities;
using P31RestKit;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour {
    /// <summary>
    /// Unity calls this before the first frame. Play time is kept under the "myBuildItScore"
    /// PlayerPrefs key. On the first run the key is missing, so the time starts at 0 and the 0 is
    /// written back.
    /// </summary>
    private void Start() {
        if (PlayerPrefs.HasKey("myBuildItScore"))
            timePlayed = PlayerPrefs.GetFloat("myBuildItScore");
        else {
            timePlayed = 0;
            // Writing the default here means the key exists on every later run, so those runs
            // always take the read branch above.
            PlayerPrefs.SetFloat("myBuildItScore", timePlayed);
        }

        // Called after timePlayed is set, so counting sees the restored value and not an unset
        // one.
        StartCountingTimePlayed();

        // Time.time is the number of seconds since the game started. It is stored as the baseline
        // for achievement timing.
        timerForAchievementStart = Time.time;

        // Both branches set timerRunning to true. They differ only in which HUD parts are visible:
        // chat is hidden in single player, and the kill counter and time labels are hidden in
        // multiplayer.
        if (Constants.IS_SINGLE_PLAYER) {
            timerRunning = true;
            ChatInMenuOptions.gameObject.SetActive(false);
        }
        else {
            ChatInMenuOptions.gameObject.SetActive(true);
            lblMonstersKilled.gameObject.SetActive(false);
            sprtMonsters.gameObject.SetActive(false);
            lblTime.gameObject.SetActive(false);
            sprtTime.gameObject.SetActive(false);

            timerRunning = true;
        }

        // The active guns are cached before the saved inventory is deserialized and before the
        // ammo display is refreshed.
        aGuns = GetActiveGuns();
        DeserializeInventoryData();
        TurnOffUnsusedPanels();
        RefreshGunsAmmoInfo();

        if (Constants.GAMEMODE == ModType.hunter) {
            CreateTrophyTimerLabels();
        }

        // Only the presence of the "DemoHunterIsOver" key matters, not its value. If it exists the
        // player gets 2 free hunter plays, otherwise 3.
        if (PlayerPrefs.HasKey("DemoHunterIsOver"))
            freeTimesForPlayHunterGame = 2;
        else
            freeTimesForPlayHunterGame = 3;

        // Invoke looks the method up by its string name after 3 seconds, so renaming
        // TempCampagnManager would not be caught at compile time.
        if (Constants.GAMEMODE == ModType.tempCampaign)
            Invoke("TempCampagnManager", 3f);

        SetupWeaponSelectionGUI();
        // Resets the quest chick's tween to its start state when the scene starts.
        questChick.GetComponent<BGTween>().SetToStartValue();
    }

    /// <summary>
    /// Every lookup goes by hierarchy name or path. Transform.Find returns null for a missing
    /// object, and the chained GetComponent then throws, which stops the rest of the method. Only
    /// the BlackScreen and lblHealth lookups are guarded against this, so renaming any other HUD
    /// object breaks initialization.
    /// </summary>
    private void Initialize() {
        HudParent = GameObject.Find("DF2Canvas_Game").transform;
        pnlGameOver = HudParent.transform.Find("pnlGameOver");
        Hud = HudParent.transform.Find("pnlHud").gameObject;
        pnlOptions = HudParent.transform.Find("pnlMenuOptions").gameObject;
        pnlMenuOptions = pnlOptions.transform;
        pnlHud = Hud.transform;

        // The empty catch lets a scene without BlackScreen continue, with blackScreen left
        // unassigned.
        try {
            blackScreen = HudParent.Find("BlackScreen").GetComponent<Image>();
        }
        catch (Exception) { }

        btnFacebook = pnlHud.Find("btnFacebook").GetComponent<Button>();

        SetFacebookVisibility();

        pnlShop = HudParent.transform.Find("pnlShop");
        pnlCoins = HudParent.transform.Find("pnlCoins");
        // GetChild(0) takes the first child in hierarchy order, so the scroller must stay the
        // first child of that container.
        pnlCoinsScroller = pnlCoins.FindChild("ScrollPanelContainerPadding/ScrollPanelContainer").GetChild(0).
            GetComponent<GridChildrenScaler>();
        scrollerGuns = pnlShop.transform.FindChild("ScrollerGunsContainer").GetChild(0).GetComponent<SetGunsModule>();
        killStatsParent = Hud.transform.Find("KillContainer/KillStatistics");
        pnlHitted = Hud.transform.Find("HitPanel");

        btnFullAmmo = Hud.transform.Find("btnFulAmmo").GetComponent<Button>();

        btnVision = Hud.transform.Find("btnVision").GetComponent<Button>();
        pnlVisions = Hud.transform.Find("pnlVisions").gameObject;
        btnVisionOff = pnlVisions.transform.Find("btnVisionOff").GetComponent<Button>();
        btnThermalVision = pnlVisions.transform.Find("btnTermalVision").GetComponent<Button>();
        btnNightVision = pnlVisions.transform.Find("btnNightVision").GetComponent<Button>();

        SetUpVisionControl();

        btnFullHP = Hud.transform.Find("btnHealthMax").GetComponent<Button>();
        hitDirectionRotator = Hud.transform.Find("hitDirectionRotator").GetComponent<CanvasGroup>();
        hitDirectionRotator.gameObject.SetActive(false);

        btnSwitchCamera = Hud.transform.Find("btnSwitchCamera").GetComponent<Button>();

        if (Constants.TPS_CAMERA_CHANGEABLE) {
            btnSwitchCamera.onClick.AddListener(() => { ToggleCamera(); });
            btnSwitchCamera.gameObject.SetActive(true);
        }
        else {
            btnSwitchCamera.gameObject.SetActive(false);
        }

        btnBackHudFromCoins = pnlCoins.Find("btnBackHud").GetComponent<Button>();
        btnBackShopFromCoins = pnlCoins.Find("btnBackShop").GetComponent<Button>();

        lblItemName = Hud.transform.Find("lblItemName").GetComponent<TextMeshProUGUI>();

        // If lblHealth is missing, an error is logged and initialization goes on with the field
        // unset.
        try {
            lblHealth = Hud.transform.Find("lblHealth").GetComponent<TextMeshProUGUI>();
        }
        catch (Exception) {
            Debug.LogError("Ne mogu da pronadjem lblHealth");
        }

        pnlHitFlash = Hud.transform.Find("HitFlash");
        pnlDeathEffects = Hud.transform.Find("DeathEffects");

        iDied = pnlDeathEffects.Find("IDied").GetComponent<BGTween>();
        // These two settings choose where each tween lands when its object is disabled: iDied goes
        // back to its start value, and iReincarnate jumps to its finished value.
        iDied.disabledValue = BGTween.OnDisableSetToValue.StartValue;

        iReincarnate = pnlDeathEffects.Find("IReincarnate").GetComponent<BGTween>();
        iReincarnate.disabledValue = BGTween.OnDisableSetToValue.FinishedFalue;

        lblMonstersKilled = Hud.transform.Find("lblMonstersKilled").GetComponent<TextMeshProUGUI>();
        sprtMonsters = Hud.transform.Find("sprtMonsters").GetComponent<Image>();

        lblTime = Hud.transform.Find("lblTime").GetComponent<TextMeshProUGUI>();
        sprtTime = Hud.transform.Find("sprtTime").GetComponent<Image>();

        pnlAchievementDisplay = HudParent.transform.Find("pnlDisplayAchievements/sldAchievement").GetComponent<Slider>();
        txtAchievementDisplayName =
            pnlAchievementDisplay.transform.Find("Fill Area/Fill/pnlAchievementSldDisplay/txtName")
                .GetComponent<TextMeshProUGUI>();
        txtAchievementDisplayDescription =
            pnlAchievementDisplay.transform.Find("Fill Area/Fill/pnlAchievementSldDisplay/txtDescription")
                .GetComponent<TextMeshProUGUI>();
        imgAchievementDisplay = pnlAchievementDisplay.transform.Find("Fill Area/Fill/pnlAchievementSldDisplay/imgIcon")
            .GetComponent<RawImage>();
        txtAchievementDisplayPoints =
            pnlAchievementDisplay.transform.Find("Fill Area/Fill/pnlAchievementSldDisplay/imgPoints/Text")
                .GetComponent<TextMeshProUGUI>();

        // The listeners are reset first, and DisplayAchievement is then added with +=. Each run of
        // Initialize subscribes the handler after that reset.
        Achivements.singleton.ResetAllGUIEventListeners();

        Achivements.singleton.onAchievementGranted += DisplayAchievement;

        btnSniper = Hud.transform.Find("btnSniper").GetComponent<Button>();
        btnReload = Hud.transform.Find("btnReload").GetComponent<Button>();
        pnlLoading = HudParent.transform.Find("pnlLoading");

        pnlJoystick = Hud.transform.Find("Left Thumbstick");
        btnShoot = Hud.transform.Find("btnAttack").GetComponent<Button>();
        btnJump = Hud.transform.Find("btnJump").GetComponent<Button>();
        btnScore = Hud.transform.Find("btnScore").GetComponent<Button>();
        btnMenu = Hud.transform.Find("btnMenu").GetComponent<Button>();
        spnlWeapons = Hud.transform.Find("pnlWeapons");
        btnShop = spnlWeapons.Find("btnShop").GetComponent<Button>();

        // The shop button inside the weapons panel starts hidden.
        btnShop.gameObject.SetActive(false);

        pnlOptionsMenuOptions = pnlOptions.transform.Find("Options");
        pnlMenuItems = pnlOptionsMenuOptions.transform.Find("Menu Items");
        // The component is enabled and its Awake is called directly, so its setup runs now instead
        // of waiting for Unity to call it.
        camOptions = pnlMenuItems.transform.Find("Sensitivity/Slider").GetComponent<CameraOptions>();
        camOptions.enabled = true;
        camOptions.Awake();

        ChatInMenuOptions =
            pnlMenuItems.Find("Chat1");

        // The chat toggle button is looked up under Chat1 first. If it is not there, the fallback
        // path "Other Options/btnShowChat" under the options panel is used.
        if (ChatInMenuOptions.Find("btnShowChat") == null)
            btnChatShowHide = pnlOptionsMenuOptions.transform.Find("Other Options/btnShowChat")
                .GetComponent<Button>();
        else
            btnChatShowHide =
                ChatInMenuOptions.Find("btnShowChat")
                    .GetComponent<Button>();

        pnlChat = Hud.transform.Find("Chat");
        textLabel = pnlChat.FindChild("Messages").FindChild("MessageBox").GetComponent<TextMeshProUGUI>();
        tbChat = pnlChat.FindChild("TextPanel").FindChild("TextBox").GetComponent<TMP_InputField>();
        btnSend = pnlChat.FindChild("TextPanel").FindChild("Send").GetComponent<Button>();
        lblControls = pnlOptionsMenuOptions.Find("lblControls").GetComponent<TextMeshProUGUI>();
        pnlConfirmExit = pnlOptions.transform.Find("pnlConfirmExit");

        pnlTeam = HudParent.transform.Find("pnlTeam").gameObject;
        spnlNeutralTeam = pnlTeam.transform.FindChild("spnlNeutralTeamContainer").Find("spnlNeutralTeam");
        spnlRedTeam = pnlTeam.transform.FindChild("spnlRedTeamContainer").Find("spnlRedTeam");
        spnlBlueTeam = pnlTeam.transform.FindChild("spnlBlueTeamContainer").Find("spnlBlueTeam");


        pnlDeathMatch = HudParent.transform.Find("pnlDeathMatch").gameObject;
        btnBack = pnlDeathMatch.transform.Find("btnExitDMTeam").GetComponent<Button>();
        // Resources.Load returns null if the asset is missing. The cast to GameObject accepts
        // null, so a missing prefab only fails later, when it is used.
        lblPNameDM = (GameObject)Resources.Load("UGUIPrefabs/dmScoreUGUI"); // NOTE: This path depends on being inside of a "Resources" folderm and the File Name
        playerInTeam = pnlTeam.transform.Find("pnlPlayerInTeam");
        bntJoinDMGame = pnlDeathMatch.transform.Find("bntJoinDMGame").GetComponent<Button>();
        bntRestartDMGame = pnlDeathMatch.transform.Find("bntRestartDMGame").GetComponent<Button>();
        btnResumeGame = pnlDeathMatch.transform.Find("btnResumeDMGame").GetComponent<Button>();
        lblRankName = pnlDeathMatch.transform.Find("lblRankName").GetComponent<TextMeshProUGUI>();
        txtSpriteBackground = pnlDeathMatch.transform.Find("Texture Sprite").GetComponent<RawImage>();
        lblScoreTitle = pnlDeathMatch.transform.Find("lblScore").GetComponent<TextMeshProUGUI>();
        spnlDeathMatch = pnlDeathMatch.transform.FindChild("spnlDeathMatchContainer").Find("spnlDeathMatch");
        spnlScoreRed = pnlDeathMatch.transform.FindChild("spnlScoreRedContainer").Find("spnlScoreRed");
        spnlScoreBlue = pnlDeathMatch.transform.FindChild("spnlScoreBlueContainer").Find("spnlScoreBlue");
        barRed = pnlTeam.transform.FindChild("spnlRedTeamContainer").Find("scrlBarRedTeam");
        barBlue = pnlTeam.transform.FindChild("spnlBlueTeamContainer").Find("scrlBarBlueTeam");
        barDM = pnlDeathMatch.transform.Find("scrlBarDeathMatch");
        lblPName = pnlTeam.transform.Find("lblPlayerName").gameObject;


        pnlWarning =
            HudParent.transform
                .Find("pnlWarning");
        giftSprite = pnlWarning.Find("sprGift1").GetComponent<Image>();
        lblWarningText = pnlWarning.Find("lblWarningText").GetComponent<TextMeshProUGUI>();
        lblWarningTitle = pnlWarning.Find("lblWarning").GetComponent<TextMeshProUGUI>();
        pnlGlobalNotification =
            HudParent.transform
                .Find("pnlGNotification");
        lblGNotificationText = pnlGlobalNotification.Find("lblGNotificationText1").GetComponent<TextMeshProUGUI>();
        // This loads the prefab asset without instantiating it.
        progressBar = (GameObject)Resources.Load("ProgressBar");
        playerProgressBar = Hud.transform.Find("Health").GetComponent<Slider>();
        joystick = Hud.transform.Find("Left Thumbstick").GetComponent<JoystickUGUI>();
        radarMain = Hud.transform.Find("Radar").GetComponent<RadarMain>();
        btnCoins = Hud.transform.Find("btnCoins").GetComponent<Button>();
        btnCoins.interactable = false;
        pnlCrossSniper = Hud.transform.Find("CrossSniper");
        sniper = pnlCrossSniper.Find("Sniper").GetComponent<Image>();
        cross = pnlCrossSniper.Find("Cross").GetComponent<Image>();
        // dot and hitCross both come from the same HitCross object: one reads its Image and the
        // other its CanvasGroup.
        dot = pnlCrossSniper.Find("HitCross").GetComponent<Image>();
        hitCross = pnlCrossSniper.Find("HitCross").GetComponent<CanvasGroup>();
        pnlCrossSniperFPS = Hud.transform.Find("CrossSniperFPS");
        // lblTime is looked up again with the same path used earlier in this method, so it refers
        // to the same label.
        lblTime = Hud.transform.Find("lblTime").GetComponent<TextMeshProUGUI>();

        dinoInfoPanel = Hud.transform.Find("DinoPanelDetails");
        dinoInfoButton = (GameObject)Resources.Load("prefabs/dinoInfoButton");

        panelDino = dinoInfoPanel.GetChild(0);
        imgDinoDetails = panelDino.FindChild("Image").GetComponent<Image>();
        m_nameDinoDetails = panelDino.FindChild("Name").GetComponent<TextMeshProUGUI>();
        descDinoDetails = panelDino.FindChild("Desc").GetComponent<TextMeshProUGUI>();

        trophyPanelContainer = Hud.transform.Find("DinoPanelContainer").transform;
        trophyPanelContainerCatched = Hud.transform.Find("DinoPanelContainerCatched").transform;

        trophyPanelPrefab = (GameObject)Resources.Load("Trophies/Prefabs/DinoPanel", typeof(GameObject));

        pnlGunXPReward = HudParent.transform.Find("pnlGunXPReward").gameObject;
        btnCloseXPRewardPanel = pnlGunXPReward.transform.Find("btnCloseXPRewardPanel").GetComponent<Button>();
        btnCloseXPRewardPanel.onClick.AddListener(() => { CloseXPRewardPanel(); });
        xpGunPanelTween = pnlGunXPReward.transform.Find("Gun").GetComponent<BGTween>();
        xpGunImage = xpGunPanelTween.transform.Find("gunImage").GetComponent<RawImage>();
        xpGunName = xpGunPanelTween.transform.Find("gunName").GetComponent<TextMeshProUGUI>();
        xpGunSlider = xpGunPanelTween.transform.Find("gunXPSlider").GetComponent<Slider>();
        xpGunXPText = xpGunPanelTween.transform.Find("gunXPText").GetComponent<TextMeshProUGUI>();
        xpGunRandomAmmount = xpGunPanelTween.transform.Find("gunRandomXPAmmount").GetComponent<TextMeshProUGUI>();

        btnVision.onClick.AddListener(OpenAndClosePnlVisions);
        btnThermalVision.onClick.AddListener(() => { TurnVisionOn(VisionType.TermalVision); });
        btnNightVision.onClick.AddListener(() => { TurnVisionOn(VisionType.NightVision); });
        btnVisionOff.onClick.AddListener(TurnOffVision);

        pnlScrollerGuns = pnlShop.transform.FindChild("ScrollerGunsContainer").GetChild(0).gameObject;

        // pnlHud is the same transform as Hud, so this assigns the same lblItemName label to the
        // active guns object's own field.
        GetActiveGuns().labelGunName = pnlHud.transform.Find("lblItemName").GetComponent<TextMeshProUGUI>();

        imgHealthVignette = pnlHud.Find("healthVignette").GetComponent<Image>();

        pnlDeathScreen = HudParent.Find("pnlDeathScreen").gameObject;

        respawnLabel = pnlDeathScreen.transform.Find("pnlScores/respawnTimer").GetComponent<TextMeshProUGUI>();
        scoreboardDeathScreenParent = pnlDeathScreen.transform.Find("pnlScores/pnlScoreContainerMask/pnlScoreContainer");
        scoreboardDeathScreenPrefab = scoreboardDeathScreenParent.transform.Find("scoreItemPrefab").gameObject;
        txtScoreboardRealTimer = pnlDeathScreen.transform.Find("pnlScores/lblTimer")
            .GetComponent<TMPro.TextMeshProUGUI>();

        // The hex string is parsed by Helpers into the colour used for death-screen scoreboard
        // entries.
        scoreboardDeathScreenColor = Helpers.GetColorFromHex("18BBBBFF");

        // The pool field is passed by ref so the helper can fill it, here with 10 entries made
        // from the scoreboard item prefab under the scoreboard parent.
        Helpers.Pool(scoreboardDeathScreenPrefab, scoreboardDeathScreenParent, ref scoreboardDeathScreenPool, 10);

        // The reference first holds the loaded prefab and is then replaced by a single scene
        // instance. That instance is kept inactive until it is needed.
        bloodSplatter = Resources.Load<GameObject>("Particles/Blood");
        bloodSplatter = Instantiate<GameObject>(bloodSplatter);
        bloodSplatter.SetActive(false);

        // nameof ties the delayed call to the method name at compile time, and the lookup runs
        // half a second later.
        Invoke(nameof(GetAvailableCollectableSuplements), 0.5f);
        // The offsetMin.y and offsetMax.y values are the bottom and top edge offsets. Setting both
        // to 0 makes the scroller's vertical edges sit exactly on its anchors, while the
        // horizontal offsets stay as they were.
        RectTransform rTransform = pnlScrollerGuns.GetComponent<RectTransform>();
        rTransform.offsetMin = new Vector2(rTransform.offsetMin.x, 0f);
        rTransform.offsetMax = new Vector2(rTransform.offsetMax.x, 0f);
    }


    /// <summary>
    /// The ability buttons are taken in hierarchy order. Usable abilities are bound to them in
    /// array order: for abilities [A unusable, B usable, C usable], B goes to button 0 and C to
    /// button 1. The panel must contain at least as many buttons as there are usable abilities, and
    /// any extra buttons stay unbound. When spells are off, the whole panel is hidden and nothing
    /// is bound.
    /// </summary>
    void SetupAbilities() {
        var buttonSlots = pnlHud.FindChild("pnlAbilities").GetComponentsInChildren<Button>();

        if (!Helpers.DataCont.useSpells) {
            pnlHud.FindChild("pnlAbilities").gameObject.SetActive(false);
            return;
        }

        var abilityArray = Helpers.GetShooter().GetComponent<Ability>().m_Abilities;
        var usableAbilities = new List<Ability>();

        foreach (var ability in abilityArray) {
            if (ability.Usable) {
                usableAbilities.Add(ability);
            }
        }

        for (int i = 0; i < usableAbilities.Count; i++) {
            var ability = usableAbilities[i];
            buttonSlots[i].onClick.AddListener(ability.UseAbility);
            // The sprite comes from the Resources path stored on the ability. If that path does
            // not resolve, Resources.Load returns null.
            buttonSlots[i].image.sprite = Resources.Load<Sprite>(ability.sprite);
            // The ability keeps a reference to its own button.
            ability.CooldownButton = buttonSlots[i];
        }
    }

    /// <summary>
    /// Only Hide-and-Seek and egg hunt change anything here. The method hides the abilities, quick
    /// bar, weapon selection and combat buttons, and the health bar and coins. It then shows the
    /// seeker panel and caches the labels that PrintListOfPlayersLeft writes to.
    /// </summary>
    private void SetupHnSGUI() {
        if (Constants.GAMEMODE == ModType.HnS || Constants.GAMEMODE == ModType.eggHunt) {
            pnlHud.FindChild("pnlAbilities").gameObject.SetActive(false);
            // Each slot's parent object is hidden, which removes the whole slot and not only its
            // content.
            for (int i = 0; i < allQuickBarSlots.Count; i++) {
                if (allQuickBarSlots[i].transform.parent.gameObject.activeSelf)
                    allQuickBarSlots[i].transform.parent.gameObject.SetActive(false);
            }

            Transform pnlWeapSel = pnlHud.Find("pnlWeaponSelection");
            pnlWeapSel.gameObject.SetActive(false);

            btnFullAmmo.gameObject.SetActive(false);
            btnFullHP.gameObject.SetActive(false);
            btnShoot.gameObject.SetActive(false);
            btnReload.gameObject.SetActive(false);
            HudParent.Find("pnlHud/btnWeapons").gameObject.SetActive(false);
            btnScore.gameObject.SetActive(false);
            btnSniper.gameObject.SetActive(false);

            pnlSeeker = HudParent.Find("pnlHud/pnlSeeker").gameObject;
            pnlSeeker.SetActive(true);

            playerProgressBar.gameObject.SetActive(false);

            txtHindersLeft = pnlSeeker.transform.Find("lblHidersLeft").GetComponent<TextMeshProUGUI>();
            txtHiderNames = pnlSeeker.transform.Find("lblPContainer").GetComponent<TextMeshProUGUI>();
            txtHindersLeftShadow = pnlSeeker.transform.Find("lblHidersLeftShadow").GetComponent<TextMeshProUGUI>();
            txtHinderNamesShadow = pnlSeeker.transform.Find("lblPContainerShadow").GetComponent<TextMeshProUGUI>();
            lblCountdownText = HudParent.Find("pnlHud/lblCountdownText").GetComponent<TextMeshProUGUI>();

            colorHider = Helpers.GetColorFromHex("00C5D7FF");
            colorSeeker = Helpers.GetColorFromHex("C43B3BFF");

            txtHnSTeam = HudParent.transform.Find("pnlHud/txtHnSTeam").GetComponent<TextMeshProUGUI>();
            txtHnSTeam.gameObject.SetActive(true);
            txtHnSTeam.color = colorHider;

            // Every player starts labelled as a Hider. SetMyHnsTeamColorsGUI changes the label
            // once the team is known.
            txtHnSTeam.text = "Team: Hider";
            btnCoins.gameObject.SetActive(false);
            TurnOffAllCoinsLabels();

            DisableHnSRadar();
        }
    }

    /// <summary>
    /// Only team 1 is shown as Seeker. Any other value, such as 2 or 0, shows Hider.
    /// </summary>
    public void SetMyHnsTeamColorsGUI(int team) {
        if (team == 1) {
            txtHnSTeam.color = colorSeeker;
            txtHnSTeam.text = "Team: Seeker";
        }
        else {
            txtHnSTeam.color = colorHider;
            txtHnSTeam.text = "Team: Hider";
        }
    }

    /// <summary>
    /// The method returns early unless SetupHnSGUI has cached the labels, so it does nothing in
    /// other modes. The list is rebuilt from scratch on each call from players on team 2. For teams
    /// [1, 2, 2], the label reads "Hiders Left: 2" and the two names appear one per line. The
    /// shadow labels copy the main text so both always match.
    /// </summary>
    void PrintListOfPlayersLeft() {
        if (txtHindersLeft == null || txtHiderNames == null)
            return;

        playersToFind = new List<PlayerDataClass>();

        foreach (PlayerDataClass pDataClass in pDatabase.PlayerList) {
            if (pDataClass.playerTeam == 2) {
                playersToFind.Add(pDataClass);
            }
        }

        txtHiderNames.text = string.Empty;
        txtHinderNamesShadow.text = string.Empty;
        txtHindersLeft.text = "Hiders Left: " + playersToFind.Count;
        txtHindersLeftShadow.text = txtHindersLeft.text;

        foreach (PlayerDataClass item in playersToFind) {
            if (item != null) {
                txtHiderNames.text += item.playerName + "\n";
            }
        }
        txtHinderNamesShadow.text = txtHiderNames.text;
    }

    void SetHnSColors() {
        // Objects without a HealthAndDamage component are skipped. The health bar fill is red for
        // team 1 and blue for every other team value.
        foreach (GameObject item in allPlayers.Values) {
            HealthAndDamage hd = item.GetComponent<HealthAndDamage>();
            if (hd != null) {
                if (hd.myTeam == 1) {
                    hd.transform.Find("pCanvas/pHealth/Fill Area/Fill").GetComponent<Image>().color = Color.red;
                }
                else {
                    hd.transform.Find("pCanvas/pHealth/Fill Area/Fill").GetComponent<Image>().color = Color.blue;
                }
            }
        }
    }

    /// <summary>
    /// FindObjectOfType returns one active instance or null. The Unity object test is false when
    /// none is found, so scenes without a controller skip the server request.
    /// </summary>
    private void SetupMovableObjects() {
        MovableObjectsController movableController = FindObjectOfType<MovableObjectsController>();
        if (movableController) {
            movableController.AskServerForMovableObjects();
        }
    }

    /// <summary>
    /// The same pattern as SetupMovableObjects: lift data is requested only when a LiftsController
    /// exists in the scene.
    /// </summary>
    private void SetupLiftObjects() {
        LiftsController liftController = FindObjectOfType<LiftsController>();
        if (liftController) {
            liftController.AskServerForLiftsData();
        }
    }
}
