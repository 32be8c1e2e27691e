/*
 * Runs the match flow around a round: pop-up notifications, the end-of-round and restart steps,
 * the team-selection panels with bot autobalancing, and the scoreboards. A round is timed by
 * RestartDMGame, which schedules StopGame after 120 or 1800 seconds; StopGame and
 * StopGameOverNetwork both close the round and open the score panel, which SetDMPanel fills. The
 * team panels, TryAutobalance and the AddPlayerTo* methods share pDatabase, playerTeam and the
 * allRedPlayers/allBluePlayers lists of network view IDs. In single player pDatabase is never
 * looked up here, so it must already be assigned before SetDMPanel or SetScoresDeathScreen runs.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;
using P31.RestKit;
using DarkTonic.MasterAudio;
using ChartboostSDK;
using SDevPiS.PickOne;
using TMPro;
using GameAnalyticsSDK;

public partial class GameManager : MonoBehaviour
{
	//Display notification
	public void ChickNotification (string message, bool hasImage = false, bool isHeadShoot = false, bool isMonster = false)
	{
        // The tween queue is fetched from questChick once and kept in chickShow for every later
        // call.
        if (chickShow == null)
            chickShow = questChick.GetComponent<BGTweenQueue>();

        // Textures are cached by resource name; the dictionary is created on the first call.
        if (questPicokaImages == null)
            questPicokaImages = new Dictionary<string, Texture>();

        // With an image, the Label and Image children are hidden and the RawImage shows only the
        // achievement texture, so message is not shown; without one, the quest texture is shown
        // together with message in the label.
        if (hasImage) {
			Texture tex = null;
			if (isHeadShoot) {
				if (!isMonster) {
					// Only a texture that loaded is cached, so a missing resource is loaded again
					// on the next call, and tex stays null, leaving the RawImage enabled with no
					// texture.
					if (!questPicokaImages.ContainsKey ("img_headshoot_human")) {
						var tempTexture =(Texture)Resources.Load("Achivements/img_headshoot_human");
						if (tempTexture != null) {
							questPicokaImages.Add ("img_headshoot_human", tempTexture);
						}
						tex = tempTexture;
					} else
						tex = questPicokaImages ["img_headshoot_human"];
				} else {
					if (!questPicokaImages.ContainsKey ("img_headshoot_monster")) {
						var tempTexture =(Texture)Resources.Load("Achivements/img_headshoot_monster");
						if (tempTexture != null) {
							questPicokaImages.Add ("img_headshoot_monster", tempTexture);
						}
						tex = tempTexture;
					} else
						tex = questPicokaImages ["img_headshoot_monster"];
				}
			} else {
				if (!questPicokaImages.ContainsKey ("img_killingspree")) {
					var tempTexture =(Texture)Resources.Load("Achivements/img_killingspree");
                    if (tempTexture != null) {
                        questPicokaImages.Add("img_killingspree", tempTexture);
                    }
                    tex = tempTexture;
				} else
					tex = questPicokaImages ["img_killingspree"];
			}
            // Both children are switched off because the non-image branch switches them back on
            // for text notifications.
            questChick.transform.Find("Label").gameObject.SetActive(false);
			questChick.transform.Find ("Image").gameObject.SetActive (false);
			questChick.GetComponent<RawImage> ().enabled = true;
			questChick.GetComponent<RawImage> ().texture = tex;
		} else {
			Texture tex = null;
			if (!questPicokaImages.ContainsKey ("img_questPicoka")) {
				var tempTexture =(Texture)Resources.Load("img_questPicoka");
				if(tempTexture != null) {
					questPicokaImages.Add ("img_questPicoka", tempTexture);
					tex = tempTexture;
				}
			} else
				tex = questPicokaImages ["img_questPicoka"];
			
			questChick.GetComponent<RawImage> ().texture = tex;
			questChick.transform.Find ("Label").gameObject.SetActive (true);
			questChick.transform.Find ("Image").gameObject.SetActive (true);
			questChick.GetComponent<RawImage> ().enabled = true;
			questChick.transform.Find ("Label").GetComponent<TextMeshProUGUI> ().text = message;
		}


        // Start events are cleared before HideNotificationOnDisable is subscribed and the queue is
        // played.
        chickShow.ClearAllTweenStartingEvents ();
		chickShow.onQueueNextItemStarted += this.HideNotificationOnDisable;
		chickShow.PlayQueue ();
	}

	public void GlobalNotification(string message, bool good)
	{

		// The label needs at least two BGTween components: anims[0] fades the text in from
		// transparent to full colour and anims[1] fades it out again. With fewer than two, the
		// indexing below throws.
		BGTween[] anims = lblGNotificationText.GetComponents<BGTween>();

		if (good) {
            Color color1 = Color.green;
            lblGNotificationText.color = Color.green;
			anims[0].colorValueEnd = color1;
			anims[1].colorValueStart = color1;
            // Color is a struct, so the values already assigned stay opaque and only the next two
            // get alpha 0. Example: green (0,1,0,1) ends the fade-in and starts the fade-out,
            // while (0,1,0,0) starts the fade-in and ends the fade-out.
            color1.a = 0;
			anims[0].colorValueStart = color1;
			anims[1].colorValueEnd = color1;
		} else {
            Color color2 = Color.red;
            lblGNotificationText.color = Color.red;
            anims[0].colorValueEnd = color2;
			anims[1].colorValueStart = color2;
            color2.a = 0;
			anims[0].colorValueStart = color2;
			anims[1].colorValueEnd = color2;

			// Bad notifications also flash the coin button. Earlier subscribers are cleared so
			// each failure leaves one handler, which resets the button image to opaque white when
			// the tween finishes.
			BGTween btnCoins_bg = btnCoins.GetComponent<BGTween>();
            btnCoins_bg.ClearAllEventSubscribers();
            btnCoins_bg.onTweenFinished += delegate () {
                btnCoins.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            };

            // The handler is registered even when the button is inactive; only the tween playback
            // is skipped.
            if (btnCoins.gameObject.activeInHierarchy)
            {
                btnCoins_bg.Play();
            }
        }


        // The panel is shown and the text set before both fades start.
        pnlGlobalNotification.gameObject.SetActive (true);
		lblGNotificationText.text = message;

		anims [0].Play ();
		anims [1].Play ();
	}

	/// <summary>
	/// Only hides the panel; the tween colours set by GlobalNotification stay as they are.
	/// </summary>
	public void GlobalNotificationVisibility()
	{
        
        pnlGlobalNotification.gameObject.SetActive (false);
        
	}






	/// <summary>
	/// Does nothing in campaign mode. RestartDMGame schedules this with Invoke, and CancelInvoke
	/// drops any other pending StopGame call so the round end runs once.
	/// </summary>
	void StopGame () {
		if (Constants.GAMEMODE != ModType.campaign) {
			Achivements.singleton.SaveAchievements();


			CancelInvoke ("StopGame");
			IsGameFinished = true;
			timerRunning = false;
            MenuOptionsHide();
            ShopHide();
			OpenDeathMatchPanel ();

			bntJoinDMGame.gameObject.SetActive(false);



			// Only the server sends scores and stops the game server. The ServerControl singleton
			// is resolved through the "ServerCore" tag if unset, and serverCtrl is stored for
			// later use by RestartDMGame.
			if (Network.isServer) {
				SendScoreNow();
				if (ServerControl.instance == null) {
					ServerControl.instance = GameObject.FindGameObjectWithTag ("ServerCore").GetComponent<ServerControl> ();
				}
				serverCtrl = ServerControl.instance;
				serverCtrl.StopGameServer();
				
			}

			if(Helpers.DataCont.useChest) {
				AnimateBestGunXP();
			}
			
			CheckMapPlayWon();

			
			
			
			TrackTimePlayedAchievement();
			
			// In the demo, finished hunter rounds are counted in PlayerPrefs unless
			// battlecall_hunter is 1. Example: freeTimesForPlayHunterGame 3 and a stored count of
			// 2 gives 3, so DemoHunterIsOver is set and SendHimToMainpage runs 2.5 seconds later.
			if(Constants.GAMEMODE == ModType.hunter && PlayerPrefs.GetInt("battlecall_hunter") != 1 && Constants.IS_GAME_DEMO)
			{
				
				int playedTimesHunter = PlayerPrefs.GetInt("TimesPlayedHunterGame");
				
				
				playedTimesHunter = playedTimesHunter +1;
				
				PlayerPrefs.SetInt("TimesPlayedHunterGame", playedTimesHunter);
				
				if(playedTimesHunter >= freeTimesForPlayHunterGame)
				{
					
					PlayerPrefs.SetInt("DemoHunterIsOver", 1);
					
					Invoke("SendHimToMainpage", 2.5f);
				}
				
			}
			
			



		}
		
	}



	/// <summary>
	/// Ends the round like StopGame, but with no campaign check, no CancelInvoke and no server
	/// branch. It also hides the restart button, always sends the score and reports analytics.
	/// </summary>
	public void StopGameOverNetwork () {
		
		IsGameFinished = true;
		Achivements.singleton.SaveAchievements();
		
		timerRunning = false;
		MenuOptionsHide();
		ShopHide();
		OpenDeathMatchPanel ();
		if(Helpers.DataCont.useChest) {
			AnimateBestGunXP();
		}
		
		CheckMapPlayWon();
		
		
		
		
		
		TrackTimePlayedAchievement();

		bntJoinDMGame.gameObject.SetActive(false);
		bntRestartDMGame.gameObject.SetActive(false);


		SendScoreNow();

		int my_kills = GetMyKills();
		int my_deaths =  GetMyDeaths();
		int my_bots = GetBotAvaregeKills();
		int my_players = GetPlayersAvaregeKills();


		// A value of -1 from GetMyKills or GetMyDeaths skips that event; the bot and player
		// averages are sent whatever their value.
		if(my_kills != -1)
            GameAnalytics.NewDesignEvent("GamePlay:DeathMatch:Kill nr. DM", my_kills);
		if(my_deaths != -1)
            GameAnalytics.NewDesignEvent("GamePlay:DeathMatch:Death Nr. DM", my_deaths);
        GameAnalytics.NewDesignEvent ("GamePlay:Map: Map " + Application.loadedLevelName + " Played");
        // Fixed durations are reported, matching the round lengths RestartDMGame schedules: 1800
        // seconds for DEATHMACH and 120 for team rounds.
        if (Constants.DEATHMACH) {
            GameAnalytics.NewDesignEvent ("GamePlay:DeathMatch:Time Played DM Finished", 1800);
        } else
            GameAnalytics.NewDesignEvent ("GamePlay:TeamDeathMatch:Time Played TDM Finished", 120);

        GameAnalytics.NewDesignEvent ("GamePlay:Kills:Bots", my_bots);
        GameAnalytics.NewDesignEvent ("GamePlay:Kills:Players", my_players);
	}



	/// <summary>
	/// Starts a new round: clears the reward panel, resets all kills, restarts the timer and
	/// schedules StopGame. serverCtrl must already be set, for example by StopGame or SetDMPanel,
	/// or the server call throws.
	/// </summary>
	public void RestartDMGame() {

		pnlGunXPReward.SetActive(false);
		pnlGunXPReward.transform.Find("Gun").gameObject.SetActive(true);

		IsGameFinished = false;
		pnlDeathMatch.SetActive(false);
		hud.SetActive(true);
		pDatabase.ResetAllKills ();
		StartMyTDMTimer();
		
		// DEATHMACH rounds last 1800 seconds; team rounds last 120.
		if(!Constants.DEATHMACH)
		{
			Invoke("StopGame", 120);
		}else
		{
			Invoke("StopGame", 1800);
		}
        
		serverCtrl.RestartDMGameOverNetworkServer ();
		

		Constants.CAN_SHOOT = true;
		GunDefinition.DefaultStats();

		// Both branches restore full health; single player also zeroes TempMonsterKills.
		if (Constants.IS_SINGLE_PLAYER) {
			TempMonsterKills = 0;
			shooter.GetComponent<HealthAndDamage> ().SetMaxHealth ();
		} else {
			shooter.GetComponent<HealthAndDamage> ().SetMaxHealth ();
		}



		ActiveGuns guns = GetActiveGuns();
        
        // The light saber ammo refill is skipped when there are no active guns.
        if (guns != null)
        {
            GunDefinition.FullAmmoLightSaber(guns);
        }
        
		ShowBullets ();
	}



	/// <summary>
	/// Restores the local player state like RestartDMGame, but leaves kills, the timer and the
	/// StopGame schedule alone. Instead it resets the time scale and asks serverCtrl for the server
	/// time, so serverCtrl must be set.
	/// </summary>
	public void RestartDMGameOverNetwork() {
		IsGameFinished = false;
		pnlDeathMatch.SetActive(false);
		hud.SetActive(true);
		
		Constants.CAN_SHOOT = true;
		GunDefinition.DefaultStats();
		
		if (Constants.IS_SINGLE_PLAYER) {
			TempMonsterKills = 0;
			shooter.GetComponent<HealthAndDamage> ().SetMaxHealth ();
		} else {
			shooter.GetComponent<HealthAndDamage> ().SetMaxHealth ();
		}
		
		
		
		ActiveGuns guns = GetActiveGuns();
		GunDefinition.FullAmmoLightSaber(guns);
		
		ShowBullets ();


		// A time scale of 1 makes the game run at normal speed again.
		Time.timeScale = 1f;


		serverCtrl.GetServerTime();

		pnlGunXPReward.SetActive(false);
		pnlGunXPReward.transform.Find("Gun").gameObject.SetActive(true);
	}








	/// <summary>
	/// Rebuilds the team selection lists from the non-monster players. Labels whose canDestroy is
	/// false survive the clearing loops.
	/// </summary>
	public void SetTeamMembers() {
		//remove all childrens
		List<PlayerDataClass> players = pDatabase.GetAllNotMonsters();




		// i only advances when a child is kept, because SetParent(null) takes the child out of the
		// panel at once and the next one moves into index i. Example: [A destroy, B keep, C
		// destroy]: A goes, B is kept at 0 and i becomes 1, C at 1 goes, and one child is left.
		// Destroy alone is deferred, so detaching first is what lets the loop end.
		int i = 0;
		while (i < spnlRedTeam.childCount) {
			if (spnlRedTeam.GetChild (i).GetComponent<Drag_PlayerLabel> ().canDestroy) {
				Transform child;
				child = spnlRedTeam.GetChild (i);
				child.SetParent (null);
				GameObject.Destroy (child.gameObject);
			} else
				i++;
		}

		int j = 0;
		while (j < spnlNeutralTeam.childCount) {
			if (spnlNeutralTeam.GetChild (j).GetComponent<Drag_PlayerLabel> ().canDestroy) {
				Transform child;
				child = spnlNeutralTeam.GetChild (j);
				child.SetParent (null);
				GameObject.Destroy (child.gameObject);
			} else
				j++;
		}

		int k = 0;
		while (k < spnlBlueTeam.childCount) {
			if (spnlBlueTeam.GetChild (k).GetComponent<Drag_PlayerLabel> ().canDestroy) {
				Transform child;
				child = spnlBlueTeam.GetChild (k);
				child.SetParent (null);
				GameObject.Destroy (child.gameObject);
			} else
				k++;
		}

		// Team 1 is red, team 2 is blue, and any other value is neutral. Non-empty network IDs are
		// added to allRedPlayers or allBluePlayers without duplicates. This method gives each
		// label no parent, and playerTeam is left pointing at the last label made, which the
		// AddPlayerTo* methods move into a panel.
		for (int j_local = 0; j_local < players.Count; j_local++) {
			if (players [j_local].playerTeam == 1) {

				if (!string.IsNullOrEmpty (players [j_local].networkViewID) && !allRedPlayers.Contains (players [j_local].networkViewID)) {
					allRedPlayers.Add (players [j_local].networkViewID);
				}
				Transform newPlayer = ((GameObject)Instantiate (playerInTeam.gameObject)).transform;
				newPlayer.gameObject.GetComponent<Drag_PlayerLabel> ().SetPlayerName (this, players [j_local].playerName, players [j_local].networkPlayer);
				playerTeam = newPlayer;

			} else if (players [j_local].playerTeam == 2) {

				if (!string.IsNullOrEmpty (players [j_local].networkViewID) && !allBluePlayers.Contains (players [j_local].networkViewID)) {
					allBluePlayers.Add (players [j_local].networkViewID);
				}
				Transform newPlayer = ((GameObject)Instantiate (playerInTeam.gameObject)).transform;
				newPlayer.gameObject.GetComponent<Drag_PlayerLabel> ().SetPlayerName (this, players [j_local].playerName, players [j_local].networkPlayer);
				playerTeam = newPlayer;

			} else {

				Transform newPlayer = ((GameObject)Instantiate (playerInTeam.gameObject)).transform;
				newPlayer.gameObject.GetComponent<Drag_PlayerLabel> ().SetPlayerName (this, players [j_local].playerName, players [j_local].networkPlayer);
				playerTeam = newPlayer;

			}
		}
	}


	/// <summary>
	/// Collects the players of both teams, and separately the AI players of each team, because only
	/// AI players are moved.
	/// </summary>
	public void TryAutobalance () {
		ChickNotification ("Autobalancing Teams!");
		List<PlayerDataClass> players = pDatabase.GetAllNotMonsters();

		List<PlayerDataClass> blueTeam = new List<PlayerDataClass> ();
		List<PlayerDataClass> redTeam = new List<PlayerDataClass>();
		List<PlayerDataClass> normalRedPlayers = new List<PlayerDataClass> ();
		List<PlayerDataClass> normalBluePlayers = new List<PlayerDataClass> ();

		for (int j_local = 0; j_local < players.Count; j_local++) {
			if (players [j_local].playerTeam == 1) {
				redTeam.Add (players [j_local]);

				if (players [j_local].isAI) {
					normalRedPlayers.Add (players [j_local]);
				}

			}
			if (players [j_local].playerTeam == 2) {
				blueTeam.Add (players [j_local]);

				if (players [j_local].isAI) {
					normalBluePlayers.Add (players [j_local]);
				}
			}
		}


		// differ is the size gap between the teams; at most differ / 2 bots move, so a gap of 1 is
		// left alone. Example: blue 6, red 2 gives differ 4, so up to 2 bots move, leaving 4 blue
		// and 4 red.
		int differ = 0, randTemp = 0;

		// The larger team gives up randomly picked bots. Each move changes playerTeam on the
		// shared player record, raises onTeamChanged with the name and new team, and later
		// SetTeamMembers redraws the panels. If the bots run out first, the loop stops and the gap
		// stays.
		if (blueTeam.Count > redTeam.Count) {
			differ = blueTeam.Count - redTeam.Count;
			if (differ > 1) {

				for (int i_local = 0; i_local < differ / 2; i_local++) {
					if (normalBluePlayers.Count == 0)
						break;
					// The integer form of Random.Range excludes its maximum, so randTemp is always
					// a valid index.
					randTemp = UnityEngine.Random.Range(0, normalBluePlayers.Count);
					normalBluePlayers[randTemp].playerTeam = 1;
					redTeam.Add(normalBluePlayers[randTemp]);
					onTeamChanged.Invoke(normalBluePlayers[randTemp].playerName, 1);

					blueTeam.Remove(normalBluePlayers[randTemp]);
					normalBluePlayers.RemoveAt(randTemp);
				}
				SetTeamMembers ();


			}

		} else if (redTeam.Count > blueTeam.Count) {
			differ = redTeam.Count - blueTeam.Count;

			if (differ > 1) {

				for (int i_local = 0; i_local < differ / 2; i_local++)
				{
					if (normalRedPlayers.Count == 0)
						break;
					randTemp = UnityEngine.Random.Range(0, normalRedPlayers.Count);
					normalRedPlayers[randTemp].playerTeam = 2;
					blueTeam.Add(normalRedPlayers[randTemp]);
					onTeamChanged.Invoke(normalRedPlayers[randTemp].playerName, 2);
					redTeam.Remove(normalRedPlayers[randTemp]);
					normalRedPlayers.RemoveAt(randTemp);
				}
				SetTeamMembers ();


			}
		}

		






		// The ID lists are rebuilt from the final teams even when no one moved.
		UpdateAllPlayersList (blueTeam, redTeam);
	}





	/// <summary>
	/// Replaces both ID lists rather than adding to them, skipping players with empty network view
	/// IDs.
	/// </summary>
	void UpdateAllPlayersList(List<PlayerDataClass> blue, List<PlayerDataClass> red ) {
		allRedPlayers = new List<string>();
		allBluePlayers = new List<string>();
		
		for (int i = 0; i < red.Count; i ++) {
			
			if(!string.IsNullOrEmpty(red[i].networkViewID))
			{
				allRedPlayers.Add(red[i].networkViewID);
			}
		}
		
		
		for (int i = 0; i < blue.Count; i++) {
			if(!string.IsNullOrEmpty(blue[i].networkViewID))
			{
				allBluePlayers.Add(blue[i].networkViewID);
			}
		}
		
	}

	/// <summary>
	/// Builds the same ID lists from the whole PlayerList. Monsters are not filtered here, and
	/// teams other than 1 and 2 are ignored.
	/// </summary>
	void UpdateAllPlayersFromDatabaseHnS() {
		allRedPlayers = new List<string>();
		allBluePlayers = new List<string>();
		
		for (int i = 0; i < pDatabase.PlayerList.Count; i ++) {
			if(pDatabase.PlayerList[i].playerTeam == 1) {
				
				if(!string.IsNullOrEmpty(pDatabase.PlayerList[i].networkViewID))
				{
					allRedPlayers.Add(pDatabase.PlayerList[i].networkViewID);
				}
			}
			else if(pDatabase.PlayerList[i].playerTeam == 2)
			{
				if(!string.IsNullOrEmpty(pDatabase.PlayerList[i].networkViewID))
				{
					allBluePlayers.Add(pDatabase.PlayerList[i].networkViewID);
				}
			}
		}
		
	}




	/// <summary>
	/// The team change itself is stored by pDatabase.
	/// </summary>
	public void ChangeTeam(int player, int stop) {
		pDatabase.ChangeTeam (player, stop);
	}

	/// <summary>
	/// Moves the local label into the red panel, sets TEAM_PLAYER to 1 and passes the local network
	/// player parsed as a number. int.Parse throws if Network.player does not print as an integer.
	/// The blue and neutral versions use 2 and 0.
	/// </summary>
	public void AddPlayerToRedTeam() {
		playerTeam.transform.parent = spnlRedTeam.transform;
		Constants.TEAM_PLAYER = 1;
		ChangeTeam (int.Parse(Network.player.ToString()), 1);
	}

	public void AddPlayerToBlueTeam() {
		playerTeam.transform.parent = spnlBlueTeam.transform;
		Constants.TEAM_PLAYER = 2;
		ChangeTeam (int.Parse(Network.player.ToString()), 2);
	}

	public void AddPlayerToNeutralTeam() {
		playerTeam.transform.parent = spnlNeutralTeam.transform;
		Constants.TEAM_PLAYER = 0;
		ChangeTeam (int.Parse(Network.player.ToString()), 0);
	}

	/// <summary>
	/// Destroys player only when its parent is one of the three team panels.
	/// </summary>
	void ClearTeamPanel() {
		if (player.transform.parent == spnlNeutralTeam) {
			GameObject.Destroy (player.gameObject);
		}
		if (player.transform.parent == spnlBlueTeam) {
			GameObject.Destroy (player.gameObject);
		}
		if (player.transform.parent == spnlRedTeam) {
			GameObject.Destroy (player.gameObject);
		}
	}

	/// <summary>
	/// Shows the loading panel, disconnects, and loads scene index 0.
	/// </summary>
	public void LeaveSelectTeam()
	{
		pnlTeam.SetActive(false);
		pnlLoading.gameObject.SetActive(true);
		Network.Disconnect();
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Round-end view: the join button is shown, restart and resume are hidden, and SetDMPanel
	/// fills the scores.
	/// </summary>
	public void OpenDeathMatchPanel () {
		
		pnlLoading.gameObject.SetActive(false);
		pnlDeathMatch.SetActive(true);
		pnlDeathMatch.SetActive(true);
		pnlTeam.SetActive(false);
		Hud.SetActive(false);
		bntJoinDMGame.gameObject.SetActive(true);
		bntRestartDMGame.gameObject.SetActive(false);
		btnResumeGame.gameObject.SetActive(false);
		lblRankName.gameObject.SetActive(false);
		
		
		SetDMPanel ();
	}

	/// <summary>
	/// In-match score view: resume is shown, the other buttons, menus, shop, sniper view and gun
	/// prefab are hidden. Restart is hidden again after SetDMPanel.
	/// </summary>
	public void ShowScoreDeathMatchPanel () {
        
        pnlDeathMatch.SetActive(true);
		pnlDeathMatch.SetActive(true);
		hud.SetActive(false);
		txtSpriteBackground.gameObject.SetActive(false);
		lblScoreTitle.gameObject.SetActive(true);
		bntJoinDMGame.gameObject.SetActive(false);
		bntRestartDMGame.gameObject.SetActive(false);
        btnBack.gameObject.SetActive(false);
        btnResumeGame.gameObject.SetActive(true);
		lblRankName.gameObject.SetActive(true);
        pnlMenuOptions.gameObject.SetActive(false);
        pnlShop.gameObject.SetActive(false);
        scrollerGuns.SetGunPrefabOnOff(false);
        SniperHide();
        
        SetDMPanel ();
        
		bntRestartDMGame.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Reverses ShowScoreDeathMatchPanel after character.ReturnFromOptions, showing the HUD,
	/// restart and back buttons again.
	/// </summary>
	public void HideScoreDeathMatchPanel () {
        character.ReturnFromOptions();
        pnlDeathMatch.SetActive(false);
		pnlDeathMatch.SetActive(false);
		hud.SetActive(true);
        txtSpriteBackground.gameObject.SetActive(true);
		lblScoreTitle.gameObject.SetActive(false);
		bntRestartDMGame.gameObject.SetActive(true);
		btnResumeGame.gameObject.SetActive(false);
		lblRankName.gameObject.SetActive(false);
        btnBack.gameObject.SetActive(true);
 
    }



	/// <summary>
	/// The parents of the score lists are toggled, so DEATHMACH shows one combined list and team
	/// mode shows the red and blue lists.
	/// </summary>
	void ScorePanelCheck() {
		if (Constants.DEATHMACH) {
			spnlScoreRed.parent.gameObject.SetActive (false);
			spnlScoreBlue.parent.gameObject.SetActive (false);
			spnlDeathMatch.parent.gameObject.SetActive (true);
		} else {
			spnlDeathMatch.parent.gameObject.SetActive(false);
			spnlScoreRed.parent.gameObject.SetActive(true);
			spnlScoreBlue.parent.gameObject.SetActive(true);
		}
	}

	public void SetDMPanel () {
		
		// The analytics event is sent on every call, including the round-end calls from
		// OpenDeathMatchPanel.
		GameAnalytics.NewDesignEvent("UI:InGame:Score Button Ingame");
		ScorePanelCheck ();


		// In multiplayer, pDatabase and serverCtrl are found on the "ServerCore" object if unset.
		if (!Constants.IS_SINGLE_PLAYER) {
			if (pDatabase == null) {
				pDatabase = GameObject.FindGameObjectWithTag ("ServerCore").GetComponent<PlayerDatabase> ();
			}
			if (serverCtrl == null) {
				serverCtrl = GameObject.FindGameObjectWithTag ("ServerCore").GetComponent<ServerControl> ();
			}

		} 
		List<PlayerDataClass> players = pDatabase.GetAllNotMonsters();
        // Players are sorted by ascending avarageScore, tied scores are reordered by kills, and
        // Reverse makes the list descending. Example: A (score 5, 1 kill) and B (score 5, 3 kills)
        // start as [A,B]; i=0,j=1 swaps to [B,A]; i=1,j=0 swaps back to [A,B]; Reverse gives
        // [B,A], so B ranks above A.
        List<PlayerDataClass> sortedPlayers = players.OrderBy(s => s.avarageScore).ToList();
        for (int i = 0; i < sortedPlayers.Count; i++)
        {
            var tempPlayer1 = sortedPlayers[i];
            for (int j = 0; j < sortedPlayers.Count; j++)
            {
                var tempPlayer2 = sortedPlayers[j];
                tempPlayer1 = sortedPlayers[i];
                if (sortedPlayers[i].avarageScore == sortedPlayers[j].avarageScore)
                    if (sortedPlayers[i].playerKills < sortedPlayers[j].playerKills)
                    {
                        sortedPlayers[i] = tempPlayer2;
                        sortedPlayers[j] = tempPlayer1;
                    }
            }
        }
        sortedPlayers.Reverse();

        // Rows are switched off before they are handed out again by the GetFree*Score calls; each
        // shows "kills/deaths", for example 7/3.
        TurnOffAllScoreElements ();
		
		if (Constants.DEATHMACH) {
			for (int i_local = 0; i_local < sortedPlayers.Count; i_local++) {
				GameObject newChild;
				newChild = GetFreeDeathMatchScore();


				newChild.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = sortedPlayers[i_local].playerName;
				newChild.transform.Find("Score").GetComponent<TextMeshProUGUI>().text = sortedPlayers[i_local].playerKills.ToString() + 
					"/" +sortedPlayers[i_local].playerDead.ToString() ;
				
				// The local player's row turns yellow when the name matches playerName; AI players
				// are skipped, so a bot with the same name is not highlighted.
				if(!sortedPlayers[i_local].isAI){
					if(sortedPlayers[i_local].playerName == playerName){
						newChild.transform.Find("Name").GetComponent<TextMeshProUGUI>().color = Color.yellow;
						newChild.transform.Find("Score").GetComponent<TextMeshProUGUI>().color = Color.yellow;

					}
				}
			}
		} else {
			// Team 1 goes to the red list, and every other team value goes to the blue list.
			for (int i_local = 0; i_local < sortedPlayers.Count; i_local++) {
				if (sortedPlayers[i_local].playerTeam == 1) {
					GameObject newChild;
					newChild = GetFreeRedScore();
					
					
					newChild.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = sortedPlayers[i_local].playerName;
					newChild.transform.Find("Score").GetComponent<TextMeshProUGUI>().text = sortedPlayers[i_local].playerKills.ToString() + 
					"/" +sortedPlayers[i_local].playerDead.ToString() ;
					
					if(!sortedPlayers[i_local].isAI){
						if(sortedPlayers[i_local].playerName == playerName){
							newChild.transform.Find("Name").GetComponent<TextMeshProUGUI>().color = Color.yellow;
							newChild.transform.Find("Score").GetComponent<TextMeshProUGUI>().color = Color.yellow;
						}
					}
				
				
				} else {
					GameObject newChild;
					newChild = GetFreeBlueScore();
					

					newChild.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = sortedPlayers[i_local].playerName;
					newChild.transform.Find("Score").GetComponent<TextMeshProUGUI>().text = sortedPlayers[i_local].playerKills.ToString() + 
						"/" +sortedPlayers[i_local].playerDead.ToString() ;
					
					if(!sortedPlayers[i_local].isAI){
						if(sortedPlayers[i_local].playerName == playerName){
							newChild.transform.Find("Name").GetComponent<TextMeshProUGUI>().color = Color.yellow;
							newChild.transform.Find("Score").GetComponent<TextMeshProUGUI>().color = Color.yellow;

						}
					}
					
					
				}
			}

		}
	}


	/// <summary>
	/// Uses the same ordering as SetDMPanel, but only DEATHMACH fills rows, so in team mode the
	/// cleared pool stays empty. Rows show kills only, and the local player's name is white.
	/// </summary>
	public void SetScoresDeathScreen () {
		
		if (!Constants.IS_SINGLE_PLAYER) {
			if (pDatabase == null) {
				pDatabase = GameObject.FindGameObjectWithTag ("ServerCore").GetComponent<PlayerDatabase> ();
			}
			if (serverCtrl == null) {
                if (ServerControl.instance == null)
                {
                    ServerControl.instance = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<ServerControl>();
                }
                serverCtrl = ServerControl.instance;
            }
			
		} 
		List<PlayerDataClass> players = pDatabase.GetAllNotMonsters();
		List<PlayerDataClass> sortedPlayers = players.OrderBy(s => s.avarageScore).ToList();



		for (int i = 0; i < sortedPlayers.Count; i++)
		{
			var tempPlayer1 = sortedPlayers[i];
			for (int j = 0; j < sortedPlayers.Count; j++)
			{
				var tempPlayer2 = sortedPlayers[j];
				tempPlayer1 = sortedPlayers[i];
				if (sortedPlayers[i].avarageScore == sortedPlayers[j].avarageScore)
					if (sortedPlayers[i].playerKills < sortedPlayers[j].playerKills)
					{
						sortedPlayers[i] = tempPlayer2;
						sortedPlayers[j] = tempPlayer1;
					}
			}
		}
		sortedPlayers.Reverse();









        Helpers.ClearPool(scoreboardDeathScreenPool);
		if (Constants.DEATHMACH) {
			for (int i_local = 0; i_local < sortedPlayers.Count; i_local++) {

				GameObject spawned = Helpers.GetFromPool(scoreboardDeathScreenPrefab, scoreboardDeathScreenParent, ref scoreboardDeathScreenPool);
				Image colorBg = spawned.GetComponent<Image>();
                TextMeshProUGUI name = spawned.transform.Find("txtName").GetComponent<TextMeshProUGUI>();
                TextMeshProUGUI score = spawned.transform.Find("txtScore").GetComponent<TextMeshProUGUI>();

                name.text = sortedPlayers[i_local].playerName;
                score.text = sortedPlayers[i_local].playerKills.ToString();

                if (!sortedPlayers[i_local].isAI){
					if(sortedPlayers[i_local].playerName == playerName){
						name.color = Color.white;
                    }
				}
			}
		}
	}


	/// <summary>
	/// ClearDeathMatch destroys player if it sits under spnlDeathMatch; the text and activation
	/// then go to the same player reference.
	/// </summary>
	public void AddPlayerToDeathMatch () {
		ClearDeathMatch ();
		player.text = playerName;
		player.gameObject.SetActive (true);
	}

	void ClearDeathMatch () {
		if (player.transform.parent == spnlDeathMatch) {
			GameObject.Destroy (player.gameObject);
		}
	}



	/// <summary>
	/// Marks the game as joined, runs SetupDMGame, shows the HUD and hides the panels. Shooting is
	/// allowed only at the end. FindObjectOfType must find a MenuOptions, or CheckChat throws.
	/// </summary>
	public void JoinDMGame () {
        
        joinedGame = true;
		
        SetupDMGame ();
        pnlWarning.gameObject.SetActive (false);
		hud.SetActive (true);
		pnlOptions.SetActive (false);
		
		
		pnlDeathMatch.SetActive(false);
		MenuOptions menu = GameObject.FindObjectOfType<MenuOptions> ();
		menu.CheckChat ();
        
        Constants.CAN_SHOOT = true;
	}
	
	/// <summary>
	/// Leaving disconnects and loads scene index 0, like LeaveSelectTeam.
	/// </summary>
	public void LeaveDeathMatch () {
		ClearDeathMatch ();
		pnlDeathMatch.SetActive (false);
		Network.Disconnect ();
		Application.LoadLevel (0);
	}




	/// <summary>
	/// The first inactive bar is bound to the target's HealthAndDamage, if it has one, then
	/// activated and returned; it is activated even without that component. Returns null when every
	/// bar is already active.
	/// </summary>
	public GameObject EnableProgresBar (GameObject target) {
		foreach (GameObject bar in bars) {
			if (!bar.activeSelf) {
				HealthAndDamage hAD = target.GetComponent<HealthAndDamage>();
				if (hAD != null) {
					hAD.ProgressBar = bar.GetComponent<Slider>();
				}
				
				bar.SetActive (true);
				return bar;
			}	
		}
		return null;
	}
}
