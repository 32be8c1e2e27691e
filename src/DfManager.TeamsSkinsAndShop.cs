/*
 * Runs the menu side of DfManager. It switches between the main, coins, shop, avatar, multiplayer,
 * survival, team and "our games" panels, sets player and enemy counts, cycles skins, shows tinted
 * notifications, fills the leaderboard and handles login. Each panel change is a pair of SetActive
 * calls, so every "XFromY" handler undoes exactly what its partner "YFromX" did. The coins panel
 * can be opened from several panels and shows only the back button that matches the panel it came
 * from. Shared state includes numSkin, maxPlayers, maxEnemies, LoggedIn and ClickCounter, plus
 * static Constants fields that other code reads. OurGamesReferences must run before the our-games
 * handlers, because it fills the fields they use.
 */
using System.Collections.Generic;
using Vexe.Runtime.Types;
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using P31RestKit;
using Newtonsoft.Json;
using InControl;
using GameAnalyticsSDK;
using UnityEngine.SceneManagement;

public partial class DfManager : MonoBehaviour {

    /// <summary>
    /// Turns the panel the player object sits under into a team code. If the player is under none
    /// of the three team panels, Constants.TEAM_PLAYER keeps its previous value.
    /// </summary>
    private void CheckTeam() {

        if (player.transform.parent == spnlBlueTeam.transform) {
            Constants.TEAM_PLAYER = (int)DataContainer.Team.TEAM_BLUE;
        }

        if (player.transform.parent == spnlRedTeam.transform) {
            Constants.TEAM_PLAYER = (int)DataContainer.Team.TEAM_RED;
        }

        if (player.transform.parent == spnlNeutralTeam.transform) {
            Constants.TEAM_PLAYER = (int)DataContainer.Team.TEAM_NEUTRAL;
        }

    }

    /// <summary>
    /// Destroys the player object only when it is parented to one of the three team panels.
    /// Otherwise the object is left alone.
    /// </summary>
    private void ClearTeamPanels() {

        if (player.transform.parent == spnlNeutralTeam.transform) {
            Destroy(player.gameObject);
        }

        if (player.transform.parent == spnlBlueTeam.transform) {
            Destroy(player.gameObject);
        }

        if (player.transform.parent == spnlRedTeam.transform) {
            Destroy(player.gameObject);
        }

        
    }

    /// <summary>
    /// Steps by two and stays within 2..10. Starting from the reset value 6, one press gives 8 and
    /// the next gives 10; at 10 the guard fails and nothing changes. The text box is refreshed even
    /// when the value did not change.
    /// </summary>
    public void IncreasePlayers() {

        cm.Play();

        if (maxPlayers >= 2 && maxPlayers < 10) {

            maxPlayers = maxPlayers + 2;
            Constants.NUMBER_OF_ENEMIES = maxPlayers;
        }

        maxPlayersTexBox.text = maxPlayers.ToString();

    }

    /// <summary>
    /// Mirror of IncreasePlayers. From 6 a press gives 4 and then 2; at 2 the guard stops any
    /// further decrease. Values outside 2..10 are never moved back into range here.
    /// </summary>
    public void DecreasePlayers() {

        cm.Play();

        if (maxPlayers > 2 && maxPlayers <= 10) {

            maxPlayers = maxPlayers - 2;
            Constants.NUMBER_OF_ENEMIES = maxPlayers;
        }

        maxPlayersTexBox.text = maxPlayers.ToString();

    }

    /// <summary>
    /// Steps by one within 2..10, for example 9 becomes 10 and then stays at 10.
    /// </summary>
    public void IncreaseEnemies() {

        cm.Play();

        if (maxEnemies >= 2 && maxEnemies < 10) {
            maxEnemies = maxEnemies + 1;
            Constants.NUMBER_OF_ENEMIES = maxEnemies;
        }

        maxEnemiesTexBox.text = maxEnemies.ToString();

    }

    /// <summary>
    /// Steps by one down to a floor of 2, for example 3 becomes 2 and then stays at 2.
    /// </summary>
    public void DecreaseEnemies() {

        cm.Play();

        if (maxEnemies > 2 && maxEnemies <= 10) {
            maxEnemies = maxEnemies - 1;
            Constants.NUMBER_OF_ENEMIES = maxEnemies;
        }

        maxEnemiesTexBox.text = maxEnemies.ToString();

    }

    /// <summary>
    /// Unity's Destroy only takes effect at the end of the frame. Detaching each child first makes
    /// childCount drop right away, so the loop ends; without SetParent(null), GetChild(0) would
    /// keep returning the same child forever.
    /// </summary>
    private void ClearListGlobal() {
        while (scrollPanelGlobal.childCount > 0) {

            Transform trans = scrollPanelGlobal.GetChild(0);
            trans.SetParent(null);
            Destroy(trans.gameObject);
        }
    }

    /// <summary>
    /// Same detach-then-destroy loop as ClearListGlobal, applied to the local room list.
    /// </summary>
    private void ClearListLocal() {
        while (scrollPanelLocal.childCount > 0) {

            Transform trans = scrollPanelLocal.GetChild(0);
            trans.SetParent(null);
            Destroy(trans.gameObject);
        }
    }

    /// <summary>
    /// Fills the name box only when a non-empty name is stored, since GetString returns an empty
    /// string for a missing key. It then refreshes the kill labels, shows the avatar and applies
    /// the current skin.
    /// </summary>
    private void SearchForAvatar() {
        
        if (PlayerPrefs.GetString("playerName") != string.Empty) {

            playerNameTextBox.text = PlayerPrefs.GetString("playerName");
        }

        SetRankingOnAvatarPanel();

        avatar.SetActive(true);

        SetSkin();

    }

    /// <summary>
    /// Enemy kills come from PlayerPrefs and read 0 when the key is absent. Player kills come from
    /// the achievement tracker for KillsPlayers with argument 4.
    /// </summary>
    private void SetRankingOnAvatarPanel() {

        int playerAndEnemiesKills = PlayerPrefs.GetInt("allEnemiesKills");
        int playerKills = 0;
        playerKills = Achivements.singleton.GetAchivementTracker(Achivements.AchievementType.KillsPlayers, 4);

        lblkillsEnemiesValue.text = playerAndEnemiesKills.ToString();
        lblkillsPlayersValue.text = playerKills.ToString();
    }
    
    /// <summary>
    /// Colours the label green or red. The label's tween runs from that colour with alpha 0 to the
    /// opaque colour, so the text fades in. Both tweens start only after the panel is active.
    /// </summary>
    public void GlobalNotification(string message, bool good) {

        BGTween bgn = pnlGlobalNotification.GetComponent<BGTween>();
        BGTween tx = lblGNotificationText.GetComponent<BGTween>();

        if (good) {
            lblGNotificationText.color = Color.green;
            Color tempColor = Color.green;
            tempColor.a = 0.0f;
            tx.colorValueStart = tempColor;
            tx.colorValueEnd = Color.green;
        } else {
            lblGNotificationText.color = Color.red;
            Color tempColor = Color.red;
            tempColor.a = 0.0f;
            tx.colorValueStart = tempColor;
            tx.colorValueEnd = Color.red;
        }

        lblGNotificationText.text = message;
        pnlGlobalNotification.SetActive(true);
        bgn.Play();
        tx.Play();
    }

    /// <summary>
    /// Enables the GridChildrenScaler on all three team panels before the team panel is shown.
    /// </summary>
    public void OpenTeamPanel() {

        GridChildrenScaler grdChildNeutralTeam = spnlNeutralTeam.GetComponent<GridChildrenScaler>();
        GridChildrenScaler grdChildRedTeam = spnlRedTeam.GetComponent<GridChildrenScaler>();
        GridChildrenScaler grdChildBlueTeam = spnlBlueTeam.GetComponent<GridChildrenScaler>();

        grdChildNeutralTeam.enabled = true;
        grdChildRedTeam.enabled = true;
        grdChildBlueTeam.enabled = true;

        cm.Play();
        pnlGlobalRooms.SetActive(false);
        pnlLocalRooms.SetActive(false);
        pnlMultiplayer.SetActive(false);
        pnlSelectTeam.SetActive(true);

    }
    /// <summary>
    /// Resets the player count to 6, removes the player object from the team panels and calls
    /// Network.Disconnect.
    /// </summary>
    public void LeaveSelectTeam() {

        cm.Play();
        ClearTeamPanels();
        maxPlayersTexBox.text = string.Empty;
        maxPlayers = 6;
        pnlSelectTeam.SetActive(false);
        pnlMultiplayer.SetActive(true);
        Network.Disconnect();

    }

    /// <summary>
    /// Safe to call when no avatar is assigned.
    /// </summary>
    private void HideAvatar() {

        if (avatar != null) {
            avatar.SetActive(false);
        }

    }

    /// <summary>
    /// Has an event-handler signature and ignores sender. Only Skin is set here; numSkin, which
    /// SetSkin reads, is not changed.
    /// </summary>
    public void SkinSelected(System.Object sender, int skinIndex) {
        Skin = skinIndex;
    }
    
    /// <summary>
    /// Has two modes, chosen by Constants.MORE_CHARACTERS. In the first, numSkin indexes
    /// skinMaterial, and that material goes onto every renderer in avatarMeshes. In the second,
    /// numSkin indexes avatars: all avatars are hidden, one is shown, and dragRotator is pointed at
    /// it. numSkin must be a valid index for whichever array is used.
    /// </summary>
    public void SetSkin() {

        if (!Constants.MORE_CHARACTERS) {

            if (avatar != null) {

                foreach (SkinnedMeshRenderer smr in avatarMeshes) {

                    smr.material = skinMaterial[numSkin]; ;

                }

            }
        }
        else {

            foreach (GameObject go in avatars) {

                go.SetActive(false); ;

            }

            avatars[numSkin].SetActive(true);

            if (dragRotator != null) {

                dragRotator.objectToRotate = avatars[numSkin].transform;
            }

        }

    }

    /// <summary>
    /// Moves to the next skin and wraps around: with 4 materials, numSkin 3 becomes 0. In
    /// MORE_CHARACTERS mode the bound is charContainer.allCharactersAvailable.Count. This method
    /// updates numSkin and Skin but does not call SetSkin itself.
    /// </summary>
    public void SkinSelectedIndexUp() {

        if (!Constants.MORE_CHARACTERS) {

            cm.Play();

            if (numSkin < skinMaterial.Length - 1) {

                numSkin = numSkin + 1;
                Skin = numSkin;

            }
            else {

                numSkin = 0;
                Skin = numSkin;

            }
        }
        else {

            cm.Play();

			if (numSkin < charContainer.allCharactersAvailable.Count - 1) {

                numSkin = numSkin + 1;
                Skin = numSkin;

            }
            else {

                numSkin = 0;
                Skin = numSkin;

            }

        }
    }

    /// <summary>
    /// Moves to the previous skin and wraps around the other way: with 4 materials, numSkin 0
    /// becomes 3. With 5 available characters in MORE_CHARACTERS mode, 0 becomes 4.
    /// </summary>
    public void SkinSelectedIndexDown() {


        if (!Constants.MORE_CHARACTERS) {

            cm.Play();

            if (numSkin > 0) {

                numSkin = numSkin - 1;
                Skin = numSkin;

            }
            else {

                numSkin = skinMaterial.Length - 1;
                Skin = numSkin;

            }
        }
        else {

            cm.Play();

            if (numSkin > 0) {

                numSkin = numSkin - 1;
                Skin = numSkin;

            }
            else {

                numSkin = charContainer.allCharactersAvailable.Count - 1;
                Skin = numSkin;

            }

        }

    }

    /// <summary>
    /// Makes the coins panel background fully opaque while keeping its RGB values. Of the five back
    /// buttons only the one that returns to main is shown, and btnEarnMoney is hidden.
    /// </summary>
    public void CoinsFromMain() {

		if (Helpers.DataCont.useAnnoyingAds == true)
		{
			ClickCounter++;
		}
		GameAnalytics.NewDesignEvent("UI:Menu:IAP:IAP_dugme_main");
		cm.Play();
		Image image = pnlCoins.GetComponent<Image>();
		image.color = new Color(image.color.r, image.color.g, image.color.b, 1.0f);
		pnlCoins.SetActive(true);
		pnlMain.SetActive(false);
		SetChestVisibility();

		btnBackAvatarFromCoins.gameObject.SetActive(false);
		btnBackShopFromCoins.gameObject.SetActive(false);
		btnBackMultiplayerFromCoins.gameObject.SetActive(false);
		btnBackSurvivalFromCoins.gameObject.SetActive(false);
		btnBackMainFromCoins.gameObject.SetActive(true);
		btnEarnMoney.gameObject.SetActive(false);

		backgroundFront.SetActive(false);

	}

	/// <summary>
	/// The front background is turned on, then off again at once when the current game type defines
	/// no BackgroundFront.
	/// </summary>
	public void MainFromCoins() {


        if (Helpers.DataCont.useAnnoyingAds == true) {
            ClickCounter++;
        }

        cm.Play();
        pnlCoins.SetActive(false);
        pnlMain.SetActive(true);
        backgroundFront.SetActive(true);
        if (Helpers.DataCont.gameType.BackgroundFront == null) backgroundFront.SetActive(false); 
        SetChestVisibility();

    }

    /// <summary>
    /// Hides the avatar model along with its panel, so it does not show through the coins panel.
    /// </summary>
    public void CoinsFromAvatar() {

        if (Helpers.DataCont.useAnnoyingAds == true) {
            ClickCounter++;
        }

        cm.Play();
        Image image = pnlCoins.GetComponent<Image>();
        image.color = new Color(image.color.r, image.color.g, image.color.b, 1.0f);
        pnlCoins.SetActive(true);
        pnlAvatar.SetActive(false);
        HideAvatar();

        btnBackMainFromCoins.gameObject.SetActive(false);
        btnBackShopFromCoins.gameObject.SetActive(false);
        btnBackMultiplayerFromCoins.gameObject.SetActive(false);
        btnBackSurvivalFromCoins.gameObject.SetActive(false);
        btnBackAvatarFromCoins.gameObject.SetActive(true);
        btnEarnMoney.gameObject.SetActive(false);

    }

    /// <summary>
    /// Calls SearchForAvatar again to reload the name and labels and to show the avatar that
    /// CoinsFromAvatar hid.
    /// </summary>
    public void AvatarFromCoins() {

        if (Helpers.DataCont.useAnnoyingAds == true) {
            ClickCounter++;
        }

        cm.Play();
        pnlCoins.SetActive(false);
        pnlAvatar.SetActive(true);
        SearchForAvatar();
    }

    /// <summary>
    /// Unlike the entries from main and avatar, this entry also enables pnlCoinsScroller.
    /// </summary>
    public void CoinsFromMultiplayer() {

        if (Helpers.DataCont.useAnnoyingAds == true) {
            ClickCounter++;
        }

        cm.Play();
        pnlMultiplayer.SetActive(false);
        Image image = pnlCoins.GetComponent<Image>();
        image.color = new Color(image.color.r, image.color.g, image.color.b, 1.0f);
        pnlCoins.SetActive(true);
        pnlCoinsScroller.enabled = true;
        HideAvatar();

        btnBackMainFromCoins.gameObject.SetActive(false);
        btnBackShopFromCoins.gameObject.SetActive(false);
        btnBackSurvivalFromCoins.gameObject.SetActive(false);
        btnBackAvatarFromCoins.gameObject.SetActive(false);
        btnBackMultiplayerFromCoins.gameObject.SetActive(true);
        btnEarnMoney.gameObject.SetActive(false);

    }

    /// <summary>
    /// Unlike the other return handlers, this one does not increment ClickCounter.
    /// </summary>
    public void MultiplayerFromCoins() {

        cm.Play();
        pnlCoins.SetActive(false);
        pnlMultiplayer.SetActive(true);

    }

    /// <summary>
    /// Same as CoinsFromMultiplayer, but only the back button that returns to survival is shown.
    /// </summary>
    public void CoinsFromSurvival() {

        if (Helpers.DataCont.useAnnoyingAds == true) {
            ClickCounter++;
        }

        cm.Play();
        pnlSurvival.SetActive(false);
        Image image = pnlCoins.GetComponent<Image>();
        image.color = new Color(image.color.r, image.color.g, image.color.b, 1.0f);
        pnlCoins.SetActive(true);
        pnlCoinsScroller.enabled = true;
        HideAvatar();

        btnBackMainFromCoins.gameObject.SetActive(false);
        btnBackShopFromCoins.gameObject.SetActive(false);
        btnBackAvatarFromCoins.gameObject.SetActive(false);
        btnBackMultiplayerFromCoins.gameObject.SetActive(false);
        btnBackSurvivalFromCoins.gameObject.SetActive(true);
        btnEarnMoney.gameObject.SetActive(false);

    }

    /// <summary>
    /// Returns to survival, undoing what CoinsFromSurvival did.
    /// </summary>
    public void SurvivalFromCoins() {

        if (Helpers.DataCont.useAnnoyingAds == true) {
            ClickCounter++;
        }

        cm.Play();
        pnlCoins.SetActive(false);
        pnlSurvival.SetActive(true);

    }

    /// <summary>
    /// Turns off the gun prefab that ShopFromMain turned on, then applies the same front-background
    /// rule as MainFromCoins.
    /// </summary>
    public void MainFromShop() {

        if (Helpers.DataCont.useAnnoyingAds == true) {
            ClickCounter++;
        }

        cm.Play();
        pnlShop.SetActive(false);
        scrollerGuns.SetGunPrefabOnOff(false);
        pnlMain.SetActive(true);
        backgroundFront.SetActive(true);
        if (Helpers.DataCont.gameType.BackgroundFront == null) backgroundFront.SetActive(false);
        SetChestVisibility();

    }

    /// <summary>
    /// Shows the shop's gun prefab and hides the front background while the shop is open.
    /// </summary>
    public void ShopFromMain() {

        if (Helpers.DataCont.useAnnoyingAds == true) {
            ClickCounter++;
        }

		cm.Play();
        pnlMain.SetActive(false);
        SetChestVisibility();
        pnlShop.SetActive(true);
        scrollerGuns.SetGunPrefabOnOff(true);
        backgroundFront.SetActive(false);

}

	/// <summary>
	/// Reopens the shop and switches the gun prefab back on, since CoinsFromShop turned it off.
	/// </summary>
	public void ShopFromCoins() {

        if (Helpers.DataCont.useAnnoyingAds == true) {
            ClickCounter++;
        }

        cm.Play();
        pnlCoins.SetActive(false);
        pnlShop.SetActive(true);
        scrollerGuns.SetGunPrefabOnOff(true);

    }

    /// <summary>
    /// Unlike the other coin entries, this one does not call cm.Play(). Only the back button that
    /// returns to the shop is shown.
    /// </summary>
    public void CoinsFromShop() {

        if (Helpers.DataCont.useAnnoyingAds == true) {
            ClickCounter++;
        }

        Image image = pnlCoins.GetComponent<Image>();
        image.color = new Color(image.color.r, image.color.g, image.color.b, 1.0f);
        pnlShop.SetActive(false);
        scrollerGuns.SetGunPrefabOnOff(false);
        pnlCoins.SetActive(true);

        btnBackMainFromCoins.gameObject.SetActive(false);
        btnBackAvatarFromCoins.gameObject.SetActive(false);
        btnBackMultiplayerFromCoins.gameObject.SetActive(false);
        btnBackSurvivalFromCoins.gameObject.SetActive(false);
        btnBackShopFromCoins.gameObject.SetActive(true);
        btnEarnMoney.gameObject.SetActive(false);
        btnEarnMoney.gameObject.SetActive(false);

    }

    /// <summary>
    /// Adds one row under spnlLeaderboard. The row prefab must have a child named "score". For n =
    /// 3 and nick "Ace", the main text reads "3 - Ace". The row width is set to the panel width
    /// minus 20. The row turns yellow when both the email and the nick match the ones stored in
    /// PlayerPrefs.
    /// </summary>
    public void PopulateLeaderboard(int n, string _score, string _nick, string _email) {

        TextMeshProUGUI control = AddControl<TextMeshProUGUI>(spnlLeaderboard.transform, playerLeaderBoard);
        TextMeshProUGUI controlScore = control.transform.Find("score").GetComponent<TextMeshProUGUI>();

        control.text = string.Format("{0} - {1}", n, _nick);
        controlScore.text = _score;

        Vector2 rectSize = GetRectSize(spnlLeaderboard.GetComponent<RectTransform>());

        ChangeRectSize(control.GetComponent<RectTransform>(), rectSize.x - 20.0f, -1.0f);

        if (_email == PlayerPrefs.GetString("PlayerEmail") && _nick == PlayerPrefs.GetString("playerName")) {
            Color tempColor = Color.white;
            tempColor.a = 0.5f;
            control.color = Color.yellow;
        }

    }

    /// <summary>
    /// Collects the children into a list first and then destroys them from last to first, so the
    /// loop never reads childCount while destroying.
    /// </summary>
    public void ClearListLeaderboard() {

        List<GameObject> children = new List<GameObject>();

        for (int i = 0; i < spnlLeaderboard.transform.childCount; i++) {
            children.Add(spnlLeaderboard.transform.GetChild(i).gameObject);
        }

        int countTransChild = children.Count;

        for (int i = countTransChild - 1; i >= 0; i--) {

            Destroy(children[i]);

        }


    }

    /// <summary>
    /// Empties leaderboardPool before asking AutorizationController for the top ten again.
    /// </summary>
    public void GetTop() {

        cm.Play();
        Helpers.ClearPool(leaderboardPool);
        autorizationController.GetTopTen();
    }

    /// <summary>
    /// Builds a fresh pool of 10 copies of playerLeaderBoard under spnlLeaderboard.
    /// </summary>
    private void SetupTopTen() {

        leaderboardPool = new List<GameObject>();
        Helpers.Pool(playerLeaderBoard, spnlLeaderboard , ref leaderboardPool, 10);

    }

    /// <summary>
    /// Refreshes the local kill labels and then requests the top ten.
    /// </summary>
    private void GetScore() {

        SetRankingOnAvatarPanel();
        autorizationController.GetTopTen();

    }

    /// <summary>
    /// Has two paths, chosen by cbxLogin. The account path needs a valid email and a non-empty
    /// nick, looks up AutorizationController when the field is unset, signs in, stores the nick,
    /// sets LoggedIn to LOGIN and returns to main. The guest path only needs a nick. It sets
    /// LoggedIn to NOLOGIN and goes to goToPanel if one is set, otherwise to main. On any failure,
    /// a red notification is shown and LoggedIn becomes NOLOGIN.
    /// </summary>
    public void LoginNow() {

        cm.Play();
        if (cbxLogin.isOn) {

            if (AutorizationController.IsEmail(txtEmail.text) && txtNick.text != string.Empty) {
                if (!autorizationController) autorizationController = FindObjectOfType(typeof(AutorizationController)) as AutorizationController;
                // A typed password is stored as its hash; the stored hash that IsLoggedIn put back in
                // the box is already one.
                autorizationController.SignIn(txtEmail.text, txtPassword.text, txtPassword.text == PlayerPrefs.GetString("PlayerPassword"));

                if (txtNick.text != string.Empty) {
                    playerName = txtNick.text;
					PlayerPrefs.SetString("playerName", playerName);
				}

                GetScore();

                GlobalNotification("You are good to GO!", true);
                btnBackProfile.enabled = true;
                LoggedIn = (int)DataContainer.LoginFlag.LOGIN;
                MainFromAvatar();

            } else {

                GlobalNotification("You must enter account credentials!", false);
                LoggedIn = (int)DataContainer.LoginFlag.NOLOGIN;

            }

        } else {

            if (txtNick.text != string.Empty) {

                playerName = txtNick.text;
                PlayerPrefs.SetString("playerName", playerName);
                GlobalNotification("You are good to GO!", true);
                btnBackProfile.enabled = true;
                LoggedIn = (int)DataContainer.LoginFlag.NOLOGIN;

                if (String.IsNullOrEmpty(goToPanel)) {

                    MainFromAvatar();
                } else {

                    GoToPanel(goToPanel);
                }

            } else {

                GlobalNotification("Enter your nick name!", false);
                LoggedIn = (int)DataContainer.LoginFlag.NOLOGIN;

            }
        }

    }

    /// <summary>
    /// This and the next three handlers only write the callback name and its arguments to the log
    /// through print.
    /// </summary>
    private void onModuleClosedEvent(string placement) {
        print("onModuleClosed:" + placement);
    }

    private void onModuleFailedEvent(string placement, string error, bool cached) {
        print("onModuleFailed:" + placement + ":" + error + ":" + cached);
    }

    private void onModuleLoadedEvent(string placement) {
        print("onModuleLoaded:" + placement);
    }

    private void onModuleCachedEvent(string placement) {
        print("onModuleCached:" + placement);
    }

    /// <summary>
    /// A completed view adds 5 crystals through the shop. Any other outcome only shows a message.
    /// </summary>
    private void onMediaFinished(bool viewCompleted) {

        if (viewCompleted == true) {

            GlobalNotification("Watching the video successfully, you have got 5 coins!", true);

			Shop shp = GetShop();
			shp.AddCrystals(5);

		} else {

            GlobalNotification("Video wasn't fully watched!", true);

        }
    }

    /// <summary>
    /// Clones the UI camera under the same parent and position with CopyFrom. The original camera
    /// then draws only the left half of the screen (x from 0 to 0.5), and the clone starts at x =
    /// 0.5.
    /// </summary>
    private void CreateVRCamera() {

        Camera cam = pnlMain.transform.parent.FindChild("UI Camera").GetComponent<Camera>();

        GameObject go = new GameObject();
        go.transform.parent = cam.transform.parent;
        go.transform.position = cam.gameObject.transform.position;

        go.AddComponent<Camera>();

        Camera go_cam = go.GetComponent<Camera>();
        go_cam.CopyFrom(cam);

        cam.rect = new Rect(0.0f, 0.0f, 0.5f, 1.0f);
        go_cam.rect = new Rect(0.5f, 0.0f, 1.0f, 1.0f);

    }

    /// <summary>
    /// GameObject.Find only returns active objects, so every object named here must exist and be
    /// active when this runs. Otherwise Find returns null and the chained GetComponent call throws.
    /// </summary>
    private void OurGamesReferences() {

        btnOurGames = GameObject.Find("btnOurGames").GetComponent<Button>();
        ScriptBinder(btnOurGames, gameObject.GetComponent<DfManager>(), "OpenOurGames");
        btnBackFromOurGames = GameObject.Find("btnBackOurGames").GetComponent<Button>();
        ScriptBinder(btnBackFromOurGames, gameObject.GetComponent<DfManager>(), "CloseOurGames");

        pnlOurGames = GameObject.Find("pnlOurGames");
        btnGoToLink = GameObject.Find("btnGoToLink").GetComponent<Button>();
        imgGameIcon = GameObject.Find("imgGameIcon").GetComponent<UnityEngine.UI.Image>();
        lblOurGameTitle = GameObject.Find("lblOurGameTitle").GetComponent<TextMeshProUGUI>();
        lblOurGameDescription = GameObject.Find("lblOurGameDescription").GetComponent<TextMeshProUGUI>();
        btnBackToOurGames = GameObject.Find("btnBackToOurGames").GetComponent<Button>();

        ScriptBinder(btnBackToOurGames, gameObject.GetComponent<DfManager>(), "CloseGamesPreview");
        pnlGamePreview = GameObject.Find("pnlGamePreview");

    }

    /// <summary>
    /// Lays the scroller's children out in a grid of five square cells per row. For a scroller 505
    /// wide, each cell is 505 / 5 - 5 = 96. The fifth child (j = 4) sits at x = 4 * 96 = 384, and
    /// the next child starts a new row at y = -96. Every child needs a Button and at least one
    /// child of its own, because GetChild(0) is called unconditionally.
    /// </summary>
    private void RescaleOurGamesItems() {

        GameObject ourGamesScroller = GameObject.Find("GamesScroller");

        Vector2 sizeRect = GetRectSize(ourGamesScroller.GetComponent<RectTransform>());

        float colum_width = sizeRect.x / 5 - 5.0f;
        float row_height = colum_width;

        int index_colum = 0;
        int index_row = 0;

        for (int j = 0; j < ourGamesScroller.transform.childCount; j++) {

            GameObject controlContainer = ourGamesScroller.transform.GetChild(j).gameObject;
            Button control = (Button)(controlContainer.GetComponent<Button>());
            RawImage controlCheckMark = (RawImage)(controlContainer.transform.GetChild(0).GetComponent<RawImage>());

            ChangeRectSize(control.GetComponent<RectTransform>(), colum_width, row_height);

            int colum = (j + 1);

            // Every fifth item ends a row: it is placed first, and then the row index advances and
            // the column index resets.
            if (colum % 5 == 0) {

                ChangeRectPosition(control.GetComponent<RectTransform>(), index_colum * colum_width, -(index_row * row_height));
                index_row++;
                index_colum = 0;

            } else {

                ChangeRectPosition(control.GetComponent<RectTransform>(), index_colum * colum_width, -(index_row * row_height));
                index_colum++;

            }

            // The first child's RawImage is moved to the cell origin and resized to match the
            // button.
            if (controlCheckMark != null) {

                RectTransform rectCheckMark = controlCheckMark.GetComponent<RectTransform>();

                if (rectCheckMark != null) {

                    ChangeRectPosition(rectCheckMark, 0.0f, 0.0f);

                    if (control != null) {

                        RectTransform colRectTransform = control.GetComponent<RectTransform>();

                        if (colRectTransform != null) {

                            Vector2 sizeRe = GetRectSize(control.GetComponent<RectTransform>());


                            ChangeRectSize(rectCheckMark, sizeRe.x, sizeRe.y);

                        }

                    }
                }

            }

        }

    }

    /// <summary>
    /// Drops all existing listeners, then binds a click that looks up functionName by reflection
    /// only when the click happens. The method must be public and take no parameters. If it is
    /// missing, GetMethod returns null and the click throws; an overloaded name makes GetMethod
    /// throw an ambiguity error.
    /// </summary>
    private void ScriptBinder(Button btn, Component cmp, string functionName) {

        if (btn == null) return;

        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() => {

            Type t = cmp.GetType();
            t.GetMethod(functionName).Invoke(cmp, null);

        });
    }

    /// <summary>
    /// Enables the grid scaler on GamesScroller when the panel opens. GameObject.Find requires
    /// GamesScroller to be active at this point.
    /// </summary>
    public void OpenOurGames() {

        if (Helpers.DataCont.useAnnoyingAds == true) {
            ClickCounter++;
        }

        cm.Play();
        pnlMain.SetActive(false);
        SetChestVisibility();
        pnlOurGames.SetActive(true);
        GridChildrenScaler grdChild = GameObject.Find("GamesScroller").GetComponent<GridChildrenScaler>();
        grdChild.enabled = true;
        backgroundFront.SetActive(false);

    }

    /// <summary>
    /// Reverses OpenOurGames and applies the same front-background rule as MainFromCoins.
    /// </summary>
    public void CloseOurGames() {

        if (Helpers.DataCont.useAnnoyingAds == true) {
            ClickCounter++;
        }

        cm.Play();
        pnlMain.SetActive(true);
        SetChestVisibility();
        pnlOurGames.SetActive(false);
        backgroundFront.SetActive(true);
        if (Helpers.DataCont.gameType.BackgroundFront == null) backgroundFront.SetActive(false);
    }

    /// <summary>
    /// Returns from the preview to the game list.
    /// </summary>
    public void CloseGamesPreview() {

        if (Helpers.DataCont.useAnnoyingAds == true) {
            ClickCounter++;
        }

        cm.Play();
        pnlGamePreview.SetActive(false);
        pnlOurGames.SetActive(true);
    }

    /// <summary>
    /// Binds the button to CallMe on its own BlockGameBinder.
    /// </summary>
    private void EventSubscriber(Button btn) {

        ScriptBinder(btn, btn.gameObject.GetComponent<BlockGameBinder>(), "CallMe");

    }

    /// <summary>
    /// Binds the button to OpenURL on the given component.
    /// </summary>
    private void EventSubscriberURL(Button btn, Component comp) {

        ScriptBinder(btn, comp, "OpenURL");

    }

    /// <summary>
    /// Fills the preview from bg and builds a store URL on bgb for the configured rating platform;
    /// any other platform leaves bgb.url as it was. The link button is bound only when the running
    /// platform has a store id. Otherwise only its label changes, and the listener from an earlier
    /// call stays in place.
    /// </summary>
    public void GameClickHandler(BlockGame bg, BlockGameBinder bgb) {

        cm.Play();
        pnlOurGames.SetActive(false);
        imgGameIcon.sprite = bg.Image;
        lblOurGameTitle.text = bg.Name;
        lblOurGameDescription.text = bg.Description;
        pnlGamePreview.SetActive(true);

        Debug.Log("GameClickHandler -------------------------- bg.Name = " + bg.Name + "  bg.Description = " + bg.Description);

        switch (Helpers.DataCont.ratingPlatform) {
            case DataContainer.RatingPlatform.Amazon:
                bgb.url = "amzn://apps/android?p=" + bg.AndroidBundleStore;
                break;
            case DataContainer.RatingPlatform.AppleStore:
                bgb.url = "itms-apps://itunes.apple.com/app/id" + bg.iTunesStoreLink;
                break;
            case DataContainer.RatingPlatform.GooglePlay:
                bgb.url = "market://details?id=" + bg.AndroidBundleStore;
                break;
            default:
                break;
        }

        if (Application.platform == RuntimePlatform.Android) {

            // On Android, an empty URL or a missing bundle id leaves the button unbound and
            // labelled "iOS Only".
            if (bgb.url == string.Empty || String.IsNullOrEmpty(bg.AndroidBundleStore)) {
                btnGoToLink.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "iOS Only";
            } else {
                EventSubscriberURL(btnGoToLink, bgb);
                btnGoToLink.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Visit Store";
            }

        } else if (Application.platform == RuntimePlatform.IPhonePlayer) {

            if (bgb.url == string.Empty || String.IsNullOrEmpty(bg.iTunesStoreLink)) {
                btnGoToLink.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Android Only";
            } else {
                EventSubscriberURL(btnGoToLink, bgb);
                btnGoToLink.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Visit Store";
            }

        } else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) {
            btnGoToLink.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Not Available in Windows";
        }


    }

    private void RemoveAllLocksForMaps() {

    }

    /// <summary>
    /// Converts the stored seconds to whole minutes. Mathf.RoundToInt rounds halves to the even
    /// number, so 150 s gives 2.5 and shows "2 min".
    /// </summary>
    private void SetPlayerTimePlayed() {

        if (PlayerPrefs.HasKey("myBuildItScore")) {

            float worldTime = PlayerPrefs.GetFloat("myBuildItScore");
            int minutes = Mathf.RoundToInt(worldTime / 60.0f);
            lblrankValue.text = minutes.ToString() + " min";
        } else {
            lblrankValue.text = "---";
        }

    }

    private void ChangeDFButtonImages(Button btn, string newName) {

    }

    private void ReadjustScrollingSideAchivements() {

    }


    //HELPER FUNCTIONS

    public T AddControl<T>(Transform trans, GameObject resource) where T : UnityEngine.Component {

        // The new control is created from resource and then reparented under trans.
        GameObject ctrl = Instantiate(resource) as GameObject;

        Component[] allComs = ctrl.GetComponents(typeof(Component));

        // Assigning transform.parent keeps the control's world position rather than its local
        // layout.
        ctrl.transform.parent = trans;

        // Only an exact type match returns early, so a subclass of T is not found. If nothing
        // matches, the first component is cast to T, and that cast throws when the first component
        // is not a T.
        Component firstCom = allComs[0];

        for (int i = 0; i < allComs.Length; i++) {

            Component com = allComs[i];

            if (com.GetType() == typeof(T)) {

                firstCom = com;
                return (T)firstCom;

            }
        }

        return (T)firstCom;

    }

}
