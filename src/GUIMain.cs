/*
 * Draws an immediate-mode lobby with Unity's Network and MasterServer APIs. The main screen leads
 * to a global room list or a password screen; both request a host list under a game type, either
 * multiplayerWorldID or the typed password, and wait 2.5 seconds for an Invoke callback to copy
 * the results and set roomDelayPassed, which gates the room buttons. Choosing a room connects to
 * it, while creating one starts a server, registers it under that game type and hands over to
 * GameManager.SetupMultiplayerGame. A disconnect reloads the current level and returns to the main
 * screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Selrivio.Boards;

public class GUIMain : MonoBehaviour
{
    private enum GameState 
    { 
        main, rooms, game, mainLocal 
    }

    private string playerName = "imeIgraca";
    private int tableNumber = 1;
    /// <summary>
    /// The default text doubles as the check in the find room button, and the typed password
    /// becomes the master server game type, so only hosts registered under the same password are
    /// listed.
    /// </summary>
    private string localRoomPassword = "enter password";

    private string lblEnterPassword = "enter password tofind team mate's";

    ArrayList roomsOnThatWorld;
    ArrayList roomsOnPasswordWorld;

    /// <summary>
    /// Start replaces these: a 1920-pixel-wide screen gives buttons 640 wide and 128 high.
    /// </summary>
    private int buttonWidth = 100;   
    private int buttonHeight = 50;

    private object worldIDObject;
    private string multiplayerWorldID = "BlockShooter3d";

    bool drawPlayerNameTextField;

    /// <summary>
    /// False until the delayed list callback runs, which hides the room buttons; reset on entering
    /// a list screen and on disconnect.
    /// </summary>
    bool roomDelayPassed;

    private static GUIMain instance;

    GameState gameState;

    void Awake()
    {
        // A second copy, for example from a later scene load, destroys itself so the persisted
        // instance keeps its state.
        if (instance != null && instance != this)
        {
            Destroy(transform.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(transform.gameObject);
    }

    void Start()
    {
        // GetString returns an empty string for a missing key, so the default text stays on first
        // run.
        if (PlayerPrefs.GetString("localRoomPassword") != string.Empty)
            localRoomPassword = PlayerPrefs.GetString("localRoomPassword");

        buttonWidth = Screen.width / 3;
        buttonHeight = buttonWidth / 5;

        gameState = GameState.main;
    }

    void Update()
    {
    }

    void OnGUI()
    {
        switch (gameState)
        {
            case GameState.main:
                if (GUI.Button(new Rect(Screen.width / 3, 30, buttonWidth, buttonHeight), "tabla 1 Global"))
                {
                    roomDelayPassed = false;
                    tableNumber = 1;
                    GetActiveRooms();
                    gameState = GameState.rooms;
                }
                if (GUI.Button(new Rect(Screen.width / 3, 30 + 30 + buttonHeight, buttonWidth, buttonHeight), "tabla 1 Local"))
                {
                    roomDelayPassed = false;
                    tableNumber = 1;
                    gameState = GameState.mainLocal;
                }           
                break;
            case GameState.rooms:
                if (roomDelayPassed)
                {
                    if (roomsOnThatWorld != null)
                    {
                        int rNew = 0;
                        // rNew starts at 1, so with buttonHeight 128 the rooms sit at y 158, 286
                        // and so on, below the top row.
                        foreach (HostData room in roomsOnThatWorld)
                        {
                            rNew++;
                            if (GUI.Button(new Rect(Screen.width / 3, 30 + (buttonHeight * rNew), buttonWidth, buttonHeight), room.gameName.ToString()))
                            {
                                Constants.GAMESTATE = 2;
                                gameState = GameState.game;
                                // The bracketed list, shaped like [ip:port ip:port ], is only
                                // logged; Connect uses the HostData itself.
                                string ips = "[";
                                foreach (string ip in room.ip)
                                    ips = ips + ip + ":" + room.port + " ";
                                ips += "]";
                                Debug.Log(ips);
                                PlayerPrefs.SetString("playerName", playerName);
                                Network.Connect(room);
                            }

                        }
                    }



                    GUI.skin.textField.alignment = TextAnchor.MiddleCenter;
                    GUI.skin.textField.name = "playerNameTextF";
                    // The third argument caps the name at 40 characters.
                    playerName = GUI.TextField(new Rect(Screen.width - 150, 30 + 30 + buttonHeight, 150, buttonHeight), playerName, 40);
                    if (GUI.Button(new Rect(Screen.width * 2 / 3, 30, buttonWidth, buttonHeight), "create"))
                    {
                        PlayerPrefs.SetString("playerName", playerName);
                        CreateMultiplayerWorld();
                        roomsOnThatWorld.Clear();
                        multiplayerWorldID = "tabla1";
                    } 
                }
                break;
            case GameState.mainLocal:

                GUI.Label(new Rect(Screen.width / 3, 30, buttonWidth, buttonHeight), "local main page");

                GUI.Label(new Rect(Screen.width / 6, 30 + 20, buttonWidth, buttonHeight), lblEnterPassword);
                GUI.skin.textField.alignment = TextAnchor.MiddleCenter;
                GUI.skin.textField.name = "passwordTextF";
                localRoomPassword = GUI.TextField(new Rect(Screen.width / 6, 30 + 35, 150, buttonHeight), localRoomPassword);
                if (GUI.Button(new Rect(Screen.width / 6 + buttonWidth, 30 + 20, buttonWidth, buttonHeight), "find room"))
                {
                    // An unchanged default counts as no password, and only the label text changes.
                    if (localRoomPassword != "enter password")
                    {
                        GetActiveRoomsLocal();
                    }
                    else
                        lblEnterPassword = "you must enter password";
                }
                if (roomDelayPassed)
                {
                    // Reads roomsOnPasswordWorld, which AutoUpdateListLocal filled before clearing
                    // the master server list.
                    if (roomsOnPasswordWorld != null && roomsOnPasswordWorld.Count != 0)
                    {
                        // ToArray with typeof(HostData) gives a typed array that the loop walks,
                        // numbering buttons from 1 as in the global list.
                        HostData[] hostDataBox = (HostData[])roomsOnPasswordWorld.ToArray(typeof(HostData));
                        int counter = 0;
                        foreach (HostData hd in hostDataBox)
                        {
                            counter++;
                            if (GUI.Button(new Rect(Screen.width / 3, 30 + (buttonHeight * counter), buttonWidth, buttonHeight), hd.gameName.ToString()))
                            {
                                Constants.GAMESTATE = 2;
                                gameState = GameState.game;
                                PlayerPrefs.SetString("localRoomPassword", localRoomPassword);
                                Network.Connect(hd);
                            }

                        }
                    }
                    else
                    {
                        // The create button appears only when the search under this password found
                        // no host.
                        if (GUI.Button(new Rect(Screen.width * 2 / 3, 30, buttonWidth, buttonHeight), "create"))
                        {
                            PlayerPrefs.SetString("localRoomPassword", localRoomPassword);
                            CreatePasswordWorld();
                            multiplayerWorldID = "tabla1";

                        }
                    }
                }
                break;
        }
    }
    

    void GetActiveRooms()
    {
        MasterServer.RequestHostList(multiplayerWorldID);
        // RequestHostList answers asynchronously; the callback reads whatever arrived within 2.5
        // seconds, so a slower reply leaves the list empty.
        Invoke("AutoUpdateList", 2.5f);
    }

    void GetActiveRoomsLocal()
    {
        MasterServer.RequestHostList(localRoomPassword);
        Invoke("AutoUpdateListLocal", 2.5f);
    }

    void AutoUpdateList()
    {
        roomsOnThatWorld = new ArrayList();

        // ClearHostList empties the cached result so a later poll does not return these hosts
        // again.
        if (MasterServer.PollHostList().Length != 0)
        {
            foreach (HostData theRoom in MasterServer.PollHostList())
                roomsOnThatWorld.Add(theRoom);
            MasterServer.ClearHostList();
        }
        roomDelayPassed = true;
    }

    void AutoUpdateListLocal()
    {
        roomsOnPasswordWorld = new ArrayList();
        if (MasterServer.PollHostList().Length != 0)
        {
            foreach (HostData theRoom in MasterServer.PollHostList())
                roomsOnPasswordWorld.Add(theRoom);
            MasterServer.ClearHostList();
        }
        roomDelayPassed = true;
    }

    void CreateMultiplayerWorld()
    {
        Constants.GAMESTATE = 2;
        gameState = GameState.game;
        // Up to 5 connections on port 25002, with NAT punchthrough turned on when the machine has
        // no public address.
        Network.InitializeServer(5, 25002, !Network.HavePublicAddress());
        // Arguments are game type, a room name built from the player name, and a comment.
        MasterServer.RegisterHost(multiplayerWorldID, playerName + "'s room", "shooter 3d");
        // GameManager must sit on this same GameObject.
        StartCoroutine(SetupMultiplayerGame());
    }

    void CreatePasswordWorld()
    {
        Constants.GAMESTATE = 2;
        gameState = GameState.game;
        Network.InitializeServer(5, 25002, !Network.HavePublicAddress());
        MasterServer.RegisterHost(localRoomPassword, playerName + "'s room", "shooter 3d");
        StartCoroutine(SetupMultiplayerGame());
    }

    /// <summary>
    /// Unlike the create paths this starts no server, only the game setup.
    /// </summary>
    public void JoinMultiplayerWorld()
    {
        Constants.GAMESTATE = 2;
        gameState = GameState.game;
        StartCoroutine(SetupMultiplayerGame());
    }

    void OnDisconnectedFromServer()
    {
        gameState = GameState.main;
        roomDelayPassed = false;
        // Reloading the level resets the scene, while this persisted object keeps fields such as
        // playerName.
        Application.LoadLevel(Application.loadedLevel);
    }

    void OnPlayerDisconnected(NetworkPlayer networkPlayer)
    {
        // Removes the leaving player's buffered RPCs and destroys objects it instantiated over the
        // network.
        Network.RemoveRPCs(networkPlayer);
        Network.DestroyPlayerObjects(networkPlayer);
    }

    public IEnumerator SetupMultiplayerGame()
    {
        // GameManager.SetupMultiplayerGame runs synchronously on the first step of this coroutine.
        transform.GetComponent<GameManager>().SetupMultiplayerGame();
        yield return new WaitForSeconds(0.2f);
    }
}
