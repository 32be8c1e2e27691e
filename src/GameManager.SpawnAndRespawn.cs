/*
 * Spawns and respawns the local player for team multiplayer, deathmatch, hide-and-seek, egg hunt
 * and survival play. Each setup method picks charData, loads its prefab from Resources, and places
 * it at a spawn point or at placeForSpawnInLevelEditor. Networked modes use Network.Instantiate;
 * survival uses a local copy and strips its NetworkView. Each setup then wires cameras, health,
 * skins, audio and weapons through the Helpers statics. On death, IamDead either schedules
 * GameOver or starts the RespawnMe countdown, which ends in Reincarnate and a short spawn
 * protection. Hide-and-seek deaths take a separate path that brings the player back as seeker.
 */
using GARTETO.Abilities;
using P31;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using WellFired;
using Newtonsoft.Json;
using P31.Model.DTO;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Builds the local player for a team game and is reached from JoinGame once a team is chosen.
    /// Network.Instantiate in group 1 creates the shooter on every peer. Most later calls read the
    /// shooter, the main camera or charData through Helpers, so the Helpers.SetShooter and
    /// SetMainCameraGO calls must come before the code that uses them.
    /// </summary>
    public void SetupMultiplayerGame()
    {
        Constants.PAUSED = false;
        // PlayerPrefs.GetInt returns 0 when the key was never saved, so a first run uses index 0.
        int avImageId = PlayerPrefs.GetInt("AvatarSkin");

        // When MORE_CHARACTERS is off, the first character is always used and any earlier choice
        // is overwritten. When it is on, an existing charData is kept and the saved skin index is
        // only a fallback.
        if (!Constants.MORE_CHARACTERS)
        {
            charData = Helpers.CharactersData.GetFirstCharacter();
            this.shooter = (GameObject)Resources.Load("Characters/InGame/" + charData.PrefabPath, typeof(GameObject));            
        }
        else
        {
            if (charData == null)
            {
                // Here the saved value is an index into allCharactersAvailable, while SetupDMGame
                // passes the same value to GetCharDataById as an id.
                charData = Helpers.CharactersData.allCharactersAvailable[avImageId];
            }
            this.shooter = (GameObject)Resources.Load("Characters/InGame/" + charData.PrefabPath, typeof(GameObject));
        }

        // A zero vector means no level-editor spawn was set, so a spawn for TEAM_PLAYER is looked
        // up. As a result a requested position at the exact world origin would be treated as
        // unset.
        if (placeForSpawnInLevelEditor == Vector3.zero)
        {
            this.shooter = (GameObject)Network.Instantiate(this.shooter, GetSpawnPosition(Constants.TEAM_PLAYER), Quaternion.identity, 1);
        }
        else
        {
            this.shooter = (GameObject)Network.Instantiate(this.shooter, placeForSpawnInLevelEditor, Quaternion.identity, 1);
        }

        DisableVRCamera();

        shooter.transform.Find("TeamColor").gameObject.SetActive(false);

		character = this.shooter.GetComponent<CharConnector>();
        // Captured from the TPS camera before the main camera is forced to 60 below, so defaultFOV
        // keeps the prefab's own value.
        defaultFOV = character.cameraTPS.fieldOfView;
        
        //ranks
        character.myRank = GetRankFromPoints(Achivements.singleton.GetTotalAchivementPoints());
        // AwakeFromAbove receives this manager and charData, so both must already be set at this
        // point, and the shooter too: it takes the player's MaxHealth from the character.
        Helpers.SetShooter(this.shooter);
        character.AwakeFromAbove(this, charData, false);
        character.DisableNameplatesForMyself();

        // The view ID is stored as a string before pDatabase.UpdatePlayer runs.
        Helpers.NetViewID = this.shooter.GetComponent<NetworkView>().viewID.ToString();
        this.pDatabase.UpdatePlayer();

        GameObject objectMainCamera = this.shooter.transform.FindChild("Main Camera").gameObject;
        Helpers.SetMainCameraGO(objectMainCamera);
        HealthAndDamage healthAndDamage = this.shooter.GetComponent<HealthAndDamage>();
        healthAndDamage.SetTeam(Constants.TEAM_PLAYER);
        healthAndDamage.playerName = playerName;
        healthAndDamage.SetNamePlateName();

        character.FPS(this);
        // Reads the same PlayerPrefs key again, so it is the same value as avImageId. These two
        // calls change materials only when MORE_CHARACTERS is off.
        SetSkinOfAvatarFPS(character.GetSkinMeshFPS(), PlayerPrefs.GetInt("AvatarSkin"));
        SetSkinOfSpecificAvatar(character.GetSkinMeshAvatar(), PlayerPrefs.GetInt("AvatarSkin"));

        Helpers.SetMainCamera(objectMainCamera.GetComponent<Camera>());

        MainCamera = objectMainCamera.GetComponent<Camera>();

        cAudio = Helpers.GetMainCamera().GetComponent<CameraAudio>();
        cAudio.StartSound(false);
        cAudio.SetBackgroundMusic();

        // Needs MainCamera assigned first, because SetMapSpecific writes its background colour.
        SetMapSpecific();

        objectMainCamera.GetComponent<Camera>().fieldOfView = 60f;

        this.shooter.GetComponent<RadarMarker>().enabled = false;
        Helpers.DataCont.SetStartMultiplayer();
        healthAndDamage.GameManager = this;
        this.shooter.SetActive(true);
        
        GunDefinition.DefaultStats();
        pnlOptions.SetActive(false);
        
        ShooterIsCreated();
		TurnOffUnsusedPanels();

        MenuOptionsShow();
        MenuOptionsHide();

        SetupWeaponSelectionEvents();

        // Invoke by name after 0.3 s; renaming GetRandomStartingWeapon on aGuns breaks this call
        // without a compile error.
        aGuns.Invoke("GetRandomStartingWeapon", 0.3f);
        ToggleCamera();
        SetupAbilities();
        SetupMovableObjects();
        SetupLiftObjects();
        // Delayed by half a second; FightSound does nothing if cAudio was never found.
        Invoke("FightSound", 0.5f);
        
    }

    /// <summary>
    /// Shares the team setup's spawn logic, then splits: hide-and-seek and egg hunt get a reduced
    /// setup with no rank, skins or weapons and return early. Every other mode gets the full
    /// deathmatch setup, with monsters and abilities.
    /// </summary>
    public void SetupDMGame()
    {
        Constants.PAUSED = false;

        int avImageId = PlayerPrefs.GetInt("AvatarSkin");

        if (!Constants.MORE_CHARACTERS)
        {
            charData = Helpers.CharactersData.GetFirstCharacter();
            this.shooter = (GameObject)Resources.Load("Characters/InGame/" + charData.PrefabPath, typeof(GameObject));
        }
        else
        {
            if (charData == null)
            {
                // Unlike SetupMultiplayerGame, the saved skin value is resolved as an id through
                // GetCharDataById here.
                charData = Helpers.CharactersData.GetCharDataById(avImageId);
            }

            this.shooter = (GameObject)Resources.Load("Characters/InGame/" + charData.PrefabPath, typeof(GameObject));
        }

		if (placeForSpawnInLevelEditor == Vector3.zero)
		{
			this.shooter = (GameObject)Network.Instantiate(this.shooter, GetSpawnPosition(Constants.TEAM_PLAYER), Quaternion.identity, 1);
		}
		else
		{
			this.shooter = (GameObject)Network.Instantiate(this.shooter, placeForSpawnInLevelEditor, Quaternion.identity, 1);
		}

        DisableVRCamera();

        if (Constants.GAMEMODE == ModType.HnS || Constants.GAMEMODE == ModType.eggHunt)
        {
            Helpers.SetShooter(this.shooter);
            Helpers.NetViewID = this.shooter.GetComponent<NetworkView>().viewID.ToString();
            this.pDatabase.UpdatePlayer();
            GameObject objectMainCamera = this.shooter.transform.FindChild("Main Camera").gameObject;

            Helpers.SetMainCameraGO(objectMainCamera);
            HealthAndDamage healthAndDamage = this.shooter.GetComponent<HealthAndDamage>();

            character = this.shooter.GetComponent<CharConnector>();
            // Hide-and-seek players start with value 2; ReincarnateHnS later switches a player to
            // 1 and sets IsSeeker.
            character.SetTeamHideAndSeek(2);

            shooter.GetComponent<MobileFPSInputController>().CanUseTeleport = true;
            shooter.GetComponent<MobileFPSInputController>().enabled = true;

            Helpers.SetMainCamera(objectMainCamera.GetComponent<Camera>());
            objectMainCamera.GetComponent<Camera>().fieldOfView = 60f;

            MainCamera = objectMainCamera.GetComponent<Camera>();

            SetupHnSGUI();

            //Camera Audio
            cAudio = Helpers.GetMainCamera().GetComponent<CameraAudio>();
            cAudio.StartSound(false);
            cAudio.SetBackgroundMusic();


            // PlayerMotor must be assigned before AwakeFromAbove and before any death, because
            // IamDeadHnS and ReincarnateHnS use it directly.
            character.PlayerMotor = this.shooter.GetComponent<CharacterMotorCS>();
            this.shooter.GetComponent<RadarMarker>().enabled = false;
            healthAndDamage.GameManager = this;
            character.AwakeFromAbove(this, charData, false);
            this.shooter.SetActive(true);

            shooter.transform.Find("TeamColor").gameObject.SetActive(false);

            // In first-person mode the avatar and the TPS camera object are switched off and the
            // FPS camera on. defaultFOV is still read from the TPS camera so a later switch can
            // restore it.
            if (Constants.TPS_CAMERA)
            {
                TpsCamera();
            }
            else
            {
                TPS_Camera = character.cameraTPS;
                defaultFOV = TPS_Camera.fieldOfView;
                character.avatar.SetActive(false);
                character.cameraTPS.gameObject.SetActive(false);
                character.cameraFPS.gameObject.SetActive(true);

                Helpers.GetMainCamera().enabled = true;
                SetAnimatorFromActiveCamera();
            }

            // Only the server starts a round. With at least two known players it picks roles after
            // 3 s; alone, it waits. Clients instead request the remaining time and refresh their
            // player list.
            if (Network.isServer)
            {
                if (this.allPlayers.Count > 1)
                {
                    Invoke("ServerSetUpGameHNSEgg", 3f);
                }
                else
                {
                    StartWaitingForPlayers();
                }
            }
            else
            {
                this.serverCtrl.AskServerForTimeHnS();
                RefreshPlayers();
            }

			character.DisableNameplatesForMyself();
            return;

        }
        else
        {
            shooter.transform.Find("TeamColor").gameObject.SetActive(false);

            Helpers.SetShooter(this.shooter);

            Helpers.NetViewID = this.shooter.GetComponent<NetworkView>().viewID.ToString();
            this.pDatabase.UpdatePlayer();

            GameObject objectMainCamera = this.shooter.transform.FindChild("Main Camera").gameObject;
            Helpers.SetMainCameraGO(objectMainCamera);
            HealthAndDamage healthAndDamage = this.shooter.GetComponent<HealthAndDamage>();

            character = this.shooter.GetComponent<CharConnector>();
            character.myRank = GetRankFromPoints(Achivements.singleton.GetTotalAchivementPoints());
            character.AwakeFromAbove(this, charData, false);
            character.DisableNameplatesForMyself();
            healthAndDamage.SetTeam(Constants.TEAM_PLAYER);
            healthAndDamage.playerName = playerName;
            healthAndDamage.SetNamePlateName();
            

            character.FPS(this);
			SetSkinOfAvatarFPS(character.GetSkinMeshFPS(), avImageId);
			SetSkinOfSpecificAvatar(character.GetSkinMeshAvatar(), avImageId);


            Helpers.SetMainCamera(objectMainCamera.GetComponent<Camera>());
            objectMainCamera.GetComponent<Camera>().fieldOfView = 60f;

            MainCamera = objectMainCamera.GetComponent<Camera>();

			cAudio = Helpers.GetMainCamera().GetComponent<CameraAudio>();
			cAudio.StartSound(false);
			cAudio.SetBackgroundMusic();
            
            SetMapSpecific();

            // Monsters are spawned by the server alone, and not in level-editor multiplayer or
            // single player, so clients never run the generator themselves.
            if (!isLevelEditorMultiplayer && Network.isServer && !Constants.IS_SINGLE_PLAYER)
            {
                EnemyGenerator enemyGenerator = UnityEngine.Object.FindObjectOfType<EnemyGenerator>();
                enemyGenerator.SpawnMonstersAsync();
            }
            
            character.PlayerMotor = this.shooter.GetComponent<CharacterMotorCS>();

            
            // Both the root and its "Teme" child go on the "Hero" layer, so layer-based rules see
            // the whole player the same way.
            this.shooter.layer = LayerMask.NameToLayer("Hero");
            this.shooter.transform.Find("Teme").gameObject.layer = LayerMask.NameToLayer("Hero");
            

            this.shooter.GetComponent<RadarMarker>().enabled = false;
            healthAndDamage.GameManager = this;
            this.shooter.SetActive(true);

            GunDefinition.DefaultStats();
            // Unlike the team setup, deathmatch also refills ammo on start.
            GunDefinition.FullAmmo();
            ShooterIsCreated();
            TurnOffUnsusedPanels();

            MenuOptionsShow();
            MenuOptionsHide();

            SetupWeaponSelectionEvents();

            aGuns.Invoke("GetRandomStartingWeapon", 0.3f);
            
			
            if (Constants.TPS_CAMERA)
            {
                TpsCamera();
            }
            else
            {
				TPS_Camera = character.cameraTPS;
				defaultFOV = TPS_Camera.fieldOfView;
                character.avatar.SetActive(false);
                character.cameraTPS.gameObject.SetActive(false);
                character.cameraFPS.gameObject.SetActive(true);

				Helpers.GetMainCamera().enabled = true;
				SetAnimatorFromActiveCamera();
            }

            SetupAbilities();

            // Movable and lift objects are set up only when the data container enables spells.
            if(Helpers.DataCont.useSpells)
            {
                SetupMovableObjects();
                SetupLiftObjects();
            }

			Invoke("FightSound", 0.5f);
        }       
    }

    /// <summary>
    /// Single-player survival. IS_SINGLE_PLAYER is set true first, so the check further down always
    /// passes here and the copied prefab loses its NetworkView. Team, name, rank and abilities are
    /// not set in this mode.
    /// </summary>
    public void SetupSurvivalGame()
    {
        Constants.PAUSED = false;
        Constants.IS_SINGLE_PLAYER = true;
        int avImageId = PlayerPrefs.GetInt("AvatarSkin");
        

        if(!Constants.MORE_CHARACTERS)
        {
            // Without MORE_CHARACTERS, survival always uses the fixed entry at index 4 of
            // allCharacters rather than the first character.
            charData = Helpers.CharactersData.allCharacters[4];
        }
        else if(charData==null)
        {
            charData = Helpers.CharactersData.GetFromAllCharDataById(avImageId);
        }

        this.shooter = (GameObject)Resources.Load("Characters/InGame/" + charData.PrefabPath);

        if (placeForSpawnInLevelEditor == Vector3.zero)
        {
            // Plain Instantiate, so the object exists only locally.
            this.shooter = (GameObject)Instantiate(this.shooter, GetSpawnPosition(Constants.TEAM_PLAYER), Quaternion.identity);
        }
        else
        {
            this.shooter = (GameObject)Instantiate(this.shooter, placeForSpawnInLevelEditor, Quaternion.identity);
        }
        if(Constants.IS_SINGLE_PLAYER)
        {
            Destroy(this.shooter.GetComponent<NetworkView>());
        }

        DisableVRCamera();

        character = this.shooter.GetComponent<CharConnector>();

        Helpers.SetShooter(this.shooter);
        GameObject objectMainCamera = this.shooter.transform.FindChild("Main Camera").gameObject;
        Helpers.SetMainCameraGO(objectMainCamera);
        
        character.AwakeFromAbove(this, charData, false);
    
        character.FPS(this);
        SetSkinOfAvatarFPS(character.GetSkinMeshFPS(), PlayerPrefs.GetInt("AvatarSkin"));
        SetSkinOfSpecificAvatar(character.GetSkinMeshAvatar(), PlayerPrefs.GetInt("AvatarSkin"));

        Helpers.SetMainCamera(objectMainCamera.GetComponent<Camera>());


        MainCamera = objectMainCamera.GetComponent<Camera>();

        cAudio = Helpers.GetMainCamera().GetComponent<CameraAudio>();
        cAudio.StartSound(false);
        cAudio.SetBackgroundMusic();

        SetMapSpecific();

        objectMainCamera.GetComponent<Camera>().fieldOfView = 60f;

       
        this.shooter.SetActive(true);

        GunDefinition.DefaultStats();
        pnlOptions.SetActive(false);
        ShooterIsCreated();
        TurnOffUnsusedPanels();

        MenuOptionsShow();
        MenuOptionsHide();


        SetupWeaponSelectionEvents();

        // aGuns is null-checked only in this mode; the other setups call Invoke on it directly.
        if (aGuns != null)
        {
            aGuns.Invoke("GetRandomStartingWeapon", 0.3f);
        }
        
		Invoke("FightSound", 0.5f);
    }

    /// <summary>
    /// Runs on the server 3 s after a hide-and-seek or egg-hunt setup. Hide-and-seek chooses one
    /// seeker uniformly from pDatabase.PlayerList: with 3 players, Range(0, 3) yields 0, 1 or 2. It
    /// sets a 120 s round and sends the seeker's id, the timer and the name to every peer. Egg hunt
    /// only disables shooting and starts the 120 s timer.
    /// </summary>
    private void ServerSetUpGameHNSEgg()
    {
        switch (Constants.GAMEMODE)
        {
            case ModType.HnS:
                
                int seek = UnityEngine.Random.Range(0, pDatabase.PlayerList.Count);
                tdmTimer = 120f;
                IsGameFinished = false;
                string idOfPlayerThatSeeks = pDatabase.PlayerList[seek].networkViewID;
                string nameOfSeeker = pDatabase.GetName(idOfPlayerThatSeeks);
                // Compares the seeker's database name with the local shooter's GameObject name to
                // choose between the "You are Seeker!" text and the announcement naming someone
                // else.
                if (nameOfSeeker != this.shooter.name)
                {
                    ChickNotification(nameOfSeeker + " is now Seeker!", false, false, false);
                }

                else
                {
                    ChickNotification("You are Seeker!", false, false, false);
                }

                Constants.CAN_SHOOT = true;
                
                // ServerControl.instance is looked up by the "ServerCore" tag when it has not been
                // set yet.
                if (ServerControl.instance == null) // Jel postoji instanca Starting Scene-a ili je vec testno starovana samo scena
                {
                    ServerControl.instance = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<ServerControl>();
                }

                this.serverCtrl = ServerControl.instance;
                serverCtrl.CallRPCSetSeeker(idOfPlayerThatSeeks,tdmTimer,nameOfSeeker);

                break;
            case ModType.eggHunt:

                Constants.CAN_SHOOT = false;

                tdmTimer = 120f;
                timerRunning = true;
                IsGameFinished = false;
                
                Debug.LogError("Finished setting up eggHunt");
                break;
            default:
                break;

        }
    }

    /// <summary>
    /// Applies per-map tweaks outside level-editor multiplayer. The map entry is found at
    /// loadedLevel minus one, so scene index 3 reads MapsForGame[2]. That scene index must be at
    /// least 1 and within the list. The camera background copies the scene's ambient light, and one
    /// map id swaps the footstep set through ChangeWalk.
    /// </summary>
    private void SetMapSpecific()
    {
        if (!isLevelEditorMultiplayer)
        {
            int level = Application.loadedLevel;
            MainCamera.backgroundColor = RenderSettings.ambientLight;
            int mapId = Helpers.DataCont.allMapsForGame.MapsForGame[level - 1].ID;
            switch (mapId)
            {
                
                case 27:
                    Helpers.GetMainCameraGO().GetComponent<CameraAudio>().ChangeWalk("trava");
                    break;

            }
        }
        else
        {
            
        }
    }

    ///<summary>
    ///SetSkinOfAvatarFPS
    ///</summary>
    ///
    ///<param name="avatarFPS"> gameobject za koji je tag avatarFPS, odnosno telo igrača tačije ime je Avatar </param>
    ///<param name="skinID"> id skina sa kog se preuzima materijal </param>
    public void SetSkinOfAvatarFPS(GameObject avatarFPS, int skinID)
    {
        // Applies only with MORE_CHARACTERS off; skinID must be a valid index into skinMaterial.
        if (!Constants.MORE_CHARACTERS)
        {
            AvatarCustomSkin avatarCustomSkin = avatarFPS.transform.GetComponent<AvatarCustomSkin>();
            avatarCustomSkin.SetMaterialOnMeshes(skinMaterial[skinID]);
        }
        else
        {

        }
    }

    ///<summary>
    ///SetSkinOfSpecificAvatar
    ///</summary>
    ///
    ///<param name="avatar"> prosledjeni avatar, moze bit FPS ali i samo Avatar </param>
    ///<param name="skinID"> id skina sa kog se preuzima materijal </param>
    public void SetSkinOfSpecificAvatar(GameObject avatar, int skinID)
    {
        // Same rule as SetSkinOfAvatarFPS, for any avatar object that carries an AvatarCustomSkin.
        if (!Constants.MORE_CHARACTERS)
        {
            AvatarCustomSkin avatarCustomSkin = avatar.transform.GetComponent<AvatarCustomSkin>();
            avatarCustomSkin.SetMaterialOnMeshes(skinMaterial[skinID]);
        }
        else
        {

        }
    }

    /// <summary>
    /// Maps a team to a spawn point. Red and blue use their own lists; any other value, such as a
    /// player with no team, takes red when Random.value is above 0.5 and blue otherwise. The chosen
    /// team must have at least one non-busy spawn, because a null result is dereferenced.
    /// </summary>
    public Vector3 GetSpawnPosition(int team)
    {
        switch (team)
        {
            case Constants.TEAM_RED:
                return GetSpawnPosition(true).transform.position;
            case Constants.TEAM_BLUE:
                return GetSpawnPosition(false).transform.position;
            default:
                if (UnityEngine.Random.value > 0.5f)
                {
                    return GetSpawnPosition(true).transform.position;
                }
                return GetSpawnPosition(false).transform.position;
        }
    }

    /// <summary>
    /// Returns the first spawn in list order whose Busy flag is false, or null when every spawn in
    /// that team's list is busy or the list is empty.
    /// </summary>
    public SpawnPosition GetSpawnPosition(bool red)
    {
        //trazi prazno slobodno mesto.
        SpawnPosition spawnPosition;
        if (red)
        {
            spawnPosition = this.redSpawns.FirstOrDefault(a=>!(a.Busy));
        }
        else
        {
            spawnPosition = this.blueSpawns.FirstOrDefault(a => !(a.Busy));
        }
    
            return spawnPosition;
    }

    /// <summary>
    /// Splits every SpawnPosition in the scene by TeamColor. All spawn lookups read these lists, so
    /// this must run before any of them.
    /// </summary>
    private void GetSpawnPositions()
    {
        this.redSpawns = FindObjectsOfType<SpawnPosition>().Where(e => e.TeamColor == TeamColor.Red).ToList();
        this.blueSpawns = FindObjectsOfType<SpawnPosition>().Where(e => e.TeamColor == TeamColor.Blue).ToList();
    }

    /// <summary>
    /// Returns a random red spawn. If the drawn spawn is busy, goto default draws another red index
    /// and uses it without checking Busy. The zero vector is returned only if no case assigns a
    /// value.
    /// </summary>
    public Vector3 GetSpawnPositionAsFarAsCan(Transform playerTransform, int teamId)
    {
        Vector3 retVal = new Vector3();
             switch (UnityEngine.Random.Range(0,1))
            {
                case 0:
                    var ind = UnityEngine.Random.Range(0, (redSpawns.Count - 1));
                    SpawnPosition v = redSpawns[ind];
                    if(!v.Busy)
                    {
                        retVal = redSpawns[ind].transform.position;
                    }
                    else
                    {
                        goto default;
                    }
                    break;
                case 1:
                     var ind2 = UnityEngine.Random.Range(0, (blueSpawns.Count - 1));
                    SpawnPosition v2 = blueSpawns[ind2];
                    if(!v2.Busy)
                    {
                        retVal = blueSpawns[ind2].transform.position;
                    }
                    else
                    {
                        goto default;
                    }
                    break;
                default:
                    int index = UnityEngine.Random.Range(0, (redSpawns.Count - 1));
                    retVal = redSpawns[index].transform.position;
                    break;
               
            }

        return retVal;
    }

    public Transform GetSniperPosition()
    {
        int ind = UnityEngine.Random.Range(0,sniperPositions.childCount-1);
        return sniperPositions.GetChild(ind).transform;
    }
    /// <summary>
    /// Collects every child of sniperPositions and removes the current one, so the result differs
    /// from it when it is a child and another choice exists. If currentSniperPos is not a child,
    /// Remove changes nothing.
    /// </summary>
    public Transform GetSniperPositionExcluded(Transform currentSniperPos)
    {
        List<Transform> t = new List<Transform>();

        for(int i=0;i<this.sniperPositions.childCount;i++)
        {
            t.Add(this.sniperPositions.GetChild(i));
        }

        if(currentSniperPos != null)
        {
            t.Remove(currentSniperPos);
        }

        int ind = UnityEngine.Random.Range(0, t.Count - 1);

        return t[ind];
    }

    /// <summary>
    /// Handles a local death. In campaign, onJustDied fires before any state changes. Movement and
    /// the box collider are turned off, then the outcome is chosen: single player shows game over
    /// after 1 s; other modes except hide-and-seek start the respawn countdown. Hide-and-seek gets
    /// neither here, since IamDeadHnS handles that mode.
    /// </summary>
    public void IamDead()
    {
        if ((Constants.GAMEMODE == ModType.campaign) && this.onJustDied != null)
        {
            this.onJustDied();
        }
        this.iAmDead = true;

        if (Constants.IS_SINGLE_PLAYER)
        {
            // Lava damage keeps running on its own, so in single player it is stopped explicitly
            // when the player dies.
            Helpers.GetShooter().GetComponent<HealthAndDamage>().StopDmgByLava();
        }

        HideSniper();
        MenuOptionsHide();
        ShopHide();

        if (this.weaponsActive)
        {
            WeaponsFromHud();
        }

        character.PlayerMotor.enabled = false;
        shooter.GetComponent<BoxCollider>().enabled = false;

        GameObject objectMainCamera = Helpers.GetMainCameraGO();

        if (Constants.IS_SINGLE_PLAYER)
        {
            Invoke("GameOver", 1.0f);
        }
        else if(Constants.GAMEMODE != ModType.HnS)
        {
            StartRespawning();
        }

        character.CameraOnOff(false);
        btnFullHP.GetComponent<BGTween>().Stop();

        if(btnCoins.GetComponent<BGTween>() != null)
        {
            btnCoins.GetComponent<BGTween>().Stop();
        }
        
        ResetTimer();
        this.TimesDied += 1;

        // Each ability whose Usable is false has StopAbility called on it at death.
        if( character.GetComponent<Ability>().m_Abilities.Length > 0)
        {
            foreach(GARTETO.Abilities.Ability item in character.GetComponent<Ability>().m_Abilities)
            {
                if(!item.Usable)
                {
                    item.StopAbility();
                }
            }
        }
    }

    /// <summary>
    /// Hide-and-seek death: only canControl is cleared, not the whole motor, and the player comes
    /// back through ReincarnateHnS after 3 s.
    /// </summary>
    public void IamDeadHnS()
    {
        // Tweens are played only on active objects; an inactive iDied is skipped.
        if (iDied.gameObject.activeInHierarchy)
        {
            iDied.Play();
        }
        MenuOptionsHide();
        ShopHide();
        character.PlayerMotor.canControl = false;
        shooter.GetComponent<BoxCollider>().enabled = false;
        Invoke("ReincarnateHnS", 3f);
        TimesDied += 1;

    }

    /// <summary>
    /// Brings a hide-and-seek player back as seeker at a red spawn, facing the way GetSeekerPos
    /// faces.
    /// </summary>
    private void ReincarnateHnS()
    {
        pnlHud.gameObject.SetActive(true);
        pnlGameOver.gameObject.SetActive(false);

        // Subscribers are cleared before the handler is added, so repeated deaths don't stack
        // copies of it on onTweenFinished.
        iReincarnate.ClearAllEventSubscribers();
        iReincarnate.onTweenFinished += () =>
        {
            
            iReincarnate.gameObject.GetComponent<UnityEngine.UI.Image>().color = iReincarnate.colorValueEnd;
        };
        // Both tweens are reset to their start colours before playing, so each death replays the
        // full fade.
        iReincarnate.gameObject.GetComponent<UnityEngine.UI.Image>().color = iReincarnate.colorValueStart;
        iDied.GetComponent<UnityEngine.UI.Image>().color = iDied.colorValueStart;

        if (iReincarnate.gameObject.activeInHierarchy)
        {
            iReincarnate.Play();
        }
        
        character.cameraFPS.enabled = true;

        IsSeeker = true;


        HealthAndDamage h = shooter.GetComponent<HealthAndDamage>();
        character.SetTeamHideAndSeek(1);
        h.destroyed = false;
        character.transform.position = GetSpawnPosition(Constants.TEAM_RED);
        character.transform.rotation = GetSeekerPos().transform.rotation;
        character.PlayerMotor.canControl = true;
        character.GetComponent<CharacterController>().enabled = true;
        shooter.GetComponent<BoxCollider>().enabled = true;
        GameObject cam = Helpers.GetMainCameraGO();
        cam.GetComponent<Camera>().fieldOfView = 60f;

        Constants.CAN_SHOOT = true;

        // Resets the count that IamDeadHnS has just increased, so a seeker starts from zero.
        TimesDied = 0;
    }

    /// <summary>
    /// Used by the respawn countdown. Outside the level editor it uses GetSpawnPositionAsFarAsCan;
    /// otherwise the fixed editor position.
    /// </summary>
    public void MovePlayerToStartingPos()
    {
        if (placeForSpawnInLevelEditor == Vector3.zero)
        {
            shooter.transform.position = GetSpawnPositionAsFarAsCan(Helpers.GetShooter().transform, Constants.TEAM_PLAYER);   
        }
        else
        {
            shooter.transform.position = placeForSpawnInLevelEditor;
        }
        
    }

    private void GameOver()
    {
        pnlHud.SetActive(false);
        pnlGameOver.SetActive(true);
    }

    public void Restart()
    {
        pnlMenuOptions.SetActive(false);
        Reincarnate();
    }

    /// <summary>
    /// Lowers the field of view by one degree every 0.01 s until it drops below 0.5. From 60 that
    /// takes 60 steps, at least 0.6 s. The loop never exits, so it keeps running until something
    /// stops it.
    /// </summary>
    IEnumerator ZoomInCameraBlack(Camera cam)
    {
        while (true)
        {
            if (cam.GetComponent<Camera>().fieldOfView >= 0.5f)
            {
                cam.GetComponent<Camera>().fieldOfView--;
            }

            yield return new WaitForSeconds(0.01f);
        }
    }

    /// <summary>
    /// Death-screen countdown for networked modes. TPS view is forced when the camera may change,
    /// and inShop stays true during the wait. After about 5 s the player is moved to a spawn,
    /// restored through Reincarnate and made invulnerable for 3.5 s.
    /// </summary>
    IEnumerator RespawnMe()
    {
        this.SetScoresDeathScreen();
        this.pnlHud.SetActive(false);
        pnlDeathScreen.SetActive(true);
        
        if( (Constants.TPS_CAMERA_CHANGEABLE) && !(Constants.TPS_CAMERA))
        {
            Constants.TPS_CAMERA = true;
        }

        Camera cam = this.character.cameraTPS;
        float timer = 5f;
        float time = 0f;
        this.inShop = true;
        // time stays 0, so this simply waits until timer reaches zero. The label rounds to whole
        // seconds: 4.6 s left shows "5".
        while (timer > time)
        {
            respawnLabel.text = Mathf.RoundToInt(timer).ToString();
			timer -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        inShop = false;
        character.MovePlayerToStartingPosLightsaber();
        this.MovePlayerToStartingPos();
        Reincarnate();
        character.IsInActionOff();
		Invoke("FightSound", 0.5f);
		// respawn mech. protection

		ActivateSpawnProtection(); 
		Invoke("DeactivateSpawnProtection", 3.5f);
    }

    private void ActivateSpawnProtection()
    {
        character.hDamage.ActivateInvulnerability(true);
    }

    private void DeactivateSpawnProtection()
    {
        character.hDamage.ActivateInvulnerability(false);
    }

    /// <summary>
    /// StopCoroutine with a string stops only coroutines started with a string, so both calls use
    /// the name. This keeps a single countdown running if the player dies again.
    /// </summary>
    private void StartRespawning()
    {
        StopCoroutine("RespawnMe");
        StartCoroutine("RespawnMe");
    }

    private void FightSound()
    {
		if (cAudio == null) return;
		cAudio.PlayAnnouncer("voice_fight");
    }

    /// <summary>
    /// The lookup by view ID must succeed; otherwise the previously stored attacker stays.
    /// </summary>
    public void SetAttacker(string viewID)
    {
        Transform attacker = GetPlayerFromNetViewID(viewID);
        if (attacker != null)
        {
			this.myAttackerForRespawn = attacker;
        }
        
    }

    /// <summary>
    /// Restores a dead player: panels, cameras, full health, movement and colliders. A weapon is
    /// chosen by GunDefinition.ShooseAIWepon from the character's list and the ammo display is
    /// refreshed. Lightsaber ammo is refilled in every mode but tempCampaign.
    /// </summary>
    private void Reincarnate()
    {
        pnlHud.gameObject.SetActive(true);
        pnlDeathScreen.SetActive(false);
        pnlGameOver.SetActive(false);

        character.cameraFPS.enabled = true;
        character.CameraOnOff(true);
        

        // Both branches restore full health; single player also clears TempMonsterKills.
        if (Constants.IS_SINGLE_PLAYER)
        {
            this.TempMonsterKills = 0;
            this.shooter.GetComponent<HealthAndDamage>().SetMaxHealth();
        }
        else
        {
            this.shooter.GetComponent<HealthAndDamage>().SetMaxHealth();
        }
        character.PlayerMotor.enabled = true;
        shooter.GetComponent<CharacterController>().enabled = true;
        shooter.GetComponent<BoxCollider>().enabled = true;

        GameObject objectMainCamera = Helpers.GetMainCameraGO();

        objectMainCamera.GetComponent<Camera>().fieldOfView = 60f;

        Constants.CAN_SHOOT = true;

        character.ChangeWeapon(GunDefinition.ShooseAIWepon(character.Character.weapons));
        this.GunSelected = this.character.GunSelected;
        RefreshGunsAmmoInfo();
        character.RefreshWeaponSound();

        if (!(Constants.GAMEMODE == ModType.tempCampaign))
        {
            GunDefinition.FullAmmoLightSaber(aGuns);
        }

        ShowBullets();

        this.iAmDead = false;

        if (Constants.IS_SINGLE_PLAYER)
        {
            this.timeReset = false;
        }

        // When the match already ended, the player is brought back only to see the deathmatch
        // panel, with the join and restart buttons hidden.
        if (this.IsGameFinished == true)
        {
			MenuOptionsHide();
			ShopHide();
			OpenDeathMatchPanel();
			bntJoinDMGame.gameObject.SetActive(false);
			bntRestartDMGame.gameObject.SetActive(false);
			character.StopWeaponAudioFromGM();
        }
    }

    /// <summary>
    /// pDatabase falls back to the PlayerDatabase on the "ServerCore" object when unset, then
    /// registers this manager as the server.
    /// </summary>
    public void InitializeServer()
    {
        if (pDatabase == null) {
            Debug.Log ("pDatabase je null");
            this.pDatabase = GameObject.FindGameObjectWithTag ("ServerCore").GetComponent<PlayerDatabase> ();
        }
        Debug.Log("pDatabase je nadjen");
        this.pDatabase.InitializeMeAsServer(this);
        this.isInitSupplement = true;
        

        //Enemy generator se moze inicijalizovati tek ovde nakon Network.Init posto koristi pDatabase, udobnije bi bilo sto pre
        // u awake zvat, ali network klase i metode se ne mogu zvat u awake
        EnemyGenerator enemyGenerator = UnityEngine.Object.FindObjectOfType<EnemyGenerator>();
        enemyGenerator.gameObject.SetActive(true);
        enemyGenerator.SpawnMonstersAsync();
    }

    public void OpenTeamPanel()
    {
        pnlLoading.gameObject.SetActive(false);
        pnlTeam.SetActive(true);
        SetTeamMembers();

    }

    /// <summary>
    /// A team must be chosen first: TEAM_PLAYER above 0 builds the player and opens the HUD;
    /// otherwise the team panel closes and a warning shows.
    /// </summary>
    public void JoinGame()
    {
        joinedGame = true;

        if (Constants.TEAM_PLAYER > 0)
        {
            pnlWarning.gameObject.SetActive(false);
            SetupMultiplayerGame();
            hud.SetActive(true);
            hud.SetActive(true);
            pnlOptions.SetActive(false);
            MenuOptions menuOptions = UnityEngine.Object.FindObjectOfType<MenuOptions>();
            menuOptions.CheckChat();
            
            Constants.CAN_SHOOT = true;
            ShootOver();
            pnlTeam.SetActive(false);
            pnlTeam.SetActive(false);
            
        }
        else
        {
            pnlTeam.SetActive(false);
            Notification("You need to choose a Team!");
        }

    }

    /// <summary>
    /// The title and gift icon depend on an exact text match with the team warning, so that text in
    /// JoinGame and this comparison must change together. Any other message is shown as a
    /// congratulation.
    /// </summary>
    public void Notification(string message)
    {
        pnlWarning.gameObject.SetActive(true);
        if (message == "You need to choose a Team!")
        {
            lblWarningTitle.text = "Warrning";
            giftSprite.gameObject.SetActive(false);
            lblWarningText.text = message;
        }
        else
        {
            lblWarningTitle.text = "Congratulations";
            giftSprite.gameObject.SetActive(true);
            lblWarningText.text = message;
        }
    }

    public void NotificationVisibility()
    {
        pnlWarning.gameObject.SetActive(false);
    }
}
