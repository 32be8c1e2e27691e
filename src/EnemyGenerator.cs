/*
 * Spawns opponents for a match: AI characters through SpawnAIPlayer, and monsters or dinosaurs
 * through SpawnMonsterAndDino. Both add the new connector to the enemies list, and in network
 * games they also register it with the PlayerDatabase. Awake gathers the child transforms as spawn
 * spots and loads the character data asset, and in single player Start launches the SpawnMonsters
 * coroutine. That coroutine spawns one enemy per step with random waits, choosing kinds and teams
 * by game mode and MORE_CHARACTERS. Pooled zombie monsters come separately through Spawning and
 * SpawnMonster, which also starts each one's sight check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyGenerator : MonoBehaviour {
    private GameManager gManager;
    private PlayerDatabase pDatabase;
	public List<Transform> spawningSpots;
	private Vector3 spawningSpot = Vector3.zero;
	/// <summary>
	/// Multiplayer AI names are drawn from this list and removed once used, so names do not repeat;
	/// after all of them are used, the next draw indexes an empty list and throws.
	/// </summary>
	public List<string> enemyNames = new List<string>{
			    												"Shadow_Fox", "BrassWolf77", "Nebula_X", "QuickDraw", "Crimson_Owl", 
			    												"Pixel_Knight", "Frostbyte", "Vortex_88", "SilentStorm", "Ghost_Pepper",
			    												"TurboSnail", "Blue_Comet", "NightOwl_5", "Rusty_Gear", "Echo_Rider", 
			    												"Lucky_Strike", "Stormbreaker", "Copper_Cat", "Wild_Card", "Zero_Gravity",
			    												"Mango_Tango", "Thunder_Bolt", "Star_Drifter", "Tin_Panda", "Neon_Ninja",
			    												"Sky_Pilot", "Cobalt_Ray", "Dusty_Boots", "Polar_Bear_9", "Night_Shade",
			    												"Bravo_Six", "Granite_Fist", "Solar_Flare", "Lone_Ranger_X", "Arctic_Fox",
			    												"Ember_Wolf", "Rapid_Fire", "Moon_Walker", "Steel_Hawk", "Orbit_One",
			    												"Tango_Delta", "Glitch_King", "Quartz_Edge", "Viper_Strike", "Maple_Leaf",
			    												"Comet_Tail", "Jade_Tiger", "Ranger_42"
															};
	/// <summary>
	/// Every connector spawned here, AI or monster, so TellEnemiesIArived can reach them all.
	/// </summary>
	private List<CharConnector> enemies = new List<CharConnector>();
	
	Characters chars;
	
	/// <summary>
	/// Counts of AI characters and monsters spawned in hunter mode with MORE_CHARACTERS, checked
	/// against aiMax and monsterMax.
	/// </summary>
	private int aiCounter;
	private int monsterCounter;
	
	private bool spawnMonster = true;
	private bool canSpawn = true;
	
	int aiMax = 4;
	int monsterMax = 3;
	
	void Awake()
	{
		spawningSpots = new List<Transform>();
		// Each direct child of this object becomes a spawn spot for SpawnMonster.
		for (int i = 0; i < transform.childCount; i++)
		{
			spawningSpots.Add(transform.GetChild(i));
		}
		
		chars = (Characters) Resources.Load("charactersData");
    }
	
	// Use this for initialization
	void Start () {
		gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		if ( Constants.IS_SINGLE_PLAYER )
		{
			SpawnMonstersAsync();
		}
	}
	
	/// <summary>
	/// In single player, spawns NUMBER_OF_ENEMIES AI players and waits a whole 10 to 19 seconds
	/// after each, since integer Random.Range excludes its upper bound.
	/// </summary>
	public IEnumerator SpawnMonsters () {
		int spawningSpotNumber = 0;
		
		if (gManager == null)
		{
			gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		}
		
		if ( Constants.IS_SINGLE_PLAYER )
		{
			for (int i = 0; i < Constants.NUMBER_OF_ENEMIES; i++)
			{
				SpawnAIPlayer();
				int WWW = UnityEngine.Random.Range(10, 20);
				yield return new WaitForSeconds(WWW);
				spawningSpotNumber ++;
			}
		}
		else
		{
			
			// Picks NUMBER_OF_ENEMIES - 2 up to NUMBER_OF_ENEMIES; with 6 that is 4, 5 or 6. A
			// result under 2 becomes 3 and one over 10 becomes 10, then hunter mode overrides it
			// to 7 and HnS to 5.
			int noe = UnityEngine.Random.Range(Constants.NUMBER_OF_ENEMIES-2, Constants.NUMBER_OF_ENEMIES + 1);
			
			if ( noe < 2 )
			{
				noe = 3;
			}
			else if (noe > 10)
			{
				noe = 10;
			}
			
			if ( Constants.GAMEMODE == ModType.hunter )
			{
				noe = aiMax + monsterMax;
			}
			else if (Constants.GAMEMODE == ModType.HnS)
			{
				noe = 5;
			}
			
			for (int i = 0; i < noe; i ++)
			{
				// Each iteration waits 10 to 20 seconds first, so a skipped iteration still costs
				// that wait.
				yield return new WaitForSeconds(UnityEngine.Random.Range(10.0f,20.0f));
				
				CharacterData charData;
				GameObject prefab;
				
				if ( Constants.MORE_CHARACTERS )		//1
				{
					if ( Constants.GAMEMODE == ModType.hunter )		//2
					{
						// While under the cap, a monster is picked with about a 70% chance;
						// otherwise an AI character is picked if under aiMax, else the iteration
						// is skipped.
						if ( monsterCounter < monsterMax && UnityEngine.Random.Range(0f, 1f) > 0.3f )
						{
							int monsterID = UnityEngine.Random.Range(0, chars.allMonstersAvailable.Count);
							
							charData = chars.allMonstersAvailable[monsterID];
							
							prefab = (GameObject) Resources.Load("Characters/InGame/"+chars.allMonstersAvailable[monsterID].PrefabPath, typeof(GameObject));
							
							spawnMonster = true;
							
							monsterCounter ++;
						}
						else if ( aiCounter < aiMax )
						{
							int charID = UnityEngine.Random.Range(0, chars.allCharactersAvailable.Count);
							
							charData = chars.allCharactersAvailable[charID];
							
							prefab = (GameObject)Resources.Load( "Characters/InGame/"+charData.PrefabPath, typeof(GameObject) );
							
							spawnMonster = false;
							
							aiCounter ++;
						}
						else
						{
							continue;
						}
						
						if (aiCounter > aiMax && monsterCounter > monsterMax)
						{
							canSpawn = false;
							break;
						}
					}
					else if ( Constants.GAMEMODE != ModType.tempCampaign )		//2
					{
						int charID = UnityEngine.Random.Range(0, chars.allCharactersAvailable.Count);
						
						charData = chars.allCharactersAvailable[charID];
						
						prefab = (GameObject)Resources.Load( "Characters/InGame/"+chars.allCharactersAvailable[charID].PrefabPath, typeof(GameObject) );
						
					}
					else								//3
					{
						// tempCampaign spawns only monsters, chosen by
						// GetRandomAvailableMonsterForType.
						charData = chars.GetRandomAvailableMonsterForType(true);
						
						// Loads the prefab for the monster chosen in charData above.
						prefab = (GameObject) Resources.Load("Characters/InGame/"+charData.PrefabPath, typeof(GameObject));
						
						spawnMonster = true;
					}
				}
				else										//1
				{
					if ( Constants.GAMEMODE == ModType.hunter )		//2
					{
						// Without MORE_CHARACTERS, hunter mode spawns a monster about 99% of the
						// time and schedules TurnOnSpawnMonsterBool 15 to 29 seconds later;
						// otherwise it spawns an AI player, waits 3 to 6 seconds and moves on.
						if ( UnityEngine.Random.Range(0f, 1f) > 0.01f )
						{
							int charID = UnityEngine.Random.Range(0, chars.allMonstersAvailable.Count);
							
							charData = chars.allMonstersAvailable[charID];
							
							prefab = (GameObject)Resources.Load( "Characters/InGame/"+chars.allMonstersAvailable[charID].PrefabPath, typeof(GameObject) );
							
							spawnMonster = false;
							int randMonsterActivationTime = UnityEngine.Random.Range(15, 30);
							Invoke("TurnOnSpawnMonsterBool", randMonsterActivationTime);
						}
						else
						{
							SpawnAIPlayer();
							
							float randomtWaitTime = UnityEngine.Random.Range(3.0f,6.0f);
							yield return new WaitForSeconds(randomtWaitTime);
							
							continue;
						}
					}
					else										//2
					{
						// Other modes without MORE_CHARACTERS always use entry 4 of allCharacters.
						charData = chars.allCharacters[4];
						
						prefab = (GameObject)Resources.Load( "Characters/InGame/"+charData.PrefabPath, typeof(GameObject) );
					}
				}
				
				// The team is 1 or 2 at random. Outside deathmatch it becomes 2 when the first
				// count from GetRedTeamPlayerCount is larger, 1 when the second is larger, and
				// stays random on a tie. Non-character spawns get team 0.
				int team = UnityEngine.Random.Range(1,3);
				if ( !Constants.DEATHMACH )
				{
					int[] allCount = gManager.GetRedTeamPlayerCount();
					
					if (allCount[0] > allCount[1])
					{
						team = 2;
					}
					else if (allCount[0] < allCount[1])
					{
						team = 1;
					}
				}
				
				if (!charData.isCharacter)
				{
					team = 0;
				}
				
				GameObject gObject;
				// Raptors and wolves come as a pack of four from one spawn position: one at pos,
				// then three more at pos plus (j, 0, j) for j = 0, 1 and 2.
				if ( charData.myBehaviour == MyAiBehaviour.Raptor || charData.myBehaviour == MyAiBehaviour.Wolf )
				{ 
					Vector3 pos = gManager.GetSpawnPosition(team);
					gObject = (GameObject)Network.Instantiate (prefab, pos, Quaternion.identity, 1);
					SpawnMonsterAndDino( gObject, charData, team, charData.ID );
					for( int j = 0; j < 3; j++ )
					{
						gObject = (GameObject)Network.Instantiate (prefab, pos + new Vector3( j, 0, j ), Quaternion.identity, 1);
						SpawnMonsterAndDino( gObject, charData, team, charData.ID );
					}
				}
				else if ( !charData.isCharacter )
				{
					gObject = (GameObject)Network.Instantiate (prefab, gManager.GetSpawnPosition(team), Quaternion.identity, 1);
					SpawnMonsterAndDino( gObject, charData, team, charData.ID );
				}
				else
				{
							// Character entries go through SpawnAIPlayer, which draws its own
							// character, team and spawn point.
							SpawnAIPlayer();
				}
				
				// Waits another 3 to 20 seconds between spawns, on top of the wait at the start of
				// the loop.
				float randomWaitTime = UnityEngine.Random.Range(3.0f,20.0f);
				yield return new WaitForSeconds(randomWaitTime);
			}
		}
		
		spawningSpotNumber = 0;
	}
	
	private void TurnOnSpawnMonsterBool() 
	{
		spawnMonster = true;
	}
	
	/// <summary>
	/// Starting the coroutine by name lets StopCoroutine with the same string end it; campaign mode
	/// disables this component instead of spawning.
	/// </summary>
	public void SpawnMonstersAsync ()
	{
			if ( Constants.GAMEMODE != ModType.campaign )
			{
				StartCoroutine("SpawnMonsters");
			}
			else
			{
				enabled = false;
			}
	}
	
	public void Spawning()
	{
		// SpawnMonster runs after a 3-second delay.
		Invoke("SpawnMonster", 3.0f);
	}
	
	/// <summary>
	/// Spawns the first monster prefab from the Monsters pool at a random spawn spot. Its zombi001
	/// mesh gets a skin loaded by a numbered path, with the number drawn over skinMaterial's
	/// length. It then enables the renderer and progress bar and starts the EnemyAI ISeeYou
	/// coroutine.
	/// </summary>
	public void SpawnMonster ()
	{
		GameObject monster = PoolManager.Pools["Monsters"].Spawn(gManager.monsters[0], spawningSpots[Helpers.RandomNumber(0, spawningSpots.Count)].transform.position, Quaternion.identity);
        int random = UnityEngine.Random.Range(0, gManager.skinMaterial.Length);
        monster.transform.FindChild("zombi001").GetComponent<SkinnedMeshRenderer>().material = Resources.Load("avatar i texture/Materials/skin" + random) as Material;
        monster.GetComponent<EnemyHp>().TurnOnRenderer();
        monster.GetComponent<EnemyHp>().SetProgressBar();
        monster.GetComponent<EnemyAI>().StartCoroutine("ISeeYou");
	}
	
	public void TellEnemiesIArived ()
	{
		foreach ( CharConnector eneny in enemies )
		{
			eneny.SetShooter();
		}
	}
    
    /// <summary>
    /// Creates one AI character from a random available entry: network-instantiated in multiplayer,
    /// or instantiated locally with its NetworkView removed in single player. It then sets the
    /// connector, team, name and skin, and either registers with PlayerDatabase or refreshes the
    /// single-player list. An empty character list only logs an error.
    /// </summary>
    public void SpawnAIPlayer ()
    {
    	if ( chars.allCharactersAvailable.Count > 0 )
    	{
			int charID = UnityEngine.Random.Range(0, chars.allCharactersAvailable.Count);
			
			
	    	CharacterData charData = new CharacterData(chars.allCharactersAvailable[charID]);
			GameObject AIPLayer = (GameObject) Resources.Load("Characters/InGame/"+charData.PrefabPath, typeof(GameObject));
			int team = UnityEngine.Random.Range(1,3);
			
			if ( !Constants.IS_SINGLE_PLAYER )
			{
				AIPLayer = (GameObject)Network.Instantiate (AIPLayer, gManager.GetSpawnPosition(team), Quaternion.identity, 1);
			}
			else
			{
				AIPLayer = (GameObject)Instantiate (AIPLayer, gManager.GetSpawnPosition(team), Quaternion.identity);
				Destroy( AIPLayer.GetComponent<NetworkView>() );
			}
			
			CharConnector connector = AIPLayer.GetComponent<CharConnector>();
			
			
			
			connector.isAI = true;
			connector.AwakeFromAbove(gManager, charData, true);
			
			// A Unity scene expects a single active AudioListener, so the AI's listeners are
			// switched off.
			AudioListener[] audioListenerList = AIPLayer.GetComponentsInChildren<AudioListener>();
			for (int i = 0; i < audioListenerList.Length; i++)
			{
				audioListenerList[i].enabled = false;
			}
			
			enemies.Add( connector );
					HealthAndDamage hAD = AIPLayer.GetComponent<HealthAndDamage>();
					hAD.SetTeam(team);
					// HnS puts every AI on team 2, overriding the random team.
					if ( Constants.GAMEMODE == ModType.HnS)
					{
						hAD.SetTeam(2);
					}
				string name = string.Empty;
				if ( !Constants.IS_SINGLE_PLAYER )
				{
					int rndName = UnityEngine.Random.Range(0, enemyNames.Count);
					name = enemyNames[rndName];
					enemyNames.Remove(enemyNames[rndName]);
					
					
					hAD.playerName = name;
					AIPLayer.name = name;
					hAD.SetNamePlateName();
					hAD.networkViewID = AIPLayer.GetComponent<NetworkView>().viewID.ToString();
				}
				
				// Without MORE_CHARACTERS the skin ID is an index into skinMaterial; with it, the
				// character's ID serves as the skin ID.
				int charMaterialID = -1;
				if ( !Constants.MORE_CHARACTERS )
				{
					int rndSkin = UnityEngine.Random.Range(0, gManager.skinMaterial.Length);
					connector.SetMySkin( gManager.skinMaterial[rndSkin] );
					charMaterialID = rndSkin;
				}
				else
				{
					charMaterialID = charData.ID;
				}
				
				HealthAndDamage healthDam = AIPLayer.GetComponent<HealthAndDamage>();
				healthDam.skinID = charMaterialID;
				if (!Constants.IS_SINGLE_PLAYER)
				{
					if ( pDatabase == null )
					{
						// Found by the ServerCore tag the first time it is needed, then cached for
						// later spawns.
						pDatabase = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<PlayerDatabase>();
					}
					
					bool shouldResponse = false;
					
					
					pDatabase.AIPlayer(
					 					gManager,
					 					AIPLayer,
					 					name,
					 					hAD.myTeam,
					 					charMaterialID,
					 					true,
					 					charData.ID,
					 					charData.isCharacter,
					 					shouldResponse,
					 					string.Empty
					 					);
				}
				else
				{
					connector.gManager.RefreshPlayersSinglePlayer();
				}
		}
		else
		{
			Debug.LogError("chars.allCharactersAvailable is EMPTY!!!!");
		}
    }
    
    /// <summary>
    /// Finishes setup of a spawned monster: marks its connector as AI and monster with the prefab
    /// ID, starts audio on its Main Camera child and names it after the character data. It then
    /// registers it with PlayerDatabase with shouldResponse set and adds it to the radar under its
    /// NetworkView ID. gObject must carry CharConnector, HealthAndDamage and NetworkView, plus a
    /// Main Camera child with CameraAudio.
    /// </summary>
    public void SpawnMonsterAndDino (GameObject gObject, CharacterData charData, int team, int id)
    {
    	CharConnector cConnector = gObject.GetComponent<CharConnector>();
		
		if ( Constants.GAMEMODE == ModType.tempCampaign )
		{
			int unlockedGusn = gManager.GetUnlockedGuns();
			
			// In tempCampaign with exactly three unlocked guns, deer are set to attack the player
			// from a range of 30.
			if ( unlockedGusn == 3 )
			{
				Deer deer = gObject.GetComponent<Deer>();
				if (deer != null)
				{
					deer.attackRangeFromRun = 30;
					deer.attackPlayer = true;
				}
			}
		}
				cConnector.AwakeFromAbove(gManager, charData, true);
				enemies.Add( cConnector );
				
				cConnector.isAI = true;
				
				
				cConnector.isMonster = true;
				
				cConnector.prefabID = id;
				
				CameraAudio cAudio = gObject.transform.FindChild("Main Camera").gameObject.GetComponent<CameraAudio>();
				
				cAudio.StartSound(true);
				
				HealthAndDamage hAD = gObject.GetComponent<HealthAndDamage>();
				string name = charData.Name;
				hAD.playerName = name;
				hAD.SetNamePlateName();
				
				// This random skin index is only passed to the database; it is not applied to the
				// model here.
				int skinMat = UnityEngine.Random.Range(0, gManager.skinMaterial.Length);
				
				if ( pDatabase == null )
				{
					pDatabase = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<PlayerDatabase>();
				}
				
				hAD.SetTeam(team);
								
				bool shouldResponse = true;
				
				pDatabase.AIPlayer(
				 					gManager,
				 					gObject,
				 					name,
				 					hAD.myTeam,
				 					skinMat,
				 					true,
				 					charData.ID,
				 					charData.isCharacter,
				 					shouldResponse,
				 					string.Empty
				 					);
				
				RadarUGUI.rInstance.AddMonster(gObject.transform, gObject.GetComponent<NetworkView>().viewID.ToString());
    }
}
