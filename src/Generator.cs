/*
 * Builds and runs a race on the same object as CarsGameManager. Awake loads vehicle and item
 * prefabs and finds the scene's start positions and item containers. A Start press schedules
 * RaceSetup 1.5 s later, which spawns the player and AI cars, shows the map and starts three
 * coroutines: the countdown, leaderboard and finish tracking, and pickup spawning. GetFreeze,
 * GetOilSlip and GetMissileGameObject hand out pooled effect objects that callers place and
 * activate.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;

public class Generator : MonoBehaviour
{
	/// <summary>
	/// Set by the first Start press and cleared in StartRace, so clicks made during the 1.5 s delay
	/// do not schedule a second setup.
	/// </summary>
	private bool started;

	private CarsGameManager gManager;
	private CarsAudioManager audioManager;
	private PointsController pointsController;
	private MapCars mapCars;

	/// <summary>
	/// Public so that vehicles and effects can reach shared prefabs and parent containers through
	/// this component.
	/// </summary>
	[HideInInspector] public Transform FreezeItems, OilSlipItems, MissileItems, FireTrails, OilTrails, PickUpItems;
	[HideInInspector] public Material OilSlipMat;
	[HideInInspector] public GameObject PickUpItem, OilPrefab, FreezePrefab, MissilePrefab, TeslaEmitter;
	private GameObject[] VehiclePrefabs;
	private List<Transform> StartPositions;
	private GameObject PlayerPrefab;

	[HideInInspector] public VehicleController Player;
	[HideInInspector] public List<VehicleController> PlayersList = new List<VehicleController>();
	private List<PickUpItems> PickUpItemsList = new List<PickUpItems>();
	[HideInInspector] public List<Freeze> FreezeItemsList = new List<Freeze> ();
	[HideInInspector] public List<OilSlip> OilSlipItemsList = new List<OilSlip> ();
	[HideInInspector] public List<Missile> MissileItemsList = new List<Missile> ();

	private void Awake () 
	{
		Init();
	}

	private void Init ()
	{
		gManager = GetComponent<CarsGameManager>();
		audioManager = GetComponent<CarsAudioManager>();
		mapCars = GetComponent<MapCars>();
		pointsController = FindObjectOfType<PointsController>();

		// The tagged container's children are taken in hierarchy order: the first becomes the
		// player's grid slot and each later one gets an AI car.
		GameObject positionContainer = GameObject.FindGameObjectWithTag("StartPosition");

		if(StartPositions == null)
		{
			StartPositions = new List<Transform>();
		}

		foreach(Transform child in positionContainer.transform)
		{
			StartPositions.Add(child);
		}

		// Every GameObject under Resources/CarsMod/Vehicles is a candidate; the player's car is
		// picked by name and AI cars at random.
		VehiclePrefabs = Resources.LoadAll ("CarsMod/Vehicles", typeof(GameObject)).Cast<GameObject> ().ToArray ();
		OilSlipMat = Resources.Load<Material> ("CarsMod/Materials/OilTrailMat");

		PickUpItem = Resources.Load ("CarsMod/Prefabs/PickUpItem", typeof(GameObject)) as GameObject;
		OilPrefab = Resources.Load ("CarsMod/Prefabs/Oil", typeof(GameObject)) as GameObject;
		FreezePrefab = Resources.Load ("CarsMod/Prefabs/Freeze", typeof(GameObject)) as GameObject;
		TeslaEmitter = Resources.Load ("CarsMod/Prefabs/TeslaEmitter", typeof(GameObject)) as GameObject;
		MissilePrefab = Resources.Load ("CarsMod/Prefabs/Missile", typeof(GameObject)) as GameObject;

		FireTrails = GameObject.Find("FireTrails").transform;
		OilTrails = GameObject.Find("OilTrails").transform;
		PickUpItems = GameObject.Find("PickUpItems").transform;
		FreezeItems = GameObject.Find("FreezeItems").transform;
		OilSlipItems = GameObject.Find("OilSlipItems").transform;
		MissileItems = GameObject.Find("MissileItems").transform;
	}

	//this is connected to Play Game Button
	public void GeneratorStartRace ()
	{
		// gManager is normally set in Init from the same object; this finds it in the scene if
		// that lookup returned nothing.
		if(!gManager)
		{
			gManager = FindObjectOfType<CarsGameManager>();
		}

		if(!started)
		{
			audioManager.PlayEffect("startEngine");
			Invoke("RaceSetup", 1.5f);
			started = true;
		}
	}

	//this will spawn the Player and the AI players and call the StartRace() method
	private void RaceSetup ()
	{		
		SpawnPlayer();
		SpawnAiPlayers();

		mapCars.ShowMap();
		StartRace();
	}

	private void SpawnPlayer ()
	{
		string carName = ChooseCar();
		PlayerPrefab = VehiclePrefabs.FirstOrDefault(n => n.name == carName);

		// PlayerPrefab is overwritten with the spawned instance, so after this it refers to the
		// player's car in the scene and no longer to the prefab.
		PlayerPrefab = Instantiate(PlayerPrefab, StartPositions[0].position, StartPositions[0].rotation) as GameObject;
		Player = PlayerPrefab.GetComponent<VehicleController>();
		PlayersList.Add(Player);
		Player.Ai = false;
	}

	public void SpawnAiPlayers ()
	{
		// Starts at 1 because slot 0 belongs to the player; AI cars may repeat, including the
		// player's model.
		for (int i = 1; i < StartPositions.Count; i++) 
		{
			GameObject go = Instantiate(VehiclePrefabs[Random.Range(0, VehiclePrefabs.Length)], StartPositions[i].position, StartPositions[i].rotation) as GameObject;
			VehicleController vehicle = go.GetComponentInChildren<VehicleController>();
			PlayersList.Add(vehicle);
			vehicle.Ai = true;
		}
	}

	public void ResetToLastPositionPlayer ()
	{
		audioManager.PlayEffect("buttonClick");

		if(Player)
		{
			Player.ResetToLastPosition ();
		}
	}

	/// <summary>
	/// Tesla emitters are set up before the coroutines begin, and cars only move once Race sets
	/// RaceStarted.
	/// </summary>
	public void StartRace ()
	{
		for (int i = 0; i < PlayersList.Count; i++) 
		{
			PlayersList[i].SetupTeslaEmitters();
		}

		StartCoroutine("Race");
		StartCoroutine("CheckPointRace");
		StartCoroutine("SetupPickUpItems");

		started = false;
	}

	/// <summary>
	/// Calls SetupBeforeRace, which switches the UI to the HUD, and maps the 1-based slot to a
	/// vehicle prefab name and a HUD tint.
	/// </summary>
	public string ChooseCar ()
	{
		string carHolder =  string.Empty;

		int positionOfSelectedCar = gManager.SetupBeforeRace();

		switch (positionOfSelectedCar) 
		{
			case 1:
				carHolder = "Yellow";
				gManager.ChangeUiColor (Color.yellow);
				break;
			case 2:
				carHolder = "Red";
				gManager.ChangeUiColor (Color.red);
				break;
			case 3:
				carHolder = "Blue";
				gManager.ChangeUiColor (Color.cyan);
				break;
			case 4:
				carHolder = "Black";
				gManager.ChangeUiColor (Color.white);
				break;
			default:
				break;
		}

		return carHolder; 
	}

	/// <summary>
	/// Every 40 seconds, spawns three pickups for the rest of the scene. Each one reuses the first
	/// inactive pooled item and calls its SetupPickUpItems; only when none is free is a new one
	/// instantiated at a random track corner and placed under the PickUpItems container.
	/// </summary>
	private IEnumerator SetupPickUpItems ()
	{
		while(true)
		{
			for (int i = 0; i < 3; i++) 
			{
				// pos is used only when a new item is instantiated; Random.Range on ints excludes
				// the upper bound, so the last corner is never chosen.
				int pos = Random.Range(0, pointsController.corners.Count - 1);
				GameObject Item = null;
				bool hasItem = false;
				
				if(PickUpItemsList.Count > 0) //get from pool
				{
					for (int j = 0; j < PickUpItemsList.Count; j++) 
					{
						if(!PickUpItemsList[j].gameObject.activeSelf)
						{
							PickUpItemsList[j].gameObject.SetActive(true);
							PickUpItemsList[j].SetupPickUpItems ();
							hasItem = true;
							break;
						}
					}
				}

				if(!hasItem) // add to pool
				{
					Item = Instantiate(PickUpItem, pointsController.corners[pos].transform.position, pointsController.corners[pos].transform.rotation) as GameObject;
					PickUpItemsList.Add(Item.GetComponent<PickUpItems> ());
					Item.transform.SetParent (PickUpItems);
				}
			}

			yield return new WaitForSeconds(40);
		}
	}

	public void UseBoost ()
	{
		Player.UseBoost();
	}

	/// <summary>
	/// Counts down from START_RACE_DELAY, one number per second, shows "GO!", and 0.3 s later lets
	/// every car race before clearing the label.
	/// </summary>
	private IEnumerator Race ()
	{
		int startTimer = Constants.START_RACE_DELAY;

		audioManager.PlayEffect("countDownClip");

		while (startTimer > 0) 
		{
			gManager.lblNotification.text = startTimer.ToString ();
			yield return new WaitForSeconds(1);
			startTimer--;
		}

		gManager.lblNotification.text = "GO!";

		yield return new WaitForSeconds(0.3f);

		foreach (VehicleController vehicle in PlayersList) 
		{
			vehicle.RaceStarted = true;
		}

		gManager.lblNotification.text = string.Empty;
	}

	/// <summary>
	/// Every 0.5 s, ranks cars by their Position in descending order and writes each car's 1-based
	/// PositionOnLB. It ends the race once three cars have finished or the player has.
	/// </summary>
	private IEnumerator CheckPointRace () 
	{
		bool isFinished = false;

		while (!isFinished) 
		{
			yield return new WaitForSeconds(0.5f);

			// Reassigning the sorted list also reorders PlayersList for other readers, so after
			// the first pass its order is race order and no longer spawn order.
			PlayersList = PlayersList.OrderByDescending <VehicleController, int>(p => p.Position).ToList();

			int playersFinished = 0;

			for (int i = 0; i < PlayersList.Count; i++) 
			{
				PlayersList[i].PositionOnLB = i + 1;

				if(PlayersList[i].Finished)
				   playersFinished ++;

			}

			if(playersFinished >= 3 || Player.Finished)
			{
				for (int i = 0; i < PlayersList.Count; i++) 
				{
					// Every car is marked finished and stopped, including ones still racing, so
					// their places are frozen at this moment's ranking.
					PlayersList[i].Finished = true;
					PlayersList[i].RaceStarted = false;
				}

				gManager.RaceFinished(Player.PositionOnLB);
				mapCars.Show = false;
				// Handing the player's car to AI keeps it driving after the race ends.
				Player.Ai = true;

				isFinished = true;
			}
		}
	}

	/// <summary>
	/// Returns the first inactive pooled freeze object, detached from its parent, or instantiates a
	/// new one and adds it to the pool. A reused object comes back still inactive, so the caller
	/// must position and activate it.
	/// </summary>
	public GameObject GetFreezeGameObject()
	{
		GameObject freeze = null;
		bool hasItem = false;
		
		if(FreezeItemsList.Count > 0)  //get from pool
		{
			for (int i = 0; i < FreezeItemsList.Count; i++) 
			{
				if(!FreezeItemsList[i].gameObject.activeSelf)
				{
					freeze = FreezeItemsList[i].gameObject;
					freeze.transform.SetParent(null);
					hasItem = true;
					break;
				}
			}
		}
		
		if(!hasItem) //add to pool
		{
			freeze = Instantiate (FreezePrefab);
			FreezeItemsList.Add (freeze.GetComponent<Freeze> ());
		}

		return freeze;
	}

	/// <summary>
	/// Same pooling as GetFreezeGameObject, using the oil slip pool and prefab.
	/// </summary>
	public GameObject GetOilSlipGameObject()
	{
		GameObject oilSlip = null;
		bool hasItem = false;
		
		if(OilSlipItemsList.Count > 0)  //get from pool
		{
			for (int i = 0; i < OilSlipItemsList.Count; i++) 
			{
				if(!OilSlipItemsList[i].gameObject.activeSelf)
				{
					oilSlip = OilSlipItemsList[i].gameObject;
					oilSlip.transform.SetParent(null);
					hasItem = true;
					break;
				}
			}
		}
		
		if(!hasItem) //add to pool
		{
			oilSlip = Instantiate (OilPrefab);
			OilSlipItemsList.Add (oilSlip.GetComponent<OilSlip> ());
		}
 
		return oilSlip;
	}

	/// <summary>
	/// Same pooling as GetFreezeGameObject, using the missile pool and prefab.
	/// </summary>
	public GameObject GetMissileGameObject ()
	{
		GameObject missile = null;
		bool hasItem = false;
		
		if(MissileItemsList.Count > 0)  //get from pool
		{
			for (int i = 0; i < MissileItemsList.Count; i++) 
			{
				if(!MissileItemsList[i].gameObject.activeSelf)
				{
					missile = MissileItemsList[i].gameObject;
					missile.transform.SetParent(null);
					hasItem = true;
					break;
				}
			}
		}
		
		if(!hasItem) //add to pool
		{
			missile = Instantiate (MissilePrefab);
			MissileItemsList.Add (missile.GetComponent<Missile> ());
		}

		return missile;
	}
}
