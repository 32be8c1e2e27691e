/*
 * Restores and syncs carried-loot state from server snapshots and network calls, switches between
 * first- and third-person views, and drives several HUD pieces: coin labels, the hit-direction
 * arrow, the hit cross, floating damage numbers, the kill feed, rank badges and achievement
 * popups. Loot restored from a snapshot gets its timer queued in tmpStartupTimers, and
 * WaitForPnlHud starts those timers once the HUD is visible. Kill and death figures are read from
 * the PlayerDatabase, which is found by the "ServerCore" tag when it is not yet set in
 * multiplayer. Supplements, kill-feed rows and damage numbers reuse pooled GameObjects instead of
 * instantiating new ones per event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine.UI;
using TMPro;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using P31RestKit;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Rebuilds lootList from a server snapshot keyed by network view ID strings, where value[0] is
	/// parsed as a character id and value[1] as remaining seconds. Players that match monster data
	/// are stopped and collected in tmpPlayers, and other players just receive their stored data.
	/// Only the collected players can get loot in the second pass. A malformed number makes
	/// int.Parse or float.Parse throw.
	/// </summary>
	public void SetLootsFromServer (Dictionary<string, string[]> tList)
	{
		// Clearing first matters because Dictionary.Add throws on a key that is already present,
		// so re-applying a snapshot would otherwise fail.
		lootList.Clear ();
		Dictionary<string, GameObject> tmpPlayers = new Dictionary<string, GameObject> ();
		var FindAllPlayers = GameObject.FindGameObjectsWithTag ("Player");
		var ListToClearFromTargeted = new List<GameObject> ();
		// Fetched once before the loop. FirstOrDefault then yields null for players with no
		// matching monster record.
		var monsters = pDatabase.GetAllMonstersForServer ();
		for (int i = 0; i < FindAllPlayers.Length; i++) {
			var fpnvid = FindAllPlayers [i].GetComponent<NetworkView> ().viewID;
			var netViewId = fpnvid.ToString ();
			var tmpMonsterData = monsters.FirstOrDefault (g => g.networkViewID == netViewId);
			if (tmpMonsterData != null) {
				FindAllPlayers [i].GetComponent<CharConnector> ().StopMonstersFromServer (tmpMonsterData);
				ListToClearFromTargeted.Add (FindAllPlayers [i]);
				tmpPlayers.Add (FindAllPlayers [i].GetComponent<NetworkView> ().viewID.ToString (), FindAllPlayers [i]);
			} else {
				// Players without a monster record fall back to the full data list so their
				// server-side state is still applied.
				var pdata = pDatabase.GetAll ();
				var findPlayerData = pdata.FirstOrDefault (g => g.networkViewID == netViewId);
				if (findPlayerData != null) {
					FindAllPlayers [i].GetComponent<CharConnector> ().SetDataOnServerResponce (findPlayerData);
				}
			}

		}
		// Snapshot keys with no matching player in tmpPlayers are ignored.
		foreach (string id in tList.Keys) {
			string[] value = tList [id];
			int charID = int.Parse (value [0]);
			if (tmpPlayers.ContainsKey (id)) {
				CharConnector cc = tmpPlayers [id].GetComponent<CharConnector> ();
				// Transform.Find returns null if the character has no child named "Loot", so that
				// child is a precondition here.
				cc.myLoot = cc.transform.Find ("Loot").GetComponent<RaidLoot> ();


                RaidLoot tmpRaidLoot = cc.myLoot;
				tmpRaidLoot.myParentViewID = id;
				tmpRaidLoot.timer = float.Parse (value [1]);
				tmpRaidLoot.id = charID;
                lootList.Add(id, tmpRaidLoot);
				SetTrophyData ();


                // A pooled timer is taken for the character id and moved under the trophy panel
                // named after the same id. A missing panel makes FirstOrDefault return null, and
                // the FindChild call then throws.
                GameObject tmpGO = GetFirstAvailableTrophyTimer (charID.ToString ());
				Transform panel = trophyPanelList.FirstOrDefault (n => n.name == cc.Character.id.ToString ());

				tmpGO.transform.parent = panel.FindChild ("TimeContainer");
				tmpGO.gameObject.SetActive (true);
				RemainingTimer tmp = tmpGO.GetComponent<RemainingTimer> ();
				// The timer is only queued here, not started, because WaitForPnlHud starts it
				// after the HUD appears and deducts the wait.
				tmpStartupTimers.Add (tmp);
				tmp.SetCustomStartTime (float.Parse (value [1]));
				cc.myLoot.InvokePickedUp();

			}

		}
		// The coroutine is started by name, which also lets it be stopped by name.
		StartCoroutine ("WaitForPnlHud");



	}

	/// <summary>
	/// Flips Constants.TPS_CAMERA. Third person shows the avatar, enables the TPS camera object and
	/// disables the main camera component. First person reverses each of those. TPS_Camera points
	/// at cameraTPS in both branches.
	/// </summary>
	public void ToggleCamera ()
	{
		if (!Constants.TPS_CAMERA) {
			character.avatar.SetActive (true);
			character.cameraTPS.gameObject.SetActive (true);
			Helpers.GetMainCamera ().enabled = false;
			character.cameraFPS.gameObject.SetActive (false);
			TPS_Camera = character.cameraTPS;
			Constants.TPS_CAMERA = true;
		} else {
			character.avatar.SetActive (false);
			character.cameraTPS.gameObject.SetActive (false);
			Helpers.GetMainCamera ().enabled = true;
			character.cameraFPS.gameObject.SetActive (true);
			TPS_Camera = character.cameraTPS;
			Constants.TPS_CAMERA = false;
		}
		SetAnimatorFromActiveCamera ();
		// SetupMultiplayerGame toggles the view before the starting weapon is chosen.
		if (gunSelected != null) ChangeWeapon ();
		// After the view switch, these two modes also reset their mode-specific animations.
		if (Constants.GAMEMODE == ModType.HnS || Constants.GAMEMODE == ModType.eggHunt) {
			character.ResetHnSAnimations ();
		}
	}

	/// <summary>
	/// Forces third person whatever the current state is. Unlike ToggleCamera, it also records the
	/// TPS camera's field of view as defaultFOV.
	/// </summary>
	void TpsCamera ()
	{
		TPS_Camera = character.cameraTPS;
		defaultFOV = TPS_Camera.fieldOfView;
		character.avatar.SetActive (true);
		character.cameraTPS.gameObject.SetActive (true);
		character.cameraFPS.gameObject.SetActive (false);
		Helpers.GetMainCamera ().enabled = false;
		Constants.TPS_CAMERA = true;
		SetAnimatorFromActiveCamera ();
	}

	void SetAnimatorFromActiveCamera ()
	{
		character.ToggleFPSAnimator ();
	}

	void ToggleAim ()
	{
		// A global static flag, so every reader of Constants.IS_AIMING sees the change at once.
		Constants.IS_AIMING = !Constants.IS_AIMING;
	}

	public void PlayerWhoPickedLoot (string id, NetworkViewID parentViewID)
	{
		// RPCMode.Others delivers the call to every other peer but not to this one.
		GetComponent<NetworkView> ().RPC ("AttachLootToPlayerWhoPicked", RPCMode.Others, id, parentViewID);
	}

	public void ServerControlLootTest (string id, string parentViewID)
	{
		// ServerControl.instance is cached lazily on first use.
		if (serverCtrl == null) {
			serverCtrl = ServerControl.instance;
		}
		serverCtrl.CallGameManagerLoot (id, parentViewID);
	}

	/// <summary>
	/// Does two lookups. The loot's owner is found among "Respawn"-tagged objects whose view ID
	/// string equals parentViewID, and the picker is found in allPlayers by id. The owner's loot is
	/// then reparented under the picker, a notification is shown, and a freshly started timer is
	/// linked to the matching lootList entries. A missing picker or owner only logs an error.
	/// </summary>
	public void AttachLootToPlayerWhoPicked (string id, string parentViewID)
	{
		var CharCollection = GameObject.FindGameObjectsWithTag ("Respawn");
		CharConnector cc = null;
		for (int i = 0; i < CharCollection.Length; i++) {
			var ParentViewIDstr = CharCollection [i].GetComponent<NetworkView> ().viewID.ToString ();
			if (ParentViewIDstr == parentViewID) {
				cc = CharCollection [i].GetComponent<CharConnector> ();
				break;
			}

		}

		GameObject PlayerWithID = null;
		CharConnector tmpCC = null;
		// Refreshing first lets players that spawned since the last refresh be found by id.
		RefreshPlayers ();
		if (allPlayers.ContainsKey (id)) {
			PlayerWithID = allPlayers [id];
			tmpCC = PlayerWithID.GetComponent<CharConnector> ();
		}

		if (PlayerWithID != null) {
			if (cc != null) {
				cc.myLoot.transform.parent = PlayerWithID.transform;
				ChickNotification (tmpCC.Character.characterName + " picked up " + cc.Character.characterName, false, false, false);
				cc.myLoot.UpdateEverywhere (true, id);
				// The timer is pooled under the picker's id but placed in the trophy panel named
				// after the owner's character id.
				GameObject tmpGO = GetFirstAvailableTrophyTimer (id.ToString ());
				Transform panel = trophyPanelList.FirstOrDefault (n => n.name == cc.Character.id.ToString ());
				tmpGO.transform.parent = panel.FindChild ("TimeContainer");
				tmpGO.gameObject.SetActive (true);
				RemainingTimer tmp = tmpGO.GetComponent<RemainingTimer> ();
				// It starts from its default time, whereas snapshot-restored timers use the
				// server's remaining time.
				tmp.StartTime ();

				cc.myLoot.InvokePickedUp();
				// Each lootList entry whose parent view ID matches gets this timer as rm, and the
				// timer points back at the owner's loot.
				foreach (RaidLoot lt in lootList.Values) {
					if (lt.myParentViewID == parentViewID) {
						lt.rm = tmp;
						tmp.loot = cc.myLoot;
					}
				} 
			} else {
				Debug.LogError ("DOESN'T HAVE CharConnector!");
			}
		} else {
			Debug.LogError ("PLAYER IS NULL!!!!");
		}
	}

	void SetWeaponsScrollRect ()
	{
		// Copies the scrollbar value into the scroll rect's normalized vertical position, where 0
		// is the bottom and 1 is the top.
		srWeapons.verticalNormalizedPosition = sbWeapons.value;
	}

	IEnumerator WaitForPnlHud ()
	{
		// Measures how long the HUD takes to become active so queued loot timers can be corrected
		// for that delay.
		float timeSinceStart = Time.timeSinceLevelLoad;

		// Polls once per frame and can wait indefinitely if the HUD never activates.
		while (!pnlHud.gameObject.activeInHierarchy) {
			yield return new WaitForEndOfFrame ();
		}
		float timeAfterPnlLoad = Time.timeSinceLevelLoad;
		float timeDiff = timeAfterPnlLoad - timeSinceStart;
		for (int i = 0; i < tmpStartupTimers.Count; i++) {
			// Each timer loses the wait time. For example, a server value of 30 with a HUD that
			// appears 2.5 s later becomes 27.5 before the timer starts.
			tmpStartupTimers [i].customStartTime -= timeDiff;
			tmpStartupTimers [i].StartTime ();
		}
		tmpStartupTimers = null;
	}

	//save coins control text reference here and feed it with new values
	void FindAllCoins ()
	{
		// FindObjectsOfType returns only active CoinsControl objects. A control without a
		// TextMeshProUGUI on the same object adds null to the list.
		var coins = FindObjectsOfType<CoinsControl> ();
		allCoinsFromGame = new List<TextMeshProUGUI> ();
		for (int i = 0; i < coins.Length; i++) {
			TextMeshProUGUI tmpS = coins [i].GetComponent<TextMeshProUGUI> ();
			allCoinsFromGame.Add (tmpS);
		}
	}

	public void UpdateAllCoinsTextValues (int currentCoins)
	{
		// Every cached label gets the same value, and FindAllCoins must have filled the list
		// first.
		for (int i = 0; i < allCoinsFromGame.Count; i++) {
			allCoinsFromGame [i].text = currentCoins.ToString ();
		}
	}

	//HnS special state
	public void AssasinSpecial (bool active)
	{
		// The local shooter's view ID string is sent because receivers key allPlayers by that
		// string.
		string id = Helpers.GetShooter ().GetComponent<NetworkView> ().viewID.ToString ();
		serverCtrl.CallAssasinSpecialToOthers (id, active);
	}

	/// <summary>
	/// With active false, renderers on the target's active children are enabled and the target is
	/// removed from allPlayers. With active true, allPlayers is refreshed first, because an earlier
	/// deactivation removed the entry, and then renderers are enabled. A remote target also gets
	/// renderers on inactive children enabled. The local shooter's renderers end up disabled.
	/// </summary>
	public void AssasinSpecialOverNetwork (string id, bool active)
	{
		GameObject target = null;
		if (allPlayers.ContainsKey (id)) {
			target = allPlayers [id];
		}

		if (target != null && !active) {

			SkinnedMeshRenderer[] array = target.GetComponentsInChildren<SkinnedMeshRenderer> ();
			if (array.Length > 1) {
				SkinAction (array, !active);
			} else {
				// Passing true to GetComponentsInChildren also returns renderers on inactive
				// children.
				var arrayInactive = target.GetComponentsInChildren<SkinnedMeshRenderer> (true);
				SkinAction (array, !active);
			}
			if (allPlayers.ContainsKey (id)) {
				allPlayers.Remove (id);
			}
		
		} else {
			RefreshPlayers ();
			if (allPlayers.ContainsKey (id)) {
				target = allPlayers [id];
			}
			if (target != null && active) {
				SkinnedMeshRenderer[] array = target.GetComponentsInChildren<SkinnedMeshRenderer> ();
				SkinAction (array, true);
				if (Helpers.GetShooter () != target) {
					// Unlike the call above, this one includes renderers on inactive children.
					var arrayInactive = target.GetComponentsInChildren<SkinnedMeshRenderer> (true);
					SkinAction (arrayInactive, true);
				} else {
					SkinAction (array, false);
				}
			
			}
		
		}
	}

	/// <summary>
	/// Sets enabled on each renderer and does nothing for an empty array.
	/// </summary>
	void SkinAction (SkinnedMeshRenderer[] arr, bool active)
	{
		foreach (SkinnedMeshRenderer skin in arr) {
			skin.enabled = active;
		}
	}

	//End of HnS special state

	//facebook posting
	void SetFacebookVisibility ()
	{
		// The button is hidden on every call.
		btnFacebook.gameObject.SetActive (false);
	}

	#region Kills/deaths GameController methods and fields

	/// <summary>
	/// Outside single player, the PlayerDatabase is found lazily by the "ServerCore" tag. In single
	/// player it must already be set. Returns the first non-AI record whose playerName matches, so
	/// duplicate names resolve to the earliest entry, and null when none matches.
	/// </summary>
	PlayerDataClass GetMyData ()
	{
		if (!Constants.IS_SINGLE_PLAYER && pDatabase == null) {
			pDatabase = GameObject.FindGameObjectWithTag ("ServerCore").GetComponent<PlayerDatabase> ();
		}
		List<PlayerDataClass> list = pDatabase.GetAllNotMonsters ();
		for (int i = 0; i < list.Count; i++) {
			if (!list [i].isAI && list [i].playerName == playerName) {
				return list [i];
			}
		}
		return null;
	}

	int GetMyKills ()
	{
		var data = GetMyData ();
		if (data != null) {
			return data.playerKills;
		}
		// -1 separates "no record" from a real count of zero. GetMyDeaths uses the same
		// convention.
		return -1;
	}

	int GetMyDeaths ()
	{
		var data = GetMyData ();
		if (data != null) {
			return data.playerDead;
		}
		return -1;
	}

	/// <summary>
	/// Averages kills over AI records using integer division. For example, 5, 3 and 2 kills give 10
	/// / 3 = 3. With no bots it returns 0, which avoids a division by zero.
	/// </summary>
	int GetBotAvaregeKills ()
	{
		if (!Constants.IS_SINGLE_PLAYER && pDatabase == null) {
			pDatabase = GameObject.FindGameObjectWithTag ("ServerCore").GetComponent<PlayerDatabase> ();
		}
		List<PlayerDataClass> list = pDatabase.GetAllNotMonsters ();
		List<PlayerDataClass> botKills = new List<PlayerDataClass> ();
		for (int i = 0; i < list.Count; i++) {
			if (list [i].isAI) {
				botKills.Add (list [i]);
			}
		}
		int res = 0;
		for (int i = 0; i < botKills.Count; i++) {
			res += botKills [i].playerKills;
		}
		int finalResult = 0;
		if (botKills.Count > 0) {
			Debug.LogError ("bot avg kills = " + res / botKills.Count + " bot count = " + botKills.Count + " all bot kills = " + res);
			finalResult = res / botKills.Count;
		}
		return finalResult;
	}

	/// <summary>
	/// Does the same computation over non-AI records and returns 0 when there are none.
	/// </summary>
	int GetPlayersAvaregeKills ()
	{
		if (!Constants.IS_SINGLE_PLAYER && pDatabase == null) {
			pDatabase = GameObject.FindGameObjectWithTag ("ServerCore").GetComponent<PlayerDatabase> ();
		}
		List<PlayerDataClass> list = pDatabase.GetAllNotMonsters ();
		List<PlayerDataClass> botKills = new List<PlayerDataClass> ();
		for (int i = 0; i < list.Count; i++) {
			if (!list [i].isAI) {
				botKills.Add (list [i]);
			}
		}
		int res = 0;
		for (int i = 0; i < botKills.Count; i++) {
			res += botKills [i].playerKills;
		}
		if (botKills.Count > 0) {
			Debug.LogError ("Players avg kills = " + res / botKills.Count + " bot count = " + botKills.Count + " all bot kills = " + res);
		}
		return botKills.Count > 0 ? res / botKills.Count : 0;
	}

	#endregion

	public void GameStopStart (bool isFinished)
	{
		// The event is null when nothing is subscribed, hence the check.
		if (onGameIsFinished != null) {
			onGameIsFinished (isFinished);
		}
	}

	//hit indicator methods

	public void SetImageRotation (Transform trs)
	{
		// Takes the direction from the local shooter to trs and rotates the arrow by the shooter's
		// yaw minus that direction's yaw. For example, a shooter yaw of 90 and a source at yaw 0
		// give z = 90. A zero vector is skipped because LookRotation cannot use it.
		Vector3 vec = (trs.position - Helpers.GetShooter ().transform.position);
		if (vec != Vector3.zero) {
			Quaternion tmpResult = Quaternion.LookRotation (vec);
			hitDirectionRotator.transform.localEulerAngles = new Vector3 (0, 0, Helpers.GetShooter ().transform.localEulerAngles.y - tmpResult.eulerAngles.y);
		}
	}

	/// <summary>
	/// Shows the arrow for one second and re-aims it every frame so it follows a moving source.
	/// tmpTrackedPlayer must be set before start, and it is cleared at the end.
	/// </summary>
	IEnumerator HitIndicatiorCoroutine ()
	{
		if (tmpTrackedPlayer == null) {
			Debug.LogError ("Tracked player is null, exiting");
			yield break;
		}
		float timer = 0f;
		float time = 1f;
		hitDirectionRotator.gameObject.SetActive (true);
		while (timer < time) {
			SetImageRotation (tmpTrackedPlayer);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame ();
		}
		hitDirectionRotator.gameObject.SetActive (false);
		tmpTrackedPlayer = null;

	}

	public void ShowHitIndicator ()
	{
		if (!Helpers.DataCont.useHitIndicator) {
			return;
		}
		hitDirectionRotator.gameObject.SetActive (false);
		// Starting and stopping by name lets a new hit restart the full one-second display instead
		// of running two loops.
		StopCoroutine ("HitIndicatiorCoroutine");
		StartCoroutine ("HitIndicatiorCoroutine");
	}

	//End of hit indicator methods

	#region Ranks

	public string GetRankFromPoints (int points)
	{

		// Checks thresholds from highest to lowest, and the first match wins. General needs points
		// exactly equal to TO_GENERAL, while every other rank needs strictly more than its
		// threshold, so points equal to a threshold fall to the next rank down. Each branch loads
		// the sprite from Resources, sets it on both buttons' "rankImage" children and sets the
		// label.
		if (points == Constants.TO_GENERAL) {
			var res = btnScore.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ();
			Sprite tmpSprite = Resources.Load<Sprite> ("Rank/General");
			btnResumeGame.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ().sprite = tmpSprite;
			res.sprite = tmpSprite;
			lblRankName.text = Constants.TO_GENERAL_STRING;
			return Constants.TO_GENERAL_STRING;
		} else if (points > Constants.TO_COLONEL) {
			var res = btnScore.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ();
			Sprite tmpSprite = Resources.Load<Sprite> ("Rank/Colonel");
			btnResumeGame.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ().sprite = tmpSprite;
			res.sprite = tmpSprite;
			lblRankName.text = Constants.TO_COLONEL_STRING;
			return Constants.TO_COLONEL_STRING;
		} else if (points > Constants.TO_MAJOR) {
			var res = btnScore.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ();
			Sprite tmpSprite = Resources.Load<Sprite> ("Rank/Major");
			btnResumeGame.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ().sprite = tmpSprite;
			res.sprite = tmpSprite;
			lblRankName.text = Constants.TO_MAJOR_STRING;
			return Constants.TO_MAJOR_STRING;
		} else if (points > Constants.TO_CAPTAIN) {
			var res = btnScore.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ();
			Sprite tmpSprite = Resources.Load<Sprite> ("Rank/Captain");
			btnResumeGame.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ().sprite = tmpSprite;
			res.sprite = tmpSprite;
			lblRankName.text = Constants.TO_CAPTAIN_STRING;
			return Constants.TO_CAPTAIN_STRING;
		} else if (points > Constants.TO_LIEUTENANT) {
			var res = btnScore.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ();
			Sprite tmpSprite = Resources.Load<Sprite> ("Rank/Lieutenant");
			btnResumeGame.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ().sprite = tmpSprite;
			res.sprite = tmpSprite;
			lblRankName.text = Constants.TO_LIEUTENANT_STRING;
			return Constants.TO_LIEUTENANT_STRING;
		} else if (points > Constants.TO_OFFICER) {
			var res = btnScore.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ();
			Sprite tmpSprite = Resources.Load<Sprite> ("Rank/Officer");
			btnResumeGame.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ().sprite = tmpSprite;
			res.sprite = tmpSprite;
			lblRankName.text = Constants.TO_OFFICER_STRING;
			return Constants.TO_OFFICER_STRING;
		} else if (points > Constants.TO_SERGEANT) {
			var res = btnScore.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ();
			Sprite tmpSprite = Resources.Load<Sprite> ("Rank/Corporal");//don't have sergeant
			btnResumeGame.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ().sprite = tmpSprite;
			res.sprite = tmpSprite;
			lblRankName.text = Constants.TO_SERGEANT_STRING;
			return Constants.TO_SERGEANT_STRING;
		} else if (points > Constants.TO_CORPORAL) {
			var res = btnScore.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ();
			Sprite tmpSprite = Resources.Load<Sprite> ("Rank/Corporal");
			btnResumeGame.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ().sprite = tmpSprite;
			res.sprite = tmpSprite;
			lblRankName.text = Constants.TO_CORPORAL_STRING;
			return Constants.TO_CORPORAL_STRING;
		} else if (points > Constants.TO_SPECIALIST) {
			var res = btnScore.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ();
			Sprite tmpSprite = Resources.Load<Sprite> ("Rank/Specialist");
			btnResumeGame.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ().sprite = tmpSprite;
			res.sprite = tmpSprite;
			lblRankName.text = Constants.TO_SPECIALIST_STRING;
			return Constants.TO_SPECIALIST_STRING;
		} else if (points > Constants.TO_PRIVATE2) {
			var res = btnScore.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ();
			Sprite tmpSprite = Resources.Load<Sprite> ("Rank/Private 2");
			btnResumeGame.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ().sprite = tmpSprite;
			res.sprite = tmpSprite;
			lblRankName.text = Constants.TO_PRIVATE2_STRING;
			return Constants.TO_PRIVATE2_STRING;
		} else {
			var res = btnScore.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ();
			Sprite tmpSprite = Resources.Load<Sprite> ("Rank/Private");
			btnResumeGame.gameObject.transform.FindChild ("rankImage").GetComponent<Image> ().sprite = tmpSprite;
			res.sprite = tmpSprite;
			lblRankName.text = Constants.TO_PRIVATE_STRING;
			return Constants.TO_PRIVATE_STRING;
		}
	}

	void RefreshNamePlatesAndRank ()
	{
		// Runs only when nameplates are enabled. An AI with an empty rank gets SetRandomAIRank,
		// and any other player has its stored rank reapplied.
		foreach (KeyValuePair<string, GameObject> keyValuePair in allPlayers) {
			CharConnector player = keyValuePair.Value.GetComponent<CharConnector> ();
			if (player != null && Helpers.DataCont.useNameplates) {
				if (!player.isAI) {
					player.SetPlayerRank (player.myRank);
				} else {
					if (string.IsNullOrEmpty (player.myRank)) {
						player.SetRandomAIRank ();
					} else {
						player.SetPlayerRank (player.myRank);
					}
				}
				player.SetMyNameplates ();
			}
		}
	}

	#endregion

	#region Supplements Methods

	public GameObject GetAvailableSupplement (string name)
	{
		// Precondition: the name must be in collSuplementsList and an active object named name +
		// "Pool" must exist, because otherwise the next line dereferences null. The first inactive
		// child is returned, or null when the whole pool is in use.
		var collFound = collSuplementsList.FirstOrDefault (g => g.Name == name);
		Transform poolTrans = GameObject.Find (collFound.Name + "Pool").transform;
		GameObject suppl = null;
		for (int i = 0; i < poolTrans.transform.GetChildCount (); i++) {
			if (!poolTrans.GetChild (i).gameObject.activeInHierarchy) {
				suppl = poolTrans.GetChild (i).gameObject;
				return suppl;
			}
		}
		return suppl;
	}

	public void ReciveAllActiveSupplements (string response)
	{
		// Runs once. isInitSupplement is set only after the loop, so an exception partway through
		// leaves it false.
		if (isInitSupplement) {
			return;
		}
		// Newtonsoft deserializes the response into SupplementHelper records.
		List<SupplementHelper> supplements = JsonConvert.DeserializeObject<List<SupplementHelper>> (response);
		for (int i = 0; i < supplements.Count; i++) {
			// Inactive entries are skipped and also not recorded in allSupplementsDroppedEver.
			if (supplements [i].isActive) {
				GameObject tmpSupplement = null;
				tmpSupplement = GetAvailableSupplement (supplements [i].name);
				// A pooled object is reused, activated, placed, given the server's id and timer,
				// and then its countdown is started.
				tmpSupplement.SetActive (true);
				tmpSupplement.transform.position = new Vector3 (supplements [i].x, supplements [i].y, supplements [i].z);
				Supplement tmpSup = tmpSupplement.GetComponent<Supplement> ();
				tmpSup.id = supplements [i].id;
				tmpSup.timer = supplements [i].timer;
				tmpSup.StartTimer ();
				allSupplementsDroppedEver.Add (supplements [i]);
			}
		}
		//setup all suplemnts and start timer
		isInitSupplement = true;
	}

	#endregion//End of Supplements Methods


	public Material RandomEggMaterial (int index)
	{
		// Materials are loaded lazily on first use. If the folder yields none, the load repeats on
		// every call, and index must still be below the count.
		if (allMaterialForEggs.Count == 0) {
			allMaterialForEggs = Resources.LoadAll<Material> ("EggMaterials").ToList ();
		}
		return allMaterialForEggs [index];
		
	}

	void SetKillInfos ()
	{
		if (!Helpers.DataCont.useKillInfo) {
			return;
		}
		// The scaler is enabled while 5 pooled rows are created and is disabled one second later
		// through Invoke, so it lays the rows out only during setup.
		killStatsParent.GetComponent<GridChildrenScaler> ().enabled = true;
		killStatsPrefab = Resources.Load<GameObject> ("KillInfoPrefab");
		Helpers.Pool (killStatsPrefab, killStatsParent, ref statsPool, 5);
		Invoke ("ResetLayoutAdjustingKillInfo", 1f);
	}

	void ResetLayoutAdjustingKillInfo ()
	{
		killStatsParent.GetComponent<GridChildrenScaler> ().enabled = false;
	}

	public void SetNewKillInfo (string attacker, Sprite weapon, string target)
	{
		if (!Helpers.DataCont.useKillInfo) {
			return;
		}
		// Takes a row from the pool. A null weapon keeps whatever sprite the recycled row already
		// had.
		GameObject go = Helpers.GetFromPool (killStatsPrefab, killStatsParent, ref statsPool);
		TextMeshProUGUI a = go.transform.Find ("txtAssasin").GetComponent<TextMeshProUGUI> ();
		TextMeshProUGUI t = go.transform.Find ("txtTarget").GetComponent<TextMeshProUGUI> ();
		Image img = go.transform.Find ("weapon").GetComponent<Image> ();
		a.text = attacker;
		t.text = target;
		if (weapon != null) {
			img.sprite = weapon;
		}
		// Moving the row to last sibling puts the newest kill at the end of the layout.
		go.transform.SetAsLastSibling ();
	}

	public void ShowHitCrossLocally (Transform mPoint, int damage)
	{
		// Restarting by name resets the fade on each hit.
		StopCoroutine ("AnimateHitCross");
		StartCoroutine ("AnimateHitCross");
		DisplayDamageAtPoint (mPoint, damage);
	}

	IEnumerator AnimateHitCross ()
	{
		// Holds full alpha for 0.5 s and then fades linearly over 1 s. At timer 0.25 in the fade,
		// alpha is 0.75. The final assignment sets exactly 0, because the loop exits before
		// reaching it.
		hitCross.alpha = 1f;
		yield return new WaitForSeconds (.5f);
		float timer = 0f;
		float time = 1f;
		while (timer < time) {
			hitCross.alpha = Mathf.Lerp (1f, 0f, timer / time);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame ();
		}
		hitCross.alpha = 0f;
	}

	#region Display damage

	void SetupDamageDisplay ()
	{
		// Pools 5 damage labels under pnlDamagePoolContainer. This must run before
		// DisplayDamageAtPoint uses the prefab and pool.
		damageDisplayParent = Hud.transform.Find ("pnlDamagePoolContainer");
		damageDisplayPrefab = Resources.Load<GameObject> ("txtDamagePrefab");
		Helpers.Pool (damageDisplayPrefab, damageDisplayParent, ref damageDisplayPool, 5);
	}

	public void DisplayDamageAtPoint (Transform mPoint, int damage)
	{
		if (!Helpers.DataCont.useDisplayDamage) {
			return;
		}
		GameObject go = Helpers.GetFromPool (damageDisplayPrefab, damageDisplayParent, ref damageDisplayPool);
		TextMeshProUGUI tmp = go.GetComponent<TextMeshProUGUI> ();
		Camera cam = Helpers.GetMainCameraGO ().GetComponent<Camera> ();
		DamageGUIFollow follow = go.GetComponent<DamageGUIFollow> ();
		// The follower gets the main camera, the target point and the HUD canvas rect, which it
		// needs to map the world point onto the canvas.
		follow.renderingCamera = cam;
		follow.followTransform = mPoint;
		follow.mCanvas = HudParent.GetComponent<RectTransform> ();
		tmp.text = damage.ToString ();
		follow.StartAnimate ();
	}

	#endregion

	#region Achievements

	public void DisplayAchievement (string name, string description, string imagePath, int points)
	{
		txtAchievementDisplayName.text = name;
		txtAchievementDisplayDescription.text = description;
		// Resources.Load returns null when nothing exists at imagePath.
		imgAchievementDisplay.texture = Resources.Load<Texture2D> (imagePath);
		txtAchievementDisplayPoints.text = points.ToString ();
		// Any running animation is stopped before the new one starts, so repeated achievements
		// restart the display.
		StopAchievementsDisplayAnimation ();
		StartCoroutine ("AnimateAchievementDisplay");
	}

	#endregion

}
