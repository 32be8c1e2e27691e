/*
 * Runs one campaign level. Start loads the current campaign node from Helpers.DataCont, places the
 * player, subscribes to death events and starts each waiting objective that has no predecessor.
 * Objectives then move forward through named timer coroutines keyed by duration, kill counts
 * gathered in EnemyKilled, and item prefabs spawned by CollectableSetup that report back through
 * FoundHiddenObject, TellManagerIDied and CollectableIsNowCompleted. Completion flows upward: a
 * finished item may spawn its successor items, a finished objective starts the objectives chained
 * to its ID, and once every mandatory objective is Finished the next level is unlocked. A
 * level-long Invoke timer settles success or failure if the chain has not ended by then, and
 * either ending returns to scene 0 after three seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Reflection;
using System.Linq;

public class CampaignManager : MonoBehaviour {

	/// <summary>
	/// Found in Start with FindObjectOfType; every hero, HUD, spawn and notification call here goes
	/// through it.
	/// </summary>
	[HideInInspector]
	public GameManager gManager;
	
	/// <summary>
	/// The level node from Helpers.DataCont; the State fields of its objectives and their gift
	/// items are set throughout this class.
	/// </summary>
	private Node currentCampaign;
	/// <summary>
	/// Index of the level in allCampaigne, used by UnlockNextLevel to find and unlock the next
	/// level.
	/// </summary>
	private int currentID;
	/// <summary>
	/// Created empty and named in Start when not already set.
	/// </summary>
	private GameObject poolGO;
	private GameObject playerStartPosition;
	/// <summary>
	/// Every child of the spawn root found in Start; GetSpawnPosition picks one of them at random.
	/// </summary>
	private List<Transform> waveSpawnPosition;
	/// <summary>
	/// Created empty in Start.
	/// </summary>
	private List<GameObject> monstersPool;

	/// <summary>
	/// Maps a timer length in seconds to the objectives waiting on a timer of that length, in the
	/// order their timers began. For example, two objectives with QuestDuration 2 both sit under
	/// the key 120f.
	/// </summary>
	private Dictionary<float, List<CampaignObjectives>> dictionaryOfEvents = new Dictionary<float, List<CampaignObjectives>>();

	/// <summary>
	/// Fallback position for spawned items whose PositionSpawn is exactly Vector3.zero.
	/// </summary>
	[HideInInspector]
	public Vector3 currentCollectablePosition;
	/// <summary>
	/// Quest log panel found under the HUD in Start, used to show item dialogs.
	/// </summary>
	private GuiQuestLogManager guiQuest;
	/// <summary>
	/// Makes sure the enemy spawner coroutine starts at most once per level, however many
	/// objectives ask for it.
	/// </summary>
	private bool SpawnStarted;

	/// <summary>
	/// Bots spawned so far this level, compared with NumOfEnemiesPerMap.
	/// </summary>
	private int countedSpawnedPerMap;
	/// <summary>
	/// Bots spawned in the current wave; reset to 0 when it reaches NumOfEnemiesPerWave.
	/// </summary>
	private int counterPerVaweUntilNow;

	/// <summary>
	/// Counts every death reported by OnSomethingDied, whoever caused it; killInTime and
	/// weaponLimit compare it with KillsOverTime.
	/// </summary>
	private int enemiesKilled;//campaileness total
	/// <summary>
	/// One counter shared by every killSpecificInTime objective.
	/// </summary>
	private int specificEnemiesKilled;
	/// <summary>
	/// Gun ID mapped to the player's kill count with that gun.
	/// </summary>
	private Dictionary<int, int> allWeaponKills = new Dictionary<int, int>();

	/// <summary>
	/// Hero deaths, compared with KillsOverTime of the iCanDieNTimes objective.
	/// </summary>
	private int numberOfMyDeath;
	private bool foundObject;

	/// <summary>
	/// Set when a ShootAtMe item is set up; Update casts rays only while it is true.
	/// </summary>
	private bool enableRaycast;

	// Use this for initialization
	void Start () {
		// The level is chosen by Helpers.DataCont.nodeIDCurrent, so that value must be set before
		// this scene loads.
		gManager = FindObjectOfType<GameManager>();
		currentCampaign = Helpers.DataCont.allCampaigne[Helpers.DataCont.nodeIDCurrent];
		currentID = Helpers.DataCont.nodeIDCurrent;

		waveSpawnPosition = new List<Transform>();
		monstersPool = new List<GameObject>();

		// Spawn points come from "SurvivalPositions" if the scene has it; otherwise from the "red"
		// child of "SpawnPos". Every direct child becomes one spawn point.
		GameObject spawnPos = GameObject.Find("SurvivalPositions");
		if(spawnPos == null)
		{
			spawnPos = GameObject.Find("SpawnPos").transform.Find("red").gameObject;
		}
		
		for (int i = 0; i < spawnPos.transform.GetChildCount(); i++)
		{
			waveSpawnPosition.Add(spawnPos.transform.GetChild(i).transform);
		}

		if(poolGO == null)
		{
			poolGO = new GameObject();
			poolGO.name = "MonstersPool";
		}

		// When the scene has no start marker, one is made at a random spawn point; this is why the
		// spawn points are gathered above first.
		playerStartPosition = GameObject.Find("CampaignePlayerStartPosition");
		
		if(playerStartPosition == null)
		{
			playerStartPosition = new GameObject();
			playerStartPosition.name = "playerStartPosition";
			playerStartPosition.transform.position = GetSpawnPosition();
		}

		gManager.character.transform.position = playerStartPosition.transform.position;

		// The quest log is looked up by the child name "pnlQuestLog" under the HUD.
		GameObject questLogGO = gManager.Hud.transform.Find("pnlQuestLog").gameObject;
		guiQuest = questLogGO.GetComponent<GuiQuestLogManager>();
		
		// Every kill objective listens on the one subscription made here.
		gManager.OnSomethingDied += EnemyKilled;
		// Initialize runs last because the objectives it starts use the spawn points, the quest
		// log and the kill subscription set up above.
		Initialize();
	}

	void Update()
	{
		// While a ShootAtMe item is active, each frame casts a ray from the third-person camera
		// through the aim point from GetSpotByAccuracy, reaching up to 300 units.
		if(enableRaycast)
		{
			// 1 << 2 selects layer 2 (Unity's built-in Ignore Raycast layer), and inverting it
			// lets the ray hit every other layer.
			int layerMask = 1 << 2;
			layerMask = ~layerMask;

			RaycastHit hit;
			Ray ray = gManager.character.cameraTPS.ScreenPointToRay(gManager.GetSpotByAccuracy());
			
			if (Physics.Raycast(ray, out hit, 300, layerMask))
			{
				// A hit counts only on an object tagged "Target" that carries CampaignCollectable.
				// The flag is cleared before TurnOffObject, so one setup turns off one item.
				if(hit.transform.tag == "Target")
				{
					CampaignCollectable goCamColl = hit.transform.GetComponent<CampaignCollectable>();

					if(goCamColl != null)
					{
						enableRaycast = false;
						goCamColl.TurnOffObject();
					}
				}
			}
		}
	}

	/// <summary>
	/// Starts the level-long timer, then starts only root objectives: those still Await with a
	/// negative Predecessors. Objectives chained to another ID start from CampaignIsCompleted when
	/// that objective finishes.
	/// </summary>
	private void Initialize()
	{
		StartTimerGameCoundown();
		
		for (int i = 0; i < currentCampaign.AllQuests.Count; i++)
		{
			if(currentCampaign.AllQuests[i].State == StateOFCampain.Await)
			{
				if(currentCampaign.AllQuests[i].Predecessors < 0)
				{
					InitializeObjective(currentCampaign.AllQuests[i]);
				}
			}
		}
	}

	/// <summary>
	/// Spawns one gift item, marks it InProgress and links it to this manager through
	/// CampaignCollectable.SetDataIfNeeded. Most types load the Resources path in
	/// IdOrOtherValueData, while weapon, character and PathCharacter parse it as an int ID, so a
	/// non-numeric value throws FormatException. Placed items get a trigger BoxCollider; path and
	/// cinematic items do not. A PositionSpawn of exactly Vector3.zero means "use
	/// currentCollectablePosition", so an item cannot be placed at the world origin on purpose.
	/// </summary>
	private void CollectableSetup(Collectable collData)
	{
		switch (collData.TypeOfItem) 
		{
			case CollectableItemType.hat:
			{
				GameObject goHat = (GameObject)Instantiate(Resources.Load(collData.IdOrOtherValueData, typeof(GameObject)));
				if(collData.PositionSpawn != Vector3.zero)
				{
					goHat.transform.position = new Vector3(collData.PositionSpawn.x, collData.PositionSpawn.y, collData.PositionSpawn.z);
				}else
				{
					goHat.transform.position = new Vector3(currentCollectablePosition.x, currentCollectablePosition.y, currentCollectablePosition.z);
				}
				
				CampaignCollectable camColl = goHat.AddComponent<CampaignCollectable>();
				
				collData.State = StateOFCampain.InProgress;
				BoxCollider bc = goHat.AddComponent<BoxCollider>();
				bc.isTrigger = true;
				
				camColl.SetDataIfNeeded(collData, this, "model path:" + collData.IdOrOtherValueData, collData.AllCollectableIds);
				
				break;
			}
			case CollectableItemType.body:
			{
				GameObject goBody = (GameObject)Instantiate(Resources.Load(collData.IdOrOtherValueData, typeof(GameObject)));
				if(collData.PositionSpawn != Vector3.zero)
				{
					goBody.transform.position = new Vector3(collData.PositionSpawn.x, collData.PositionSpawn.y, collData.PositionSpawn.z);
				}else
				{
					goBody.transform.position = new Vector3(currentCollectablePosition.x, currentCollectablePosition.y, currentCollectablePosition.z);
				}
				
				CampaignCollectable camColl = goBody.AddComponent<CampaignCollectable>();
				
				collData.State = StateOFCampain.InProgress;
				BoxCollider bc = goBody.AddComponent<BoxCollider>();
				bc.isTrigger = true;
				
				camColl.SetDataIfNeeded(collData, this, "model path:" + collData.IdOrOtherValueData, collData.AllCollectableIds);
				
				break;
			}
			case CollectableItemType.pants:
			{
				GameObject goPants = (GameObject)Instantiate(Resources.Load(collData.IdOrOtherValueData, typeof(GameObject)));
				if(collData.PositionSpawn != Vector3.zero)
				{
					goPants.transform.position = new Vector3(collData.PositionSpawn.x, collData.PositionSpawn.y, collData.PositionSpawn.z);
				}else
				{
					goPants.transform.position = new Vector3(currentCollectablePosition.x, currentCollectablePosition.y, currentCollectablePosition.z);
				}
				
				CampaignCollectable camColl = goPants.AddComponent<CampaignCollectable>();
				
				collData.State = StateOFCampain.InProgress;
				BoxCollider bc = goPants.AddComponent<BoxCollider>();
				bc.isTrigger = true;
				
				camColl.SetDataIfNeeded(collData, this, "model path:" + collData.IdOrOtherValueData, collData.AllCollectableIds);
				
				break;
			}
			case CollectableItemType.shield:
			{
				GameObject goShield = (GameObject)Instantiate(Resources.Load(collData.IdOrOtherValueData, typeof(GameObject)));
				if(collData.PositionSpawn != Vector3.zero)
				{
					goShield.transform.position = new Vector3(collData.PositionSpawn.x, collData.PositionSpawn.y, collData.PositionSpawn.z);
				}else
				{
					goShield.transform.position = new Vector3(currentCollectablePosition.x, currentCollectablePosition.y, currentCollectablePosition.z);
				}
				
				CampaignCollectable camColl = goShield.AddComponent<CampaignCollectable>();
				
				collData.State = StateOFCampain.InProgress;
				BoxCollider bc = goShield.AddComponent<BoxCollider>();
				bc.isTrigger = true;
				
				camColl.SetDataIfNeeded(collData, this, "model path:" + collData.IdOrOtherValueData, collData.AllCollectableIds);
				
				break;
			}
			case CollectableItemType.weapon:
			{
				// The gun ID is turned into a prefab path through the gun data; the tag passed on
				// starts with "weaponID:" instead of "model path:".
				GameObject goWeapon = (GameObject)Instantiate(Resources.Load(Helpers.DataCont.GetGunDataForIDPlayerPrefs(int.Parse(collData.IdOrOtherValueData)).PathToPrefab, typeof(GameObject)));
				if(collData.PositionSpawn != Vector3.zero)
				{
					goWeapon.transform.position = new Vector3(collData.PositionSpawn.x, collData.PositionSpawn.y, collData.PositionSpawn.z);
				}else
				{
					goWeapon.transform.position = new Vector3(currentCollectablePosition.x, currentCollectablePosition.y, currentCollectablePosition.z);
				}
				
				CampaignCollectable camColl = goWeapon.AddComponent<CampaignCollectable>();
				
				collData.State = StateOFCampain.InProgress;
				BoxCollider bc = goWeapon.AddComponent<BoxCollider>();
				bc.isTrigger = true;
				
				camColl.SetDataIfNeeded(collData, this, "weaponID:" + collData.IdOrOtherValueData, collData.AllCollectableIds);
				
				break;
			}
			case CollectableItemType.belt:
			{
				GameObject goBelt = (GameObject)Instantiate(Resources.Load(collData.IdOrOtherValueData, typeof(GameObject)));
				if(collData.PositionSpawn != Vector3.zero)
				{
					goBelt.transform.position = new Vector3(collData.PositionSpawn.x, collData.PositionSpawn.y, collData.PositionSpawn.z);
				}else
				{
					goBelt.transform.position = new Vector3(currentCollectablePosition.x, currentCollectablePosition.y, currentCollectablePosition.z);
				}
				
				CampaignCollectable camColl = goBelt.AddComponent<CampaignCollectable>();
				
				collData.State = StateOFCampain.InProgress;
				BoxCollider bc = goBelt.AddComponent<BoxCollider>();
				bc.isTrigger = true;
				
				camColl.SetDataIfNeeded(collData, this, "model path:" + collData.IdOrOtherValueData, collData.AllCollectableIds);
				
				break;
			}
			case CollectableItemType.ring:
			{
				GameObject goRing = (GameObject)Instantiate(Resources.Load(collData.IdOrOtherValueData, typeof(GameObject)));
				if(collData.PositionSpawn != Vector3.zero)
				{
					goRing.transform.position = new Vector3(collData.PositionSpawn.x, collData.PositionSpawn.y, collData.PositionSpawn.z);
				}else
				{
					goRing.transform.position = new Vector3(currentCollectablePosition.x, currentCollectablePosition.y, currentCollectablePosition.z);
				}
				
				CampaignCollectable camColl = goRing.AddComponent<CampaignCollectable>();
				
				collData.State = StateOFCampain.InProgress;
				BoxCollider bc = goRing.AddComponent<BoxCollider>();
				bc.isTrigger = true;
				
				camColl.SetDataIfNeeded(collData, this, "model path:" + collData.IdOrOtherValueData, collData.AllCollectableIds);
				
				break;
			}
			case CollectableItemType.boots:
			{
				GameObject goBoots = (GameObject)Instantiate(Resources.Load(collData.IdOrOtherValueData, typeof(GameObject)));
				if(collData.PositionSpawn != Vector3.zero)
				{
					goBoots.transform.position = new Vector3(collData.PositionSpawn.x, collData.PositionSpawn.y, collData.PositionSpawn.z);
				}else
				{
					goBoots.transform.position = new Vector3(currentCollectablePosition.x, currentCollectablePosition.y, currentCollectablePosition.z);
				}
				
				CampaignCollectable camColl = goBoots.AddComponent<CampaignCollectable>();
				
				collData.State = StateOFCampain.InProgress;
				BoxCollider bc = goBoots.AddComponent<BoxCollider>();
				bc.isTrigger = true;
				
				camColl.SetDataIfNeeded(collData, this, "model path:" + collData.IdOrOtherValueData, collData.AllCollectableIds);
				
				break;
			}
			case CollectableItemType.collectabless:
			{
				GameObject goCollectibles = (GameObject)Instantiate(Resources.Load(collData.IdOrOtherValueData, typeof(GameObject)));
				if(collData.PositionSpawn != Vector3.zero)
				{
					goCollectibles.transform.position = new Vector3(collData.PositionSpawn.x, collData.PositionSpawn.y, collData.PositionSpawn.z);
				}else
				{
					goCollectibles.transform.position = new Vector3(currentCollectablePosition.x, currentCollectablePosition.y, currentCollectablePosition.z);
				}
				
				CampaignCollectable camColl = goCollectibles.AddComponent<CampaignCollectable>();
				
				collData.State = StateOFCampain.InProgress;
				BoxCollider bc = goCollectibles.AddComponent<BoxCollider>();
				bc.isTrigger = true;
				
				camColl.SetDataIfNeeded(collData, this, "model path:" + collData.IdOrOtherValueData, collData.AllCollectableIds);
				
				break;
			}
			case CollectableItemType.model:
			{
				GameObject goModel = (GameObject)Instantiate(Resources.Load(collData.IdOrOtherValueData, typeof(GameObject)));
				if(collData.PositionSpawn != Vector3.zero)
				{
					goModel.transform.position = new Vector3(collData.PositionSpawn.x, collData.PositionSpawn.y, collData.PositionSpawn.z);
				}else
				{
					goModel.transform.position = new Vector3(currentCollectablePosition.x, currentCollectablePosition.y, currentCollectablePosition.z);
				}
				
				CampaignCollectable camColl = goModel.AddComponent<CampaignCollectable>();
				
				collData.State = StateOFCampain.InProgress;
				BoxCollider bc = goModel.AddComponent<BoxCollider>();
				bc.isTrigger = true;
				
				camColl.SetDataIfNeeded(collData, this, "model path:" + collData.IdOrOtherValueData, collData.AllCollectableIds);
				
				break;
			}
			case CollectableItemType.character:
			{
				// Character prefabs live under "Characters/InGame/", found by character ID. The
				// spawned object is renamed to the item's Name.
				GameObject goCharacter = (GameObject)Instantiate(Resources.Load("Characters/InGame/" + Helpers.CharactersData.GetFromAllCharDataById(int.Parse(collData.IdOrOtherValueData)).PrefabPath, typeof(GameObject)));
				if(collData.PositionSpawn != Vector3.zero)
				{
					goCharacter.transform.position = new Vector3(collData.PositionSpawn.x, collData.PositionSpawn.y, collData.PositionSpawn.z);
				}else
				{
					goCharacter.transform.position = new Vector3(currentCollectablePosition.x, currentCollectablePosition.y, currentCollectablePosition.z);
				}

				CampaignCollectable camColl = goCharacter.AddComponent<CampaignCollectable>();
				collData.State = StateOFCampain.InProgress;
				BoxCollider bc = goCharacter.AddComponent<BoxCollider>();
				bc.isTrigger = true;

				camColl.SetDataIfNeeded(collData, this, "CharID: " + collData.IdOrOtherValueData, collData.AllCollectableIds);
				goCharacter.name = collData.Name;
				
				break;
			}
			case CollectableItemType.path:
			{
				// IdOrOtherValueData holds "pathPrefab|cameraPrefab"; for example,
				// "Paths/A|Cams/B" gives the path "Paths/A" and the camera "Cams/B". A value with
				// no '|' has no second part, and reading it throws IndexOutOfRangeException.
				string[] pathAndCamera = collData.IdOrOtherValueData.Split('|');

				GameObject goPath = (GameObject)Instantiate(Resources.Load(pathAndCamera[0], typeof(GameObject)));
				GameObject goCamera = (GameObject)Instantiate(Resources.Load(pathAndCamera[1], typeof(GameObject)));
				
				if(goPath != null)
				{
					CameraMapScout camMapScout = goCamera.GetComponent<CameraMapScout>();
					
					if(camMapScout == null)
					{
						camMapScout = goCamera.AddComponent<CameraMapScout>();
					}
					
					// The camera follows the BezierPath on the path prefab's first child; the
					// scout starts only after the item data is attached.
					camMapScout.bc = goPath.transform.GetChild(0).GetComponent<Slate.BezierPath>();
					
					CampaignCollectable camColl = goCamera.AddComponent<CampaignCollectable>();
					collData.State = StateOFCampain.InProgress;
					camColl.SetDataIfNeeded(collData, this, "model path:" + collData.IdOrOtherValueData, collData.AllCollectableIds);
					
					goCamera.SetActive(true);
					camMapScout.PlayMapScout();
				}
				
				break;
			}
			case CollectableItemType.cinematic:
			{
				// Cinematic items get no position or collider; the Cutscene must sit on the
				// prefab's first child, and setup runs after the item data is attached.
				GameObject goVideo = (GameObject)Instantiate(Resources.Load(collData.IdOrOtherValueData, typeof(GameObject)));

				CinematicHelper cinematicHelper = goVideo.GetComponent<CinematicHelper>();
				if(cinematicHelper == null)
				{
					cinematicHelper = goVideo.AddComponent<CinematicHelper>();
				}
				
				CampaignCollectable camColl = goVideo.AddComponent<CampaignCollectable>();
				
				collData.State = StateOFCampain.InProgress;
				
				camColl.SetDataIfNeeded(collData, this, "model path:" + collData.IdOrOtherValueData, collData.AllCollectableIds);
				
				cinematicHelper.video = goVideo.transform.GetChild(0).GetComponent<Slate.Cutscene>();
				cinematicHelper.SetupCinematic();
				
				break;
			}
			case CollectableItemType.PathCharacter:
			{
				// Set up like a character item, then driven by NavMeshPathFollow. If that
				// component is missing, the method returns early, so the dialog step below is
				// skipped for this item.
				GameObject goCharacter = (GameObject)Instantiate(Resources.Load("Characters/InGame/" + Helpers.CharactersData.GetFromAllCharDataById(int.Parse(collData.IdOrOtherValueData)).PrefabPath, typeof(GameObject)));
				if(collData.PositionSpawn != Vector3.zero)
				{
					goCharacter.transform.position = new Vector3(collData.PositionSpawn.x, collData.PositionSpawn.y, collData.PositionSpawn.z);
				}else
				{
					goCharacter.transform.position = new Vector3(currentCollectablePosition.x, currentCollectablePosition.y, currentCollectablePosition.z);
				}
				
				CampaignCollectable camColl = goCharacter.AddComponent<CampaignCollectable>();
				collData.State = StateOFCampain.InProgress;
				BoxCollider bc = goCharacter.AddComponent<BoxCollider>();
				bc.isTrigger = true;
				
				camColl.SetDataIfNeeded(collData, this, "CharID: " + collData.IdOrOtherValueData, collData.AllCollectableIds);
				goCharacter.name = collData.Name;

				NavMeshPathFollow nvpf = goCharacter.GetComponent<NavMeshPathFollow>();
				if(nvpf == null)
				{
					Debug.LogError("Character is not setup to have NavMeshPathFollow as AnimationController script!");
					return;
				}
				
				#region COMBAT RUN

				// With tag-based detection, the friendly and enemy tags are ';'-separated lists;
				// for example, "Player;Ally" gives two tags. Otherwise both object lists are set
				// empty.
				if(nvpf.tagBased)
				{
					string[] friendlyTags = collData.friendlyTags.Split(new char[]{';'});
					nvpf.SetFriendlyTags(friendlyTags);
					
					string[] enemyTags = collData.enemyTags.Split(new char[]{';'});
					nvpf.SetEnemyTags(enemyTags);
				}
				else
				{
					nvpf.SetFriendlyObjects(new GameObject[]{});
					nvpf.SetEnemyObjects(new GameObject[]{});
				}
				
				nvpf.SetMeUp(collData.pathToInstantiate, collData.patrolState, collData.friendlyInterruption, collData.enemyInterruption, collData.talkType,
				             collData.collisionsRequiredForConversation, collData.collisitonsRequiredForWaitState, collData.pathWaitTime, 
				             collData.pathMinimumAttackRange, collData.pathMaximumAttackRange, collData.pathDetectEnemiesByTag, collData.loopPath,
				             collData.pathAttackSpeed, collData.panicAction);
				#endregion COMBAT RUN
			
				break;
			}
			default:
				break;
			}

			// Dialog timing: for most conditions a "before" dialog is shown as soon as the item
			// appears, and "after" dialogs are shown in FoundHiddenObject. A Talk item's dialog is
			// shown here whatever its timing, as most Talk items have nothing to be found.
			switch (collData.MyCondition) 
			{
				case CollectableCondition.none:
				case CollectableCondition.GiveAway:
				case CollectableCondition.KillMe:
				case CollectableCondition.TalkWithMeAndKillMe:
				case CollectableCondition.Finish:
				{
					if(collData.WhenDialogTalk == WhenDialog.before)
					{
						TalkOrMiniGame(collData);
					}
					
					break;
				}
				case CollectableCondition.Talk:
				{
					TalkOrMiniGame(collData);
					
					break;
				}
				// One flag serves all ShootAtMe items, so the first hit in Update disarms it for
				// any others set up at the same time.
				case CollectableCondition.ShootAtMe:
				{
					enableRaycast = true;
					
					break;
				}
				default:
					break;
			}
	}

	#region TIMED COROUTINES

	/// <summary>
	/// GameDuration is in minutes; for example, 5 gives a 300-second Invoke. It is invoked by name
	/// so UnlockNextLevel can cancel it.
	/// </summary>
	private void StartTimerGameCoundown()
	{
		Invoke("OnTimedEventEnd", currentCampaign.GameDuration * 60);
	}

	/// <summary>
	/// Queues the objective under its timer length in seconds and starts a coroutine for it. For
	/// example, a QuestDuration of 1.5 gives the key 90f. Objectives with equal durations share one
	/// list.
	/// </summary>
	private void StartTimerCoundown(CampaignObjectives objective)
	{
		float timeLimit = objective.QuestDuration * 60f;

		float passed = Time.time;

		// Each of the three branches ends with the objective added to the list under timeLimit,
		// creating the list if the key is absent or holds null.
		if(!dictionaryOfEvents.ContainsKey(timeLimit))
		{
			List<CampaignObjectives> tempList = new List<CampaignObjectives>();
			tempList.Add(objective);
			dictionaryOfEvents.Add(timeLimit, tempList);
		}else
		{
			if(dictionaryOfEvents[timeLimit] == null)
			{
				List<CampaignObjectives> tempList = new List<CampaignObjectives>();
				tempList.Add(objective);
				dictionaryOfEvents[timeLimit] = tempList;
			}else
			{
				List<CampaignObjectives> tempList = dictionaryOfEvents[timeLimit];
				tempList.Add(objective);
				dictionaryOfEvents[timeLimit] = tempList;
			}
		}

		// This is started by name so UnlockNextLevel can stop it with
		// StopCoroutine("OnTimedEvent"). Each call starts its own coroutine, and a coroutine
		// handles the oldest objective stored under its time.
		StartCoroutine("OnTimedEvent", timeLimit);
	}

	/// <summary>
	/// After the wait, surviveTime, iCanDieNTimes, timeDelay and healthLimit succeed simply by
	/// lasting; killInTime and killSpecificInTime fail the level unless their kills already
	/// finished them; the other types are left as they are. Objectives that succeed are completed
	/// after the list entry is removed.
	/// </summary>
	private IEnumerator OnTimedEvent(float time)
	{
		yield return new WaitForSeconds(time);

		List<CampaignObjectives> allWaitObjectives = new List<CampaignObjectives>();

		if(dictionaryOfEvents.ContainsKey(time))
		{
			// Timers of one length end in the order they were started, so this one handles only
			// the oldest objective listed under its time (the first), then takes it off the list.
			for (int i = 0; i < 1; i++) 
			{
				switch(dictionaryOfEvents[time][i].CampaignType)
				{
					case CampaigneType.none:
					{
						break;
					}
					case CampaigneType.surviveTime:
					{
						dictionaryOfEvents[time][i].State = StateOFCampain.Finished;
						allWaitObjectives.Add(dictionaryOfEvents[time][i]);
						break;
					}
					
					case CampaigneType.iCanDieNTimes:
					{
						dictionaryOfEvents[time][i].State = StateOFCampain.Finished;
						allWaitObjectives.Add(dictionaryOfEvents[time][i]);
						break;
					}
					
					case CampaigneType.timeDelay:
					{
						dictionaryOfEvents[time][i].State = StateOFCampain.Finished;
						allWaitObjectives.Add(dictionaryOfEvents[time][i]);
						break;
					}
					
					// A killInTime objective that met its count was already finished through
					// EnemyKilled, so here it only fails or is dropped; it is not completed again.
					case CampaigneType.killInTime:
					{
						if(dictionaryOfEvents[time][i].State != StateOFCampain.Finished)
						{
							LevelFailed();
						}
						break;
					}
					
					case CampaigneType.healthLimit:
					{
						dictionaryOfEvents[time][i].State = StateOFCampain.Finished;
						allWaitObjectives.Add(dictionaryOfEvents[time][i]);
						break;
					}
					
					case CampaigneType.exitTrigger:
					{
						break;
					}
					
					case CampaigneType.saveSomeone:
					{
						break;
					}
					
					case CampaigneType.killSpecificInTime:
					{
						if(dictionaryOfEvents[time][i].State != StateOFCampain.Finished)
						{
							LevelFailed();
						}
						break;
					}
					default:
						Debug.LogError("PROPAO ZAKRPAJ!!!!! " + dictionaryOfEvents[time][i].ID);
						break;
				}
			}
			// The entry is removed before completion runs, so objectives started by
			// CampaignIsCompleted that add timers of the same length queue behind the ones still
			// waiting.
			dictionaryOfEvents[time].RemoveAt(0);

			for (int i = 0; i < allWaitObjectives.Count; i++)
			{
				CampaignIsCompleted(allWaitObjectives[i]);
			}
		}
	}

	/// <summary>
	/// Runs once GameDuration has passed: the level succeeds only if every mandatory objective is
	/// Finished by then.
	/// </summary>
	private void OnTimedEventEnd()
	{
		if(CampaigneCheck())
		{
			UnlockNextLevel();
		}else
		{
			LevelFailed();
		}
	}

	/// <summary>
	/// Non-mandatory objectives are ignored; with no objectives at all, the result is true.
	/// </summary>
	private bool CampaigneCheck()
	{
		bool finished = true;

		for (int i = 0; i < currentCampaign.AllQuests.Count; i++) 
		{
			if(currentCampaign.AllQuests[i].State != StateOFCampain.Finished && currentCampaign.AllQuests[i].Mandatory)
			{
				finished = false;
			}
		}
		
		return finished;
	}
	#endregion TIMED COROUTINES

	#region CREATE_ENEMY

	/// <summary>
	/// For example, with 10 per map, 4 per wave and a wave delay of 5: bots 1–3 and 5–7 are each
	/// followed by a random 0–1 s wait, bots 4 and 8 by 5 s, then bots 9 and 10. The inner loop
	/// spawns the full map count, so the outer loop ends after its first pass.
	/// </summary>
	private IEnumerator SpawnEnemy()
	{
		while(countedSpawnedPerMap < currentCampaign.NumOfEnemiesPerMap)
		{
			float spawnDelay = 1;
			
			for (int vawe = 0; vawe < currentCampaign.NumOfEnemiesPerMap; vawe++)
			{
				SpawnAIPlayer();
				
				countedSpawnedPerMap++;
				counterPerVaweUntilNow++;
				
				// When a wave fills, the longer wave delay is used and the wave count starts again
				// from 0.
				if(counterPerVaweUntilNow >= currentCampaign.NumOfEnemiesPerWave)
				{
					spawnDelay = currentCampaign.DelayForNextVawe;
					counterPerVaweUntilNow = 0;
				}else
				{
					spawnDelay = Random.Range(0, 1f);
				}
				
				yield return new WaitForSeconds(spawnDelay);
			}
		}
	}

	/// <summary>
	/// Spawns one AI bot for a random team, 1 or 2, because the int Random.Range excludes its upper
	/// bound. In multiplayer it is created through Network.Instantiate in group 1; in single player
	/// it is created locally and its NetworkView is destroyed.
	/// </summary>
	private void CreateBot(CharacterData charData)
	{
		charData.SetDataForAI();
		
		GameObject bot = (GameObject)Resources.Load("Characters/InGame/" + charData.PrefabPath, typeof(GameObject));
		
		int team = Random.Range(1, 3);
		
		if(!Constants.IS_SINGLE_PLAYER)
		{
			bot = (GameObject)Network.Instantiate(bot, gManager.GetSpawnPosition(team), Quaternion.identity, 1);
		}else
		{
			bot = (GameObject) Instantiate(bot, gManager.GetSpawnPosition(team), Quaternion.identity);
			Destroy(bot.GetComponent<NetworkView>());
		}
		
		CharConnector charConn = bot.GetComponent<CharConnector>();
		charConn.isAI = true;
		charConn.AwakeFromAbove(gManager, charData, true);
		// The bot's AudioListeners are turned off so they don't compete with the player's
		// listener.
		AudioListener[] componentsInChildren = bot.GetComponentsInChildren<AudioListener>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].enabled = false;
		}
		
		HealthAndDamage healthComp = bot.GetComponent<HealthAndDamage>();
		healthComp.SetTeam(team);
		
		string newName = "Enemy";
		
		// The nameplate name "Enemy" is set only in multiplayer.
		if(!Constants.IS_SINGLE_PLAYER)
		{
			healthComp.playerName = newName;
			bot.name = newName;
			healthComp.SetNamePlateName();
		}
		
		// The skin index is in [0, skinMaterial.Length), and it is stored on the health component
		// as well as applied.
		int randomSkinID = Random.Range(0, gManager.skinMaterial.Length);
		healthComp.skinID = randomSkinID;
		charConn.SetMySkin(gManager.skinMaterial[randomSkinID]);
		
		charConn.gManager.RefreshPlayersSinglePlayer();
	}
	
	/// <summary>
	/// Goes through the same steps as CreateBot and returns the bot's CharConnector.
	/// </summary>
	private CharConnector CreateBotAnGetReference(CharacterData charData)
	{
		charData.SetDataForAI();
		
		GameObject bot = (GameObject)Resources.Load("Characters/InGame/" + charData.PrefabPath, typeof(GameObject));
		
		int team = Random.Range(1, 3);
		
		if(!Constants.IS_SINGLE_PLAYER)
		{
			bot = (GameObject)Network.Instantiate(bot, gManager.GetSpawnPosition(team), Quaternion.identity, 1);
		}else
		{
			bot = (GameObject) Instantiate(bot, gManager.GetSpawnPosition(team), Quaternion.identity);
			Destroy(bot.GetComponent<NetworkView>());
		}
		
		CharConnector charConn = bot.GetComponent<CharConnector>();
		charConn.isAI = true;
		charConn.AwakeFromAbove(gManager, charData, true);
		AudioListener[] componentsInChildren = bot.GetComponentsInChildren<AudioListener>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].enabled = false;
		}
		
		HealthAndDamage healthComp = bot.GetComponent<HealthAndDamage>();
		healthComp.SetTeam(team);
		
		string newName = "Enemy";
		
		if(!Constants.IS_SINGLE_PLAYER)
		{
			healthComp.playerName = newName;
			bot.name = newName;
			healthComp.SetNamePlateName();
		}
		
		int randomSkinID = Random.Range(0, gManager.skinMaterial.Length);
		healthComp.skinID = randomSkinID;
		charConn.SetMySkin(gManager.skinMaterial[randomSkinID]);
		
		charConn.gManager.RefreshPlayersSinglePlayer();
		
		return charConn;
	}

	/// <summary>
	/// Picks a random entry from the available characters and spawns it as a bot; if none are
	/// available, it logs an error and spawns nothing.
	/// </summary>
	public void SpawnAIPlayer()
	{
		if (Helpers.CharactersData.allCharactersAvailable.Count > 0)
		{
			int index = Random.Range(0, Helpers.CharactersData.allCharactersAvailable.Count);
			
			CharacterData charData = new CharacterData(Helpers.CharactersData.allCharactersAvailable[index]);
			
			CreateBot(charData);
		}
		else
		{
			Debug.LogError("chars.allCharactersAvailable is EMPTY!!!!");
		}
	}
	#endregion CREATE_ENEMY

	#region TELL_MANAGER
	
	/// <summary>
	/// Called with the item of a character that died. The item is matched to its objective through
	/// ObjectiveID; if no objective matches, nothing happens.
	/// </summary>
	public void TellManagerIDied(Collectable killedBot)
	{
		CampaignObjectives thisBot = currentCampaign.AllQuests.FirstOrDefault(g => g.ID == killedBot.ObjectiveID);

		if(thisBot != null)
		{
			switch(thisBot.CampaignType)
			{
				case CampaigneType.killInTime:
				{
					break;
				}
				// A mandatory person to be saved dying fails the level; a non-mandatory one is
				// ignored.
				case CampaigneType.saveSomeone:
				{
					if(thisBot.Mandatory)
					{
						LevelFailed();
					}
					break;
				}
				
				// Killing the specific target completes its item, which may spawn the next item or
				// finish the objective.
				case CampaigneType.killSpecificInTime:
				{
					CollectableIsNowCompleted(killedBot);
					break;
				}
				
				case CampaigneType.killSpecificWithSpecificWeapon:
				{
					CollectableIsNowCompleted(killedBot);
					break;
				}
				default:
					break;
			}
		}
	}
	#endregion TELL_MANAGER

	#region ENEMY RELATED

	/// <summary>
	/// Handler for GameManager.OnSomethingDied. id is the ID of what died, compared below by
	/// killSpecificInTime. Only InProgress objectives react.
	/// </summary>
	private void EnemyKilled(int id, bool byPlayer)
	{
		enemiesKilled++;

		// The player's kills are tallied per gun across the whole level: the gun he holds when
		// the death is reported.
		if(gManager.GunSelected != null && byPlayer)
		{
			int weaponID = gManager.GunSelected.ID;
			if(allWeaponKills.ContainsKey(weaponID))
			{
				allWeaponKills[weaponID] += 1;
			}else
			{
				allWeaponKills.Add(weaponID, 1);
			}
		}
		
		Debug.LogError(enemiesKilled);

		for (int i = 0; i < currentCampaign.AllQuests.Count; i++) 
		{
			if(currentCampaign.AllQuests[i].State == StateOFCampain.InProgress)
			{
				switch(currentCampaign.AllQuests[i].CampaignType)
				{
					case CampaigneType.none:
					{
						break;
					}
					case CampaigneType.surviveTime:
					{
						break;
					}
					
					case CampaigneType.iCanDieNTimes:
					{
						break;
					}
					// The total counts every kill since the level began. For example, with
					// KillsOverTime 10, the tenth death marks the objective Finished at once, but
					// the chain continues only once all its gift items are Finished.
					case CampaigneType.killInTime:
					{
						if(enemiesKilled >= currentCampaign.AllQuests[i].KillsOverTime)
						{
							currentCampaign.AllQuests[i].State = StateOFCampain.Finished;
							
							CheckCollectableForObjective(currentCampaign.AllQuests[i]);
						}
						
						break;
					}

					case CampaigneType.weaponLimit:
					{

						if(enemiesKilled >= currentCampaign.AllQuests[i].KillsOverTime)
						{
							currentCampaign.AllQuests[i].State = StateOFCampain.Finished;

							CheckCollectableForObjective(currentCampaign.AllQuests[i]);
						}
						
						break;
					}
					
					case CampaigneType.saveSomeone:
					{
						
						break;
					}
					
					case CampaigneType.killSpecificInTime:
					{
						// For this type, PrefabTriggerPath holds a numeric ID that is compared
						// with the ID of the kill. An empty one (the first level's, whose specific
						// kills are its character items) matches no kill.
						int specificID;
						if(int.TryParse(currentCampaign.AllQuests[i].PrefabTriggerPath, out specificID) && id == specificID)
						{
							specificEnemiesKilled++;
							Debug.LogError("Specific killed id: " + id + " count " + specificEnemiesKilled);
							if(specificEnemiesKilled >= currentCampaign.AllQuests[i].KillsOverTime)
							{
								CheckCollectableForObjective(currentCampaign.AllQuests[i]);
							}
						}
						
						break;
					}
					
					case CampaigneType.killMoreWithSpecificWeapon:
					{
						// PrefabTriggerPath holds the gun ID here, and int.Parse throws on
						// non-numeric text. For example, with KillsOverTime 5 and gun 12, the
						// check runs on every death from the fifth kill with gun 12 onward.
						int specWep = int.Parse(currentCampaign.AllQuests[i].PrefabTriggerPath);

						if(allWeaponKills.ContainsKey(specWep))
						{
							if(currentCampaign.AllQuests[i].KillsOverTime <= allWeaponKills[specWep])
							{
								CheckCollectableForObjective(currentCampaign.AllQuests[i]);
							}
						}

						for (int g = 0; g < currentCampaign.AllQuests[i].AllGiftItems.Count; g++) 
						{
						}
						
						break;
					}
					
					default:
					{
						break;
					}
				}
			}
		}
	}

	#endregion ENEMY RELATED

	#region MY HERO RELATED

	/// <summary>
	/// Subscribed by surviveTime objectives: any hero death fails the level.
	/// </summary>
	private void JustDied()
	{
		LevelFailed();
	}

	/// <summary>
	/// Uses the first iCanDieNTimes objective, whatever its state. The level fails when deaths
	/// exceed KillsOverTime; for example, with 2 allowed, the third death fails it.
	/// </summary>
	private void JustDiedCounter()
	{
		
		CampaignObjectives thisBot = currentCampaign.AllQuests.FirstOrDefault(g => g.CampaignType == CampaigneType.iCanDieNTimes);
		
		if(thisBot != null)
		{
			numberOfMyDeath++;
			if(numberOfMyDeath > thisBot.KillsOverTime)
			{
				LevelFailed();
			}
		}

	}

	#endregion MY HERO RELATED

	/// <summary>
	/// Loads scene index 0; it is always reached through a three-second Invoke after a level ends.
	/// </summary>
	void ReturnToMain()
	{
		Application.LoadLevel(0);
	}
	
	#region ITEM_RETRIVAL
	
	/// <summary>
	/// Called when a spawned item is reached. GiveAway items go to the inventory, and "after"
	/// dialogs show before the carrier object is destroyed. The item is then finished, which may
	/// spawn its successors or finish its objective.
	/// </summary>
	public void FoundHiddenObject(GameObject carrier, Collectable foundCollectable)
	{
		foundObject = true;
		
		switch (foundCollectable.MyCondition) 
		{
			case CollectableCondition.none:
			{break;}
			case CollectableCondition.GiveAway:
			{
				gManager.AddCollectableToInventory(foundCollectable);break;
			}
			case CollectableCondition.KillMe:
			{break;}
			case CollectableCondition.TalkWithMeAndKillMe:
			{break;}
			case CollectableCondition.Talk:
			{break;}
			default:
				break;
		}
		
		if(foundCollectable.WhenDialogTalk == WhenDialog.after)
		{
			TalkOrMiniGame(foundCollectable);
		}
		
		Destroy(carrier);
		
		foundCollectable.State = StateOFCampain.Finished;

		CollectableIsNowCompleted(foundCollectable);
	}

	/// <summary>
	/// Shows an item's dialog or runs its action. report, safe, handGame and multiSafe open the
	/// quest log with the item's values; puzzle and puzzleImage do nothing here; none is skipped.
	/// </summary>
	private void TalkOrMiniGame(Collectable foundCollectable)
	{
		if(foundCollectable.QuestType != QuestLogType.none)
		{
			switch (foundCollectable.QuestType) 
			{
				case QuestLogType.report:
				{
					guiQuest.SetCollectableValues(foundCollectable);
					guiQuest.EnableQuestLogPanel();
					
					break;
				}
				case QuestLogType.puzzle:
				{
					
					break;
				}
				case QuestLogType.safe:
				{
					guiQuest.SetCollectableValues(foundCollectable);
					guiQuest.EnableQuestLogPanel();
					
					break;
				}
				case QuestLogType.puzzleImage:
				{
					
					break;
				}
				case QuestLogType.handGame:
				case QuestLogType.multiSafe:
				{
					guiQuest.SetCollectableValues(foundCollectable);
					guiQuest.EnableQuestLogPanel();
					
					break;
				}
				// guiChange calls the public GameManager method named in IdOrOtherValueData,
				// passing the item's Name as its one string argument. If no such method exists,
				// nothing happens. A method with more than one overload of that name makes
				// GetMethod throw AmbiguousMatchException.
				case QuestLogType.guiChange:
				{
					List<MethodInfo> arr = new List<MethodInfo>();
					
					MethodInfo[] objMethode = typeof(GameManager).GetMethods();
					
					foreach (MethodInfo m in objMethode)
					{
						ParameterInfo[] parameters = m.GetParameters();
						string paraList = string.Join(", ", m.GetParameters()
						                              .Select(x => x.ParameterType + " " + x.Name)
						                              .ToArray());
						
						arr.Add(m);
					}
					
					
					MethodInfo m2 = arr.FirstOrDefault(g => g.Name == foundCollectable.IdOrOtherValueData);
					
					if(m2 != null)
					{
						// After the call, the item is completed, and the quest log shows only when
						// the item has Info text.
						typeof(GameManager).GetMethod(foundCollectable.IdOrOtherValueData).Invoke(gManager, new string[]{foundCollectable.Name});
						
						CollectableIsNowCompleted(foundCollectable);
						
						if(!string.IsNullOrEmpty(foundCollectable.Info))
						{
							guiQuest.SetCollectableValues(foundCollectable);
							guiQuest.EnableQuestLogPanel();
						}
					}
					
					break;
				}
				default:
					break;
			}
		}
	}
	#endregion ITEM_RETRIVAL

	/// <summary>
	/// Returns the position of a random spawn point. With no spawn points, Random.Range(0, 0) gives
	/// 0 and the list index throws.
	/// </summary>
	private Vector3 GetSpawnPosition()
	{
		Vector3 newPos;
		
		int spawnPointRand = Random.Range(0, waveSpawnPosition.Count);
		
		newPos = waveSpawnPosition[spawnPointRand].position;
		
		return newPos;
	}
	
	#region GAME END

	private void UnlockNextLevel()
	{
		// Pending timed coroutines and the level's end timer are stopped by name so that they
		// cannot fail the level after success.
		StopCoroutine("OnTimedEvent");
		CancelInvoke("OnTimedEventEnd");

		// Shows the success notice, then unlocks the next level if there is one.
		gManager.ChickNotification("you accomplished quest!!", false, false, false);
		
		// The last level has no successor; for example, with 5 levels and currentID 4, nothing is
		// unlocked. Otherwise the next level is unlocked and made current in Helpers.DataCont, so
		// the next campaign scene loads it.
		if(currentID < Helpers.DataCont.allCampaigne.Count - 1)
		{
			Helpers.DataCont.allCampaigne[currentID + 1].Unlocked = true;
			Helpers.DataCont.nodeIDCurrent = currentID + 1;
			
			currentCampaign = Helpers.DataCont.allCampaigne[currentID + 1];
		}
		
		Invoke("ReturnToMain", 3);
		
	}

	/// <summary>
	/// Shows the failure notice and returns to the main scene after three seconds; the level data
	/// is left as it was.
	/// </summary>
	private void LevelFailed()
	{
		gManager.ChickNotification("time passed and you didn't accomplished assigment!! You can try again!", false, false, false);

		Debug.LogError("izgubio si  !!!!!!!!!!!!!!");
		Invoke("ReturnToMain", 3);
	}
	#endregion GAME END

	#region CHECK_IF_OBJECTIVES_COMPLETED

	/// <summary>
	/// Starts every waiting objective chained to the finished one, then unlocks the level if no
	/// mandatory objective is left unfinished. For example, if objectives 2 and 3 both have
	/// Predecessors 1, finishing objective 1 starts both.
	/// </summary>
	private void CampaignIsCompleted(CampaignObjectives finishedCampaign)
	{
		bool finished = true;

		List<CampaignObjectives> nextQuests = new List<CampaignObjectives>();

		for (int i = 0; i < currentCampaign.AllQuests.Count; i++) 
		{
			if(currentCampaign.AllQuests[i].Predecessors == finishedCampaign.ID && currentCampaign.AllQuests[i].State == StateOFCampain.Await)
			{
				nextQuests.Add(currentCampaign.AllQuests[i]);
			}
		}

		for (int i = 0; i < nextQuests.Count; i++) 
		{
			InitializeObjective(nextQuests[i]);
		}

		// Successors are started before this check, so a mandatory successor that was just set
		// InProgress keeps the level going.
		for (int i = 0; i < currentCampaign.AllQuests.Count; i++) 
		{
			List<Collectable> inProgressList = new List<Collectable>();

			if(currentCampaign.AllQuests[i].State != StateOFCampain.Finished && currentCampaign.AllQuests[i].Mandatory)
			{
				finished = false;
			}
		}

		if(finished)
		{
			UnlockNextLevel();
		}
	}

	/// <summary>
	/// Finishes the objective only when all its gift items are Finished; with no gift items, it
	/// finishes at once and moves the chain on.
	/// </summary>
	private void CheckCollectableForObjective(CampaignObjectives finishedCampaign)
	{
		bool finished = true;
		
		for (int i = 0; i < finishedCampaign.AllGiftItems.Count; i++) 
		{
			if(finishedCampaign.AllGiftItems[i].State != StateOFCampain.Finished)
			{
				finished = false;
			}
		}
		
		if(finished)
		{
			finishedCampaign.State = StateOFCampain.Finished;

			CampaignIsCompleted(finishedCampaign);
		}
	}

	/// <summary>
	/// Starts one objective by its type: it may start the enemy spawner (once per level), queue a
	/// timer, hook hero deaths, or spawn an exit trigger. It then spawns the gift items that are
	/// ready. Type none leaves the objective Await; every other type sets it InProgress.
	/// </summary>
	private void InitializeObjective(CampaignObjectives unlockedObjective)
	{
		switch (unlockedObjective.CampaignType) 
		{
			case CampaigneType.none:
			{
				break;
			}
			case CampaigneType.surviveTime:
			{
				// Each surviveTime objective started adds another subscription, so that one hero
				// death fails the level through JustDied.
				gManager.onJustDied += JustDied;
				if(!SpawnStarted)
				{
					SpawnStarted = true;
					StartCoroutine(SpawnEnemy());
				}

				StartTimerCoundown(unlockedObjective);

				unlockedObjective.State = StateOFCampain.InProgress;

				break;
			}
			case CampaigneType.timeDelay:
			{
				StartTimerCoundown(unlockedObjective);

				unlockedObjective.State = StateOFCampain.InProgress;

				break;
			}
			case CampaigneType.killInTime:
			{

				if(!SpawnStarted)
				{
					SpawnStarted = true;
					StartCoroutine(SpawnEnemy());
				}

				StartTimerCoundown(unlockedObjective);

				unlockedObjective.State = StateOFCampain.InProgress;

				break;
			}
			case CampaigneType.weaponLimit:
			{
				if(!SpawnStarted)
				{
					SpawnStarted = true;
					StartCoroutine(SpawnEnemy());
				}
				StartTimerCoundown(unlockedObjective);

				unlockedObjective.State = StateOFCampain.InProgress;
				
				break;
			}
			// KillsOverTime is used here as the hero's health value.
			case CampaigneType.healthLimit:
			{
				gManager.character.SetHealthValueFromManagers(unlockedObjective.KillsOverTime);
				
				if(!SpawnStarted)
				{
					SpawnStarted = true;
					StartCoroutine(SpawnEnemy());
				}

				StartTimerCoundown(unlockedObjective);
				unlockedObjective.State = StateOFCampain.InProgress;

				break;
			}
			case CampaigneType.exitTrigger:
			{
				// Only a weapon trigger spawns anything: a gun whose ID is parsed from
				// PrefabTriggerPath, carrying all of the objective's gift items.
				if(unlockedObjective.TriggerModelType == CollectableCampaigneType.weapon)
				{
					GameObject goWeapon = (GameObject)Instantiate(Resources.Load(Helpers.DataCont.GetGunDataForIDPlayerPrefs(int.Parse(unlockedObjective.PrefabTriggerPath)).PathToPrefab, typeof(GameObject)));

					CampaignCollectable camColl = goWeapon.AddComponent<CampaignCollectable>();

					camColl.SetObjectiveDataIfNeeded(this, "weaponID:" + unlockedObjective.PrefabTriggerPath, unlockedObjective.AllGiftItems);
				}
				
				unlockedObjective.State = StateOFCampain.InProgress;

				break;
			}
			case CampaigneType.saveSomeone:
			{
				unlockedObjective.State = StateOFCampain.InProgress;

				break;
			}
			case CampaigneType.killSpecificInTime:
			{
				StartTimerCoundown(unlockedObjective);
				
				unlockedObjective.State = StateOFCampain.InProgress;

				break;
			}
			case CampaigneType.killMoreWithSpecificWeapon:
			{
				if(!SpawnStarted)
				{
					SpawnStarted = true;
					StartCoroutine(SpawnEnemy());
				}

				StartTimerCoundown(unlockedObjective);

				unlockedObjective.State = StateOFCampain.InProgress;
				
				break;
			}
			case CampaigneType.killSpecificWithSpecificWeapon:
			{
				if(!SpawnStarted)
				{
					SpawnStarted = true;
					StartCoroutine(SpawnEnemy());
				}

				StartTimerCoundown(unlockedObjective);

				unlockedObjective.State = StateOFCampain.InProgress;
				
				break;
			}
			// Hero deaths are counted in JustDiedCounter against this objective's KillsOverTime.
			case CampaigneType.iCanDieNTimes:
			{
				gManager.onJustDied += JustDiedCounter;
				if(!SpawnStarted)
				{
					SpawnStarted = true;
					StartCoroutine(SpawnEnemy());
				}

				StartTimerCoundown(unlockedObjective);
				unlockedObjective.State = StateOFCampain.InProgress;
				
				break;
			}
			default:
				Debug.LogError(unlockedObjective.CampaignType);
				unlockedObjective.State = StateOFCampain.InProgress;

				break;
		}

		// Only Await items are spawned: those with Predecessors ≤ -1 at once, and the others only
		// if their predecessor item is already Finished. The remaining items wait for
		// CollectableIsNowCompleted.
		for (int i = 0; i < unlockedObjective.AllGiftItems.Count; i++)
		{
			switch (unlockedObjective.AllGiftItems[i].State) 
			{
				case StateOFCampain.Await:
				{
					if(unlockedObjective.AllGiftItems[i].Predecessors > -1)
					{
						// The predecessor is looked up only among the same objective's items; an
						// ID not found there leaves the item unspawned here.
						Collectable tempColl = unlockedObjective.AllGiftItems.FirstOrDefault(g => g.ID == unlockedObjective.AllGiftItems[i].Predecessors);

						if(tempColl != null)
						{
							if(tempColl.State == StateOFCampain.Finished)
							{
								CollectableSetup(unlockedObjective.AllGiftItems[i]);
							}
						}
					}else
					{
						CollectableSetup(unlockedObjective.AllGiftItems[i]);
					}
					break;
				}
				case StateOFCampain.InProgress:
				{
					break;
				}
				case StateOFCampain.Finished:
				{
					break;
				}
				default:
					break;
			}
		}
	}
	
	/// <summary>
	/// Public so spawned items can report themselves. It finishes the item, then spawns any waiting
	/// items chained to it in the same objective; if no objective matches ObjectiveID, nothing more
	/// happens.
	/// </summary>
	public void CollectableIsNowCompleted(Collectable complColl)
	{
		complColl.State = StateOFCampain.Finished;

		CampaignObjectives myObjective = currentCampaign.AllQuests.FirstOrDefault(g => g.ID == complColl.ObjectiveID);

		if(myObjective != null)
		{
			// The flag becomes true when work remains: a successor was just spawned or some item
			// is not yet Finished. For example, with items 1 and 2 where item 2 follows item 1,
			// completing item 1 spawns item 2; completing item 2 then leaves nothing, and the
			// objective is checked.
			bool allFinished = false;
			if(myObjective.AllGiftItems != null)
			{
				for (int i = 0; i < myObjective.AllGiftItems.Count; i++)
				{
					if(myObjective.AllGiftItems[i].Predecessors == complColl.ID && myObjective.AllGiftItems[i].State == StateOFCampain.Await)
					{
						allFinished = true;
						CollectableSetup(myObjective.AllGiftItems[i]);
					}
					else if(myObjective.AllGiftItems[i].State != StateOFCampain.Finished)
					{
						allFinished = true;
					}
				}
			}

			// Only an objective with every item Finished, or with no item list, goes on to be
			// checked.
			if(!allFinished)
			{
				CheckCampaignNotTime(myObjective);
			}
		}
		
	}

	/// <summary>
	/// Called once all of an objective's items are done. Most types finish right away and move the
	/// chain on. timeDelay, killInTime and killMoreWithSpecificWeapon are left for their timer or
	/// kill count to decide.
	/// </summary>
	private void CheckCampaignNotTime(CampaignObjectives objective)
	{
		switch(objective.CampaignType)
		{
			case CampaigneType.surviveTime:
			{
				objective.State = StateOFCampain.Finished;
				break;
			}
			
			case CampaigneType.iCanDieNTimes:
			{
				objective.State = StateOFCampain.Finished;
				break;
			}
			
			case CampaigneType.timeDelay:
			{
				break;
			}
			
			case CampaigneType.killInTime:
			{
				break;
			}
			case CampaigneType.none:
			case CampaigneType.weaponLimit:
			case CampaigneType.healthLimit:
			case CampaigneType.exitTrigger:
			case CampaigneType.saveSomeone:
			{
				objective.State = StateOFCampain.Finished;
				break;
			}

			case CampaigneType.killSpecificInTime:
			{
				objective.State = StateOFCampain.Finished;
				break;
			}
			
			case CampaigneType.killMoreWithSpecificWeapon:
			{
				break;
			}
			
			case CampaigneType.killSpecificWithSpecificWeapon:
			{
				objective.State = StateOFCampain.Finished;
				break;
			}
			
			default:
				break;
		}

		// Only an objective finished here triggers its successors and the check for the end of the
		// level.
		if(objective.State == StateOFCampain.Finished)
		{
			CampaignIsCompleted(objective);
		}
	}
	#endregion CHECK_IF_OBJECTIVES_COMPLETED
}
