/*
 * Runs the in-match side of the game manager: it sets up the thermal and night vision shop and
 * toggle buttons, advances the match timers, and answers network join and leave events. It also
 * keeps the `allPlayers` dictionary of player objects and picks targets from it for AI, sniper,
 * tesla and line-of-sight queries. `allPlayers` is keyed by NetworkView ID strings in multiplayer
 * and by array index strings in single player. It is wiped and rebuilt by `RefreshPlayers` or
 * `RefreshPlayersSinglePlayer`, which most lookups call first. The team lookups read net IDs from
 * `allBluePlayers` and `allRedPlayers` and resolve them through `allPlayers`.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Linq;

public partial class GameManager : MonoBehaviour {

	/// <summary>
	/// Handles each vision type the same way when its flag is on. The PlayerPrefs key is set to 0
	/// on first run. The shop button gets a purchase listener only while the key is not 1, and is
	/// hidden once the key is 1. The in-game toggle button is shown only when the key is 1. When
	/// the flag is off, only the toggle button is hidden.
	/// </summary>
	public void SetUpVisionControl() {

		// The `Shop` found here is captured by both purchase listeners, so later clicks call into
		// this same instance.
		Shop shop = FindObjectOfType(typeof(Shop)) as Shop;
		if (Helpers.DataCont.useThermal) {

				btnThermalUGUI = pnlShop.transform.Find("scrlPnlFunctionalityContainer/scrlPnlFunctionality/btnThermalUGUI").GetComponent<UnityEngine.UI.Button>();

			if (PlayerPrefs.HasKey ("ThermalVision")) {
				if (PlayerPrefs.GetInt ("ThermalVision") != 1) {
					btnThermalUGUI.onClick.AddListener (() => {
						shop.BuyThermalVision ();
					});
				} else {
					btnThermalUGUI.gameObject.SetActive (false);
				}

				btnThermalVision.gameObject.SetActive (PlayerPrefs.GetInt ("ThermalVision") == 1);
			} else {
					PlayerPrefs.SetInt("ThermalVision", 0);
					btnThermalUGUI.onClick.AddListener (() => {
						shop.BuyThermalVision ();
					});
					btnThermalUGUI.gameObject.SetActive(true);
					btnThermalVision.gameObject.SetActive (PlayerPrefs.GetInt ("ThermalVision") == 1);
			}
		} else {
			btnThermalVision.gameObject.SetActive(false);
		}



		if (Helpers.DataCont.useNightVision) {

				btnNightVisionUGUI = pnlShop.transform.Find("scrlPnlFunctionalityContainer/scrlPnlFunctionality/btnNightVisionUGUI").GetComponent<UnityEngine.UI.Button>();

			if (PlayerPrefs.HasKey ("NightVision")) {
				if (PlayerPrefs.GetInt ("NightVision") != 1) {
					btnNightVisionUGUI.onClick.AddListener (() => {
						shop.BuyNightVision ();
					});
				} else {
							btnNightVisionUGUI.gameObject.SetActive(false);
						}
				btnNightVision.gameObject.SetActive (PlayerPrefs.GetInt ("NightVision") == 1);
			} else {
				PlayerPrefs.SetInt ("NightVision", 0);
				btnNightVisionUGUI.onClick.AddListener (() => {
					shop.BuyNightVision ();
				});
						btnNightVisionUGUI.gameObject.SetActive(true);
						btnNightVision.gameObject.SetActive (PlayerPrefs.GetInt ("NightVision") == 1);
			}
		} else {
			btnNightVision.gameObject.SetActive(false);
		}

		// The combined vision button appears only if some vision mode is enabled and at least one
		// is owned. For example, `useThermal` true, `useNightVision` false and "ThermalVision"
		// equal to 1 shows it. A missing "NightVision" key reads as 0 through `GetInt`'s default.
		if (Helpers.DataCont.useThermal || Helpers.DataCont.useNightVision) {
			if (PlayerPrefs.GetInt ("NightVision") == 1 || PlayerPrefs.GetInt ("ThermalVision") == 1) {
				btnVision.gameObject.SetActive (true);
			} else {
				btnVision.gameObject.SetActive (false);
			}
		} else {
			btnVision.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Flips the panel's state, so `TurnVisionOn` and `TurnOffVision`, which end by calling this,
	/// close it when it was open.
	/// </summary>
	public void OpenAndClosePnlVisions() {
		pnlVisions.SetActive(!pnlVisions.activeInHierarchy);
	}

	public void TurnVisionOn(VisionType type) {
		Debug.LogError("Click na " + type.ToString());
		character.SetVisionType(type);

		// Every other player gets the vision skin. Entries whose GameObject was destroyed fail
		// Unity's bool test and are skipped, and the local `character` is left out. Each
		// `ElementAt(i)` walks the keys from the start.
		for (int i = 0; i < allPlayers.Count; i++) {
			if(allPlayers[allPlayers.Keys.ElementAt(i)]) {
				CharConnector charVision = allPlayers[allPlayers.Keys.ElementAt(i)].GetComponent<CharConnector>();
				if(charVision == character) {
					continue;
				}
				charVision.SetVisonSkin(true);
			}
		}

		character.VisionControls(false);
		// Copies the icon of the chosen mode's button onto the combined button, so it shows the
		// active mode. Any other `VisionType` leaves the icon unchanged.
		switch (type) {
			case VisionType.TermalVision:
				btnVision.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = btnThermalVision.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite;
				break;
			case VisionType.NightVision:
				btnVision.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = btnNightVision.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite;
				break;
			default:
				break;
		}
		character.VisionControls(true);
		OpenAndClosePnlVisions();
	}

	/// <summary>
	/// Reverses `TurnVisionOn` for the other players, puts the "off" icon back on the combined
	/// button, and turns the local vision controls off.
	/// </summary>
	public void TurnOffVision() {
		for (int i = 0; i < allPlayers.Count; i++) {
			if(allPlayers[allPlayers.Keys.ElementAt(i)]) {
				CharConnector charVision = allPlayers[allPlayers.Keys.ElementAt(i)].GetComponent<CharConnector>();
				if(charVision == character) {
					continue;
				}

				charVision.SetVisonSkin(false);
			}
		}
		btnVision.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = btnVisionOff.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite;
		character.VisionControls(false);
		OpenAndClosePnlVisions();
	}

	/// <summary>
	/// Fetches and enables the `WallhackScreenFX` on the third-person camera on each call, then
	/// passes `isOn` to every other living player.
	/// </summary>
	public void PredatorEyesAbility(bool isOn) {
		wallhackVFX = character.cameraTPS.GetComponent<WallhackScreenFX>();
		wallhackVFX.enabled = true;
		for (int i = 0; i < allPlayers.Count; i++) {
			if(allPlayers[allPlayers.Keys.ElementAt(i)]) {
				CharConnector charVision = allPlayers[allPlayers.Keys.ElementAt(i)].GetComponent<CharConnector>();
				if(charVision == character) {
					continue;
				}
				charVision.PredatorsEyesAbility(isOn);
			}
		}
	}

	/// <summary>
	/// Uses the fixed step so the totals don't depend on frame rate. `TimeSpent` grows whenever the
	/// timer runs, while `Timer` grows only in single player or the temporary campaign mode.
	/// </summary>
	void FixedUpdate () {
		if (timerRunning) {
			TimeSpent += Time.fixedDeltaTime;
			if(Constants.IS_SINGLE_PLAYER || Constants.GAMEMODE == ModType.tempCampaign) {
				Timer += Time.fixedDeltaTime;
			}
		}
	}

	/// <summary>
	/// Cheats are checked every frame. Hide-and-seek and egg hunt then run their countdown, and
	/// every other mode runs the shooter per-frame work.
	/// </summary>
	void Update () {

		RegisterCheats();
		if(Constants.GAMEMODE == ModType.HnS || Constants.GAMEMODE == ModType.eggHunt) {
			HnSEggUpdate();
		} else {
			ShooterUpdate();
		}
	}

	/// <summary>
	/// `tdmTimer` counts down by frame time and is redrawn each frame. Once it is at or below 30
	/// seconds, `EnableHnSRadar` is called whenever `radarEnabled` is false.
	/// </summary>
	void HnSEggUpdate() {
		if(timerRunning) {
			tdmTimer -= Time.deltaTime;
			DrawTimer(tdmTimer);
			if(tdmTimer <= 30f && !radarEnabled) {
				EnableHnSRadar();
			}
		}
		
		// Setting `timerRunning` to false makes this end-of-round block run once. In hide-and-seek
		// the server declares hiders the winners if any blue player is left, and seekers
		// otherwise. No win screen is sent when `CameraAudio` is null, but the timer still stops.
		if (tdmTimer <= 0f && timerRunning) {
			if (this.CameraAudio != null) {
				switch (Constants.GAMEMODE) {
					case ModType.HnS:
						if (Network.isServer) {
							if (allBluePlayers.Count > 0) {
								serverCtrl.CallShowWinScreen("Hider");
								Debug.LogError("Hiders Won");
							} else {
								serverCtrl.CallShowWinScreen("Seeker");
								Debug.LogError("Seekers Won");
							}
						}
						break;
					case ModType.eggHunt:
						if (Network.isServer) {
							Debug.LogError("Game Over Egg Hunt");
						}
						break;
				}
			}
			timerRunning = false;
		}
	}

	void ShooterUpdate() {
		DrawPathKeybindings();
		CameraFOV();
		FitWeaponsToParent();
	}

	public bool GuiHudActivated {
		get { return guiHudActivated; }
	}

	void OnFailedToConnect(NetworkConnectionError error) {
		Debug.Log("Could not connect to server: " + error);
	}

	void OnConnectedToServer() {
		Connected = true;
	}

	/// <summary>
	/// In hunter mode, passing null to `ClearAllTrophyIfIHave` handles the trophy when the local
	/// player loses its connection.
	/// </summary>
	void OnDisconnectedFromServer() {
		Connected = false;
		if(Constants.GAMEMODE == ModType.hunter) {
			ClearAllTrophyIfIHave(null);
		}
	}

	/// <summary>
	/// Fetches `PlayerDatabase` and `ServerControl` from the "ServerCore" object only if they are
	/// not already set, and reuses the shared `ServerControl.instance` when it exists. Then it
	/// picks the character data and tells the server this player joined, with name, team, skin,
	/// character and rank.
	/// </summary>
	public void JustEnteredRoomOnJoin() {
		int skinID = PlayerPrefs.GetInt("AvatarSkin");

		if(pDatabase == null) {
			pDatabase = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<PlayerDatabase>();
		}
		
		if(serverCtrl == null) {
			if(ServerControl.instance == null) {
				ServerControl.instance = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<ServerControl>();
			}
			serverCtrl = ServerControl.instance;
		}

		charContainer = (Characters) Resources.Load("charactersData");
		if(Constants.MORE_CHARACTERS) {
			charData = charContainer.GetCharDataById(skinID);
		} else {
			// Without extra characters, every player uses the fifth entry of `allCharacters`,
			// whatever their saved skin.
			charData = charContainer.allCharacters[4];
		}
		
		string rank = GetRankFromPoints(Achivements.singleton.GetTotalAchivementPoints());
		pDatabase.TellServerIJoined(this, playerName, Constants.TEAM_PLAYER, skinID, charData.ID, charData.isCharacter, rank);

	}

	/// <summary>
	/// Only the message about the local player triggers setup, while every call refreshes the
	/// player list. Outside hide-and-seek and egg hunt, the server schedules `StopGame` after 120 s
	/// in team matches or 1800 s in deathmatch.
	/// </summary>
	public void ServerAllowedJoin(NetworkPlayer netPlayer) {
		if(netPlayer == Network.player) {
			if(Network.isServer && Constants.GAMEMODE != ModType.HnS && Constants.GAMEMODE != ModType.eggHunt) {
				if(!Constants.DEATHMACH) {
					Invoke("StopGame", 120f);
				} else {
					Invoke("StopGame", 1800f);
				}
			}

			// In team matches the host joins automatically after half a second and clients get the
			// team picker. In deathmatch everyone auto-joins, and `joinedGame` prevents a second
			// join.
			if(!Constants.DEATHMACH) {
				pnlLoading.gameObject.SetActive(false);
				SetTeamMembers();

				if(Network.isServer) {
					if(!joinedGame) {
						Invoke("JoinGame", 0.5f);
					}
				} else {
					pnlTeam.SetActive(true);
				}
			} else {
				pnlLoading.gameObject.SetActive(false);
				SetDMPanel();
				if(!joinedGame) {
					Invoke("JoinDMGame", 0.5f);
				}
			}

			// Asks the server for active supplements only when supplements exist and have not yet
			// been set up.
			if(collSuplementsList.Count > 0 && !isInitSupplement) {
				serverCtrl.GetAllActiveSupplements();
			}
		}

		RefreshPlayers();
	}

	/// <summary>
	/// Je dosao novi igrac.
	/// Poruka od baze.
	/// </summary>
	/// <param name="netViewID">Net view identifier.</param>
	public void PlayerArrived(string netViewID) {
		// The list is rebuilt first so the newcomer's object is in `allPlayers` before the lookup
		// that raises `enemyArrived`.
		RefreshPlayers();
		if(allPlayers.ContainsKey(netViewID)) {
			NewEnemyArrived(allPlayers[netViewID].transform);
		}
	}


	/// <summary>
	/// Dobijam poruku od servera da je igrac otisao.
	/// </summary>
	/// <param name="discoPlayer">Disco player.</param>
	public void PlayerDisconnected(NetworkPlayer discoPlayer) {
		// The database gives every view ID owned by the disconnected network player, so one player
		// can remove several objects. Each is dropped from `allPlayers` before `enemyDisconnected`
		// fires.
		List<string> IDs = pDatabase.GetAllDiscPlayers(discoPlayer);
		
		foreach (string ID in IDs) { 
			if(allPlayers.ContainsKey(ID)) {
				GameObject player = allPlayers[ID];
				allPlayers.Remove(ID);
				PlayerLeaved(player.transform);
	
				if(Constants.GAMEMODE == ModType.hunter) {
					ClearAllTrophyIfIHave(player);					
				}
			}
		}

		RefreshPlayers();
		if(Constants.GAMEMODE == ModType.HnS) {
			// The one-second delay gives the removal time to settle before the hide-and-seek
			// seeker check runs.
			Invoke("CheckIfTheOnlySeekerDisconnected", 1f);
		}

		// An AI player is spawned only when the connection count is 8 or 9.
		if(Network.connections.Length > 7 && Network.connections.Length < 10) {
			EnemyGenerator enemygen = FindObjectOfType<EnemyGenerator>();
			enemygen.SpawnAIPlayer();
		}
					
	}

	public void PlayerLeaved(Transform enemy) {
		if (enemyDisconnected != null) 	
			enemyDisconnected(enemy);
	}

	/// <summary>
	/// In deathmatch it makes up to 10 random draws and returns the first that is neither `enemy`
	/// nor the guard. After 10 misses it returns the last draw anyway. In team modes, team 1
	/// searches the blue list and any other value the red list. An empty list returns null.
	/// </summary>
	public Transform GetEnemyForMeExclude(Transform enemy, CharConnector myGuard, int team) {
		if (!Constants.IS_SINGLE_PLAYER)
			RefreshPlayers();
		else
			RefreshPlayersSinglePlayer();

		if (Constants.DEATHMACH) {
			Transform foundThis = enemy;
			int maxLen = 10;
			do {
				foundThis = GetEnemyForMe();
				if (myGuard) {
					if (foundThis != enemy && foundThis != myGuard.transform)
						return foundThis;
				} else {
					if (foundThis != enemy)
						return foundThis;
				}
				maxLen--;
			} while (maxLen > 0);
			return foundThis;
		}

		string netID = string.Empty;
		int max = 10;

		do {
			if (team == 1) {
				if (allBluePlayers.Count > 0) {
					int randomNumber = Random.Range(0, allBluePlayers.Count);
					netID = allBluePlayers[randomNumber];
					// If the draw lands on the guard and the list has more than one entry, it
					// moves to a neighbour. With 3 entries, index 2 becomes 1 and index 0 becomes
					// 1. The neighbour is not checked again.
					if (allBluePlayers.Count > 1 && myGuard && allPlayers.ContainsKey(netID) && myGuard.transform == allPlayers[netID].transform) {
						if (randomNumber == allBluePlayers.Count - 1) {
							randomNumber--;
						} else {
							randomNumber++;
						}
						netID = allBluePlayers[randomNumber];
					}
				} else {
					return null;
				}
			} else {
				if (allRedPlayers.Count > 0) {
					int randomNumber = Random.Range(0, allRedPlayers.Count);
					netID = allRedPlayers[randomNumber];
					if (allRedPlayers.Count > 1 && myGuard && allPlayers.ContainsKey(netID) && myGuard.transform == allPlayers[netID].transform) {
						if (randomNumber == allRedPlayers.Count - 1) {
							randomNumber--;
						} else {
							randomNumber++;
						}
						netID = allRedPlayers[randomNumber];
					}
				} else {
					return null;
				}
			}

            // A net ID missing from `allPlayers` costs one of the 10 tries. Null is returned only
            // when all 10 miss.
            if (allPlayers.ContainsKey(netID)) {
                enemy = allPlayers[netID].transform;
				return enemy;
            }

			max--;
		} while (max > 0);

		return null;
		            
	}


	/// <summary>
	/// Collects every candidate within 10 units of `me`, leaving out `me` and the guard. Deathmatch
	/// scans all players, and team modes scan the given team's ID list. Each team ID must be a key
	/// of `allPlayers`, since the indexer throws otherwise.
	/// </summary>
	public List<GameObject> GetEnemiesForTeslaExcludeMe(Transform me, CharConnector myGuard, int team) {
		RefreshPlayers();

		if (Constants.DEATHMACH) {
			List<GameObject> goList = new List<GameObject>();
			for (int i = 0; i < allPlayers.Count; i++) {
				GameObject foundThis = allPlayers[allPlayers.Keys.ElementAt(i)];
				if (foundThis != me.gameObject && Vector3.Distance(foundThis.transform.position, me.position) < 10f) {
					if (myGuard) {
						if (foundThis != myGuard.gameObject)
							goList.Add(foundThis);
					} else {
						goList.Add(foundThis);	
					}
				}	 
			}
			return goList;
		}

		List<GameObject> goTeamList = new List<GameObject>();
		GameObject enemyTeam = null;
		if (team == 1) {
			for (int i = 0; i < allBluePlayers.Count; i++) {
				enemyTeam = allPlayers[allBluePlayers[i]];
				if (enemyTeam != null && enemyTeam != me.gameObject && Vector3.Distance(enemyTeam.transform.position, me.position) < 10f) {
					if (myGuard) {
						if (enemyTeam != myGuard.gameObject)
							goTeamList.Add(enemyTeam);
					} else {
						goTeamList.Add(enemyTeam);
					}
				}
			}
		} else {
			for (int i = 0; i < allRedPlayers.Count; i++) {
				enemyTeam = allPlayers[allRedPlayers[i]];
				if (enemyTeam != null && enemyTeam != me.gameObject && Vector3.Distance(enemyTeam.transform.position, me.position) < 10f) {
					if (myGuard) {
						if (enemyTeam != myGuard.gameObject)
							goTeamList.Add(enemyTeam);
					} else {
						goTeamList.Add(enemyTeam);
					}
				}
			}
		}
		return goTeamList;
	}

	/// <summary>
	/// Same 10-unit gather as the deathmatch branch above, but over the index-keyed single-player
	/// dictionary.
	/// </summary>
	public List<GameObject> GetEnemiesForTeslaExcludeMeSinglePlayer(Transform me, CharConnector myGuard) {
		RefreshPlayersSinglePlayer();

		List<GameObject> goList = new List<GameObject>();
		for (int i = 0; i < allPlayers.Count; i++) {
			GameObject foundThis = allPlayers[allPlayers.Keys.ElementAt(i)];
			if (foundThis != me.gameObject && Vector3.Distance(foundThis.transform.position, me.position) < 10f) {
				if (myGuard) {
					if (foundThis != myGuard.gameObject)
						goList.Add(foundThis);
				} else {
					goList.Add(foundThis);	
				}
			}	 
		}
		return goList;
	}

	/// <summary>
	/// Makes up to 5 random draws and rejects only this manager's own GameObject, returning null
	/// after 5 rejections. It needs a non-empty `allPlayers`, because `ElementAt(0)` on an empty
	/// dictionary throws.
	/// </summary>
	public Transform GetEnemyForMe() {
		int max = 5;
		do {
			GameObject foundObject = allPlayers[allPlayers.Keys.ElementAt(Random.Range(0, allPlayers.Count))];
			if (foundObject != gameObject) {
				return foundObject.transform;
			}
			max--;
		} while (max > 0);
		return null;
	}

	/// <summary>
	/// Rebuilds the dictionary from scratch from every "Player"-tagged object, keyed by its
	/// NetworkView ID. Duplicate IDs keep the first object. An object without a NetworkView has its
	/// name logged and the exception rethrown, ending the refresh.
	/// </summary>
	public void RefreshPlayers() {
		allPlayers.Clear();
		GameObject[] allObjects = GameObject.FindGameObjectsWithTag("Player");
		foreach (GameObject go in allObjects) {
			try {
			string key = go.GetComponent<NetworkView>().viewID.ToString();
			if (!allPlayers.ContainsKey(key)) {
				allPlayers.Add(key, go);
			}

			}
			catch (System.Exception) {
				Debug.LogError(go.name);
				throw;
			}
		}

		// Radar trackers, name plates and, in hide-and-seek, team data and colours are refreshed
		// from the new list.
		if(myRadar != null) {
				myRadar.RefreshAllTrackers(allPlayers.Values.ToList());
		}
		
		RefreshNamePlatesAndRank();
		if(Constants.GAMEMODE == ModType.HnS) {
			UpdateAllPlayersFromDatabaseHnS();
			PrintListOfPlayersLeft();
			SetHnSColors();
		}
	}

	/// <summary>
	/// Keys are just positions in the tag search ("0", "1", …), so the same object can get a
	/// different key after each refresh.
	/// </summary>
	public void RefreshPlayersSinglePlayer() {
		allPlayers.Clear();
		GameObject[] allObjects = GameObject.FindGameObjectsWithTag("Player");
		for (int i = 0; i < allObjects.Length; i++) {
			if (!allPlayers.ContainsKey(i.ToString())) {
				allPlayers.Add(i.ToString(), allObjects[i]);
			}
		}
	}

	/// <summary>
	/// Removes the first entry whose value is `go`. Nothing happens if it is absent.
	/// </summary>
	public void RemovePlayerSinglePlayer(GameObject go) {
		if (allPlayers.ContainsValue(go)) {
			string searchNetID = allPlayers.FirstOrDefault (m => m.Value == go).Key;
			allPlayers.Remove(searchNetID);
		}
	}

    public void NewEnemyArrived(Transform newEnemy) {
        if (enemyArrived != null)
            enemyArrived(newEnemy);
        
    }

    public Transform GetPlayerFromNetViewID(string netviewId) {
        if (allPlayers.ContainsKey(netviewId)) {
            return allPlayers[netviewId].transform;
        }
        return null;
    }
    
	public GameObject GetMeEnemyforSniper(GameObject whoAsks) {
		GameObject go = null;
		RaycastHit hit;
		// Negating 4 clears bit 2, so the raycast hits every layer except layer 2.
		int layerMask = 4;
		layerMask = ~layerMask;
		
		// Makes up to 5 random draws, and a refresh runs first only when the dictionary is empty.
		// A destroyed entry is removed so later draws can't pick it again. Each draw, hit or not,
		// uses up a try.
		int trys = 5;
		if(allPlayers.Count == 0) {
			RefreshPlayers();
		}

		do {
			int randIndex = Random.Range(0, allPlayers.Count);
			go = allPlayers[allPlayers.Keys.ElementAt(randIndex)];
			trys--;
			if(go != null) {
				Ray ray = new Ray(whoAsks.transform.position, go.transform.FindChild("Teme").position - whoAsks.transform.position);
				Debug.DrawRay(whoAsks.transform.position, (go.transform.position - whoAsks.transform.position)*50, Color.blue);

				// The nested ifs work as one test. The ray, aimed at the candidate's head "Teme" as
				// the sniper's shot is, must first hit a "TemeColider" collider, and its root must
				// not be this object; only then is that collider's parent returned.
				if (Physics.Raycast(ray, out hit, 100, layerMask) && hit.transform.tag == "TemeColider")
				if (hit.transform.root.gameObject != this.gameObject) {
					return hit.transform.parent.gameObject;
				}
			} else {
				allPlayers.Remove(allPlayers.Keys.ElementAt(randIndex));
			}

		} while (trys > 0);

		return null;
	}

	/// <summary>
	/// Returns the first player, in dictionary order, within 50 degrees of the asker's forward
	/// whose ray of up to 50 units first hits something under that player's root. A "Player" hit
	/// returns itself, and a head collider returns its parent.
	/// </summary>
	public GameObject GetMeEnemyInFront(GameObject whoAsks) {
		RaycastHit hit;
		int layerMask = 4;
		layerMask = ~layerMask;

		if(allPlayers.Count == 0) {
				RefreshPlayers();
		}

		foreach (string key in allPlayers.Keys)	{
			if  (allPlayers[key] == null) {
				continue;
			}

			float angle = Vector3.Angle(allPlayers[key].transform.position - whoAsks.transform.position, whoAsks.transform.forward);
			if (angle < 50) {
				Ray ray = new Ray(whoAsks.transform.position, allPlayers[key].transform.position - whoAsks.transform.position);
				if (Physics.Raycast(ray, out hit, 50, layerMask) && hit.transform.root.gameObject == allPlayers[key])
				{
					if (hit.transform.tag == "Player" && hit.transform.gameObject != whoAsks) {
						return hit.transform.gameObject;
					} else if (hit.transform.tag == "TemeColider" && hit.transform.root.gameObject != gameObject) {
						return hit.transform.parent.gameObject;
					}
				}					
			}
		}
		return null;
	}

	/// <summary>
	/// Works like `GetMeEnemyInFront` but scans only the given team's ID list and returns the root
	/// object. Team values other than 1 and 2 return null.
	/// </summary>
	public GameObject GetMeEnemyInFrontTeam(GameObject whoAsks, int team) {
		RaycastHit hit;
		int layerMask = 4;
		layerMask = ~layerMask;

		if(allPlayers.Count == 0) {
				RefreshPlayers();
		}

		// `Vector3.Angle` tops out at 180, so in hide-and-seek every direction except exactly
		// behind passes.
		float sightAngle = 50; 
		if(Constants.GAMEMODE == ModType.HnS) {
			sightAngle = 180f;
		}

		if (team == 1) {
			foreach (string key in allBluePlayers) {
				if (!allPlayers.ContainsKey(key) || key == null) {
					continue;
				}
				if (allPlayers[key] == null || whoAsks == null) {
					continue;
				}

				float angle = Vector3.Angle(allPlayers[key].transform.position - whoAsks.transform.position, whoAsks.transform.forward);
				if (angle < sightAngle) {
					Debug.DrawRay(whoAsks.transform.position, allPlayers[key].transform.position - whoAsks.transform.position, Color.yellow, 5, false);
					Ray ray = new Ray(whoAsks.transform.position, allPlayers[key].transform.position - whoAsks.transform.position);
					if (Physics.Raycast(ray, out hit, 50, layerMask) && hit.transform.root.gameObject == allPlayers[key])	{
						if (hit.transform.tag == "Player" && hit.transform.gameObject != whoAsks) {
							return hit.transform.root.gameObject;
						} else if (hit.transform.tag == "TemeColider" && hit.transform.root.gameObject != gameObject) {
							return hit.transform.root.gameObject;
						}
					}
				}
			}
		} else if (team == 2) {
			foreach (string key in allRedPlayers) {
				
				if (!allPlayers.ContainsKey(key) || key == null) {
					continue;
				}
				if(allPlayers[key] == null || whoAsks == null) {
					continue;
				}
				
				float angle = Vector3.Angle(allPlayers[key].transform.position - whoAsks.transform.position, whoAsks.transform.forward);
				if (angle < sightAngle) {
					Ray ray = new Ray(whoAsks.transform.position, allPlayers[key].transform.position - whoAsks.transform.position);
					Debug.DrawRay(whoAsks.transform.position, allPlayers[key].transform.position - whoAsks.transform.position, Color.blue, 5, false);
					if (Physics.Raycast(ray, out hit, 50, layerMask) && hit.transform.root.gameObject == allPlayers[key]) {
						if (hit.transform.root.tag == "Player" && hit.transform.root.gameObject != whoAsks) {
							return hit.transform.root.gameObject;
						} else if (hit.transform.tag == "TemeColider" && hit.transform.root.gameObject != gameObject) {
							return hit.transform.root.gameObject;
						}
					}
				}
			}
		}
		return null;
	}

	#region Back to Main Menu
	/// <summary>
	/// Da se vratim u menueee.
	/// </summary>
	public void BackToMainMenu() {
		// Restores normal time scale so the next scene does not inherit a changed one. Single
		// player just reloads scene 0. Multiplayer reports `tdmTimer` to GameAnalytics,
		// disconnects and restarts the splash screen.
		pnlLoading.gameObject.SetActive(true);
		Time.timeScale = 1.0f;

		TrackTimePlayedAchievement();

		if(Constants.IS_SINGLE_PLAYER) {
			Application.LoadLevel(0);
		} else {
			if(Constants.DEATHMACH) {
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("GamePlay:DeathMatch:Time Played DM Finished", tdmTimer);
			} else {
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("GamePlay:TeamDeathMatch:Time Played TDM Finished", tdmTimer);
			}

			Network.Disconnect();

			// The splash instance is looked up only when the static reference is empty, and its
			// parent is activated before the splash starts.
			if (SplashScreen._splashInstance == null) {
				SplashScreen._splashInstance = FindObjectOfType(typeof(SplashScreen)) as SplashScreen;
			}
			SplashScreen._splashInstance.transform.parent.gameObject.SetActive (true);
			SplashScreen._splashInstance.StartSplash (0);
		}
	}
	#endregion

	/// <summary>
	/// Shows the options menu again and hides the exit confirmation. `OpenConformationWindow` does
	/// the reverse.
	/// </summary>
	public void CloseConfirmationWindow() {
		pnlOptionsMenuOptions.gameObject.SetActive(true);
		pnlConfirmExit.gameObject.SetActive(false);
	}

	public void OpenConformationWindow() {
		pnlOptionsMenuOptions.gameObject.SetActive(false);
		pnlConfirmExit.gameObject.SetActive(true);
	}
}
