using UnityEngine;
using System.Collections;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// The network hub on the "ServerCore" object (tagged "ServerCore", next to PlayerDatabase and its
/// NetworkView). It is kept across scene loads. It creates and finds rooms through the master
/// server, joins them, starts the match in the loaded level, and relays the match messages of
/// GameManager to the other players. GameManager has no [RPC] methods, so the [RPC] methods here
/// receive the messages and hand them to the GameManager of this machine.
/// </summary>
public class ServerControl : MonoBehaviour
{
	public static ServerControl instance;

	/// <summary>True once TryToConnect has found that a network connection is possible.</summary>
	public bool canConnect;
	public int numberOfTries;
	/// <summary>Set by the level editor while it only lists the rooms of its multiplayer panel.</summary>
	public bool isForLevelEditorServerPreview;
	/// <summary>The match level's GameManager, found at run time; the menu scene holds none.</summary>
	[System.NonSerialized]
	public GameManager gameManager;

	private const int port = 25002;
	private const int maxTries = 10;

	private HostData hostData;          // the room this machine joins
	private string roomType = "Shooter"; // the type of the last room search, used when creating a room
	private int roomTable;
	private bool searchingLocal;
	private bool waitingForRooms;

	void Awake()
	{
		// The starting scene's ServerCore is kept; a copy in a later scene removes itself.
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		numberOfTries = 0;
		TryToConnect();
	}

	private GameManager Manager
	{
		get
		{
			if (gameManager == null)
			{
				gameManager = FindObjectOfType<GameManager>();
			}
			return gameManager;
		}
	}

	private NetworkView View
	{
		get { return GetComponent<NetworkView>(); }
	}

	#region Connection and rooms

	/// <summary>
	/// Sets canConnect. A client that is entering a room (gameManager set) waits for its connection,
	/// trying again every second up to maxTries, and then joins the match.
	/// </summary>
	public void TryToConnect()
	{
		numberOfTries++;
		canConnect = Application.internetReachability != NetworkReachability.NotReachable;

		bool joining = gameManager != null && !Network.isServer;
		if (canConnect && !joining)
		{
			return;
		}
		if (canConnect)
		{
			if (Network.isClient)
			{
				gameManager.JustEnteredRoomOnJoin();
				return;
			}
			if (Network.peerType == NetworkPeerType.Disconnected && hostData != null)
			{
				Network.Connect(hostData);
			}
		}

		if (numberOfTries < maxTries)
		{
			Invoke("TryToConnect", 1f);
		}
		else
		{
			Debug.LogError("Could not connect after " + numberOfTries + " tries.");
		}
	}

	/// <summary>Makes this machine the server of a room that every player can find by table.</summary>
	public void CreateRoomGlobal(string playerName, int maxPlayers, int table)
	{
		CreateRoom(RoomType(roomType), playerName, maxPlayers, table);
	}

	/// <summary>Makes this machine the server of a room found only with the same password.</summary>
	public void CreateRoomLocal(string password, string playerName, int maxPlayers, int table)
	{
		CreateRoom(RoomType("Local:" + password), playerName, maxPlayers, table);
	}

	/// <summary>
	/// Asks for the rooms of a type; the answer arrives in OnMasterServerEvent. In the level editor's
	/// preview every room of the type is listed, otherwise a room on this table is joined or, when
	/// there is none, the caller creates one.
	/// </summary>
	public void GetActiveRoomsGlobal(int table, string type)
	{
		roomType = type;
		roomTable = table;
		searchingLocal = false;
		waitingForRooms = true;
		MasterServer.RequestHostList(RoomType(type));
	}

	/// <summary>Asks for the rooms made with this password; the menu lists them.</summary>
	public void GetActiveRoomsLocal(string password)
	{
		searchingLocal = true;
		waitingForRooms = true;
		MasterServer.RequestHostList(RoomType("Local:" + password));
	}

	/// <summary>Joins the room: connects to its server.</summary>
	public void SetHostData(HostData host)
	{
		hostData = host;
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			Network.Disconnect();
		}
		Network.Connect(host);
	}

	/// <summary>Shows the chat panel of the match HUD.</summary>
	public void ShowChat()
	{
		GameObject.Find("DF2Canvas_Game").transform.Find("pnlHud/Chat").gameObject.SetActive(true);
	}

	/// <summary>
	/// The room type carries the game mode and team or deathmatch, so only a room of the same kind is
	/// found. The room's comment is its table (map) number.
	/// </summary>
	private static string RoomType(string name)
	{
		return name + "|" + Constants.GAMEMODE + "|" + (Constants.DEATHMACH ? "DM" : "TDM");
	}

	private void CreateRoom(string type, string playerName, int maxPlayers, int table)
	{
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			Network.Disconnect();
		}
		// maxPlayers counts this player too.
		Network.InitializeServer(maxPlayers - 1, port, !Network.HavePublicAddress());
		MasterServer.RegisterHost(type, playerName + "'s room", table.ToString());
	}

	void OnMasterServerEvent(MasterServerEvent msEvent)
	{
		if (msEvent != MasterServerEvent.HostListReceived || !waitingForRooms)
		{
			return;
		}
		waitingForRooms = false;
		HostData[] hosts = MasterServer.PollHostList();
		MasterServer.ClearHostList();

		DfManager menu = FindObjectOfType<DfManager>();
		if (searchingLocal)
		{
			foreach (HostData host in hosts)
			{
				menu.AddRoomToListLocal(host);
			}
			return;
		}

		GameLevelEditor editor = FindObjectOfType<GameLevelEditor>();
		if (editor != null && isForLevelEditorServerPreview)
		{
			editor.PopulateLevelEditorMultiplayer(hosts);
			return;
		}

		HostData room = hosts.FirstOrDefault(h => h.comment == roomTable.ToString() && h.connectedPlayers <= h.playerLimit);
		MenuManagerLightSaber lightSaberMenu = FindObjectOfType<MenuManagerLightSaber>();
		if (editor != null)
		{
			if (room != null) editor.JoinTeam(room);
			else editor.GameFromGlobalRooms();
		}
		else if (room != null)
		{
			SetHostData(room);
			if (menu != null) menu.StartLevel(roomTable);
			else if (lightSaberMenu != null) lightSaberMenu.StartLevel(roomTable);
		}
		else
		{
			if (menu != null) menu.TeamFromGlobalRooms();
			else if (lightSaberMenu != null) lightSaberMenu.TeamFromGlobalRooms();
		}
	}

	/// <summary>In a match level loaded from the menu, the server starts the match and a client joins it.</summary>
	void OnLevelWasLoaded(int level)
	{
		if (instance != this || Constants.IS_SINGLE_PLAYER || Network.peerType == NetworkPeerType.Disconnected)
		{
			return;
		}
		StartCoroutine(EnterLoadedMatch());
	}

	private IEnumerator EnterLoadedMatch()
	{
		// The level's GameManager runs its Start first.
		yield return null;
		gameManager = FindObjectOfType<GameManager>();
		if (gameManager == null)
		{
			yield break;
		}
		if (Network.isServer)
		{
			gameManager.InitializeServer();
		}
		else
		{
			numberOfTries = 0;
			TryToConnect();
		}
	}

	#endregion

	#region Match relays

	public void StopGameServer()
	{
		View.RPC("StopGameOverNetwork", RPCMode.Others);
	}

	public void RestartDMGameOverNetworkServer()
	{
		View.RPC("RestartDMGameOverNetwork", RPCMode.Others);
	}

	/// <summary>A client asks the server for the round time.</summary>
	public void GetServerTime()
	{
		View.RPC("AskServerForTime", RPCMode.Server, Network.player);
	}

	public void SendMessageToOthersServer(string message)
	{
		View.RPC("SendMessageToOthers", RPCMode.Others, message);
	}

	public void StartCicleServer(bool isSunrise)
	{
		View.RPC("CicleCoroutine", RPCMode.All, isSunrise);
	}

	/// <summary>A client that joins asks the server for the supplements lying in the level.</summary>
	public void GetAllActiveSupplements()
	{
		if (Network.isServer)
		{
			return;
		}
		View.RPC("AskServerForSupplements", RPCMode.Server, Network.player);
	}

	public void CallTurnSupplementOverNetwork(int id)
	{
		View.RPC("TurnOffSupplementOverNetwork", RPCMode.All, id);
	}

	public void CallGameManagerLoot(string id, string parentViewID)
	{
		View.RPC("AttachLootToPlayerWhoPicked", RPCMode.All, id, parentViewID);
	}

	public void CallAssasinSpecialToOthers(string id, bool active)
	{
		View.RPC("AssasinSpecialOverNetwork", RPCMode.Others, id, active);
	}

	public void CallRPCSetSeeker(string seekerViewID, float time, string seekerName)
	{
		View.RPC("SetSeeker", RPCMode.All, seekerViewID, time, seekerName);
	}

	/// <summary>A hide-and-seek or egg-hunt client asks the server for the round time.</summary>
	public void AskServerForTimeHnS()
	{
		View.RPC("GiveTimeHnS", RPCMode.Server, Network.player);
	}

	public void CallShowWinScreen(string winner)
	{
		View.RPC("ShowWinScreen", RPCMode.All, winner);
	}

	[RPC]
	void StopGameOverNetwork()
	{
		Manager.StopGameOverNetwork();
	}

	[RPC]
	void RestartDMGameOverNetwork()
	{
		Manager.RestartDMGameOverNetwork();
	}

	[RPC]
	void AskServerForTime(NetworkPlayer asker)
	{
		View.RPC("ReceiveServerTime", asker, Manager.tdmTimer);
	}

	[RPC]
	void ReceiveServerTime(float time)
	{
		Manager.tdmTimer = time;
		Manager.StartMyTDMTimer();
	}

	[RPC]
	void SendMessageToOthers(string message)
	{
		Manager.SendMessageToOthers(message);
	}

	[RPC]
	void CicleCoroutine(bool isSunrise)
	{
		Manager.CicleCoroutine(isSunrise);
	}

	[RPC]
	void AskServerForSupplements(NetworkPlayer asker)
	{
		View.RPC("ReciveAllActiveSupplements", asker, JsonConvert.SerializeObject(Manager.allSupplementsDroppedEver));
	}

	[RPC]
	void ReciveAllActiveSupplements(string response)
	{
		Manager.ReciveAllActiveSupplements(response);
	}

	[RPC]
	void TurnOffSupplementOverNetwork(int id)
	{
		Manager.TurnOffSupplementOverNetwork(id);
	}

	[RPC]
	void AttachLootToPlayerWhoPicked(string id, string parentViewID)
	{
		Manager.AttachLootToPlayerWhoPicked(id, parentViewID);
	}

	[RPC]
	void AssasinSpecialOverNetwork(string id, bool active)
	{
		Manager.AssasinSpecialOverNetwork(id, active);
	}

	/// <summary>Every player's hide-and-seek controller learns the seeker and the round time.</summary>
	[RPC]
	void SetSeeker(string seekerViewID, float time, string seekerName)
	{
		foreach (MecanimControllerAnimBasedHnS controller in FindObjectsOfType<MecanimControllerAnimBasedHnS>())
		{
			controller.SetSeekerFromServer(seekerViewID, time, seekerName);
		}
	}

	[RPC]
	void GiveTimeHnS(NetworkPlayer asker)
	{
		View.RPC("ReceiveTimeHnS", asker, Manager.tdmTimer, Manager.timerRunning);
	}

	[RPC]
	void ReceiveTimeHnS(float time, bool running)
	{
		Manager.tdmTimer = time;
		Manager.timerRunning = running;
	}

	/// <summary>The round is over: the winning side ("Hider" or "Seeker") is shown with the score panel.</summary>
	[RPC]
	void ShowWinScreen(string winner)
	{
		Manager.IsGameFinished = true;
		Manager.ChickNotification(winner + "s won!", false, false, false);
		Manager.OpenDeathMatchPanel();
	}

	#endregion
}
