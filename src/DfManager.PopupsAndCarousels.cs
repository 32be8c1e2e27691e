/*
 * Drives the menu scene's pop-ups and carousels: one-at-a-time master notification pop-ups, the
 * rate-us prompt, the achievement toast, the left/right slideshow buttons, the campaign map
 * animation and the double-reward video panel. Notifications are walked in list order; the first
 * eligible one is shown and flagged, and when none is left the session flag is set, the main panel
 * comes back and the rate-us check runs. Several flows share state held elsewhere: ClickCounter,
 * the Constants session flags, tween event subscribers and PlayerPrefs keys. Menu cards for maps
 * and game modes are rebuilt from prefabs loaded from Resources. Hide-and-Seek mode strips shop
 * and coin elements from the GUI.
 */
using System.Collections;
using GameAnalyticsSDK;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class DfManager : MonoBehaviour
{
    /// <summary>
    /// Shows at most one notification per call. With a null or empty list it returns before
    /// touching either panel; otherwise the popup panel stays open after a hit, and the main panel
    /// returns only once the scan finds nothing eligible.
    /// </summary>
    private void OpenMasterPopup()
    {
        if (Helpers.DataCont.useAnnoyingAds)
        {
            // The counter still goes up when the method then returns early for an empty list.
            ClickCounter++;
        }

        if (allPopupNotifications == null)
        {
            return;
        }

        if (allPopupNotifications.Count <= 0)
        {
            return;
        }

        // Main is hidden before the scan, so a scan that finds nothing must re-show it at the end.
        pnlMasterNotificationPopups.SetActive(true);
        pnlMain.SetActive(false);

        for (int i = 0; i < allPopupNotifications.Count; i++)
        {
            MasterNotification notification = allPopupNotifications[i];

            switch (notification.notificationVisibility)
            {
                case MasterNotification.MasterNotificationVisibility.Session:
                    // Session pop-ups are blocked once any earlier call has run out of eligible
                    // notifications in this session.
                    if (!Constants.POPUPS_FOR_THIS_SESSION_SHOWN && !notification.isShown)
                    {
                        notification.isShown = true;
                        ShowMasterPopup(notification);
                        return;
                    }
                    break;
                case MasterNotification.MasterNotificationVisibility.Days:
                    // Days pop-ups ignore the session flag; an empty timeEnding means no wait is
                    // pending. ResetAllNotificationTimesIfExpired clears timeEnding once it has
                    // passed.
                    if (!notification.isShown && notification.timeEnding == string.Empty)
                    {
                        notification.isShown = true;
                        ShowMasterPopup(notification);
                        notification.ScheduleNewTime(this);
                        CallGetTimeDate();
                        return;
                    }
                    break;
                case MasterNotification.MasterNotificationVisibility.View:
                    // View pop-ups depend on isViewed instead of the session flag.
                    if (!notification.isViewed && !notification.isShown)
                    {
                        notification.isShown  = true;
                        notification.isViewed = true;
                        ShowMasterPopup(notification);
                        return;
                    }
                    break;
                case MasterNotification.MasterNotificationVisibility.EveryXSessions:
                    // sessions must be nonzero or the modulo throws DivideByZeroException. With
                    // sessions = 3 this matches sessions 3, 6, 9 and so on.
                    if (!Constants.POPUPS_FOR_THIS_SESSION_SHOWN
                        && Constants.CURRENT_SESSION % notification.sessions == 0
                        && !notification.isShown)
                    {
                        notification.isShown  = true;
                        notification.isViewed = true;
                        ShowMasterPopup(notification);
                        return;
                    }
                    break;
                case MasterNotification.MasterNotificationVisibility.SpecificSessions:
                    // Matches only when the current session number is listed, for example
                    // sessionNumbers {1, 5} shows in sessions 1 and 5.
                    if (!Constants.POPUPS_FOR_THIS_SESSION_SHOWN
                        && notification.sessionNumbers.Contains(Constants.CURRENT_SESSION)
                        && !notification.isShown)
                    {
                        notification.isShown  = true;
                        notification.isViewed = true;
                        ShowMasterPopup(notification);
                        return;
                    }
                    break;
            }
        }

        // Reached only when no notification qualified. Setting the flag here stops Session,
        // EveryXSessions and SpecificSessions pop-ups for the rest of the session.
        Constants.POPUPS_FOR_THIS_SESSION_SHOWN = true;
        pnlMasterNotificationPopups.SetActive(false);
        pnlMain.SetActive(true);
        CheckRateUs();
    }

    /// <summary>
    /// Fills the shared popup with one notification's image, title and description, sets up the
    /// optional action button, then plays the scale-in tween.
    /// </summary>
    private void ShowMasterPopup(MasterNotification mn)
    {
        imgMasterNotificationPopupIcon.texture       = Resources.Load<Texture2D>(mn.imagePath);
        txtMasterNotificationPopupTitle.text         = mn.title;
        txtMasterNotificationPopupDescription.text   = mn.description;
        // Places the content at the slide-out tween's start point so the scale-in begins there,
        // not wherever the last slide-out left it.
        twnMasterNotificationPopupsContentScaleIn.transform.localPosition = twnMasterNotificationPopupsContentSlideOut.vector3ValueStart;

        if (mn.hasLink)
        {
            btnPopupNotificationLink.gameObject.SetActive(true);
            // The same button serves every notification, so old listeners are removed first;
            // otherwise one press would run the handlers of earlier pop-ups too.
            btnPopupNotificationLink.onClick.RemoveAllListeners();

            if (!mn.isAppStoreLink)
            {
                btnPopupNotificationLink.onClick.AddListener(() =>
                {
                    // The lambdas capture mn, so a press acts on the notification that was showing
                    // when the listener was added.
                    Application.OpenURL(mn.notificationLink);
                    GameAnalytics.NewDesignEvent("UI:Marketing:Promo Visited " + mn.title);
                });
            }
            else if (mn.myAppStore == DataContainer.RatingPlatform.AppleStore)
            {
                btnPopupNotificationLink.onClick.AddListener(() =>
                {
                    // Apple takes the numeric iOSID turned into a string, while the other stores
                    // take promotionBundleID.
                    OpenInAppStore(mn.myAppStore, mn.iOSID.ToString());
                    GameAnalytics.NewDesignEvent("UI:Marketing:Promo Visited " + mn.title);
                });
            }
            else
            {
                btnPopupNotificationLink.onClick.AddListener(() =>
                {
                    OpenInAppStore(mn.myAppStore, mn.promotionBundleID);
                    GameAnalytics.NewDesignEvent("UI:Marketing:Promo Visited " + mn.title);
                });
            }
        }
        else if (mn.inapps)
        {
            btnPopupNotificationLink.gameObject.SetActive(true);
            btnPopupNotificationLink.onClick.RemoveAllListeners();
            // An in-app notification has no link; its button closes this popup and opens the coins
            // panel.
            btnPopupNotificationLink.onClick.AddListener(() => GoToCoinsPanel(pnlMasterNotificationPopups));
        }
        else
        {
            btnPopupNotificationLink.gameObject.SetActive(false);
        }

        twnMasterNotificationPopupsContentScaleIn.Play();
        SetUnreadMasterNotifications();
        GameAnalytics.NewDesignEvent("UI:Marketing:Promo Showed " + mn.title);
    }

    private void OpenInAppStore(DataContainer.RatingPlatform platform, string id)
    {
        switch (platform)
        {
            case DataContainer.RatingPlatform.Amazon:
                Application.OpenURL("amzn://apps/android?p=" + id);
                break;
            case DataContainer.RatingPlatform.AppleStore:
                Application.OpenURL("itms-apps://itunes.apple.com/app/id" + id);
                break;
            case DataContainer.RatingPlatform.GooglePlay:
                Application.OpenURL("market://details?id=" + id);
                break;
        }
    }

    /// <summary>
    /// Runs as an onTimeReceived handler, with time as a string that Helpers.GetTimeFromString can
    /// parse. It clears expired Days deadlines and then tries to show a popup.
    /// </summary>
    private void ResetAllNotificationTimesIfExpired(string time)
    {
        // Unsubscribes first, so one subscription handles exactly one received time.
        onTimeReceived -= ResetAllNotificationTimesIfExpired;

        // Unlike OpenMasterPopup, this reads Count without a null check, so the list must exist
        // here.
        for (int i = 0; i < allPopupNotifications.Count; i++)
        {
            MasterNotification notification = allPopupNotifications[i];

            if (notification.notificationVisibility == MasterNotification.MasterNotificationVisibility.Days
                && notification.timeEnding != string.Empty)
            {
                System.DateTime now = Helpers.GetTimeFromString(time);

                // An ending at or before now counts as expired. An ending of 10:00:00 against a
                // now of 10:00:05 gives -5 seconds, so it is cleared.
                if (Helpers.GetTimeFromString(notification.timeEnding).Subtract(now).TotalSeconds <= 0d)
                {
                    notification.timeEnding = string.Empty;
                }
            }
        }

        OpenMasterPopup();
    }

    /// <summary>
    /// Plays the slide-out tween and shows main at once. The popup panel itself is not deactivated
    /// here.
    /// </summary>
    private void CloseMasterPopup()
    {
        if (Helpers.DataCont.useAnnoyingAds)
        {
            ClickCounter++;
        }

        twnMasterNotificationPopupsContentSlideOut.Play();
        pnlMain.SetActive(true);
    }

    /// <summary>
    /// Opens the rate-us prompt at most once per session, and only when the session number is a
    /// multiple of ratingSessions and the player never chose "never".
    /// </summary>
    private void CheckRateUs()
    {
        if (!Helpers.DataCont.useRateUs)
        {
            return;
        }

        bool neverRate = false;

        if (PlayerPrefs.HasKey("RateNever"))
        {
            neverRate = PlayerPrefs.GetInt("RateNever") != 0;
        }
        else
        {
            // Stores 0 the first time so the key exists from then on, which means "never" has not
            // been chosen.
            PlayerPrefs.SetInt("RateNever", 0);
        }

        // ratingSessions must be nonzero. With a value of 4 the prompt can appear in sessions 4,
        // 8, 12 and so on.
        if (!neverRate
            && Constants.CURRENT_SESSION % Helpers.DataCont.ratingSessions == 0
            && !Constants.RATE_US_SHOWN_FOR_THIS_SESSION)
        {
            OpenRateUs();
        }
    }

    private void OpenRateUs()
    {
        pnlRateUs.SetActive(true);
        // Clears the out-tween subscribers so each opening starts with one hide handler. The URL
        // handler added by an earlier RateUsRate is removed here as well.
        twnRateContainerOut.ClearAllEventSubscribers();
        twnRateContainerOut.onTweenFinished += () => pnlRateUs.SetActive(false);
        twnRateContainerIn.Play();
        // Flagged on opening, so a second CheckRateUs in the same session skips the prompt.
        Constants.RATE_US_SHOWN_FOR_THIS_SESSION = true;
        GameAnalytics.NewDesignEvent("UI:Marketing:RateUs shown");
    }

    private void CloseRateUs()
    {
        if (Helpers.DataCont.useAnnoyingAds)
        {
            ClickCounter++;
        }

        twnRateContainerOut.Play();
    }

    /// <summary>
    /// Amazon and Google Play are found by this app's bundle identifier, the Apple store by the
    /// configured numeric store ID. Any other platform opens nothing.
    /// </summary>
    private void OpenRateUsURL()
    {
        switch (Helpers.DataCont.ratingPlatform)
        {
            case DataContainer.RatingPlatform.Amazon:
                Application.OpenURL("amzn://apps/android?p=" + Application.bundleIdentifier);
                break;
            case DataContainer.RatingPlatform.AppleStore:
                Application.OpenURL("itms-apps://itunes.apple.com/app/id" + Helpers.DataCont.ratingAppleStoreID);
                break;
            case DataContainer.RatingPlatform.GooglePlay:
                Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
                break;
        }
    }

    private void RateUsRate()
    {
        // Subscribed before CloseRateUs plays the out tween, so the store opens only after the
        // prompt has finished sliding away.
        twnRateContainerOut.onTweenFinished += () => OpenRateUsURL();
        CloseRateUs();
        GameAnalytics.NewDesignEvent("UI:Marketing:RateUs Rate");
    }

    private void RateUsLater()
    {
        // With useAnnoyingAds on, this press raises ClickCounter twice, once here and once inside
        // CloseRateUs. RateUsNever does the same.
        if (Helpers.DataCont.useAnnoyingAds)
        {
            ClickCounter++;
        }

        CloseRateUs();
        GameAnalytics.NewDesignEvent("UI:Marketing:RateUs Later");
    }

    private void RateUsNever()
    {
        // Saving 1 makes CheckRateUs skip the prompt in every later session.
        PlayerPrefs.SetInt("RateNever", 1);

        if (Helpers.DataCont.useAnnoyingAds)
        {
            ClickCounter++;
        }

        CloseRateUs();
        GameAnalytics.NewDesignEvent("UI:Marketing:RateUs Never");
    }

    private void SetFacebookVisibility()
    {
        btnFacebook.gameObject.SetActive(Helpers.DataCont.useFacebook);
    }

    /// <summary>
    /// Turns the hunter mode on or off depending on whether the charactersData asset lists any
    /// monsters; it does nothing when the game has no monsters at all.
    /// </summary>
    private void SetTrophiesFromMonsterList()
    {
        if (!Helpers.DataCont.hasMonsters)
        {
            return;
        }

        Characters characters = Resources.Load<Characters>("charactersData");

        // A missing asset, a null list and an empty list all lead to hunter = false.
        if (characters != null && characters.allMonstersAvailable != null && characters.allMonstersAvailable.Count > 0)
        {
            Helpers.DataCont.SetModTypeValue(ModType.hunter, true);
            Debug.LogError("Hunter = true. Count: " + characters.allMonstersAvailable.Count);
            return;
        }

        Helpers.DataCont.SetModTypeValue(ModType.hunter, false);
        Debug.LogError("Hunter = false. Count: 0");
    }

    /// <summary>
    /// Fills the achievement toast and restarts its animation, so a second achievement arriving
    /// during a run starts the toast over again.
    /// </summary>
    public void DisplayAchievement(string name, string description, string imagePath, int points)
    {
        txtAchievementDisplayName.text        = name;
        txtAchievementDisplayDescription.text = description;
        imgAchievementDisplay.texture         = Resources.Load<Texture2D>(imagePath);
        txtAchievementDisplayPoints.text      = points.ToString();

        StopAchievementsDisplayAnimation();
        // Started by name so that StopCoroutine with the same string in
        // StopAchievementsDisplayAnimation can stop it; Unity stops only string-started coroutines
        // that way.
        StartCoroutine("AnimateAchievementDisplay");
    }

    /// <summary>
    /// Runs for about 3.9 seconds: a 1 second slide-in, a 0.2 second pulse up, a 0.2 second pulse
    /// down, a 2 second hold and a 0.5 second slide-out. The toast's value moves between minValue
    /// and maxValue.
    /// </summary>
    private IEnumerator AnimateAchievementDisplay()
    {
        Transform imageTransform = imgAchievementDisplay.transform;
        Vector3   bigScale       = new Vector3(1.2f, 1.2f, 1.2f);

        // Slide the panel in while the badge spins and grows.
        float timer = 0f;
        float time  = 1f;
        pnlAchievementDisplay.value = pnlAchievementDisplay.minValue;

        while (timer < time)
        {
            float progress = timer / time;
            pnlAchievementDisplay.value     = Mathf.Lerp(pnlAchievementDisplay.minValue, pnlAchievementDisplay.maxValue, progress);
            // 1440 degrees is four full turns over the first second, ending at a rotation that
            // looks the same as zero.
            imageTransform.localEulerAngles = Vector3.Lerp(Vector3.zero, new Vector3(0f, 0f, 1440f), progress);
            imageTransform.localScale       = Vector3.Lerp(Vector3.zero, Vector3.one, progress);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // Each loop stops on the last frame before progress reaches 1, so the end values are set
        // here explicitly.
        pnlAchievementDisplay.value     = pnlAchievementDisplay.maxValue;
        imageTransform.localEulerAngles = Vector3.zero;
        imageTransform.localScale       = Vector3.one;

        // Short pulse of the badge.
        timer = 0f;
        time  = 0.2f;

        while (timer < time)
        {
            imageTransform.localScale = Vector3.Lerp(Vector3.one, bigScale, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        imageTransform.localScale = bigScale;

        timer = 0f;
        time  = 0.2f;

        while (timer < time)
        {
            imageTransform.localScale = Vector3.Lerp(bigScale, Vector3.one, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        imageTransform.localScale = Vector3.one;

        yield return new WaitForSeconds(2f);

        // Slide the panel back out.
        timer = 0f;
        time  = 0.5f;

        while (timer < time)
        {
            pnlAchievementDisplay.value = Mathf.Lerp(pnlAchievementDisplay.maxValue, pnlAchievementDisplay.minValue, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        pnlAchievementDisplay.value = pnlAchievementDisplay.minValue;
    }

    /// <summary>
    /// Resets only the toast's value. The badge's rotation and scale are overwritten on the first
    /// frame of the next run.
    /// </summary>
    private void StopAchievementsDisplayAnimation()
    {
        pnlAchievementDisplay.value = pnlAchievementDisplay.minValue;
        StopCoroutine("AnimateAchievementDisplay");
    }

    /// <summary>
    /// While canMoveMaps is false, a press is dropped and EnableMoveMaps is scheduled for 0.5
    /// seconds later. Each dropped press schedules one more call. The other slide methods follow
    /// this pattern with their own flags.
    /// </summary>
    public void SlideGameModeRight()
    {
        if (!canMoveMaps)
        {
            Invoke("EnableMoveMaps", 0.5f);
            return;
        }

        SimpleSlideshow slideshow = coverflowGameModes.GetComponent<SimpleSlideshow>();
        slideshow.Next();
    }

    public void SlideGameModeLeft()
    {
        if (!canMoveMaps)
        {
            Invoke("EnableMoveMaps", 0.5f);
            return;
        }

        SimpleSlideshow slideshow = coverflowGameModes.GetComponent<SimpleSlideshow>();
        slideshow.Prev();
    }

    public void SlideMapRight()
    {
        if (!canMoveMaps)
        {
            Invoke("EnableMoveMaps", 0.5f);
            return;
        }

        SimpleSlideshow slideshow = coverflowMaps.GetComponent<SimpleSlideshow>();
        slideshow.Next();
    }

    public void SlideMapLeft()
    {
        if (!canMoveMaps)
        {
            Invoke("EnableMoveMaps", 0.5f);
            return;
        }

        SimpleSlideshow slideshow = coverflowMaps.GetComponent<SimpleSlideshow>();
        slideshow.Prev();
    }

    /// <summary>
    /// Weapons use their own flag, canMoveWeapons, so locking the map carousels does not lock this
    /// one.
    /// </summary>
    public void SlideWeaponRight()
    {
        if (!canMoveWeapons)
        {
            Invoke("EnableMoveWeapons", 0.5f);
            return;
        }

        SimpleSlideshow slideshow = pnlScrollerGuns.GetComponent<SimpleSlideshow>();
        slideshow.Next();
    }

    public void SlideWeaponLeft()
    {
        if (!canMoveWeapons)
        {
            Invoke("EnableMoveWeapons", 0.5f);
            return;
        }

        SimpleSlideshow slideshow = pnlScrollerGuns.GetComponent<SimpleSlideshow>();
        slideshow.Prev();
    }

    public void SlideMapSinglePlayerRight()
    {
        if (!canMoveMapsSP)
        {
            Invoke("EnableMoveMapsSP", 0.5f);
            return;
        }

        SimpleSlideshow slideshow = coverflowMapsSurvival.GetComponent<SimpleSlideshow>();
        slideshow.Next();
    }

    public void SlideMapSinglePlayerLeft()
    {
        if (!canMoveMapsSP)
        {
            Invoke("EnableMoveMapsSP", 0.5f);
            return;
        }

        SimpleSlideshow slideshow = coverflowMapsSurvival.GetComponent<SimpleSlideshow>();
        slideshow.Prev();
    }

    /// <summary>
    /// Loads the game type's particle prefab, places a copy under pnlParticles and sets its local
    /// position to 84.77 on z. The loaded prefab must exist, because it is instantiated without a
    /// null check.
    /// </summary>
    private void MakeParticles()
    {
        GameObject particles = Resources.Load("Particles/" + Helpers.DataCont.gameType.ParticlePrefabPath) as GameObject;
        particles = (GameObject)Instantiate(particles, Vector3.zero, Quaternion.identity);
        particles.transform.parent        = pnlParticles.transform;
        particles.transform.localPosition = new Vector3(0f, 0f, 84.77f);
    }

    /// <summary>
    /// Turns a stored panel name into the calls that open that panel. "Multiplayer" and
    /// "GameModesFromMain" take the same path, and unknown names do nothing.
    /// </summary>
    private void GoToPanel(string panel)
    {
        switch (panel)
        {
            case "Multiplayer":
                MainFromAvatar();
                GameModesFromMain();
                break;
            case "GameModesFromMain":
                MainFromAvatar();
                GameModesFromMain();
                break;
            case "Survival":
                MainFromAvatar();
                SurvivalFromMainMenu();
                break;
            case "Campaign":
                StartCampaign();
                break;
        }
    }

    private void EnableMoveWeapons()
    {
        canMoveWeapons = true;
    }

    private void EnableMoveMaps()
    {
        canMoveMaps = true;
    }

    private void EnableMoveMapsSP()
    {
        canMoveMapsSP = true;
    }

    /// <summary>
    /// Puts the game type's GUI particle under the "Placeholder" child of "ParticlesFor2D",
    /// creating the root from a prefab when it cannot be found.
    /// </summary>
    private void SetupGUIParticles()
    {
        string     particleName   = Helpers.DataCont.gameType.GuiParticle;
        GameObject particlesRoot  = GameObject.Find("ParticlesFor2D");
        Transform  placeholder    = particlesRoot != null ? particlesRoot.transform.Find("Placeholder") : null;
        GameObject particlePrefab = Resources.Load("GUIElements/" + particleName) as GameObject;

        if (placeholder == null)
        {
            // In this case the parent becomes the new instance's root transform, not a child named
            // Placeholder inside it.
            placeholder = ((GameObject)Instantiate(Resources.Load("GUIElements/ParticlesFor2D"), Vector3.zero, Quaternion.identity)).transform;
        }

        if (particlePrefab != null)
        {
            GameObject particle = (GameObject)Instantiate(particlePrefab, Vector3.zero, Quaternion.identity);
            particle.transform.parent        = placeholder;
            particle.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Rebuilds both map carousels from the map list. Each map gets one card in the multiplayer
    /// container and one in the survival container, in list order.
    /// </summary>
    private void GenerateMaps()
    {
        Transform  multiplayerTables = mainpage.Find("pnlMultiplayer/TablesContainer/TablesSmallContainer/TablesG").transform;
        Transform  survivalTables    = mainpage.Find("pnlSurvival/TablesContainer/TablesSmallContainer/Tables").transform;
        GameObject mapPrefab         = Resources.Load("UGUIPrefabs/SwipePrefabUGUI") as GameObject;

        // Old cards are removed first, so calling this again leaves one card per map rather than
        // adding duplicates.
        Helpers.DestroyAllChildrenFromTransform(multiplayerTables, false);
        Helpers.DestroyAllChildrenFromTransform(survivalTables, false);

        for (int i = 0; i < Helpers.DataCont.allMapsForGame.MapsForGame.Count; i++)
        {
            SetupOneMap(mapPrefab, Helpers.DataCont.allMapsForGame.MapsForGame[i], multiplayerTables);
            SetupOneMap(mapPrefab, Helpers.DataCont.allMapsForGame.MapsForGame[i], survivalTables);
        }
    }

    /// <summary>
    /// Creates and fills one map card: name, texture, size and environment labels, plus a locked
    /// overlay that binds its button to this component with "BuyMap" while the map is locked.
    /// </summary>
    private void SetupOneMap(GameObject prefab, Map m, Transform m_parent)
    {
        GameObject mapItem = Instantiate<GameObject>(prefab);
        mapItem.transform.parent = m_parent.transform;
        mapItem.name             = m.Name;
        mapItem.transform.Find("MapName").GetComponent<TextMeshProUGUI>().text = m.mapName;
        mapItem.transform.Find("MapTexture").GetComponent<RawImage>().texture  = Resources.Load<Texture>(m.TexturePath);
        mapItem.transform.localScale = Vector3.one;

        GameObject lockedPanel = mapItem.transform.Find("pnlLocked").gameObject;
        // Sets only the world z to 0 and keeps the overlay's x and y.
        lockedPanel.transform.position = new Vector3(lockedPanel.transform.position.x, lockedPanel.transform.position.y, 0f);

        EventBinderDefaultGUI lockedBinder   = lockedPanel.transform.Find("bntLocked").GetComponent<EventBinderDefaultGUI>();
        TextMeshProUGUI       lblPrice       = lockedPanel.transform.Find("lblPrice").GetComponent<TextMeshProUGUI>();
        // Size and environment labels are siblings of the overlay, found through its parent, which
        // is the card itself.
        TextMeshProUGUI       lblSize        = lockedPanel.transform.parent.Find("lblSize").GetComponent<TextMeshProUGUI>();
        TextMeshProUGUI       lblEnvironment = lockedPanel.transform.parent.Find("lblEnvironment").GetComponent<TextMeshProUGUI>();

        lblSize.text        = m.Size.ToString();
        lblEnvironment.text = m.Environment.ToString();

        if (!m.Unlocked)
        {
            lockedPanel.SetActive(true);
            lockedBinder.comp  = this;
            lockedBinder.mName = "BuyMap";
            lblPrice.text      = 30.ToString();
        }
        else
        {
            lockedPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the game-mode carousel, calling SetGameModesForGame before allGameModesForGame is
    /// read.
    /// </summary>
    private void GenerateGameModes()
    {
        Transform  gameModeTables = mainpage.Find("pnlGameModes/TablesContainer/TablesSmallContainer/TablesG").transform;
        GameObject gameModePrefab = Resources.Load("UGUIPrefabs/SwipePrefabGameModeUGUI") as GameObject;

        Helpers.DestroyAllChildrenFromTransform(gameModeTables, false);
        Helpers.DataCont.SetGameModesForGame();

        for (int i = 0; i < Helpers.DataCont.allGameModesForGame.Count; i++)
        {
            SetupOneGameMode(gameModePrefab, Helpers.DataCont.allGameModesForGame[i], gameModeTables);
        }
    }

    private void SetupOneGameMode(GameObject prefab, GameMode m, Transform m_parent)
    {
        GameObject modeItem = Instantiate<GameObject>(prefab);
        modeItem.transform.parent = m_parent.transform;
        modeItem.name             = m.display_Name;
        modeItem.transform.Find("mask/MapTexture").GetComponent<Image>().sprite = Resources.Load<Sprite>(m.display_Path);
        modeItem.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// When CheckPlayerName fails, "Campaign" is stored in goToPanel, matching the GoToPanel case
    /// that starts the campaign.
    /// </summary>
    public void OpenCampaignPanel()
    {
        if (CheckPlayerName())
        {
            cm.Play();
            StartCampaign();
        }
        else
        {
            goToPanel = "Campaign";
        }
    }

    /// <summary>
    /// Hides the other menu panels and starts the map animation. When no campaign game mode exists,
    /// the campaign panel stays hidden, so only the map background change and the animation remain.
    /// </summary>
    private void StartCampaign()
    {
        cm.Play();
        pnlMain.SetActive(false);
        SetChestVisibility();
        pnlAvatar.SetActive(false);
        HideAvatar();
        pnlOptions.SetActive(false);
        pnlMultiplayer.SetActive(false);
        pnlLeaderBoard.SetActive(false);

        if (Helpers.DataCont.HasSomeGameMode(ModType.campaign))
        {
            pnlCampaign.SetActive(true);
        }

        backgroundFront.SetActive(false);
        AnimateCikica();
    }

    /// <summary>
    /// clevel must be a valid index into allCampaigne. A map position of -1 means the map was not
    /// found and nothing happens. Otherwise the scene at build index position + 1 is loaded, for
    /// example position 0 loads scene 1.
    /// </summary>
    public void StartCambaignLevel(int clevel)
    {
        int mapPosition = Helpers.DataCont.GetPosForMapID(Helpers.DataCont.allCampaigne[clevel].MapID);

        if (mapPosition > -1)
        {
            Helpers.DataCont.nodeIDCurrent = clevel;
            Constants.IS_SINGLE_PLAYER = true;
            Constants.GAMEMODE         = ModType.campaign;
            SceneManager.LoadScene(mapPosition + 1);
        }
    }

    /// <summary>
    /// Shows the fog mask for the current node, with node 2 loading "Campaign/MASKE/3MASKE". From
    /// node 1 on, it then moves the marker along splinePaths[node - 1] over 5 seconds.
    /// </summary>
    private IEnumerator CAnimateCikica()
    {
        Debug.LogError("NodeIDCurrent " + Helpers.DataCont.nodeIDCurrent);
        fogMask.sprite = Resources.Load<Sprite>("Campaign/MASKE/" + (Helpers.DataCont.nodeIDCurrent + 1) + "MASKE");

        if (Helpers.DataCont.nodeIDCurrent == 0)
        {
            yield break;
        }

        float timer = 0f;
        float time  = 5f;

        while (timer < time)
        {
            // The loop never sets an end point afterwards, so the marker stops at the sample from
            // the last frame before 5 seconds, just short of the path's end.
            splineCikica.transform.position = splinePaths[Helpers.DataCont.nodeIDCurrent - 1].GetPointAt(timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Stops any running copy first, so only one animation moves the marker at a time.
    /// </summary>
    private void AnimateCikica()
    {
        StopCoroutine("CAnimateCikica");
        StartCoroutine("CAnimateCikica");
    }

    /// <summary>
    /// Closing hides the panel and clears one reward key. Opening rebinds Close and sets up the
    /// watch button for the configured reward type: Exp shows the top gun's experience, Coins shows
    /// the amount and multiplier.
    /// </summary>
    public void OpenDoublePricePanel(bool open, int amount = 5)
    {
        pnlDoublePrice.SetActive(open);

        if (!open)
        {
            DeletePlayerPrefsForVideoReward();
            return;
        }

        Button btnClose = pnlDoublePrice.transform.Find("pnlDoublePrice/btnClose").GetComponent<Button>();
        // Listeners are cleared on every opening so repeated openings do not stack Close handlers.
        btnClose.onClick.RemoveAllListeners();
        btnClose.onClick.AddListener(() => OpenDoublePricePanel(false, 5));

        VideoReward btnWatch = pnlDoublePrice.transform.Find("pnlDoublePrice/btnWatch").GetComponent<VideoReward>();

        if (btnWatch != null)
        {
            btnWatch.canChange = true;
            btnWatch.type      = Helpers.DataCont.videoRewardType;

            if (Helpers.DataCont.videoRewardType == videoReward.Exp)
            {
                PopulateDoublePriceGunInfo();
            }
            else if (Helpers.DataCont.videoRewardType == videoReward.Coins)
            {
                btnWatch.amount = amount;
                btnWatch.times  = Helpers.DataCont.times;
                DisplayCoinsRewardInfo(amount, Helpers.DataCont.times);
            }
        }
    }

    /// <summary>
    /// Reads "GunWithMostKills" stored as "id;exp". For "12;340" it shows gun 12 and the label
    /// "(340) x2". A missing key or an unknown gun id leaves the labels unchanged. A non-numeric id
    /// makes int.Parse throw.
    /// </summary>
    private void PopulateDoublePriceGunInfo()
    {
        string gunData = PlayerPrefs.GetString("GunWithMostKills");

        if (string.IsNullOrEmpty(gunData))
        {
            return;
        }

        string[] gunParts = gunData.Split(';');
        GunClass gun      = GunDefinition.FindMyByID(int.Parse(gunParts[0]));

        if (gun == null)
        {
            return;
        }

        TextMeshProUGUI lblGunName = pnlDoublePrice.transform.Find("pnlDoublePrice/lblGunName").GetComponent<TextMeshProUGUI>();
        TextMeshProUGUI lblExp     = pnlDoublePrice.transform.Find("pnlDoublePrice/lblExp").GetComponent<TextMeshProUGUI>();
        RawImage        imgGun     = pnlDoublePrice.transform.Find("pnlDoublePrice/imgGun").GetComponent<RawImage>();
        GameObject      imgCoin    = pnlDoublePrice.transform.Find("pnlDoublePrice/imgCoin").gameObject;

        // The coin image is hidden here and the gun image in the coins variant, so the shared
        // panel shows one icon per reward type.
        imgCoin.SetActive(false);
        lblGunName.text = "Watch video and make double your " + gun.Name + " expirience!";
        lblExp.text     = "(" + gunParts[1] + ") x2";
        imgGun.texture  = Resources.Load<Texture>(gun.PathToIcon);
    }

    private void DisplayCoinsRewardInfo(int amount, int times)
    {
        TextMeshProUGUI lblGunName = pnlDoublePrice.transform.Find("pnlDoublePrice/lblGunName").GetComponent<TextMeshProUGUI>();
        TextMeshProUGUI lblExp     = pnlDoublePrice.transform.Find("pnlDoublePrice/lblExp").GetComponent<TextMeshProUGUI>();
        Image           imgCoin    = pnlDoublePrice.transform.Find("pnlDoublePrice/imgCoin").GetComponent<Image>();
        GameObject      imgGun     = pnlDoublePrice.transform.Find("pnlDoublePrice/imgGun").gameObject;

        imgGun.SetActive(false);
        lblGunName.text = "Make double of collected coins!";
        // For amount 5 and times 2 the label reads "( 5 ) x2".
        lblExp.text     = "( " + amount + " ) x" + times;
        imgCoin.sprite  = Resources.Load<Sprite>("Inapp/Coins 3");
    }

    private void GoToCoinsPanel(GameObject panel)
    {
        panel.SetActive(false);
        CoinsFromMain();
    }

    /// <summary>
    /// Deletes at most one key per call. When both exist, "GunWithMostKills" is removed and
    /// "CollectedCoins" stays until the next call.
    /// </summary>
    public void DeletePlayerPrefsForVideoReward()
    {
        if (PlayerPrefs.HasKey("GunWithMostKills"))
        {
            PlayerPrefs.DeleteKey("GunWithMostKills");
        }
        else if (PlayerPrefs.HasKey("CollectedCoins"))
        {
            PlayerPrefs.DeleteKey("CollectedCoins");
        }
    }

    /// <summary>
    /// In Hide-and-Seek mode only, this hides the shop, achievement and trophy buttons, turns off
    /// chests and hides the team-deathmatch card.
    /// </summary>
    private void SetupHnSGUI()
    {
        if (Constants.GAMEMODE != ModType.HnS)
        {
            return;
        }

        pnlMain.transform.Find("btnShop").gameObject.SetActive(false);
        pnlMain.transform.Find("btnAchivement").gameObject.SetActive(false);
        btnTrophyRoom.gameObject.SetActive(false);
        Helpers.DataCont.useChest = false;
        pnlMultiplayer.transform.Find("pnlTeamDeath").gameObject.SetActive(false);
    }

    /// <summary>
    /// In Hide-and-Seek mode, hides coin GUI by tag, by the list FindAllCoins fills, and by Image
    /// objects named "CoinSprite". The tag and type searches reach only objects that are active at
    /// call time.
    /// </summary>
    private void TurnOffAllCoinButtons()
    {
        if (Constants.GAMEMODE != ModType.HnS)
        {
            return;
        }

        GameObject[] nonInAppObjects = GameObject.FindGameObjectsWithTag("GuiNonInApp");

        for (int i = 0; i < nonInAppObjects.Length; i++)
        {
            nonInAppObjects[i].SetActive(false);
        }

        FindAllCoins();

        for (int i = 0; i < allCoinsFromMain.Count; i++)
        {
            allCoinsFromMain[i].gameObject.SetActive(false);
        }

        Image[] images = FindObjectsOfType<Image>();

        for (int i = 0; i < images.Length; i++)
        {
            if (images[i].gameObject.name == "CoinSprite")
            {
                images[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides first and shows second, so an object listed in both arrays ends up active.
    /// </summary>
    private void ChangePanelState(GameObject[] hide, GameObject[] show)
    {
        for (int i = 0; i < hide.Length; i++)
        {
            hide[i].SetActive(false);
        }

        for (int i = 0; i < show.Length; i++)
        {
            show[i].SetActive(true);
        }
    }
}
