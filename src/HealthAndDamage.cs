/*
 * Keeps a character's health and applies damage from players, bots, environmental hazards and
 * lava. It handles death by dropping a supplement, respawning bots and updating kill, death and
 * assist tallies in the PlayerDatabase, and it mirrors health and team to other peers through
 * NetworkView RPCs. Every health change goes through the Health setter, which clamps the value and
 * pushes it to the nameplate slider, the GameManager HUD or the progress bar. Setup starts at
 * StartFromCharConnector, then Initialize. In multiplayer a hit flows from JustHited to
 * UpdateMyCurrentAttackerEverywhere on every peer, which keeps the tallies and triggers respawn;
 * in single player it flows from JustHitedSinglePlayer to Die and then RespawnAIPlayer.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine.UI;
using P31RestKit;

public class HealthAndDamage : MonoBehaviour {


	#region Vars
	/// <summary>
	/// Almost every method dereferences this. When an RPC arrives before setup, the code fills it
	/// through GetComponent or SetDataForJoin.
	/// </summary>
	public CharConnector connector;

	[HideInInspector]
	public GameManager gManager;

	Slider progressBar;

	[HideInInspector]
	public PlayerDatabase dataScript;

	public GameObject teamColor;

	public int myTeam;

	GameObject RIP;
	GameObject Suplement;
	
	public string playerName;

	public string networkViewID;

	[HideInInspector]
	public int skinID;

	/// <summary>
	/// -1 means no id; the Health setter raises onDied only when this is above -1.
	/// </summary>
	public int idOfCollectable = -1;

	/// <summary>
	/// Stays -1 until SetMaxHealth or the join RPC fills it. While maxHealth is -1, the Health
	/// setter clamps any value to 0.
	/// </summary>
	public int myHealth = -1;
	float healthRegenRate = 1.3f;
	/// <summary>
	/// Last health value that was broadcast. UpdateMyCurrentAttackerEverywhere compares against it
	/// to decide whether to send a new health record.
	/// </summary>
	int previousHealth = -1;
	public int maxHealth = -1;
	/// <summary>
	/// -1 means the skin has not been chosen yet; every resolution step fills it only while it is
	/// still -1.
	/// </summary>
	public int avatarSkin = -1;

	/// <summary>
	/// Name of the last attacker, compared with PlayerList playerName entries and with
	/// transform.name to detect self-kills.
	/// </summary>
	public string myAttacker;
	public string myAttackerViewID;
	/// <summary>
	/// destroyed is set once health reaches zero so that later hits skip the damage path.
	/// SetMaxHealth clears it, and so does a full-health record from
	/// UpdateMyHealthRecordEverywhere.
	/// </summary>
	public bool destroyed, takEnvDamage;
	/// <summary>
	/// View IDs of everyone who damaged this character while it was alive; they are credited with
	/// assists when it dies.
	/// </summary>
	public List<string> assistants = new List<string>();

	bool initialized;
	/// <summary>
	/// Guard so that one death drops one supplement. TurnOffSpawnedSupplement resets it 0.1 s after
	/// a drop.
	/// </summary>
	bool isSpawned;

	public bool isHidden;
	/// <summary>
	/// While true, both JustHited overloads ignore damage. The ForceField and Invulnerable RPCs
	/// both set it.
	/// </summary>
	public bool forceField;

	/// <summary>
	/// Ensures only one LavaDmg coroutine runs at a time.
	/// </summary>
	bool startedLavaCorutine;

	#endregion

	#region Properties

	public int MaxHealth{
		get{
			return maxHealth;
		}
	}

	public Slider ProgressBar{
		get{
			return progressBar;
		}
		set{
			progressBar = value;
		}
	}

	public GameManager GameManager{
		get
		{
			return gManager;
		}
		set
		{
			gManager = value;
		}
	}

	public int PreviousHealth{
		get{
			return previousHealth;
		}
		set{
			previousHealth = value;
		}
	}

	/// <summary>
	/// Clamps to the range 0 to maxHealth. With maxHealth 100, a value of -20 becomes 0 and a value
	/// of 130 becomes 100. wasAlive is read before the write, so onDied fires once, on the
	/// transition from alive to dead.
	/// </summary>
	public int Health{
		get{
			return myHealth;
		}
		set{
			bool wasAlive = myHealth > 0;
			myHealth = Mathf.Max(0, Mathf.Min(maxHealth, value));

			//if player named is nil
			if (connector != null && connector.worldPlayerHealth == null){
				connector.FindNamePlateIndicatorReferences();
			}

			if(connector != null){

				connector.worldPlayerHealth.value = myHealth;

				//local
				if (connector.isMine){

					if(!connector.isAI){
					gManager.Health = myHealth;
					}else 
					{
						if (Health <= 0 && wasAlive)
						{
							if (onDied != null && idOfCollectable > -1)
							{
								onDied(idOfCollectable);
							}
						}
					}

				}else{
				if(progressBar != null){
					ProgressBar.value = myHealth;
				}

				}
		}
		}
	}

	#endregion
	#region Setters
	/// <summary>
	/// Refills health to maxHealth, resets the nameplate slider range, clears destroyed and tells
	/// the other peers. maxHealth must already be set; Initialize sets it from
	/// Character.MaxVitalityPoints. previousHealth is matched to the new value so no extra
	/// broadcast follows.
	/// </summary>
	public void SetMaxHealth(){

		if(gManager == null){
			gManager = FindObjectOfType<GameManager>();
		}

		if(connector == null){
			connector = GetComponent<CharConnector>();
		}

		Health = maxHealth;

		previousHealth = Health;



		// Human players let the GameManager refresh its own maximum; bots set Health directly.
		if(!connector.isAI){
			gManager.SetMaxHealth();
		}
		else 
		{
			Health = maxHealth;
		}

		connector.worldPlayerHealth.minValue = 0;
		connector.worldPlayerHealth.maxValue = maxHealth;
		connector.worldPlayerHealth.value = maxHealth;

		destroyed = false;

		if(connector.isAI){
			connector.DisableNameplates(connector, destroyed);
		}

		// Peers receive the full value in UpdateMyHealthRecordEverywhere, which at full health
		// also clears their destroyed flag.
		if(!Constants.IS_SINGLE_PLAYER){
			GetComponent<NetworkView>().RPC("UpdateMyHealthRecordEverywhere", RPCMode.Others, Health);
		}

	}



	#endregion
	#region Getters

	public int GetMaxHealth(){

		return maxHealth;
	}

	#endregion
	#region Func


	#region NetworkInstantiate
	/// <summary>
	/// Used by RPC handlers when connector is still null. It finds this object's PlayerDatabase
	/// entry by its NetworkView viewID string and loads CharacterData from the "charactersData"
	/// resource, as a character or a monster by idCharacter. It then wakes the connector and
	/// applies the name and skin.
	/// </summary>
	void SetDataForJoin(){

		connector = transform.GetComponent<CharConnector>();


		if(!Constants.IS_SINGLE_PLAYER){
			var core = GameObject.Find("ServerCore");
			dataScript = core.GetComponent<PlayerDatabase>();

			var playerD = dataScript.GetSkinForSpecifiedPlayer(GetComponent<NetworkView>().viewID.ToString());

			if(playerD != null){
				networkViewID = playerD.networkViewID;
				
				var gman = FindObjectOfType<GameManager>();
				var charData = (Characters)Resources.Load("charactersData", typeof(Characters));
				CharacterData cD;
				
				

				if (playerD.isCharacter == true) cD = charData.GetCharDataById(playerD.idCharacter);
				else cD = charData.GetMonsterForID(playerD.idCharacter);


				connector.AwakeFromAbove(gman, cD, true);


				gameObject.name = playerD.playerName;
				playerName = playerD.playerName;

				// Skin rule: with MORE_CHARACTERS or a bot, use the database skin; otherwise use
				// the local PlayerPrefs value.
				if(avatarSkin == -1){
					if(Constants.MORE_CHARACTERS || (connector.isAI == true)) {
					avatarSkin = playerD.skinID;
					}
					else{
						SetAvatarSkinFromPlayerPrefs();
					}
				}


				if(gManager == null){
					gManager = GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>(); 
				}

			
				connector.SetSkinOfSpecificAvatar(avatarSkin);

			}



		}

		Debug.Log("Awake            "+transform.name);
	}

	#endregion

	#region Init

	/// <summary>
	/// Entry point for setup. It stores the connector before Initialize, which reads gManager from
	/// it.
	/// </summary>
	public void StartFromCharConnector(CharConnector cCon)
	{
		initialized = true;
		connector = cCon;
		this.Initialize();
	}

	/// <summary>
	/// Runs on the server. The server answers all other peers with its copy of health and passes
	/// the requester along, so only the requester applies it.
	/// </summary>
	[RPC]
	void GiveMeMyHealthForJoinServer(NetworkPlayer netPlayer){
		GetComponent<NetworkView>().RPC("GiveMeMyHealthForJoin", RPCMode.Others, netPlayer, myHealth, maxHealth);
	}

	[RPC]
	void GiveMeMyHealthForJoin(NetworkPlayer netPlayer, int tmpHealth , int hMax){
		// Other peers drop the reply. maxHealth is written first because the Health setter clamps
		// to it.
		if(Network.player == netPlayer){
			maxHealth = hMax;
			Health = tmpHealth;
		}
	}

	void SetAvatarSkinFromPlayerPrefs(){
		// PlayerPrefs.GetInt returns 0 when the key is missing, so this leaves avatarSkin at 0
		// rather than -1.
		avatarSkin = PlayerPrefs.GetInt("AvatarSkin");
	}
	/// <summary>
	/// This is the first function that executes when the player object is instantiated.
	/// </summary>
	void Initialize(){

		// Taken from the connector, so StartFromCharConnector must assign the connector before
		// calling this.
		gManager = connector.gManager;


		// The owner loads its Character and derives its maximum health. Other peers ask the server
		// for the current health instead.
		if(connector.isMine){
			connector.Character.Load();
			maxHealth = connector.Character.MaxVitalityPoints;
			SetMaxHealth();
		}
		else{

			if(!Constants.IS_SINGLE_PLAYER){
				GetComponent<NetworkView>().RPC("GiveMeMyHealthForJoinServer", RPCMode.Server, Network.player);
			}
		}
		

		

		// Human players take their name and skin from PlayerPrefs and share the name with
		// CommunicationWindow. The database entry for this view ID then overrides the name and AI
		// flag, and fills the skin if it is still -1.
		if(!Constants.IS_SINGLE_PLAYER){

			var core = GameObject.Find("ServerCore");
			dataScript = core.GetComponent<PlayerDatabase>();

			if(!connector.isAI){
			playerName = PlayerPrefs.GetString("playerName");	
			SetAvatarSkinFromPlayerPrefs();

			
			// The PlayerPrefs read just above yields 0 when the key is absent, so this branch runs
			// only when the stored value itself is -1.
			if(avatarSkin == -1){
				if(Constants.MORE_CHARACTERS || (connector.isAI == true)) {
				avatarSkin = connector.Character.id;
				}
				else{
					SetAvatarSkinFromPlayerPrefs();
				}
			}
			

			var commW = core.GetComponent<CommunicationWindow>();
			commW.playerName = playerName;
			connector.SetSkinOfSpecificAvatar(avatarSkin);
			}
	
			var playerD = dataScript.GetSkinForSpecifiedPlayer(GetComponent<NetworkView>().viewID.ToString());
		
			if(playerD != null){
				networkViewID = playerD.networkViewID;
				gameObject.name = playerD.playerName;
				playerName = playerD.playerName;
				// The database decides the AI flag, so the skin rule below uses that value.
				connector.isAI = playerD.isAI;

				if(avatarSkin == -1){
					if(Constants.MORE_CHARACTERS || (connector.isAI == true)) {
					avatarSkin = playerD.skinID;
					}
					else{
						SetAvatarSkinFromPlayerPrefs();
					}
				}


				if(gManager == null){
					gManager = GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>(); 
				}

			
				connector.SetSkinOfSpecificAvatar(avatarSkin);
				
			}
			else{
				// One retry after 2 s. If the entry is still missing then, Delay changes nothing.
				Invoke("Delay", 2f);
			}

			
		}
		else{ //single player


			// Single player: a human takes the PlayerPrefs name. A bot draws a random name from
			// EnemyGenerator.enemyNames and removes it so the next bot gets another name. With 3
			// names, the integer Range(0, 3) returns 0, 1 or 2.
			if(progressBar != null){
				ProgressBar.value = maxHealth;
			}

			if(!connector.isAI){
			playerName = PlayerPrefs.GetString("playerName") ;
			SetAvatarSkinFromPlayerPrefs();

			gameObject.name = playerName;
			}
			else{

				var eG = FindObjectOfType<EnemyGenerator>();
				int rand = UnityEngine.Random.Range(0, eG.enemyNames.Count);

				var rndName = eG.enemyNames[rand];
				eG.enemyNames.Remove(eG.enemyNames[rand]);
				playerName = rndName;
				gameObject.name = rndName;
				
			}
		}
	}


	/// <summary>
	/// Sets the name, character and skin of the player from the database when they were not available on join
	/// </summary>
	void Delay(){
		// Retries the join lookup. Unlike SetDataForJoin, it assigns connector.Character directly
		// instead of calling AwakeFromAbove.
		var playerD = dataScript.GetSkinForSpecifiedPlayer(GetComponent<NetworkView>().viewID.ToString());

		if(playerD != null)
		{
		gameObject.name = playerD.playerName;
		playerName = playerD.playerName;
		connector.isAI = playerD.isAI;

		var charData = (Characters)Resources.Load("charactersData", typeof(Characters));

		if(playerD.isCharacter){

			connector.Character = charData.GetCharDataById(playerD.idCharacter);

		}else{
			connector.Character = charData.GetMonsterForID(playerD.idCharacter);
		}

		if(avatarSkin == -1){
			if(Constants.MORE_CHARACTERS || (connector.isAI == true)) {
			avatarSkin = playerD.skinID;
			}
			else{
				SetAvatarSkinFromPlayerPrefs();
			}
		}
		

		if(gManager == null){
		gManager = GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>(); 
		}
		
		connector.SetSkinOfSpecificAvatar(avatarSkin);


		}

		
	}




	#endregion

	#region Hit
	/// <summary>
	/// Hit flash: sets skin -1 and restores it 0.2 s later in EndHit. It is skipped while the first
	/// visionControl of gManager.character is enabled.
	/// </summary>
	void StartHit()
	{

		if(gManager == null){
			gManager = GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>();
		}

		if ((gManager.character.visionControl != null) && (gManager.character.visionControl.Length > 0) && (gManager.character.visionControl[0] != null) && gManager.character.visionControl[0].enabled  ){
			
			return;
		}

		if(connector == null){
			connector = GetComponent<CharConnector>();
		}


		connector.SetSkinOfSpecificAvatar(-1);
		Invoke("EndHit", 0.2f);
	}

	/// <summary>
	/// Repeats the vision check because the state may change within the 0.2 s. In single player,
	/// the skin to restore comes from skinID.
	/// </summary>
	void EndHit()
	{
		
		
		if (gManager.character.visionControl != null && (gManager.character.visionControl.Length > 0) && (gManager.character.visionControl[0] != null) && gManager.character.visionControl[0].enabled )
			return;

		if(Constants.IS_SINGLE_PLAYER){
			avatarSkin = skinID;
		}

		connector.SetSkinOfSpecificAvatar(avatarSkin);
	}
	#endregion 
	/// <summary>
	/// Called every time when player is hited by enemy
	/// </summary>
	/// <param name="hitDamage">Hit damage.</param>
	/// <param name="effectOnScreen">Effec on screen.</param>
	/// <param name="attackerViewID">Attacker view I.</param>
        public void JustHited(int hitDamage, int effectOnScreen, string attackerViewID)
	{
		// Single player has no player database: there the hit is a single-player hit.
		if (Constants.IS_SINGLE_PLAYER) { JustHitedSinglePlayer(hitDamage, effectOnScreen); return; }
	
		// Once health is zero or the force field is on, the hit is dropped.
		if(Health > 0 && forceField == false)
		{
			
			
			// Only the local shooter's own object flashes.
			if(gameObject == Helpers.GetShooter()){

			StartHit();
			}
			
			// Looks for the PlayerList entry that matches this object's view ID. The check also
			// passes when EnviromentalDamage.contains(myAttacker) is true.
			for(int i = 0; i < dataScript.PlayerList.Count ; i ++)
			{
				if(GetComponent<NetworkView>().viewID.ToString() == dataScript.PlayerList[i].networkViewID || EnviromentalDamage.contains(myAttacker)){
					
					myAttackerViewID = attackerViewID;
					
					if(!destroyed){

						
						// In hunter mode, monsters (non-characters) start defending against the
						// attacker's view ID.
						if (Constants.GAMEMODE == ModType.hunter)
						{
							if ((connector.Character.isCharacter == false) || (Constants.GAMEMODE == ModType.tempCampaign && connector.isAI)){
								connector.ExecuteDeffend(myAttackerViewID);
							}
						}

					// The setter clamps the result: 30 health and 50 damage gives 0.
					Health -= hitDamage;

					if(Health <= 0)
					{

						
						// A kill by someone else goes through Die; a self-inflicted one only marks
						// the character destroyed.
						if(myAttacker != transform.name)
						{
							Die();


						}
						else
						{
							destroyed = true;
							
							if(Constants.IS_SINGLE_PLAYER){

								if(!connector.isAI){
									gManager.IamDead();
									gManager.ShowHitedEffect(effectOnScreen);
								}
							}

							
						}
						

						
					}
					
					
					if(!Constants.IS_SINGLE_PLAYER)
					{
							

						// Sent to All, this peer included, so the kill tallies and the health
						// record run in UpdateMyCurrentAttackerEverywhere on every copy.
						GetComponent<NetworkView>().RPC("UpdateMyCurrentAttackerEverywhere", RPCMode.All, myAttacker, Health, effectOnScreen, attackerViewID, transform.name, GetComponent<NetworkView>().viewID.ToString(), connector.prefabID, connector.isMonster);
						

					}
					
					}
					// This player's entry, or any entry for an environmental attacker: the hit counts once.
					break;
				}
			}
		}
	}

	/// <summary>
	/// Applies damage without attacker bookkeeping or network updates
	/// </summary>
	/// <param name="hitDamage">Hit damage.</param>
	public void JustHited(int hitDamage)
	{
		// Local-only overload: no attacker view ID, no PlayerList lookup and no RPC.
		if(Health > 0 && forceField == false)
		{
			if(gameObject == Helpers.GetShooter()){
			StartHit();
			}

			if(!destroyed){
				Health -= hitDamage;

				if(Health <= 0)
				{
					if(myAttacker != transform.name)
					{
						Die();
					}
					else
					{
						destroyed = true;

						if(Constants.IS_SINGLE_PLAYER){
							if(!connector.isAI){
								gManager.IamDead();
							}
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// For a non-shooter: in campaign, it reports the death and whether the shooter made the kill.
	/// In single player, it hides the object and respawns it after 1.5 s. It drops one supplement
	/// when the pool list is not empty, and in tempCampaign it spawns a new wave when fewer than
	/// two characters remain. For the shooter, it marks death in single player, drops a supplement
	/// and, in tempCampaign with 3 unlocked guns, cancels the deer reset.
	/// </summary>
	void Die(){
		if (gameObject != Helpers.GetShooter())
		{
			if (Constants.GAMEMODE == ModType.campaign)
				gManager.SomethingDied(connector.Character.id, myAttacker == Helpers.GetShooter().name);
		
		

			if(Constants.IS_SINGLE_PLAYER){
				gameObject.SetActive(false);
				Invoke("RespawnAIPlayer", 1.5f);

			}

			if(gManager.collSuplementsList.Count > 0  && !isSpawned)
			{
				SpawnSupplement();
			}


			
			
			if(Constants.GAMEMODE == ModType.tempCampaign){
				var gos = gManager.GetAllCharactersInScene(true);
				// For example, if one character is left, the count is 1 and the EnemyGenerator
				// spawns more.
				if(gos.Count < 2)
				{
					var eG = FindObjectOfType<EnemyGenerator>();
					if(eG == null){
						return;
					}

					eG.SpawnMonstersAsync();
				}
			}
		}
		else
		{
			if(Constants.IS_SINGLE_PLAYER)
				connector.gManager.IamDead();

			if(gManager.collSuplementsList.Count > 0  && !isSpawned)
			{
				SpawnSupplement();
			}

			if (Constants.GAMEMODE == ModType.tempCampaign && gManager.GetUnlockedGuns() == 3)
				CancelResetDeerInfoInvoke();
		}
	}
    /// <summary>
    /// Runs on every peer. If the dead character's view ID is in this object's assistants list, it
    /// removes it and adds one assist to the PlayerList entry for this object's view ID. The
    /// database is found here by tag rather than by object name.
    /// </summary>
    [RPC]
    void UpdateAssists(string whoDiedId, string attackerId){
        var core = GameObject.FindGameObjectWithTag("ServerCore");
        var dataScript = core.GetComponent<PlayerDatabase>();

		if(assistants.Contains(whoDiedId)){
			assistants.Remove(whoDiedId);
			for(int i = 0; i < dataScript.PlayerList.Count ; i ++) {
				if(dataScript.PlayerList[i].networkViewID == GetComponent<NetworkView>().viewID.ToString()){
					dataScript.PlayerList[i].playerAssists++;
					Debug.Log(dataScript.PlayerList[i].playerName + " adding assists. Total: " + dataScript.PlayerList[i].playerAssists);
					break;
				}
			}
		}
    }

	


	/// <summary>
	/// RPC for all networking players to update my current attacker, update my health, get from and display correct message when killed
	/// </summary>
	/// <param name="attacker">Attacker.</param>
	/// <param name="curHealth">Current health.</param>
	/// <param name="effectOnScreen">Effect on screen.</param>
	/// <param name="attackerViewID">Attacker view I.</param>
	/// <param name="destroyedPlayer">Destroyed player.</param>
	/// <param name="myNetViewID">My net view I.</param>
        [RPC]
        void UpdateMyCurrentAttackerEverywhere(string attacker, int curHealth, int effectOnScreen, string attackerViewID, string destroyedPlayer, string myNetViewID, int prefabID, bool isMonster)
	{	

		// Every peer sets health from the sender's value, so all copies agree on the post-hit
		// health.
		myAttacker = attacker;

		// The RPC may arrive before setup; SetDataForJoin wires the connector from the database.
		if(connector  == null){
			SetDataForJoin();
		}

		Health = curHealth;
		
		// Death: marks destroyed, hides the nameplates, notifies the connector and broadcasts
		// UpdateAssists. It then walks PlayerList. The killer is taken out of assistants, because
		// it gets the kill rather than an assist. Any remaining damager found in the list gets an
		// assist. The kill and the death go to the matching names.
		if(Health <= 0)
		{
		
			destroyed = true;
			connector.DisableNameplates(connector, destroyed);
			connector.SomeoneDied(myNetViewID, destroyedPlayer, attacker, attackerViewID);

			GetComponent<NetworkView>().RPC("UpdateAssists", RPCMode.All, myNetViewID, attackerViewID);

			for(int i = 0; i < dataScript.PlayerList.Count; i++)
			{
				if(assistants.Contains(attackerViewID))
				{
					assistants.Remove(attackerViewID);
				}

				if (assistants.Contains(dataScript.PlayerList[i].networkViewID)){
					dataScript.PlayerList[i].playerAssists++;
					assistants.Remove(dataScript.PlayerList[i].networkViewID);
				}
				

				// Example: A kills B. A's entry gets playerKills+1. If A's view ID matches
				// myAttackerViewID and A is human, weapon kills and the streak rise, and the
				// announcer plays when the streak equals exactly 5. B's entry gets playerDead+1
				// and its streak resets. For a self-kill, only the death is counted.
				if(attacker != destroyedPlayer)
				{
					if(myAttacker == dataScript.PlayerList[i].playerName)
					{
						
							dataScript.PlayerList[i].playerKills += 1;
						if (myAttackerViewID == dataScript.PlayerList[i].networkViewID && !dataScript.PlayerList[i].isAI)
						{
							if(gManager == null){
								gManager = GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>();
							}

							gManager.IncreaseWeaponKills();
							dataScript.PlayerList[i].killsInARow += 1;
							if (dataScript.PlayerList[i].killsInARow == 5)
							{
								gManager.cAudio.PlayAnnouncer("voice_killingspree");
								gManager.ChickNotification(string.Empty, true, false, false);
							}

							
							PlayFinalBlowShot(attackerViewID);


							// A prefabID of -1 logs an error and skips the achievement update.
							if (prefabID != -1)
							{
								if (isMonster == false)
								{
									Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.KillsPlayers, prefabID, 1);
								}
								else
								{
									Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.KillsMonsters, prefabID, 1);
								}
							}
							else
							{
								Debug.LogError("Wrong prefabID, it can't be -1");
							}

							
						}
						
					
					}
					else if(destroyedPlayer == dataScript.PlayerList[i].playerName){
						dataScript.PlayerList[i].playerDead += 1;
						dataScript.PlayerList[i].killsInARow = 0;
					}
				}
				else
				{
					if(destroyedPlayer == dataScript.PlayerList[i].playerName)
					{
							dataScript.PlayerList[i].playerDead += 1;
						dataScript.PlayerList[i].killsInARow = 0;
					}
				}
			}
			var myDatas = dataScript.GetSkinForSpecifiedPlayer(myNetViewID);
			// A monster is removed from the database and stopped rather than respawned.
			if(connector.Character.isCharacter == false){
				dataScript.DeleteCharacter(myNetViewID);
				DeactivateThisMonster();
			}



			// On the owning peer, a human sees the death screen and hit effect. A bot character
			// respawns after 4 s.
			if(GetComponent<NetworkView>().isMine){
				if(!connector.isAI){
					gManager.SetAttacker(attackerViewID);
					gManager.IamDead();
					gManager.ShowHitedEffect(effectOnScreen);
				}else if(connector.Character.isCharacter)
				{
					Invoke("RespawnBotInvoke", 4f);
				}
			}

		}
		
		// On a surviving hit, the owner records the attacker for assists, without duplicates. If
		// this is the local shooter's character, it aims the hit indicator at the attacker and
		// plays the hit sound. A changed health triggers the hit effect or a weapon change, then
		// the health record broadcast, which also syncs previousHealth.
		if(Health > 0)
		{
			if(GetComponent<NetworkView>().isMine){
				if(!assistants.Contains(attackerViewID))
					assistants.Add(attackerViewID);

				if(myNetViewID == Helpers.GetShooter().GetComponent<NetworkView>().viewID.ToString()){
					if(gManager.allPlayers.ContainsKey(attackerViewID)){
						gManager.tmpTrackedPlayer = gManager.allPlayers[attackerViewID].transform;
						gManager.ShowHitIndicator();
						PlayRifleHitSound(attackerViewID);
					}
				}

				if(Health != previousHealth)
				{
					
					if(!connector.isAI){
						gManager.ShowHitedEffect(effectOnScreen);
					}else if(connector.Character.isCharacter){
						connector.ChangeWeaponWhenHit(attackerViewID);
						
					}
					
					GetComponent<NetworkView>().RPC("UpdateMyHealthRecordEverywhere", RPCMode.All, Health);
					


				}
			}
			
		}
		
		if(Health < maxHealth)
			Health += (int)(healthRegenRate * Time.deltaTime);
		
		if(Health > maxHealth)
			Health = maxHealth;
		
	}
	
	/// <summary>
	/// In multiplayer, the ForceField RPC reaches every peer, this one included. In single player,
	/// the flag and the visual are set directly.
	/// </summary>
	public void ActivateForceField(bool isOn){
			
			if(!Constants.IS_SINGLE_PLAYER){
					GetComponent<NetworkView>().RPC("ForceField",RPCMode.All, isOn);
			}
			else{
				
				connector.forceField.SetActive(isOn);
					forceField = isOn;
			}			
	}
	
	/// <summary>
	/// Same routing as the force field but without the visual; spawn protection uses it.
	/// </summary>
	public void ActivateInvulnerability(bool isOn){
		if (!Constants.IS_SINGLE_PLAYER){
				GetComponent<NetworkView>().RPC("Invulnerable",RPCMode.All, isOn);
		}else{
			
			forceField = isOn;
		}
	}
	
		[RPC]
		public void ForceField(bool isOn){
				connector.forceField.SetActive(isOn);
			forceField = isOn;
		}
		
		[RPC]
		public void Invulnerable(bool isOn){
			forceField = isOn;
		}
	
	
		
	

	void DeactivateThisMonster(){
		connector.StopMonsterCharacter();
	}

	#region UpdateMyHealthEverywhere

	[RPC]
	void UpdateMyHealthRecordEverywhere(int health)
	{

		if(connector  == null){
			SetDataForJoin();
		}

		previousHealth = health;
		Health = health;

		if(Health == maxHealth){
			destroyed = false;
			connector.DisableNameplates(connector, destroyed);
		}
		

	}

	#endregion

	#region UpdateTeams
	/// <summary>
	/// The AllBuffered mode makes peers that join later also receive the team.
	/// </summary>
	public void SetTeam(int team){
		
		myTeam = team;
		
		if(!Constants.IS_SINGLE_PLAYER){
			GetComponent<NetworkView>().RPC("UpdateMyTeamEverywhere", RPCMode.AllBuffered, team);	
		}
	}

	
	[RPC]
	void UpdateMyTeamEverywhere(int team){
		
		
		
		if(connector  == null){
			SetDataForJoin();
		}

		if (connector.isAI == false) //na aI se ne primenjuje, bez ovoga on se obojava samo kada neko od igraca udje na teren, tad mu bude setovan RED ili BLUE team color
		{
			var teamMaterial = new Material(Shader.Find("Diffuse"));
			switch (team)
			{
				case 1: //red
					teamMaterial.color = Color.red;
					teamColor.GetComponent<MeshRenderer>().material = teamMaterial;
					break;
				case 2: //blue
					teamMaterial.color = Color.blue;
					teamColor.GetComponent<MeshRenderer>().material = teamMaterial;
					break;
				default:
					break;
			}
		}


		if (Constants.DEATHMACH || Constants.GAMEMODE == ModType.HnS)
		{
			if (connector.Character != null && connector.Character.isCharacter == true)
			{
				teamColor.SetActive(false);
			}
		}
				myTeam = team;
				
				
				
				if(connector.sliderColorReference == null){
					return;
				}
				
				
					if(Constants.DEATHMACH){
								
								
								connector.sliderColorReference.color = connector.colorRedTeam;
								
								
								
								return;
						
				}

				if(myTeam == 1){
					
					connector.sliderColorReference.color = connector.colorRedTeam;
					
				}else{
					
					connector.sliderColorReference.color = connector.colorGreenTeam;
					
				}
	}
	
	
	#endregion

	#region EnviromentalSituations

	/// <summary>
	/// Used for dmg by dynamites , pisces and napalm
	/// </summary>
	/// <param name="damage">Damage.</param>
	/// <param name="name">Name.</param>
	/// <param name="attacker">Attacker.</param>
	public void GetDamagedEnviroment(int damage, string name, string attacker)
	{

		// Hide-and-seek ignores environmental damage.
		if (Constants.GAMEMODE == ModType.HnS) return;

		if(Health > 0)
		{

			if(gameObject == Helpers.GetShooter()){

			StartHit();
			}


			// Elemental weapon names credit the attacker. Any other source becomes myAttacker
			// itself.
			if(FromElementalWeapons(name) == true)
			{
				myAttacker = attacker;
			}
			else
			{
				myAttacker = name;
			}
			
			Health -= damage;

			// Below 50 health, the full-HP button pulses while it is visible. Otherwise the tween
			// stops and the button goes back to opaque white.
			if(Health < 50f){

				if(gManager.btnFullHP.gameObject.activeInHierarchy){
				gManager.btnFullHP.GetComponent<BGTween>().Play();
				}
			}
			else{
				gManager.btnFullHP.GetComponent<BGTween>().Stop();
				gManager.btnFullHP.GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			}
			
			// A fatal hit sets health to 1 so the regular hit path, which needs health above 0,
			// finishes the character with 300 damage and does the attacker bookkeeping. Example:
			// 20 health and 30 damage gives 0, then 1, then 0 through JustHited.
			if(Health <= 0)
			{
				Health = 1;
				if(!Constants.IS_SINGLE_PLAYER)
					
					JustHited(300, 6, Helpers.NetViewID); //300 dmg
				else
					
					JustHitedSinglePlayer(300, 0); //300 dmg
			}
			
		}

	}

	/// <summary>
	/// This function is orhestrated by collectable balon, when only one player is left and he take the balon he gets team color of this balon
	/// without this my player would not get team color if theres only one player
	/// </summary>
	/// <param name="name"></param>
	/// <param name="team"></param>
	public void ChangeTeamIfNecesarry(string name, int team){
		// Only the character whose playerName matches changes team. The new colour is applied
		// locally and not broadcast.
		if(playerName == name){
			myTeam = team;
			var teamMaterial = new Material(Shader.Find("Diffuse"));
				switch(team){
				case 1:
					teamMaterial.color = Color.red;
					teamColor.GetComponent<MeshRenderer>().material = teamMaterial; 
				break;
				case 2:
					teamMaterial.color = Color.blue;
					teamColor.GetComponent<MeshRenderer>().material = teamMaterial;
				break;
				default:
				break;
		}
		Debug.Log("JA SAM "+playerName + " MENJAM TEAM NA "+team);
	}
	}


	/// <summary>
	/// SinglePlayer both for AI and OFFLINE
	/// </summary>
	/// <param name="damage">Damage.</param>
	public void GetDamagedEnvirement(int damage)
	{

		// Skipped once the GameManager has already marked the player dead.
		if (Health > 0 && !gManager.iAmDead)
		{
			Health -= damage;

			if(Health < 50f){

				if(gManager.btnFullHP.gameObject.activeInHierarchy){
					gManager.btnFullHP.GetComponent<BGTween>().Play();
				}
			}
			else{

				gManager.btnFullHP.GetComponent<BGTween>().Stop();
				gManager.btnFullHP.GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			}
		
			
			if(Health <= 0)
			{
				// A bot dies as a bot (Die: it drops out and respawns); IamDead is the player's alone.
				if(gameObject != Helpers.GetShooter()){
					Die();
				}else{
					gManager.IamDead();
				}
			}
		}
	}

	#region Lava

	/// <summary>
	/// Started by string name because Unity's StopCoroutine(string) stops only coroutines started
	/// that way, which StopDmgByLava relies on.
	/// </summary>
	public void DmGByLava(){

		if(!startedLavaCorutine){
			Debug.Log("Startovao sam corutinu");
			StartCoroutine("LavaDmg");

			startedLavaCorutine=true;
		}

	}

	public void StopDmgByLava(){

		if(startedLavaCorutine){
			Debug.Log("Zaustavio sam corutinu");
			StopCoroutine("LavaDmg");

			startedLavaCorutine = false;
		}

	}

	/// <summary>
	/// Lava damage in single player: 5 at once, then 5 every second until StopDmgByLava.
	/// </summary>
	private IEnumerator LavaDmg()
	{
		// Ends only through StopDmgByLava, or when Unity stops coroutines on an inactive object.
		while (true)
		{
			GetDamagedEnvirement(5);
			yield return new WaitForSeconds(1f);
		}
	}


	#endregion


	#endregion
	#region AllSupplements
	/// <summary>
	/// Marks the local player dead, then collects the active children tagged "Loot" into a list
	/// before calling ParentDied on each one.
	/// </summary>
	void DropAllActiveTrophy(){
		gManager.IamDead();
		int children = gameObject.transform.GetChildCount();
	
		List<GameObject> consTrophys = new List<GameObject>();

		for(int i = 0 ; i < children ; i++)
		{
			GameObject child = gameObject.transform.GetChild(i).gameObject;

			if(child.tag == "Loot" & child.activeInHierarchy == true)
			{
				consTrophys.Add(child);
			}
		}

		for(int i = 0 ; i < consTrophys.Count ; i ++)
		{
			RemainingTimer rm = consTrophys[i].GetComponent<RaidLoot>().rm;
			consTrophys[i].GetComponent<RaidLoot>().ParentDied(false, string.Empty);
		}
	
	}

	/// <summary>
	/// Places a pooled supplement 0.5 above the character, at a random point on the unit sphere
	/// around it. Outside tempCampaign, it picks the entry whose Chance is nearest a random value
	/// in 0.1–1 and syncs the drop to peers. In tempCampaign, it drops a local "Coin" with a 15 s
	/// timer.
	/// </summary>
	void SpawnSupplement()
	{
		GameObject Suplement;
		Vector3 nearPos = UnityEngine.Random.onUnitSphere + transform.position;
		
		if (Constants.GAMEMODE != ModType.tempCampaign)
		{
			float closestRandom = UnityEngine.Random.Range(0.1f, 1f);
			List<float> chances = new List<float>();
			for(int i = 0 ; i < gManager.collSuplementsList.Count;i++)
			{
				chances.Add(gManager.collSuplementsList[i].Chance);
			}
			// Example: chances 0.2, 0.5 and 0.9 with a random value of 0.6 give distances 0.4, 0.1
			// and 0.3, so 0.5 wins. On a tie the later value is kept, and FirstOrDefault then
			// takes the first entry that has that Chance.
			var closest = chances.Aggregate((x, y) => Mathf.Abs(x - closestRandom) < Mathf.Abs(y - closestRandom) ? x : y);//return closest 
			var sup = gManager.collSuplementsList.FirstOrDefault(c => c.Chance == closest);
			isSpawned = true;
			Invoke("TurnOffSpawnedSupplement", 0.1f);
			


			Suplement = gManager.GetAvailableSupplement(sup.Name);
			if(Suplement == null){
				Debug.LogError("GetAvailableSupplement returned null");
				return;
			}
			var spl = Suplement.GetComponent<Supplement>();
			// Only the server appends the drop to allSupplementsDroppedEver.
			if(Network.isServer)
			{
				SupplementHelper help = new SupplementHelper();
				help.id = spl.id;
				help.isActive = true;
				help.x = nearPos.x;
				help.y = 0.5f;
				help.z= nearPos.z;
				help.name = sup.Name;
				help.timer = Constants.SUPPLEMENT_DEACTIVATION_TIME;
				
				
				gManager.allSupplementsDroppedEver.Add(help);
				
				
			}
			
			spl.timer = Constants.SUPPLEMENT_DEACTIVATION_TIME;
			spl.StartTimer();
			
			if(!Constants.IS_SINGLE_PLAYER)
			{
				// Peers get the dropper's view ID, the supplement id and the x and z position;
				// they take the height and rotation from their own copy of the dropper.
				GetComponent<NetworkView>().RPC("SpawnSupplementNetwork", RPCMode.Others, GetComponent<NetworkView>().viewID.ToString(), sup.Id, nearPos.x, nearPos.z);
			}
		}
		else{
			
			Suplement = gManager.GetAvailableSupplement("Coin");
			if(Suplement == null){
				Debug.LogError("GetAvailableSupplement returned null");
				return;
			}
			
			var spl = Suplement.GetComponent<Supplement>();
			spl.timer = 15f;
			spl.StartTimer();
		}

		if(Suplement != null)
		{
			Suplement.transform.parent = null;
			Suplement.transform.position = new Vector3(nearPos.x, transform.position.y + 0.5f, nearPos.z);
			Suplement.transform.rotation = transform.rotation;
			Suplement.SetActive(true);
		}

	}

	
	[RPC]
	void SpawnSupplementNetwork(string id, int supplementId, float xPos, float zPos)
	{


		// Builds the supplement pool first if this peer has not done so yet.
		if(!gManager.poolIsCreated){
			gManager.GetAvailableCollectableSuplements();
		}
		
		GameObject Suplement;
		CollectableSuplements cs = gManager.collSuplementsList.FirstOrDefault(c => c.Id == supplementId);

		
		
		Suplement = gManager.GetAvailableSupplement(cs.Name);
		if(Suplement == null){
			Debug.LogError("SpawnSupplementNetwork returned null");
			return;
		}
		isSpawned = true;
		Invoke("TurnOffSpawnedSupplement", 0.1f);
		
		Transform myPlayer = null;
		// Looks up the dropper by view ID for the height and rotation; x and z come from the
		// sender.
		myPlayer = gManager.GetPlayerFromNetViewID(id);


			Suplement.transform.parent = null;
			Suplement.transform.position = new Vector3(xPos, myPlayer.transform.position.y + 0.5f, zPos);
			Suplement.transform.rotation = myPlayer.transform.rotation;
			Suplement.SetActive(true);
		var sup = Suplement.GetComponent<Supplement>();
		
		if(Network.isServer)
		{
			SupplementHelper help = new SupplementHelper();
			help.id = sup.id;
			help.isActive = true;
			help.x = xPos;
			help.y = 0.5f;
			help.z= zPos;
			help.name = cs.Name;
			help.timer = Constants.SUPPLEMENT_DEACTIVATION_TIME;
			gManager.allSupplementsDroppedEver.Add(help);
		}
		
		sup.timer = Constants.SUPPLEMENT_DEACTIVATION_TIME;
		sup.StartTimer();
	}


	
	/// <summary>
	/// Finds the pool parent named after the supplement plus "Pool", waits
	/// SUPPLEMENT_DEACTIVATION_TIME, then returns the object to the pool and deactivates it.
	/// </summary>
	IEnumerator TurnOffActiveSupplement(string suplName, string name)
	{

		CollectableSuplements cs = gManager.collSuplementsList.FirstOrDefault(g => g.Name == suplName);
		Transform goParent = GameObject.Find(cs.Name+"Pool").transform;
		GameObject suplGO = GameObject.Find(name);
		

		yield return new WaitForSeconds(Constants.SUPPLEMENT_DEACTIVATION_TIME);
		suplGO.transform.parent = goParent;
		suplGO.SetActive(false);
	}

	void TurnOffSpawnedSupplement()
	{
		isSpawned = false;
	}

	public void TurnOffMeshAfter(){

		gameObject.SetActive(false);

	}

	#endregion
	#region AI_PLAYERS
	
	/// <summary>
	/// Single-player hit. A character switches weapon toward the attacker, and the player list is
	/// refreshed when it holds one player or none. Damage applies only if myAttacker matches the
	/// playerName of some entry in allPlayers, and the method returns after the first match.
	/// </summary>
	public void JustHitedSinglePlayer(int dmg, int effect)
	{
			
		if(connector == null){
			connector = gameObject.GetComponent<CharConnector>();
		}

		if (Constants.IS_SINGLE_PLAYER)
		{
			if (connector.Character.isCharacter)
			{
				connector.ChangeWeaponWhenHit(myAttacker);
			}

			if (connector.gManager.allPlayers.Count <= 1)
			{
				connector.gManager.RefreshPlayersSinglePlayer();
			}

			if (Health > 0)
			{

				StartHit();

				foreach (GameObject player in connector.gManager.allPlayers.Values)
				{
					if (myAttacker == player.GetComponent<HealthAndDamage>().playerName)
					{
						Health -= dmg;

						if (Health <= 0)
						{
							if (myAttacker != transform.name)
							{
								Die();
							}
							else
							{
								destroyed = true;
								if (!connector.isAI)
								{
									gManager.IamDead();
									gManager.ShowHitedEffect(effect);
								}
							}
						}
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Called 1.5 s after Die in single player; it does nothing without a SurvivalPlayer component.
	/// </summary>
	void RespawnAIPlayer(){
		var AIMasterCharacterScript = connector.GetComponent<SurvivalPlayer>();
		if (AIMasterCharacterScript != null)
		{
			AIMasterCharacterScript.RespawnPlayer();
		}
 	}
	#endregion


	#region Utility

	bool FromElementalWeapons(string name)
	{
		// Names that count as elemental weapons, so GetDamagedEnviroment credits the passed
		// attacker.
		switch (name)
		{
			case "Fart":
			case "Earth":
			case "Fire":
			case "Toxic":
			case "Water":
			
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// Writes playerName to the nameplate, reacquiring the references first if the health slider is
	/// missing.
	/// </summary>
	public void SetNamePlateName(){

		if(connector != null){
			if(connector.worldPlayerHealth == null){
				connector.FindNamePlateIndicatorReferences();
			}

			if(connector.worldPlayerName != null){
				connector.worldPlayerName.text = playerName;
			}
		}
	}
	

	void CancelResetDeerInfoInvoke(){
		gManager.CancelResetDeerInvoke();
	}

	/// <summary>
	/// Plays a random rifle-hit sound when the attacker's selected gun is a pistol, rifle or
	/// sniper.
	/// </summary>
	void PlayRifleHitSound(string attackerViewID){
		Transform player = gManager.GetPlayerFromNetViewID(attackerViewID);

		var connector = player.GetComponent<CharConnector>();



		if (connector.GunSelected != null){
			if (connector.GunSelected.Type == GunType.Pistol || connector.GunSelected.Type == GunType.Rifle || connector.GunSelected.Type == GunType.Sniper){
				gManager.cAudio.GetRandomRifleHit();
			}
		}
	}

	/// <summary>
	/// Like the rifle-hit sound, but also plays for shotguns, and only for a non-null attacker
	/// tagged "Player".
	/// </summary>
	void PlayFinalBlowShot(string attackerViewID){

		Transform player = gManager.GetPlayerFromNetViewID(attackerViewID);

		if (player != null && player.tag == "Player") //Ako je gracija a ne udario ga neko
		{
			var connector = player.GetComponent<CharConnector>();
			if (connector.GunSelected != null){
				if (connector.GunSelected.Type == GunType.Pistol || connector.GunSelected.Type == GunType.Rifle || connector.GunSelected.Type == GunType.Sniper || connector.GunSelected.Type == GunType.Shotgun){
					gManager.cAudio.PlayFinalBlowShot();
				}
			}
		}

	}

	/// <summary>
	/// Moves the bot to its start position and keeps it invulnerable for 3.5 s.
	/// </summary>
	void RespawnBotInvoke(){
		connector.MovePlayerToStartingPos();
		ActivateSpawnProtection();
		Invoke("DeactivateSpawnProtection", 3.5f);
	}

	void ActivateSpawnProtection(){
		ActivateInvulnerability(true);
	}

	void DeactivateSpawnProtection(){
		ActivateInvulnerability(false);
	}

	#endregion

	#region HnS
	/// <summary>
	/// Hide-and-seek catch: runs for the PlayerList entry named like myAttacker. The destroyed flag
	/// makes it send one broadcast at most. A human catcher's victim sets TEAM_PLAYER to 1.
	/// </summary>
	public void JustHitedHnS(int effectOnScreen, string attackerViewID)
	{
		

		for (int i = 0; i < dataScript.PlayerList.Count; i++)
		{
			if (myAttacker == dataScript.PlayerList[i].playerName)
			{
				myAttackerViewID = attackerViewID;

				if (!destroyed)
				{
		

					destroyed = true;
					if(!connector.isAI){
					Constants.TEAM_PLAYER = 1;
					}
					GetComponent<NetworkView>().RPC("UpdateMyCurrentAttackerEverywhereHnS", RPCMode.All, myAttacker, effectOnScreen, attackerViewID);
				}
				
			}
		}
	}

	
	
	[RPC]
	void UpdateMyCurrentAttackerEverywhereHnS(string attacker, int effectOnScreen, string netViewID)
	{	

		// The owner marks itself caught. A human shows the HnS death screen and team-1 colours,
		// and a bot simulates a respawn. Team 2 moves to team 1 before the catch is broadcast to
		// everyone.
		myAttacker = attacker;
		
		if (GetComponent<NetworkView>().isMine)
		{
			destroyed = true;
			if(!connector.isAI){
				gManager.IamDeadHnS();
				gManager.SetMyHnsTeamColorsGUI(1);
			}else
			{
				connector.SimulateBotRespawn();
			}
			if(myTeam == 2){
				connector.SetTeamHideAndSeek(1);
			}
				GetComponent<NetworkView>().RPC("TellEveryoneWhoDestroyedWhoHnS", RPCMode.All, myAttacker, transform.name, netViewID);
		}
		
		if (GetComponent<NetworkView>().isMine && !connector.isAI)
		{
			gManager.ShowHitedEffect(effectOnScreen);
		}
		
		

			
	}
	
	[RPC]
	void TellEveryoneWhoDestroyedWhoHnS(string attacker, string destroyedPlayer, string myNetViewID){
		
		// Runs on every peer. The finder's entry gets playerFound+1. The caught player's entry
		// moves to team 1, gets a death and is transferred to the red team, also on a self-catch.
		connector.SomeoneDiedHnS(myNetViewID, destroyedPlayer, attacker);
		
		for(int i = 0; i < dataScript.PlayerList.Count; i++)
			{
				if(attacker != destroyedPlayer)
				{
					if(myAttacker == dataScript.PlayerList[i].playerName)
					{
						
						dataScript.PlayerList[i].playerFound += 1;
						
						if (myAttackerViewID == dataScript.PlayerList[i].networkViewID && !dataScript.PlayerList[i].isAI)
						{
							if(gManager == null){
								gManager = GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>();
							}
						}
						
					}
					else if(destroyedPlayer == dataScript.PlayerList[i].playerName)
					{
						dataScript.PlayerList[i].playerTeam = 1;
						dataScript.PlayerList[i].playerDead += 1;
						gManager.RefreshPlayers();
						gManager.TransferPlayerToRedTeam(dataScript.PlayerList[i]);
					}
				}
				else
				{
					if(destroyedPlayer == dataScript.PlayerList[i].playerName)
					{
						dataScript.PlayerList[i].playerTeam = 1;
						dataScript.PlayerList[i].playerDead += 1;
						gManager.RefreshPlayers();
						gManager.TransferPlayerToRedTeam(dataScript.PlayerList[i]);
					}
				}
		}
	}

	#endregion

	#endregion

	/// <summary>
	/// Raised by the Health setter for a locally owned bot whose health drops from positive to zero
	/// while idOfCollectable is above -1, passing that id.
	/// </summary>
	public delegate void IDied(int idCollectable);
	public event IDied onDied;
}
