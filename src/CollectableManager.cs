/*
 * Runs collectable items for a networked match: it loads collectable settings from a resource,
 * builds each setting's GUI and, on the server, fills scene spawn points with pooled objects. New
 * spawns and pickups go out by RPC to every peer and are applied through SpawnNewObject and
 * ItemCollected. Until isGloballyInitialized is set, a peer queues these events on the setting
 * instead. SetCollectableListFromServer later rebuilds objects from the setting's helperClass
 * entries and replays the queues. Pickups are credited per setting and per player view ID, unique
 * collectables are tracked by group, and bots are sent to random recorded spawn points.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Reflection.Emit;
using System.Globalization;
using Newtonsoft.Json;

[System.Serializable]
public class CollectableManager : MonoBehaviour
{
	/// <summary>
	/// Keyed by settingID, which is the index in the loaded settings list; disabled entries are
	/// left out, so keys can have gaps.
	/// </summary>
	public Dictionary<int, CollectableObjectSettings> allCollectableInformations;
	/// <summary>
	/// Keyed by uniqueGroupID; built by SetupUniqueCollectables.
	/// </summary>
	[System.NonSerialized]
	public Dictionary<int, UniqueGroupTracker> allUniqueCollectables;
	/// <summary>
	/// Outer key is settingID, inner key is the player's network view ID as a string, value is that
	/// player's tally.
	/// </summary>
	public Dictionary<int, Dictionary<string, CollectableScoreManager>> allPlayerCollectableTracker;
	/// <summary>
	/// Keyed by settingID; holds spawn points for settings whose bots always track the collectable.
	/// </summary>
	public Dictionary<int, CollectableAIBehaviour> allBotTrackableCollectables;
	[System.NonSerialized]
	private DataContainer dataC;
	[System.NonSerialized]
	private ServerControl server;
	[System.NonSerialized]
	private PlayerDatabase pDatabase;
	/// <summary>
	/// Gate between queueing and applying network spawn and pickup events; set by the server's
	/// first finished spawn or by SetCollectableListFromServer.
	/// </summary>
	[System.NonSerialized]
	private bool isGloballyInitialized;
	[System.NonSerialized]
	private Transform canvas;

	private NetworkView netView;
	private GameManager gManager;

	void Awake ()
	{
		// In HideAndSeek mode nothing is set up, so every field keeps its default.
		if (Constants.GAMEPLAY == DataContainer.Gameplay.HideAndSeek)
		{
			return;
		}
		Debug.LogError("AWAKE");
		gManager = FindObjectOfType<GameManager>();
		server = FindObjectOfType<ServerControl>();
		pDatabase = server.GetComponent<PlayerDatabase>();
		dataC = Resources.Load<DataContainer>("dataContainer");
		netView = GetComponent<NetworkView>();
		if (netView == null)
		{
			netView = gameObject.AddComponent<NetworkView>();
		}

		// With collectables switched off, this returns before any settings load, so
		// allCollectableInformations stays null.
		if (!Helpers.DataCont.useCollectables)
		{
			return;
		}

		string data = Resources.Load<TextAsset>("collectableSettings").text;
		// The deserialized list is stored on the shared DataContainer asset, not only here.
		dataC.allCollectableObjects = Helpers.DeserializeBinaryDataFromString<List<CollectableObjectSettings>>(data);

		if (dataC.allCollectableObjects != null)
		{
			allCollectableInformations = new Dictionary<int, CollectableObjectSettings>();
			// Only enabled entries are kept, and each gets its list index as settingID; a list of
			// 3 with index 1 disabled yields keys 0 and 2.
			for (int i = 0; i < dataC.allCollectableObjects.Count; i++)
			{
				if (dataC.allCollectableObjects[i].useCollectable)
				{
					dataC.allCollectableObjects[i].settingID = i;
					allCollectableInformations.Add(i, dataC.allCollectableObjects[i]);
				}
			}
			// Unique groups and the egg handler both read the filtered dictionary, so they must
			// come after it is filled; the handler must also be set before any object spawns,
			// because objects copy myAction when created.
			SetupUniqueCollectables();
			RegisterAllCollectableEvents();
		}
		
		// The canvas must be found before Init, since GUI items are parented to it and existing
		// ones are looked up under it.
		canvas = GameObject.Find("DF2Canvas_Game").transform;
		Init();
	}

	void Update ()
	{
		
	}

	/// <summary>
	/// GUI comes first because spawning writes the unit count into the setting's GUI element named
	/// "Text", which SpawnGuiElements creates.
	/// </summary>
	public void Init ()
	{
		SpawnGuiElements();
		GenerateAllSpawnPositions();
		Debug.LogError("Init Finished");
	}

	/// <summary>
	/// For each setting's GUI items: a non-pool item reuses a canvas child at
	/// "canvasRelativeParentPath/nameGUI" or instantiates its prefab. A Static item also gets a
	/// button handler. A Pool item prewarms 10 pooled objects under poolParent.
	/// </summary>
	public void SpawnGuiElements ()
	{
		foreach (KeyValuePair<int, CollectableObjectSettings> item in allCollectableInformations)
		{
			foreach (CollectableGUIManager guiItem in item.Value.guiItemsToInstantiate.Values)
			{
				GameObject prefab = Resources.Load<GameObject>(guiItem.prefabGUI);

				if (prefab != null)
				{
					if (guiItem.componentType != CollectableGUIManager.Type.Pool)
					{
						// An existing object is taken as it is and not reparented; only a new
						// instance is moved under the canvas.
						if (!ObjectExistsInTheScene(guiItem.canvasRelativeParentPath + "/" + guiItem.nameGUI))
						{
							GameObject o = Instantiate(prefab) as GameObject;
							o.name = guiItem.nameGUI;
							guiItem.instance = o;

							if (canvas != null)
							{
								guiItem.SetParent(canvas);
							}

							if (guiItem.componentType == CollectableGUIManager.Type.Static)
							{
								Type type = typeof(CollectableObjectSettings);
								// The handler calls, by reflection, the public
								// CollectableObjectSettings method named by methodName on this
								// setting; the method is resolved once, when the handler is built.
								System.Reflection.MethodInfo method = type.GetMethod(guiItem.methodName);
								guiItem.SetButtonHandler(() =>
								{
									if (item.Value == null)
									{
										Debug.LogError("Collectable setting is null!");
									}
									// Scores are fetched at click time, so the list reflects the
									// current tallies.
									method.Invoke(item.Value, new object[] { GetScoresForSettingID(item.Key) });
								});
							}
						}
						else
						{
							guiItem.instance = canvas.Find(guiItem.canvasRelativeParentPath + "/" + guiItem.nameGUI).gameObject;
							if (guiItem.componentType == CollectableGUIManager.Type.Static)
							{
								Type type = typeof(CollectableObjectSettings);
								System.Reflection.MethodInfo method = type.GetMethod(guiItem.methodName);
								guiItem.SetButtonHandler(() =>
								{
									if (item.Value == null)
									{
										Debug.LogError("Collectable setting is null!");
									}
									method.Invoke(item.Value, new object[] { GetScoresForSettingID(item.Key) });
								});
							}
						}
					}
					else
					{
						GameObject poolPrefab = Resources.Load<GameObject>(guiItem.poolPrefabPath);
						Transform poolParent = canvas.Find(guiItem.poolParent);
						if (poolPrefab != null)
						{
							Helpers.Pool(poolPrefab, poolParent, ref guiItem.mPool, 10);
						}
						else
						{
							Debug.LogError("Pool prefab \"" + guiItem.poolPrefabPath + "\" is null!");
							// This return ends the whole method, so GUI items after it, in this
							// setting and in later ones, are not created.
							return;
						}
					}
				}
				else
				{
					Debug.LogError("WRONG RESOURCES PREFAB PATH! THE OBJECT IS NULL!");
				}
			}
		}
	}

	/// <summary>
	/// Transform.Find accepts a slash-separated path, so this tests for a descendant of the canvas,
	/// not only a direct child.
	/// </summary>
	private bool ObjectExistsInTheScene (string parentPath)
	{
		Transform o = canvas.Find(parentPath);
		if (o != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Server only: each child of a setting's positions container becomes a spawn point keyed by
	/// child index, and the setting's initial objects are then spawned.
	/// </summary>
	private void GenerateAllSpawnPositions ()
	{
		if (!Network.isServer)
		{
			Debug.Log("User is not server, exiting!");
			return;
		}
		//positions
		foreach (KeyValuePair<int, CollectableObjectSettings> item in allCollectableInformations)
		{
			if (item.Value != null)
			{
				if (item.Value.positionsContainerName != string.Empty)
				{
					GameObject positionsContainer = GameObject.Find(item.Value.positionsContainerName);
					if (positionsContainer == null)
					{
						Debug.LogError("Positions not found! (item: " + item.Key + ")");
						// A missing container returns from the whole method, so later settings get
						// no positions or spawns.
						return;
					}
					int posFromScene = positionsContainer.transform.childCount;
					// Needs strictly more points than initial spawns: 5 initial spawns need at
					// least 6 children.
					if (item.Value.initialSpawns < posFromScene)
					{
						item.Value.collectablePositions = new Dictionary<int, CollectableObjectPositionManager>();
						for (int i = 0; i < positionsContainer.transform.childCount; i++)
						{
							CollectableObjectPositionManager com = new CollectableObjectPositionManager();
							com.positionUsed = false;
							
							com.m_position_x = positionsContainer.transform.GetChild(i).position.x;
							com.m_position_y = positionsContainer.transform.GetChild(i).position.y;
							com.m_position_z = positionsContainer.transform.GetChild(i).position.z;
							item.Value.collectablePositions.Add(i, com);
						}
						SpawnInitObjectsServer(item.Value);
					}
					else
					{
						Debug.LogError("Not Enough positions for item: " + item.Key);
					}
				}
				else
				{
					Debug.LogError("Position container for item(" + item.Key + ") is not specified, ignoring!");
				}
			}
			Debug.LogError("Positions Generated");
		}
	}
	
	/// <summary>
	/// Copies the spawn points of each setting with bot tracking set to Always, once per setting
	/// key. It is called after every setting's initial spawn, so settings are added as each one
	/// finishes.
	/// </summary>
	private void SetAllPossibleAIPositions ()
	{
		foreach (KeyValuePair<int, CollectableObjectSettings> item in allCollectableInformations)
		{
			if (item.Value.botTracksCollectable == global::CollectableObjectSettings.BotTrackingColectables.Always
				&& item.Value.collectablePositions != null
				&& (allBotTrackableCollectables == null || !allBotTrackableCollectables.ContainsKey(item.Key)))
			{
				if (allBotTrackableCollectables == null)
				{
					allBotTrackableCollectables = new Dictionary<int, CollectableAIBehaviour>();
				}
				CollectableAIBehaviour behaviour = new CollectableAIBehaviour();
				behaviour.allBotPositionsForCollectable = new List<SVector3>();
				foreach (KeyValuePair<int, CollectableObjectPositionManager> pos in item.Value.collectablePositions)
				{
					SVector3 tempVector = new SVector3(pos.Value.m_position_x, pos.Value.m_position_y, pos.Value.m_position_z);
					behaviour.allBotPositionsForCollectable.Add(tempVector);
				}
				allBotTrackableCollectables.Add(item.Key, behaviour);
			}
		}
	}

	/// <summary>
	/// Returns Vector3.zero when no setting is tracked; otherwise it picks a setting uniformly at
	/// random and lets its CollectableAIBehaviour choose the point.
	/// </summary>
	public Vector3 GetRandomAIPosition ()
	{
		List<int> keysTemp = new List<int>();
		if (allBotTrackableCollectables == null)
		{
			return Vector3.zero;
		}
		foreach (KeyValuePair<int, CollectableAIBehaviour> item in allBotTrackableCollectables)
		{
			keysTemp.Add(item.Key);
		}
		int rand = UnityEngine.Random.Range(0, keysTemp.Count);
		return allBotTrackableCollectables[keysTemp[rand]].GetRandomPosition();
	}

	/// <summary>
	/// Materials are loaded from materialsFolder on first use and cached on the setting. The random
	/// index in [0, Length) is returned with the material, because peers receive only the index and
	/// resolve it with GetSkinFromID.
	/// </summary>
	private Material SetRandomSkin (CollectableObjectSettings item, out int skinId)
	{
		if (item.allVisuals == null)
		{
			item.allVisuals = Resources.LoadAll<Material>(item.materialsFolder);
		}

		int randSkin = UnityEngine.Random.Range(0, item.allVisuals.Length);
		skinId = randSkin;
		return item.allVisuals[skinId];
	}

	private Material GetSkinFromID (CollectableObjectSettings item, int id)
	{
		if (item.allVisuals == null)
		{
			item.allVisuals = Resources.LoadAll<Material>(item.materialsFolder);
		}
		return item.allVisuals[id];
	}

	/// <summary>
	/// Resets the setting's pool, object dictionary and counters, then places initialSpawns objects
	/// at random free points, using the loop index as ID. Each object copies the setting's myAction
	/// and settingID so its trigger can report back.
	/// </summary>
	private void SpawnInitObjectsServer (CollectableObjectSettings item)
	{
		if (item.prefab == null)
		{
			Debug.LogError("Prefab not found for item:" + item.settingID);
			return;
		}

		GameObject pref = Resources.Load<GameObject>(item.prefab);
		Helpers.Pool(pref, null, ref item.pool, 10);
		item.collectables = new Dictionary<int, CollectableObject>();
		item.totalUnits = 0;
		item.collectedUnits = 0;
		
		for (int i = 0; i < item.initialSpawns; i++)
		{
			// Vector3.zero doubles as the no-free-point result, so a spawn point at the world
			// origin also ends the loop.
			Vector3 v = GetRandomUnusedPosition(i, item);
			if (v != Vector3.zero)
			{
				GameObject objTemp = Helpers.GetFromPool(Resources.Load<GameObject>(item.prefab), null, ref item.pool);
				objTemp.transform.position = v;
				CollectableObject colTemp = objTemp.GetComponent<CollectableObject>();
				int skinId;
				Material mat = SetRandomSkin(item, out skinId);
				colTemp.SetSkin(skinId, mat);
				colTemp.ID = i;
				colTemp.Active = true;
				colTemp.SetPositionReference(objTemp.transform.position);
				colTemp.myAction = item.myAction;
				colTemp.InformationID = item.settingID;
				item.collectables.Add(colTemp.ID, colTemp);
				item.totalUnits++;
				// Requires a GUI element named "Text" on this setting.
				item.SetCurrentTottalUnitsToLabel(item.GetGUIElementByName("Text").instance.GetComponent<Text>());
			}
			else
			{
				Debug.Log("Can't spawn, No more free positions");
				// Running out of points returns before AI points, isInitialized, the respawn
				// coroutine and the global flag are set up.
				return;
			}
		}
		SetAllPossibleAIPositions();
		item.isInitialized = true;

		if (item.spawnOverTime)
		{
			StartCoroutine(SpawnObjectsOverTime(item));
		}
		// Set after the first setting that spawns fully, so network events for any setting are
		// applied directly from then on.
		isGloballyInitialized = true;
		Debug.LogError("Objects Spawned");
	}

	/// <summary>
	/// Gathers the keys of unused points and picks one uniformly, e.g. points 0 to 4 with 1 and 3
	/// used give candidates [0, 2, 4]. It marks the point used and stores the collectable id so
	/// ItemCollected can free it later.
	/// </summary>
	private Vector3 GetRandomUnusedPosition (int id, CollectableObjectSettings collectable)
	{
		List<int> keysTemp = new List<int>();
		foreach (KeyValuePair<int, CollectableObjectPositionManager> item in collectable.collectablePositions)
		{
			if (item.Value.positionUsed == false)
			{
				keysTemp.Add(item.Key);
			}
		}
		if (keysTemp.Count > 0)
		{
			int rand = UnityEngine.Random.Range(0, keysTemp.Count);
			collectable.collectablePositions[keysTemp[rand]].positionUsed = true;
			collectable.collectablePositions[keysTemp[rand]].id = id;
			Vector3 t = new Vector3(collectable.collectablePositions[keysTemp[rand]].m_position_x,
			collectable.collectablePositions[keysTemp[rand]].m_position_y,
			collectable.collectablePositions[keysTemp[rand]].m_position_z);
			return t;
		}
		Debug.LogError("No more unused positions, returning default vector (0, 0, 0)");
		return Vector3.zero;
	}

	/// <summary>
	/// Loops until the coroutine is stopped, trying one network spawn every respawnDelay seconds.
	/// </summary>
	private IEnumerator SpawnObjectsOverTime (CollectableObjectSettings item)
	{
		while (true)
		{
			yield return new WaitForSeconds(item.respawnDelay);
			Debug.LogError("dbg Spawning new collectable " + item.settingName);
			SpawnObjectOverNetwork(item);
		}
	}

	private void SpawnObjectOverNetwork (CollectableObjectSettings item)
	{
		// The new ID is the current object count; collected objects are only deactivated, not
		// removed, so after IDs 0 to 4 the next spawn gets 5.
		Vector3 pos = GetRandomUnusedPosition(item.collectables.Count, item);
		if (pos == Vector3.zero)
		{
			Debug.LogError("Can't spawn new egg, no more free positions!");
			return;
		}
		// Invariant culture keeps the decimal separator the same on every peer; (1.5, 0, -2)
		// becomes "1.5;0;-2", which SpawnNewObject splits back on ';'.
		string position = pos.x.ToString(CultureInfo.InvariantCulture) + ";" + pos.y.ToString(CultureInfo.InvariantCulture) + ";" + pos.z.ToString(CultureInfo.InvariantCulture);
		int skinId;
		// Only the skin index is sent; each peer resolves the material itself.
		Material mat = SetRandomSkin(item, out skinId);

		CallSpawnNewCollectable(item.settingID, position, item.collectables.Count, skinId);
	}

	/// <summary>
	/// RPC target on every peer. Before global initialization, only the id and position are queued;
	/// the skin index is dropped, and on replay SetCollectableListFromServer picks a random skin.
	/// </summary>
	public void SpawnNewObject(int key, string pos, int id, int skinID)
	{
		CollectableObjectSettings setting = allCollectableInformations[key];
		if (!isGloballyInitialized)
		{
			if (setting.objectToAddAfterNetworkList == null)
			{
				setting.objectToAddAfterNetworkList = new Dictionary<int, string>();
			}
			// Dictionary.Add throws if the same id is queued twice.
			setting.objectToAddAfterNetworkList.Add(id, pos);
			return;
		}
		string[] temp = pos.Split(';');
		Vector3 positionTemp = Vector3.zero;
		positionTemp.x = float.Parse(temp[0], CultureInfo.InvariantCulture);
		positionTemp.y = float.Parse(temp[1], CultureInfo.InvariantCulture);
		positionTemp.z = float.Parse(temp[2], CultureInfo.InvariantCulture);

		GameObject pref = Resources.Load<GameObject>(setting.prefab);
		GameObject objTemp = Helpers.GetFromPool(pref, null, ref setting.pool);
		CollectableObject colTemp = objTemp.GetComponent<CollectableObject>();
		colTemp.SetPositionReference(positionTemp);
		objTemp.transform.position = colTemp.GetPositionReference();
		colTemp.ID = id;
		colTemp.Active = true;
		colTemp.myAction = setting.myAction;
		colTemp.SetSkin(skinID, GetSkinFromID(setting, skinID));
		setting.collectables.Add(colTemp.ID, colTemp);
		setting.totalUnits++;
		setting.SetCurrentTottalUnitsToLabel(setting.GetGUIElementByName("Text").instance.GetComponent<Text>());
	}

	/// <summary>
	/// Same as SpawnNewObject, but with no initialization check and no unit count or label update;
	/// the caller increments totalUnits.
	/// </summary>
	private void SpawnLocal(int key, string pos, int id, int skinID)
	{
		CollectableObjectSettings setting = allCollectableInformations[key];
		string[] temp = pos.Split(';');
		Vector3 positionTemp = Vector3.zero;
		positionTemp.x = float.Parse(temp[0], CultureInfo.InvariantCulture);
		positionTemp.y = float.Parse(temp[1], CultureInfo.InvariantCulture);
		positionTemp.z = float.Parse(temp[2], CultureInfo.InvariantCulture);
		
		GameObject pref = Resources.Load<GameObject>(setting.prefab);
		GameObject objTemp = Helpers.GetFromPool(pref, null, ref setting.pool);
		CollectableObject colTemp = objTemp.GetComponent<CollectableObject>();
		colTemp.SetPositionReference(positionTemp);
		objTemp.transform.position = colTemp.GetPositionReference();
		colTemp.ID = id;
		colTemp.Active = true;
		colTemp.myAction = setting.myAction;
		colTemp.SetSkin(skinID, GetSkinFromID(setting, skinID));
		setting.collectables.Add(colTemp.ID, colTemp);
	}

	/// <summary>
	/// Schedules ReEnableManager by name 0.1 seconds later to turn the object and this component
	/// back on.
	/// </summary>
	private void OnDisable ()
	{
		Debug.LogError("You can't disable this script/gameObject");
		Invoke("ReEnableManager", 0.1f);
	}

	private void ReEnableManager ()
	{
		gameObject.SetActive(true);
		enabled = true;
	}

	/// <summary>
	/// Collects each group's uniqueIDs without duplicates; settings (group 1, id 3), (1, 5) and (1,
	/// 3) give totalCollectables [3, 5]. missingToCollect starts as a separate copy of that list.
	/// </summary>
	private void SetupUniqueCollectables ()
	{
		allUniqueCollectables = new Dictionary<int, UniqueGroupTracker>();
		foreach (KeyValuePair<int, CollectableObjectSettings> item in allCollectableInformations)
		{
			if (item.Value.isUnique)
			{
				if (allUniqueCollectables.ContainsKey(item.Value.uniqueGroupID))
				{
					if (!allUniqueCollectables[item.Value.uniqueGroupID].totalCollectables.Contains(item.Value.uniqueID))
					{
						allUniqueCollectables[item.Value.uniqueGroupID].totalCollectables.Add(item.Value.uniqueID);
					}
				}
				else
				{
					UniqueGroupTracker newG = new UniqueGroupTracker();
					newG.groupID = item.Value.uniqueGroupID;
					newG.totalCollectables = new List<int>();
					newG.totalCollectables.Add(item.Value.uniqueID);
					allUniqueCollectables.Add(newG.groupID, newG);
				}
			}
		}
		foreach (KeyValuePair<int, UniqueGroupTracker> item in allUniqueCollectables)
		{
			item.Value.missingToCollect = new List<int>(item.Value.totalCollectables);
		}
	}

	/// <summary>
	/// RPC-driven pickup. Before global initialization, the pickup is queued by collectable ID with
	/// the player's view ID. Afterwards, a unit is credited only if the unique item was not yet
	/// collected in its group, or if the non-unique object is still Active, so a repeated report
	/// for the same object counts once. The object is then deactivated, and on the server its spawn
	/// point is freed.
	/// </summary>
	public void ItemCollected (int key, int collectableID, string playerViewID)
	{
		CollectableObjectSettings info = null;
		
		if (allCollectableInformations.ContainsKey(key))
		{
			info = allCollectableInformations[key];
			if (!isGloballyInitialized)
			{
				if (info.objectsPickedAfterNetworkList == null)
				{
					info.objectsPickedAfterNetworkList = new Dictionary<int, string>();
				}
				// Dictionary.Add throws if the same collectable ID is queued twice.
				info.objectsPickedAfterNetworkList.Add(collectableID, playerViewID);
				Debug.Log("Object is picked, but list is not yet initialized");
				return;
			}
			if (info.isUnique)
			{
				if (allUniqueCollectables.ContainsKey(info.uniqueGroupID))
				{
					if (!allUniqueCollectables[info.uniqueGroupID].CheckIfCollected(info.uniqueID))
					{
						allUniqueCollectables[info.uniqueGroupID].Collect(info.uniqueID);
						allCollectableInformations[key].CollectUnit();
						IncreasePlayerTracking(key, playerViewID);
					}
				}
			}
			else
			{
				if (info.collectables[collectableID].Active)
				{
					allCollectableInformations[key].CollectUnit();
					IncreasePlayerTracking(key, playerViewID);
				}
			}
			info.collectables[collectableID].Active = false;
			if (Network.isServer)
			{
				// Indexing by i matches the dictionary keys because spawn points were keyed by
				// child index from 0.
				for (int i = 0; i < info.collectablePositions.Count; i++)
				{
					if (info.collectablePositions[i].id == collectableID)
					{
						info.collectablePositions[i].positionUsed = false;
					}
				}
			}
		}
		else
		{
			Debug.LogError("Info list does not contain key: " + key);
			return;
		}
	}
	
	/// <summary>
	/// Replay of a queued pickup; unlike ItemCollected, a non-unique object is credited without
	/// checking Active.
	/// </summary>
	private void CollectLocal (int key, int collectableID, string playerViewID)
	{
		CollectableObjectSettings info = null;
		
		if (allCollectableInformations.ContainsKey(key))
		{
			info = allCollectableInformations[key];
			if (info.isUnique)
			{
				if (allUniqueCollectables.ContainsKey(info.uniqueGroupID))
				{
					if (!allUniqueCollectables[info.uniqueGroupID].CheckIfCollected(info.uniqueID))
					{
						allUniqueCollectables[info.uniqueGroupID].Collect(info.uniqueID);
						allCollectableInformations[key].CollectUnit();
						IncreasePlayerTracking(key, playerViewID);
					}
				}
			}
			else
			{
				allCollectableInformations[key].CollectUnit();
				IncreasePlayerTracking(key, playerViewID);
			}
			info.collectables[collectableID].Active = false;
		}
		else
		{
			Debug.LogError("Info list does not contain key: " + key);
			return;
		}
		if (Network.isServer)
		{
			for (int i = 0; i < info.collectablePositions.Count; i++)
			{
				if (info.collectablePositions[i].id == collectableID)
				{
					info.collectablePositions[i].positionUsed = false;
				}
			}
		}
	}

	/// <summary>
	/// Handles three cases: no tracker yet, so one is created with this setting and player at 1; a
	/// null inner dictionary for the setting, so it is created with the player at 1; or the player
	/// already tracked, so their count is incremented. When the tracker exists but has no entry for
	/// infoKey, no branch runs and nothing is recorded.
	/// </summary>
	private void IncreasePlayerTracking (int infoKey, string playerViewID)
	{
		if (allPlayerCollectableTracker != null)
		{
			if (allPlayerCollectableTracker.ContainsKey(infoKey))
			{
				if (allPlayerCollectableTracker[infoKey] == null)
				{
					CollectableScoreManager c = new CollectableScoreManager();
					c.playerViewID = playerViewID;
					c.playerName = GetPlayerNameFromViewID(playerViewID);
					c.collected = 1;
					allPlayerCollectableTracker[infoKey] = new Dictionary<string, CollectableScoreManager>();
					allPlayerCollectableTracker[infoKey].Add(playerViewID, c);
					Debug.LogError("player does not exist for this item, initializing tracker list and adding collected item for a player: " + playerViewID);
					IncreasePlayerFoundCount(playerViewID);
				}
				else if (allPlayerCollectableTracker[infoKey].ContainsKey(playerViewID))
				{
					// This branch repeats the found-count update of IncreasePlayerFoundCount
					// inline.
					allPlayerCollectableTracker[infoKey][playerViewID].collected++;

					PlayerDataClass dataTemp = pDatabase.PlayerList.FirstOrDefault(p => p.networkViewID == playerViewID);
					if (dataTemp != null && dataTemp.networkViewID == playerViewID)
					{
						dataTemp.eggsFound++;
						if (dataTemp.networkViewID == Helpers.NetViewID)
						{
							int totalEggsCollected = PlayerPrefs.GetInt("EggsCollected");
							totalEggsCollected++;
							PlayerPrefs.SetInt("EggsCollected", totalEggsCollected);
							Debug.Log("povecavam ukupno pokupljena jaja");
						}
					}

					Debug.LogError("Player: " + playerViewID + " collected "
									+ allCollectableInformations[infoKey].settingName
									+ " (total: "
									+ allPlayerCollectableTracker[infoKey][playerViewID].collected + ")");
				}
				else
				{
					CollectableScoreManager c = new CollectableScoreManager();
					c.playerViewID = playerViewID;
					c.playerName = GetPlayerNameFromViewID(playerViewID);
					c.collected = 1;
					allPlayerCollectableTracker[infoKey].Add(playerViewID, c);
					IncreasePlayerFoundCount(playerViewID);
				}
			}
		}
		else
		{
			allPlayerCollectableTracker = new Dictionary<int, Dictionary<string, CollectableScoreManager>>();
			CollectableScoreManager c = new CollectableScoreManager();
			c.playerViewID = playerViewID;
			c.playerName = GetPlayerNameFromViewID(playerViewID);
			c.collected = 1;
			Dictionary<string, CollectableScoreManager> tempDict = new Dictionary<string, CollectableScoreManager>();
			tempDict.Add(playerViewID, c);
			allPlayerCollectableTracker.Add(infoKey, tempDict);
			IncreasePlayerFoundCount(playerViewID);
			Debug.LogError("Nothing is collected, initializing tracker list and adding collected item for a player: " + playerViewID);
		}
	}
	
	/// <summary>
	/// Increments eggsFound for the player with this view ID. When that player is the local one, it
	/// also increments the persistent "EggsCollected" total; PlayerPrefs.GetInt returns 0 when the
	/// key is absent.
	/// </summary>
	private void IncreasePlayerFoundCount (string playerViewID)
	{
		PlayerDataClass dataTemp = pDatabase.PlayerList.FirstOrDefault(p => p.networkViewID == playerViewID);
		if (dataTemp != null && dataTemp.networkViewID == playerViewID)
		{
			dataTemp.eggsFound++;
			if (dataTemp.networkViewID == Helpers.NetViewID)
			{
				int totalEggsCollected = PlayerPrefs.GetInt("EggsCollected");
				totalEggsCollected++;
				PlayerPrefs.SetInt("EggsCollected", totalEggsCollected);
			}
		}
	}

	/// <summary>
	/// Returns an empty string when no player has this view ID.
	/// </summary>
	private string GetPlayerNameFromViewID (string viewID)
	{
		for (int i = 0; i < pDatabase.PlayerList.Count; i++)
		{
			if (pDatabase.PlayerList[i].networkViewID == viewID)
			{
				return pDatabase.PlayerList[i].playerName;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Replaces the setting's myAction. Objects copy myAction when spawned, so objects created
	/// earlier keep their old handler.
	/// </summary>
	public void RegisterCollectableEvent (string objectSettingName, Action<Collider, CollectableObject> method)
	{
		int settingKey = GetCollectableSetting(objectSettingName);
		if (settingKey != -1)
		{
			if (allCollectableInformations.ContainsKey(settingKey))
			{
				allCollectableInformations[settingKey].myAction = method;
			}
		}
		else
		{
			Debug.LogError("Setting '" + objectSettingName + "' does NOT exist!!!");
		}
	}

	/// <summary>
	/// Linear scan returning the first matching key, or -1 when none matches.
	/// </summary>
	private int GetCollectableSetting (string settingName)
	{
		foreach (KeyValuePair<int, CollectableObjectSettings> item in allCollectableInformations)
		{
			if (item.Value.settingName == settingName)
			{
				return item.Key;
			}
		}
		return -1;
	}

	/// <summary>
	/// Runs once per peer. For every setting, it rebuilds the pool and objects from helperClass
	/// entries (position, ID, active flag, skin), skipping duplicate IDs. It then replays queued
	/// spawns before queued pickups, so a pickup of a just-queued object finds it in the
	/// dictionary.
	/// </summary>
	public void SetCollectableListFromServer ()
	{
		if (!isGloballyInitialized)
		{
			int total = -1;
			int collected = -1;
			// Handlers are registered again before objects are built, because each object copies
			// myAction at creation.
			RegisterAllCollectableEvents();
			foreach (KeyValuePair<int, CollectableObjectSettings> item in allCollectableInformations)
			{
				item.Value.isInitialized = false;
				item.Value.pool = new List<GameObject>();
				GameObject pref = Resources.Load<GameObject>(item.Value.prefab);
				Helpers.Pool(pref, null, ref item.Value.pool, 10);
				allCollectableInformations[item.Key].collectables = new Dictionary<int, CollectableObject>();

				foreach (KeyValuePair<int, CollectableObjectHelper> helper in item.Value.helperClass)
				{
					if (allCollectableInformations[item.Key].collectables.ContainsKey(helper.Value.mID))
					{
						Debug.LogError("CONTAINS KEY " + helper.Value.mID);
					}
					else
					{
						GameObject objTemp = Helpers.GetFromPool(Resources.Load<GameObject>(item.Value.prefab), null, ref item.Value.pool);
						CollectableObject colTemp = objTemp.GetComponent<CollectableObject>();
						Vector3 tempVector = new Vector3(helper.Value.x, helper.Value.y, helper.Value.z);
						colTemp.SetPositionReference(tempVector);
						objTemp.transform.position = tempVector;
						colTemp.ID = helper.Value.mID;
						colTemp.Active = helper.Value.mActive;
						colTemp.SetSkin(helper.Value.skinID, GetSkinFromID(item.Value, helper.Value.skinID));
						colTemp.myAction = allCollectableInformations[item.Key].myAction;
						allCollectableInformations[item.Key].collectables.Add(helper.Value.mID, colTemp);
					}
					// collected and total end up holding the last processed setting's counters;
					// they stay -1 when no setting has helper entries.
					collected = item.Value.collectedUnits;
					total = item.Value.totalUnits;
				}
				// helperClass is dropped after use, so it cannot be applied twice.
				item.Value.helperClass = null;

				if (item.Value.objectToAddAfterNetworkList != null)
				{
					foreach (KeyValuePair<int, string> newObj in item.Value.objectToAddAfterNetworkList)
					{
						int skinId;
						SetRandomSkin(item.Value, out skinId);
						SpawnLocal(item.Key, newObj.Value, newObj.Key, skinId);
						item.Value.totalUnits++;
					}
					item.Value.objectToAddAfterNetworkList = new Dictionary<int, string>();
				}
				if (item.Value.objectsPickedAfterNetworkList != null)
				{
					foreach (KeyValuePair<int, string> pickedObj in item.Value.objectsPickedAfterNetworkList)
					{
						CollectLocal(item.Key, pickedObj.Key, pickedObj.Value);
					}
					item.Value.objectsPickedAfterNetworkList = new Dictionary<int, string>();
				}
			}
			CallGameTrackerLabel(collected, total);
			isGloballyInitialized = true;
		}
	}

	/// <summary>
	/// Returns the setting's player tallies in ascending order of collected (3, 1, 2 become 1, 2,
	/// 3), or an empty list when nothing is tracked.
	/// </summary>
	private List<CollectableScoreManager> GetScoresForSettingID(int settingID)
	{
		Dictionary<string, CollectableScoreManager> temp = null;
		if (allPlayerCollectableTracker != null)
		{
			allPlayerCollectableTracker.TryGetValue(settingID, out temp);
		}
		List<CollectableScoreManager> tempList = new List<CollectableScoreManager>();
		if (temp != null)
		{
			foreach (KeyValuePair<string, CollectableScoreManager> item in temp)
			{
				tempList.Add(item.Value);
			}
		}
		tempList = tempList.OrderBy(o => o.collected).ToList();
		return tempList;
	}

	//register all events needed to track collected items
	private void RegisterAllCollectableEvents()
	{
		// Only the setting named "EggCollectable" gets a trigger handler.
		RegisterCollectableEvent("EggCollectable", EggHuntEvent);
	}

	// touch trigger event
	private void EggHuntEvent (Collider other, CollectableObject col)
	{
		//Action koji se dogadjira pri triggeru; EggHunt event - trigger handler!
		if (gManager.IsGameFinished)
		{
			return;
		}
		if (other.transform.tag == "Player")
		{
			if (other.GetComponent<NetworkView>().isMine == true)
			{
				if (server == null)
				{
					server = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<ServerControl>();
				}
				// The view ID string becomes the player key that tracking matches against
				// PlayerDataClass.networkViewID.
				CallItemCollected(col.InformationID, col.ID, other.GetComponent<NetworkView>().viewID.ToString());
			}
		}
	}

	public void CallSpawnNewCollectable (int key, string pos, int id, int skinID)
	{
		// RPCMode.All delivers the spawn to every peer, including the sender.
		netView.RPC("SpawnNewCollectableEveryone", RPCMode.All, key, pos, id, skinID);
	}
	[RPC]
	public void SpawnNewCollectableEveryone (int key, string pos, int id, int skinID)
	{
		SpawnNewObject(key, pos, id, skinID);
	}

	public void CallItemCollected (int key, int itemID, string playerViewID)
	{
		// Broadcast to all peers, so every tracker and object state applies the same pickup.
		netView.RPC("ItemCollectedRPC", RPCMode.All, key, itemID, playerViewID);
	}

	[RPC]
	public void ItemCollectedRPC (int key, int itemID, string playerViewID)
	{
		ItemCollected(key, itemID, playerViewID);
	}

	/// <summary>
	/// Per-bot state lives in the caller's variables, passed by ref. Once a destination is reached,
	/// a new random spawn point is chosen. Otherwise the destination counts as reached when the
	/// remaining distance is in [0, 0.5) on a complete path, and an invalid path triggers a new
	/// point. Non-AI players only update their camera audio.
	/// </summary>
	public void AICollectableBehaviourUpdate (ref bool isAI, ref bool destinationReached, ref Vector3 myDestinationPoint, ref NavMeshAgent agent, ref float distanceToDestination, ref CameraAudio cameraAudio)
	{
		if (isAI)
		{
			if (gManager.IsGameFinished)
			{
				return;
			}
			//control the destination of the nav agent
			if (destinationReached)
			{
				destinationReached = false;
				myDestinationPoint = GetRandomAIPosition();
				agent.SetDestination(myDestinationPoint);
			}
			else
			{
				distanceToDestination = agent.remainingDistance;
				if (distanceToDestination < 0.5f && distanceToDestination >= 0.0f && agent.pathStatus == NavMeshPathStatus.PathComplete)
				{
					destinationReached = true;
				}
				if (agent.pathStatus == NavMeshPathStatus.PathInvalid) // ADDITIONAL CONTROL!
				{
					myDestinationPoint = GetRandomAIPosition();
					agent.SetDestination(myDestinationPoint);
				}
			}
		}
		else
		{
			cameraAudio.WalkOrStop(true);
		}
	}

	/// <summary>
	/// Skipped when no GameManager was found.
	/// </summary>
	private void CallGameTrackerLabel (int collected, int total)
	{
		if (gManager != null)
		{
			gManager.UpdateEggLabelHelper(collected, total);
		}
	}
}
