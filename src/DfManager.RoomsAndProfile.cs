/*
 * Runs the main menu: screen switching, the rank bar, the daily login reward, gun boost expiry and
 * multiplayer room and team setup. GetTimeDate fetches the server time, stores it in PlayerPrefs
 * under "timeAndDateNow" and sets hadResponse, and CheckDaysPlayed, SetBoosterActivated and
 * CheckDaysActivated then read that key. Only CheckDailyPrice waits for the fetch to finish, so
 * the boost methods work from whatever time an earlier fetch stored. For rooms,
 * LocalRoomsFromMultiplayer or GlobalRoomsFromTable fixes the table and mode, the team buttons set
 * Constants.TEAM_PLAYER, and CreateRoomLocal or CreateRoomGlobal checks the form, asks
 * ServerControl for a room and starts the level through StartLevel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System.Net.Mail;
using TMPro;
using UnityEngine.Analytics;
using Newtonsoft.Json;
using P31RestKit;
using GameAnalyticsSDK;

public partial class DfManager : MonoBehaviour
{ 

	/// <summary>
	/// Picks the rank from the AchivementPoints field, not from the parameter, by testing
	/// thresholds from highest to lowest so the first match wins. Each branch shows the rank name
	/// and sprite in two places and names the next rank. Only the top and PRIVATE2 tests use &gt;=,
	/// so a score exactly equal to a middle threshold such as TO_COLONEL falls into the lower
	/// branch and shows Major with Colonel as the next rank.
	/// </summary>
	public void SetRankProgressAchievements(int points)
	{
		// GameObject.Find only returns active objects, so "expBar" must be active in the scene
		// when this runs or the GetComponent call fails.
		Slider barSlider = GameObject.Find ("expBar").GetComponent<Slider>();
		int totalPoints = 0;


		float numberOfPoints1 = 0 , numberOfPoints2 = 0, numberOfPoints3 = 0, numberOfPoints4 = 0, numberOfPoints5 = 0, numberOfPoints6 = 0,numberOfPoints7 = 0,numberOfPoints8 = 0,numberOfPoints9 = 0, numberOfPoints10 = 0;
		string textCurrentRank;
		Sprite spriteCurrentRank;
		if (AchivementPoints >= Constants.TO_GENERAL) {
			textCurrentRank = Constants.TO_GENERAL_STRING;
			lblYourRank.text = textCurrentRank;
			lblCurrentRank.text = textCurrentRank;
			spriteCurrentRank = Resources.Load <Sprite>("Rank/General");
			sprtRank.sprite = spriteCurrentRank;
			sprtRankAchivements.sprite = spriteCurrentRank;
			lblFutureRank.text = Constants.TO_OVERGENERAL_STRING;
			// The top rank has no next threshold, so the bar's maximum is a fixed 9999. A score of
			// 12000 is clamped by the slider and shows a full bar.
			totalPoints = 9999;
		}

		else if (AchivementPoints > Constants.TO_COLONEL) {
			textCurrentRank = Constants.TO_COLONEL_STRING;
			lblYourRank.text = textCurrentRank;
			lblCurrentRank.text = textCurrentRank;
			spriteCurrentRank = Resources.Load <Sprite>("Rank/Colonel");
			sprtRankAchivements.sprite = spriteCurrentRank;
			sprtRank.sprite = spriteCurrentRank;
			numberOfPoints9 = (float)Constants.TO_GENERAL - AchivementPoints; 
			lblFutureRank.text = Constants.TO_GENERAL_STRING;
			totalPoints = Constants.TO_GENERAL;
		
		}

		else if (AchivementPoints > Constants.TO_MAJOR) {
			textCurrentRank = Constants.TO_MAJOR_STRING;
			lblYourRank.text = textCurrentRank;
			lblCurrentRank.text = textCurrentRank;
			spriteCurrentRank = Resources.Load <Sprite>("Rank/Major");
			sprtRankAchivements.sprite = spriteCurrentRank;
			sprtRank.sprite = spriteCurrentRank;
			numberOfPoints8 = (float)Constants.TO_COLONEL - AchivementPoints; 
			lblFutureRank.text = Constants.TO_COLONEL_STRING;
			totalPoints = Constants.TO_COLONEL;

		}
		else if (AchivementPoints > Constants.TO_CAPTAIN) {
			textCurrentRank = Constants.TO_CAPTAIN_STRING;
			lblYourRank.text = textCurrentRank;
			lblCurrentRank.text = textCurrentRank;
			spriteCurrentRank = Resources.Load <Sprite>("Rank/Captain");
			sprtRankAchivements.sprite = spriteCurrentRank;
			sprtRank.sprite = spriteCurrentRank;
			numberOfPoints7 = (float)Constants.TO_MAJOR - AchivementPoints; 
			lblFutureRank.text = Constants.TO_MAJOR_STRING;
			totalPoints = Constants.TO_MAJOR;
		}
		else if (AchivementPoints > Constants.TO_LIEUTENANT) {
			textCurrentRank = Constants.TO_LIEUTENANT_STRING;
			lblYourRank.text = textCurrentRank;
			lblCurrentRank.text = textCurrentRank;
			spriteCurrentRank = Resources.Load <Sprite>("Rank/Lieutenant");
			sprtRankAchivements.sprite = spriteCurrentRank;
			sprtRank.sprite = spriteCurrentRank;
			numberOfPoints6 = (float)Constants.TO_CAPTAIN - AchivementPoints; 
			lblFutureRank.text = Constants.TO_CAPTAIN_STRING;
			totalPoints = Constants.TO_CAPTAIN;
		
		}
		else if (AchivementPoints > Constants.TO_OFFICER) {
			textCurrentRank = Constants.TO_OFFICER_STRING;
			lblYourRank.text = textCurrentRank;
			lblCurrentRank.text = textCurrentRank;
			spriteCurrentRank = Resources.Load <Sprite>("Rank/Officer");
			sprtRankAchivements.sprite = spriteCurrentRank;
			sprtRank.sprite = spriteCurrentRank;
			numberOfPoints5 = (float)Constants.TO_LIEUTENANT - AchivementPoints; 
			lblFutureRank.text = Constants.TO_LIEUTENANT_STRING;
			totalPoints = Constants.TO_LIEUTENANT;
		}
		else if (AchivementPoints > Constants.TO_SERGEANT) {
			textCurrentRank = Constants.TO_SERGEANT_STRING;
			lblYourRank.text = textCurrentRank;
			lblCurrentRank.text = textCurrentRank;
			spriteCurrentRank = Resources.Load <Sprite>("Rank/Sergeant");
			sprtRankAchivements.sprite = spriteCurrentRank;
			sprtRank.sprite = spriteCurrentRank;
			numberOfPoints4 = (float)Constants.TO_OFFICER - AchivementPoints; 
			lblFutureRank.text = Constants.TO_OFFICER_STRING;
			totalPoints = Constants.TO_OFFICER;
		
		}
		else if (AchivementPoints > Constants.TO_CORPORAL) {
			textCurrentRank = Constants.TO_CORPORAL_STRING;
			lblYourRank.text = textCurrentRank;
			lblCurrentRank.text = textCurrentRank;
			spriteCurrentRank = Resources.Load <Sprite>("Rank/Corporal");
			sprtRankAchivements.sprite = spriteCurrentRank;
			sprtRank.sprite = spriteCurrentRank;
			numberOfPoints3 = (float)Constants.TO_SERGEANT - AchivementPoints; 
			lblFutureRank.text = Constants.TO_SERGEANT_STRING.ToString() ;
			totalPoints = Constants.TO_SERGEANT;
		}
		else if (AchivementPoints > Constants.TO_SPECIALIST) {
			textCurrentRank = Constants.TO_SPECIALIST_STRING;
			lblYourRank.text = textCurrentRank;
			lblCurrentRank.text = textCurrentRank;
			spriteCurrentRank = Resources.Load <Sprite>("Rank/Specialist");
			sprtRankAchivements.sprite = spriteCurrentRank;
			sprtRank.sprite = spriteCurrentRank;
			numberOfPoints2 = (float)Constants.TO_CORPORAL - AchivementPoints; 
			lblFutureRank.text = Constants.TO_CORPORAL_STRING;
			totalPoints = Constants.TO_CORPORAL;
		}
		else if (AchivementPoints >= Constants.TO_PRIVATE2) {
			textCurrentRank = Constants.TO_PRIVATE2_STRING;
			lblYourRank.text = textCurrentRank;
			lblCurrentRank.text = textCurrentRank;
			spriteCurrentRank = Resources.Load<Sprite>("Rank/Private 2");
			sprtRankAchivements.sprite = spriteCurrentRank;
			sprtRank.sprite = spriteCurrentRank;
			numberOfPoints1 =(float)Constants.TO_SPECIALIST - AchivementPoints; 
			lblFutureRank.text = Constants.TO_SPECIALIST_STRING;
			totalPoints = Constants.TO_SPECIALIST;
		}
		else if (AchivementPoints < Constants.TO_PRIVATE2)
		{
			lblYourRank.text = Constants.TO_PRIVATE_STRING;
			lblCurrentRank.text = Constants.TO_PRIVATE_STRING;
			spriteCurrentRank = Resources.Load<Sprite>("Rank/Private");
			sprtRankAchivements.sprite = spriteCurrentRank;
			sprtRank.sprite = spriteCurrentRank;
			numberOfPoints10 = (float)Constants.TO_PRIVATE2 - AchivementPoints; 
			lblFutureRank.text = Constants.TO_PRIVATE2_STRING;
			totalPoints = Constants.TO_PRIVATE2;

		}
		// The maximum is set before the value so the slider clamps the score against the new
		// next-rank threshold and not against the previous one.
		barSlider.maxValue = totalPoints;
		barSlider.value = (float)AchivementPoints;

	}

	/// <summary>
	/// Asks for the server time, then runs the streak check, which offers the day's reward.
	/// </summary>
	public IEnumerator CheckDailyPrice()
	{
		// Waiting on the nested coroutine makes sure "timeAndDateNow" holds this fetch's time
		// before the streak check reads it.
		yield return StartCoroutine(GetTimeDate(true));
		CheckDaysPlayed();
	}

	/// <summary>
	/// Compares the last stored visit time with the server time and advances a login streak that is
	/// capped at three. Nothing happens until some fetch has set hadResponse. On the very first
	/// visit the stored time is empty, so only the timestamp is saved.
	/// </summary>
	public void CheckDaysPlayed()
	{

		if (hadResponse)
		{

			string timeAndDateNow = PlayerPrefs.GetString("timeAndDateNow");
			string firstTimePlaying = PlayerPrefs.GetString("firstTimePlaying");
			if (firstTimePlaying != string.Empty)
			{
				DateTime t1, t2;
				// Both strings were written by DateTime.ToString in GetTimeDate, so parsing them
				// with the current culture uses the same format they were written in.
				t1 = Convert.ToDateTime(firstTimePlaying);
				t2 = Convert.ToDateTime(timeAndDateNow);
				// This compares the day of the month, so two visits on the same day number in
				// different months count as the same day. Only a visit exactly one day of the year
				// later counts as consecutive, so 31 December (day 365) to 1 January (day 1) does
				// not.
				if (t1.Day != t2.Day)
				{
					if(t1.DayOfYear + 1 == t2.DayOfYear)
					{
						if (PlayerPrefs.HasKey("daysPlayed"))
						{
							// Without a saved key the field keeps its current value as the streak.
							daysPlayed = PlayerPrefs.GetInt("daysPlayed");
						}
						// For example, a streak of 2 becomes 3. Once it is 3 it stays there and
						// the "NowPlayAds" flag is set instead.
						if (daysPlayed < 3)
						{
							daysPlayed++;
						}
						else
						{
							PlayerPrefs.SetInt("NowPlayAds",1);
						}
						Debug.Log(daysPlayed.ToString());

					}
					// The count is saved and the reward panel opens on any new day. When the days
					// are not consecutive, the earlier count is kept rather than reset.
					PlayerPrefs.SetInt("daysPlayed", daysPlayed);
					// A new day offers the reward of the streak's slot; ClaimYourPrize pays it.
					RewardsSelectedIndex = daysPlayed;
					pnlRewards.SetActive(true);
				}
			}			
			// The visit time is overwritten on every successful check, so the next comparison is
			// against this visit.
			PlayerPrefs.SetString("firstTimePlaying", timeAndDateNow);
		}


	}

	/// <summary>
	/// Starts the fetch and returns at once, for callers that can't start a coroutine themselves.
	/// </summary>
	public void CallGetTimeDate()
	{
		StartCoroutine(GetTimeDate(true));
	}
			

	/// <summary>
	/// Turns a gun's boost on or off by day of year, using the time stored by an earlier fetch,
	/// because the fetch started here is not waited for. An unknown gun ID throws
	/// InvalidCastException before any time check. The expiration field is shared with
	/// CheckDaysActivated, and a value of 0 means no boost has been started.
	/// </summary>
	public void SetBoosterActivated(int gunID, bool bActive)
	{
		StartCoroutine(GetTimeDate(true));

		GunClass gun = GunDefinition.FindMyByID(gunID);
		if (gun == null)
			throw new System.InvalidCastException();

		if (hadResponse)
		{
			string now = PlayerPrefs.GetString("timeAndDateNow");
			DateTime timeNow = Helpers.GetTimeFromString(now);

			if (bActive)
			{
				// The value written here is read straight back, so startTime equals timeNow and
				// the expiration is today's day of year plus BOOST_ACTIVE_DAYS.
				PlayerPrefs.SetString("boostActivated", now);
				string boostTime = PlayerPrefs.GetString("boostActivated");
				DateTime startTime = Helpers.GetTimeFromString(boostTime);
				expiration = startTime.DayOfYear + Constants.BOOST_ACTIVE_DAYS;
			}

			if (expiration != 0)
			{
				// Only a call made on exactly the expiration day of the year switches the boost
				// off.
				if (timeNow.DayOfYear == expiration)					
				{
					gun.BoostActive = false;
					gun.boostEndTime = string.Empty;
				}
				else
				{
					// On any other day the end time is worked out again from now, so each such
					// call moves boostEndTime to now plus BOOST_ACTIVE_DAYS.
					timeNow = timeNow.AddDays(Constants.BOOST_ACTIVE_DAYS);
					gun.boostEndTime = timeNow.ToString();
					gun.BoostActive = true;
				}
			}
		}		
	}

	/// <summary>
	/// Works like SetBoosterActivated, but finds the gun by name and uses a fixed three days. It
	/// can only switch the boost off and leaves boostEndTime as it is. For example, a boost started
	/// on day 100 expires on day 103.
	/// </summary>
	public void CheckDaysActivated(string gunName, bool bActive)
	{
		StartCoroutine(GetTimeDate(true));

		GunClass gun = GunDefinition.FindByName(gunName);
		if (gun == null)
			throw new System.InvalidCastException();

		if (hadResponse)
		{
			string now = PlayerPrefs.GetString("timeAndDateNow");
			DateTime timeNow = Helpers.GetTimeFromString(now);

			if (bActive)
			{
				PlayerPrefs.SetString("boostActivated", now);
				string boostTime = PlayerPrefs.GetString("boostActivated");
				DateTime startTime = Helpers.GetTimeFromString(boostTime);
				expiration = startTime.DayOfYear + 3;
			}

			if (expiration != 0 && timeNow.DayOfYear == expiration)
			{
				gun.BoostActive = false;
			}
		}
	}

	/// <summary>
	/// Fetches the server time with a WWW request, pulls the payload out through
	/// AutorizationController.GetStringForResponse and parses it. The Now flag picks which
	/// PlayerPrefs key gets the result: "timeAndDateNow" or "lastPlayedDateTime". This method only
	/// ever sets hadResponse to true, and the optional onTimeReceived callback gets the time as a
	/// string.
	/// </summary>
	public IEnumerator GetTimeDate(bool Now)
	{
	
		WWW www = new WWW("http://timeservice.example:11148/Service/UserService/GetTimeAndDate");
		yield return www;
		string response = AutorizationController.GetStringForResponse(www.text);
		System.DateTime dt = Helpers.GetTimeFromString(response);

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

			if (onTimeReceived != null)
			{
				onTimeReceived(dt.ToString());
			}
		}
		else
		{
			if (onTimeReceived != null)
			{
				onTimeReceived(System.DateTime.Now.ToString());
			}
			GlobalNotification("There is no internet connection!",false);
			Debug.LogError("There is no internet connection!");
		}	
	}		

	/// <summary>
	/// Pays crystals for the offered slot. The switch adds one to the zero-based index, so index 0
	/// pays 12 and index 6 pays 45. Any index outside 0 to 6 pays nothing, but the panel still
	/// closes.
	/// </summary>
	public void ClaimYourPrize()
	{
		Shop shop = GetShop();
		switch (rewardsSelectedIndex + 1)
		{
			case 1:
				shop.AddCrystals(12);
				break;
			case 2:
				shop.AddCrystals(15);
				break;
			case 3:
				shop.AddCrystals(20);
				break;
			case 4:
				shop.AddCrystals(25);
				break;
			case 5:
				shop.AddCrystals(30);
				break;
			case 6:
				shop.AddCrystals(35);
				break;
			case 7:
				shop.AddCrystals(45);
				break;
		}
		pnlRewards.SetActive(false);
	}
	//**************************************************************  InGame  *******************************************************************************************************************************************

	public void BackFromGame()
	{
	
		// Loading scene 0 reloads the first scene in the build, which destroys this scene's
		// objects.
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Turns the main menu buttons back on and restarts the menu music. The shop button is shown
	/// only when the data container reports in-app purchases.
	/// </summary>
	public void MenuInteractive()
	{
		cm.PlayBackgroundMusicMain();
		btnMultiplayer.gameObject.SetActive(true);
		btnAvatar.gameObject.SetActive(true);
		btnOptions.gameObject.SetActive(true);
		btnLeaderboard.gameObject.SetActive(true);

		if (Helpers.DataCont.hasInApp)
		{
			btnShop.gameObject.SetActive(true);

		}
		else
		{
			btnShop.gameObject.SetActive(false);
		}

	}

	public void LocalRoomsFromMultiplayer()
	{
		// The static flag marks the next room as local, and GlobalRoomsFromTable clears it again.
		// The snap index below starts at zero, so the first map card gives tableNumber 1.
		Constants.IS_LOCAL_GAME = true;
		// The local room is made on the map and in the match style chosen in the multiplayer
		// panel, as StartMultiplayer does for a global one.
		tableNumber = coverflowMaps.parent.GetComponent<ScrollRectSnap>().currentSelectedIndex + 1;
		// Only a TeamDeath value of 1 selects deathmatch. Any other value means team play.
		Constants.DEATHMACH = TeamDeath == 1;

		cm.Play();
		pnlMultiplayer.SetActive(false);
		pnlLocalRooms.SetActive(true);
	}

	public void MultiplayerFromLocalRooms()
	{

		cm.Play();

		pnlLocalRooms.SetActive(false);
		pnlMultiplayer.SetActive(true);
	}
	/// <summary>
	/// When LoggedIn is 1, ticks the login box and fills the email, nick and password fields from
	/// PlayerPrefs.
	/// </summary>
	private void IsLoggedIn()
	{
		if (LoggedIn == 1)
		{
			cbxLogin.isOn = true;
			txtEmail.text = PlayerPrefs.GetString("PlayerEmail");
			txtNick.text = PlayerPrefs.GetString("playerName");
			txtPassword.text = PlayerPrefs.GetString("PlayerPassword");
		}
	}

	/// <summary>
	/// In deathmatch this creates a 10-player global room straight away. Otherwise it opens the
	/// team panel, and only when all three team grids have a GridChildrenScaler. There it
	/// preselects 6 players and places the player's label in the neutral column.
	/// </summary>
	public void TeamFromGlobalRooms()
	{

		if (Constants.DEATHMACH)
		{
			CreateDeathMatch();
		}
		else
		{
			GridChildrenScaler neutraTeamScaler = spnlNeutralTeam.GetComponent<GridChildrenScaler>();
			GridChildrenScaler redTeamScaler = spnlRedTeam.GetComponent<GridChildrenScaler>();
			GridChildrenScaler blueTeamScaler = spnlBlueTeam.GetComponent<GridChildrenScaler>();

			if (neutraTeamScaler && redTeamScaler && blueTeamScaler)
			{
				neutraTeamScaler.enabled = true;
				redTeamScaler.enabled = true;
				blueTeamScaler.enabled = true;

				if (!Constants.DEATHMACH)
				{
					cm.Play();
					pnlGlobalRooms.SetActive(false);
					pnlSelectTeam.SetActive(true);
					btnCreateGameGlobal.gameObject.SetActive(true);
					btnCreateGameLocal.gameObject.SetActive(false);
					maxPlayersTexBox.text = "6";
					PlayerOnStartTeamPanel();
				}
			}
		}
	}

	/// <summary>
	/// Clears the local flag and the old list, then asks for the global rooms of the current table.
	/// </summary>
	private void GlobalRoomsFromTable()
	{
		Constants.IS_LOCAL_GAME = false;

		ClearListGlobal();
		cm.Play();
		pnlMultiplayer.SetActive(false);
		RefreshRoomsListGlobal();
	}

	/// <summary>
	/// Caches the stored name. When the name is empty, it routes to the avatar screen with the back
	/// button disabled, so the player has to go through SetPlayerName, which turns the button back
	/// on.
	/// </summary>
	private bool CheckPlayerName()
	{
		playerName = PlayerPrefs.GetString("playerName");
		if (PlayerPrefs.GetString("playerName") == string.Empty)
		{
			AvatarFromMain();
			btnBackProfile.enabled = false;
			return false;
		}

		return true;
	}

	/// <summary>
	/// Rejects an empty name. A non-empty name is saved to PlayerPrefs before the menu returns to
	/// the main screen.
	/// </summary>
	public void SetPlayerName()
	{

		cm.Play();
		if (playerNameTextBox.text == string.Empty)
		{
			GlobalNotification("You must enter player's name!",false);
		}
		else
		{
			playerName = playerNameTextBox.text;
			PlayerPrefs.SetString("playerName", playerName);
			btnBackProfile.enabled = true;
			MainFromAvatar();
		}
	}

	/// <summary>
	/// Each menu change counts a click when intrusive ads are used. The campaign panel is touched
	/// only when the game type has a campaign mode. The name box is filled from PlayerPrefs before
	/// the empty-name warning is checked, so a saved name suppresses the warning.
	/// </summary>
	public void AvatarFromMain()
	{
		if (Helpers.DataCont.useAnnoyingAds)
		{
			ClickCounter++;
		}
		backgroundFront.SetActive(false);
		cm.Play();
		pnlMain.SetActive(false);
		SetChestVisibility();

		pnlOptions.SetActive(false);
		pnlLeaderBoard.SetActive(false);
        if (Helpers.DataCont.HasSomeGameMode(ModType.campaign))
            pnlCampaign.SetActive(false);
        pnlMultiplayer.SetActive(false);
		SearchForAvatar();
		if (PlayerPrefs.GetString("playerName") != string.Empty)
		{
			playerNameTextBox.text = PlayerPrefs.GetString("playerName");
		}
		if (playerNameTextBox.text == string.Empty)
		{
			GlobalNotification("You must enter player's name!",false);
		}

		pnlAvatar.SetActive(true);
		GetScore();
	}

	/// <summary>
	/// The front background comes back only when the game type defines one. With
	/// Constants.MORE_CHARACTERS every avatar object is hidden as well.
	/// </summary>
	public void MainFromAvatar()
	{
		if (Helpers.DataCont.useAnnoyingAds)
		{
			ClickCounter++;
		}
		cm.Play();
		HideAvatar();

		pnlAvatar.SetActive(false);
		backgroundFront.SetActive(true);
		if (Helpers.DataCont.gameType.BackgroundFront == null)
		{
			backgroundFront.SetActive(false);
		}
		pnlMain.SetActive(true);
		SetChestVisibility();
		if (Constants.MORE_CHARACTERS)
		{
			foreach (GameObject av in avatars)
			{
				av.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hides the main, avatar, leaderboard, campaign and multiplayer screens before showing
	/// options.
	/// </summary>
	public void OptionsFromMain()
	{
		if (Helpers.DataCont.useAnnoyingAds)
		{
			ClickCounter++;
		}
		cm.Play();
		backgroundFront.SetActive(false);
		pnlMain.SetActive(false);
		SetChestVisibility();
		pnlAvatar.SetActive(false);
		HideAvatar();
		pnlLeaderBoard.SetActive(false);
        if (Helpers.DataCont.HasSomeGameMode(ModType.campaign))
            pnlCampaign.SetActive(false);
        pnlMultiplayer.SetActive(false);
		pnlOptions.SetActive(true);
		backgroundFront.SetActive(false);
	}

	public void MainFromOptions()
	{
		if (Helpers.DataCont.useAnnoyingAds)
		{
			ClickCounter++;
		}
		cm.Play();
		pnlMain.SetActive(true);
		SetChestVisibility();
		pnlOptions.SetActive(false);
		backgroundFront.SetActive(true);
		if (Helpers.DataCont.gameType.BackgroundFront == null)
		{
			backgroundFront.SetActive(false);
		}

	}

	/// <summary>
	/// Logs an analytics event and asks for the top scores through GetTop before the leaderboard
	/// panel is shown.
	/// </summary>
	public void LeaderboardFormMain()
	{
		if (Helpers.DataCont.useAnnoyingAds)
		{
			ClickCounter++;
		}
		GameAnalytics.NewDesignEvent("UI:Menu:Leaderboard from Main");
		cm.Play();
		GetTop();
		pnlMain.SetActive(false);
		SetChestVisibility();
		pnlAvatar.SetActive(false);
		HideAvatar();
		pnlOptions.SetActive(false);
		pnlMultiplayer.SetActive(false);
		pnlLeaderBoard.SetActive(true);
        if (Helpers.DataCont.HasSomeGameMode(ModType.campaign))
            pnlCampaign.SetActive(false);
        backgroundFront.SetActive(false);
	}

	/// <summary>
	/// Returns to the main screen, with the front background following the same rule as the other
	/// return paths.
	/// </summary>
	public void MainFromLeaderboard()
	{
		if (Helpers.DataCont.useAnnoyingAds)
		{
			ClickCounter++;
		}
		cm.Play();
		pnlLeaderBoard.SetActive(false);
        if (Helpers.DataCont.HasSomeGameMode(ModType.campaign))
            pnlCampaign.SetActive(false);
        pnlMain.SetActive(true);
        backgroundFront.SetActive(true);
		if (Helpers.DataCont.gameType.BackgroundFront == null)
		{
			backgroundFront.SetActive(false);
		}
		SetChestVisibility();
	}

	/// <summary>
	/// The email and password fields follow the checkbox, and each state change sends its own
	/// analytics design event.
	/// </summary>
	public void CheckLogin()
	{
		if (cbxLogin.isOn)
		{
			lblEmail.gameObject.SetActive(true);
			txtEmail.gameObject.SetActive(true);
			lblPassword.gameObject.SetActive(true);
			txtPassword.gameObject.SetActive(true);
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI:Menu:Profile:Compete_with_others on");
        }
        else
		{
			lblEmail.gameObject.SetActive(false);
			txtEmail.gameObject.SetActive(false);
			lblPassword.gameObject.SetActive(false);
			txtPassword.gameObject.SetActive(false);
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI:Menu:Profile:Compete_with_others off");
        }
	}

	/// <summary>
	/// Shows the remove-ads purchase button only while intrusive ads are in use and the "RemoveAds"
	/// pref is not 1. The first non-consumable of type Ads supplies the product, and the button is
	/// hidden when there is none. A MarketItem is added if it is missing and set up for ads, and
	/// the button object's name is set to the product's SKU.
	/// </summary>
	public void CheckAds()
	{
		if (Helpers.DataCont.useAnnoyingAds && PlayerPrefs.GetInt("RemoveAds") != 1)
		{
			var m = btnBuyAdsControl.GetComponent<MarketItem>();
			InAppNonConsumable prod = Enumerable.FirstOrDefault(Helpers.DataCont.inAppNonConsumables, i => i.Type == InAppType.Ads);
			if (prod == null)
			{
				Debug.LogError("Nije ubacen nonconsumable ads item u dataContainer!!!");
				btnBuyAdsControl.gameObject.SetActive(false);
				return;
			}
			if (m == null)
			{
				m = btnBuyAdsControl.gameObject.AddComponent<MarketItem>();
			}
			m.ads = true;
			m.buyGame = false;
			m.isCoins = false;
			btnBuyAdsControl.gameObject.name = prod.Sku_item;
			btnBuyAdsControl.gameObject.SetActive(true);

		}
		else
		{
			btnBuyAdsControl.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The checks run in order: network reachability, an empty count, the 2 to 22 range, and then a
	/// team other than neutral. "1" and "23" are rejected, while "22" passes. Text that is not a
	/// number makes int.Parse throw. When TEAM_PLAYER is 0 and the label is not in the neutral
	/// grid, nothing happens. The password comes from SearchForLocalRooms.
	/// </summary>
	public void CreateRoomLocal()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			cm.Play();
			if (maxPlayersTexBox.text == string.Empty)
			{
				GlobalNotification("You must to set number of players!",false);
			}
			else if (2> int.Parse(maxPlayersTexBox.text) || int.Parse(maxPlayersTexBox.text)>  22)
			{
				GlobalNotification("Number of players must be in range of 2-22!",false);
			}
			else if (player.transform.parent == spnlNeutralTeam.transform)
			{
				GlobalNotification("You need to choose Team!",false);
			}
			else

				if (Constants.TEAM_PLAYER > 0)
			{
				maxPlayersTexBox.text.Trim();
				maxPlayers = Int32.Parse(maxPlayersTexBox.text);

				ServerControl.instance.CreateRoomLocal(password, playerName, maxPlayers, tableNumber);
				StartLevel(tableNumber);
			}

		}
		else
		{
			GlobalNotification("You must be connected to internet to play with other players!",false);
		}
	}
	/// <summary>
	/// Uses the same checks and order as CreateRoomLocal, but creates a global room without a
	/// password.
	/// </summary>
	public void CreateRoomGlobal()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			cm.Play();
			if (maxPlayersTexBox.text == string.Empty)
			{
				GlobalNotification("You must to set number of players!",false);
			}
			else if (2> int.Parse(maxPlayersTexBox.text) || int.Parse(maxPlayersTexBox.text)>  22)
			{
				GlobalNotification("Number of players must be in range of 2-22!",false);
			}
			else if (player.transform.parent == spnlNeutralTeam.transform)
			{
				GlobalNotification("You need to choose Team!",false);
			}
			else

				if (Constants.TEAM_PLAYER > 0)
			{
				maxPlayersTexBox.text.Trim();
				maxPlayers = Int32.Parse(maxPlayersTexBox.text);
				ServerControl.instance.CreateRoomGlobal(playerName, maxPlayers, tableNumber);
				StartLevel(tableNumber);
			}

		}
		else
		{
			GlobalNotification("You must be connected to internet to play with other players",false);
		}
	}

	/// <summary>
	/// Stores the level as the current table, then sets the splash texture and shows its parent
	/// object before the splash starts.
	/// </summary>
	public void StartLevel(int level)
	{
		tableNumber = level;
		splashScreen.ChangeTexture(level);

		splash.transform.parent.gameObject.SetActive(true);

		splashScreen.StartSplash(level);
	}

	/// <summary>
	/// A deathmatch room always gets 10 players and skips the team and range checks.
	/// </summary>
	public void CreateDeathMatch()
	{
		cm.Play();
		ServerControl.instance.CreateRoomGlobal(playerName, 10, tableNumber);
		StartLevel(tableNumber);
	}

	/// <summary>
	/// The local deathmatch reuses the password last entered in SearchForLocalRooms.
	/// </summary>
	public void CreateDeathMatchLocal()
	{
		cm.Play();
		ServerControl.instance.CreateRoomLocal(password, playerName, 10, tableNumber);
		StartLevel(tableNumber);
	}


	public void JustEnteredRoom()
	{
		cm.Play();
		OpenTeamPanel();
	}

	/// <summary>
	/// The list is emptied first so results for this table don't mix with older entries.
	/// </summary>
	public void RefreshRoomsListGlobal()
	{
		cm.Play();
		ClearListGlobal();
		ServerControl.instance.GetActiveRoomsGlobal(tableNumber, "Shooter");
	}

	/// <summary>
	/// The password is rejected when it is empty or matches either prompt text. Any other text is
	/// kept in the password field for later room creation.
	/// </summary>
	public void SearchForLocalRooms()
	{
		cm.Play();
		password = passwordTextBox.text;
		if (password == string.Empty || password == "Enter password" || password == "You must enter password!")
		{
			GlobalNotification("You must enter password!",false);
		}
		else
		{
			ClearListLocal();
			ServerControl.instance.GetActiveRoomsLocal(password);
		}
	}

	/// <summary>
	/// Creates one room entry from the prefab under the global scroll panel and gives it its
	/// HostData.
	/// </summary>
	public void AddRoomToListGlobal(HostData roomIDHostData)
	{
		Image item = AddControl<Image>(scrollPanelGlobal.transform, roomItemPrefab);
		Room rm = item.GetComponent<Room>();
		rm.SetHostData(roomIDHostData);
		Vector2 r1 = GetRectSize(item.GetComponent<RectTransform>());
	}

	public void AddRoomToListLocal(HostData roomIDHostData)
	{
		Image item = AddControl<Image>(scrollPanelLocal.transform, roomItemPrefab);
		Room rm = item.GetComponent<Room>();
		rm.SetHostData(roomIDHostData);
		Vector2 r1 = GetRectSize(item.GetComponent<RectTransform>());
	}

	/// <summary>
	/// Creates the player's label from lblPN and puts it in the neutral grid. This player object is
	/// what the team buttons move and what the room checks test. Its local scale is reset to one
	/// because reparenting keeps the world scale.
	/// </summary>
	public void PlayerOnStartTeamPanel()
	{
		GridChildrenScaler neutraTeamScaler = spnlNeutralTeam.GetComponent<GridChildrenScaler>();
		neutraTeamScaler.enabled = false;
		cm.Play();
		player = Instantiate(lblPN) as GameObject;
		player.transform.parent = spnlNeutralTeam;
		player.transform.localScale = Vector3.one;
		TextMeshProUGUI lbl = player.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
		neutraTeamScaler.enabled = true;
		lbl.text = playerName;


	}

	/// <summary>
	/// Moves the label into the red grid and sets TEAM_PLAYER to 1. All three grid scalers are off
	/// while the label moves and are turned back on afterwards.
	/// </summary>
	public void AddPlayerToRedTeam()
	{
		GridChildrenScaler neutraTeamScaler = spnlNeutralTeam.GetComponent<GridChildrenScaler>();
		GridChildrenScaler redTeamScaler = spnlRedTeam.GetComponent<GridChildrenScaler>();
		GridChildrenScaler blueTeamScaler = spnlBlueTeam.GetComponent<GridChildrenScaler>();
		neutraTeamScaler.enabled = false;
		redTeamScaler.enabled = false;
		blueTeamScaler.enabled = false;
		cm.Play();
		player.transform.parent = spnlRedTeam.transform;
		Constants.TEAM_PLAYER = 1;
		neutraTeamScaler.enabled = true;
		redTeamScaler.enabled = true;
		blueTeamScaler.enabled = true;
	}

	/// <summary>
	/// Sets TEAM_PLAYER to 2, which like red passes the team check in room creation.
	/// </summary>
	public void AddPlayerToBlueTeam()
	{
		GridChildrenScaler neutraTeamScaler = spnlNeutralTeam.GetComponent<GridChildrenScaler>();
		GridChildrenScaler redTeamScaler = spnlRedTeam.GetComponent<GridChildrenScaler>();
		GridChildrenScaler blueTeamScaler = spnlBlueTeam.GetComponent<GridChildrenScaler>();
		neutraTeamScaler.enabled = false;
		redTeamScaler.enabled = false;
		blueTeamScaler.enabled = false;
		cm.Play();
		player.transform.parent = spnlBlueTeam.transform;
		Constants.TEAM_PLAYER = 2;
		neutraTeamScaler.enabled = true;
		redTeamScaler.enabled = true;
		blueTeamScaler.enabled = true;
	}

	/// <summary>
	/// Sets TEAM_PLAYER to 0, which stops CreateRoomLocal and CreateRoomGlobal from making a room.
	/// </summary>
	public void AddPlayerToNeutralTeam()
	{
		GridChildrenScaler neutraTeamScaler = spnlNeutralTeam.GetComponent<GridChildrenScaler>();
		GridChildrenScaler redTeamScaler = spnlRedTeam.GetComponent<GridChildrenScaler>();
		GridChildrenScaler blueTeamScaler = spnlBlueTeam.GetComponent<GridChildrenScaler>();
		neutraTeamScaler.enabled = false;
		redTeamScaler.enabled = false;
		blueTeamScaler.enabled = false;
		cm.Play();
		player.transform.parent = spnlNeutralTeam.transform;
		Constants.TEAM_PLAYER = 0;
		neutraTeamScaler.enabled = true;
		redTeamScaler.enabled = true;
		blueTeamScaler.enabled = true;
	}
}
