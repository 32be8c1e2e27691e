/*
 * Keeps a roster of human, AI and monster entries for a networked Unity match and keeps each
 * peer's copy in step through legacy NetworkView RPCs. Public methods broadcast RPCs, and the
 * [RPC] handlers add, edit, move or remove entries in PlayerList and monsterList, then notify
 * GameManager. Because those handlers call into gManager, it must be assigned, or findable by tag,
 * before they run. A joining client asks the server for a snapshot: the server turns both lists
 * into JSON, sends it in chunks, and the client rebuilds it and merges the entries. Entries are
 * matched either by network player number or by network view ID string, depending on the
 * operation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;


//class for single instace of a player
//each player will host this data
//on their instace
//after its done, it will send it to the server.
public class PlayerDataClass
{
    /// <summary>
    /// Holds the integer parsed from NetworkPlayer.ToString(). AI entries added from one machine
    /// share the host's number, so it is not unique per entry.
    /// </summary>
    public int networkPlayer; //player id
    public int idCharacter; //character ID because of multiple

    /// <summary>
    /// Used as a filter: true entries are returned by GetAllNotMonsters, and false ones by the
    /// monster getters and as the trigger for trophy info buttons.
    /// </summary>
    public bool isCharacter; //is this object playable it shoudl be ture

    /// <summary>
    /// Chooses which list SetDataLocaly searches and adds to. It is set to true when
    /// RemoveMonsterLocally moves an entry into monsterList.
    /// </summary>
    public bool isDestroyed; //if it not playable, placeholder to determine if object is to be removed

    /// <summary>
    /// Stays null for entries created by AddPlayerToList until UpdatePlayerOverNet fills it in.
    /// Most lookups compare against this string.
    /// </summary>
    public string networkViewID; //player networkview ID that will be used to assign RPC

    public string playerName; //String with player name

    /// <summary>
    /// Backing field for playerKills. Writing it directly skips the avarageScore recompute that the
    /// property setter does.
    /// </summary>
    public int _playerKills; //how many kills did he had and make sure to add him to the team

    public int _playerAssists;

    public int _playerDead;

    public int playerTeam; //number for player team

    public int skinID; //All skins that are availible at the shop should have its ID

    public int playerScore; //when taking score into account i.e. Assaults mode player score stats

    public bool isAI; //determine if AI or not

    /// <summary>
    /// Derived only from kills and deaths by SetAvarageScore. Nothing else writes it, so it is
    /// always in step with the last kill or death assignment.
    /// </summary>
    public double avarageScore;

    public string playerRank;

    public int killsInARow; //kills in a row for hunters will result in some special power

    public int eggsFound;
    public int playerFound;

    /// <summary>
    /// The setter refreshes avarageScore. ResetKills and IncreseMyKills therefore update the
    /// average as a side effect.
    /// </summary>
    public int playerKills
    {
        get { return _playerKills; }
        set
        {
            _playerKills = value;
           
            //coud be more effecient...
            SetAvarageScore();
        }
    }
    /// <summary>
    /// Unlike kills and deaths, assists never feed into avarageScore.
    /// </summary>
    public int playerAssists
    {
        get { return _playerAssists; }
        set
        {
            _playerAssists = value;            
        }
    }
    /// <summary>
    /// Also refreshes avarageScore, so after ResetKills zeroes kills and deaths the average is back
    /// to 0.
    /// </summary>
    public int playerDead
    {
        get { return _playerDead; }
        set
        {
            _playerDead = value;
            SetAvarageScore();
        }
    }


    //copy data constructor
    public PlayerDataClass Constructor()
    {
        // Return a new PlayerData instance.
        return new PlayerDataClass
        {
            networkPlayer = networkPlayer,
            networkViewID = networkViewID,
            playerName = playerName,
            playerKills = playerKills,
            playerAssists = playerAssists,
            playerDead = playerDead,
            skinID = skinID,
            isAI = isAI,
            playerTeam = playerTeam,
            idCharacter = idCharacter,
            isCharacter = isCharacter,
            isDestroyed = isDestroyed,
            playerRank = playerRank,
            eggsFound = eggsFound,
            playerFound = playerFound
        };
    }

    /// <summary>
    /// Half the difference between kills and deaths. For example, 7 kills and 3 deaths give (7 - 3)
    /// / 2 = 2.0, and 1 kill with 4 deaths gives -1.5.
    /// </summary>
    private void SetAvarageScore()
    {
        avarageScore = (((double)_playerKills - (double)_playerDead) / 2d);
    }
}

//main Player Class for all players
public class PlayerDatabase : MonoBehaviour {

    /// <summary>
    /// Assigned lazily by whichever entry point runs first. The RPC handlers use it without a null
    /// check, except AddPlayerToList and AddAIPlayerToList, which look it up by tag.
    /// </summary>
    GameManager gManager;
    NetworkPlayer networkPlayer;
    string playerName;
    string myRank;

    //weapon position vriable to be moved for AI shooters
    GameObject weaponPoz;
    public string playerTeam;
    public int skinId;

    /// <summary>
    /// Live entries. Joins and snapshot entries with isDestroyed false go here, and most queries
    /// read only this list.
    /// </summary>
    public List<PlayerDataClass> PlayerList = new List<PlayerDataClass>();
    /// <summary>
    /// Entries moved out of play. A lookup by view ID in FindCharacter falls back to this list.
    /// </summary>
    public List<PlayerDataClass> monsterList = new List<PlayerDataClass>();
    private ArrayList players = new ArrayList();

    //join player data objects
    string jsonSplited = string.Empty;
	// Use this for initialization
	void Start () {
        
	}

    /// <summary>
    /// The view ID is sent as a string because the receiving handler matches it against
    /// PlayerDataClass.networkViewID.
    /// </summary>
    public void SetNameAndSkin(NetworkViewID netViewId, string playerName, int skinId, int characterID, bool isCharacter)
    {
        string _netviewId = netViewId.ToString();
        GetComponent<NetworkView>().RPC("EditPlayerListWithNameAndSkin", RPCMode.All, _netviewId, playerName, skinId, characterID, isCharacter); //Editing player list
    }

    /// <summary>
    /// Order matters. The server is asked for the existing roster first, then every peer is told to
    /// add this player, then the team display is refreshed locally.
    /// </summary>
    public void TellServerIJoined(GameManager gamMen, string myName, int myTeam, int mySkin, int idCharacter, bool isCharacter, string myrank) //to all others that player is here!
    {
        this.gManager = gamMen;
        // Shows the joining player's match timer.
        this.gManager.lblTime.gameObject.SetActive(true); //player timer
        SetAllData();
        GetComponent<NetworkView>().RPC("AddPlayerToList", RPCMode.All, Network.player, myName, myTeam, mySkin, idCharacter, isCharacter, myrank);
        gManager.SetTeamMembers();
    }

    /// <summary>
    /// Server-side setup. It starts the match timer, reads the local name and skin from
    /// PlayerPrefs, picks character data, and adds the server's own player to every peer's list
    /// with team Constants.TEAM_PLAYER.
    /// </summary>
    public void InitializeMeAsServer(GameManager gameMan)
    {
        gManager = gameMan;
        gManager.StartMyTDMTimer();
        playerName = PlayerPrefs.GetString("playerName");
        skinId = (PlayerPrefs.GetInt("AvatarSkin"));
        myRank = gameMan.GetRankFromPoints(Achivements.singleton.GetTotalAchivementPoints());
        Characters charsData = (Characters)Resources.Load("charactersData");
        CharacterData data;
        // Without MORE_CHARACTERS, a fixed entry of allCharacters is used regardless of the saved
        // skin.
        if (Constants.MORE_CHARACTERS)
        {
            data = charsData.GetCharDataById(skinId);
        }
        else
        {
            data = charsData.allCharacters[4];
        }
        GetComponent<NetworkView>().RPC("AddPlayerToList", RPCMode.All, Network.player, playerName, Constants.TEAM_PLAYER, skinId, data.ID, data.isCharacter, myRank);
        
    }


    /// <summary>
    /// Sends this machine's player number together with Helpers.NetViewID, so every peer can attach
    /// the view ID to the entry created at join time.
    /// </summary>
    public void UpdatePlayer()
    {
        int pl = int.Parse(Network.player.ToString());

        //finding item in player list...
        string tID = Helpers.NetViewID;
        GetComponent<NetworkView>().RPC("UpdatePlayerOverNet", RPCMode.All, pl, tID); //Editing player list
        
    }

    /// <summary>
    /// Sets the view ID only on entries of that player that do not have one yet, so a repeated call
    /// changes nothing and does not announce the arrival twice.
    /// </summary>
    [RPC]
    public void UpdatePlayerOverNet(int netPlayer, string netviewID)
    {
              foreach (PlayerDataClass player in this.PlayerList)
                {
                    if (netPlayer == player.networkPlayer && player.networkViewID == null)
                    {
                        player.networkViewID = netviewID;
                        gManager.PlayerArrived(netviewID);
                    }
                }
    }

    /// <summary>
    /// Registers an AI-controlled object. It broadcasts the local player number plus the object's
    /// own view ID, so several AI entries can share one host number while staying distinct.
    /// </summary>
    public void AIPlayer(GameManager gammanager, GameObject playerGO, string myName, int myTeam, int skinId, bool aiOrNot, int idChar, bool isChar, bool isMonster, string playerRank)
    {
        if (gManager == null)
        {
            gManager = gammanager;
        }
        GetComponent<NetworkView>().RPC("AddAIPlayerToList", RPCMode.All, Network.player, playerGO.GetComponent<NetworkView>().viewID, myName, myTeam, skinId, aiOrNot, idChar, isChar, isMonster, playerRank);
    }

    /// <summary>
    /// Broadcasts an RPC named AddMonsterToList with this machine's player number and the object's
    /// view ID and name.
    /// </summary>
    public void MonsterPlayer(GameManager gammanager, GameObject playerGO, string myName)
    {
        if (gManager == null)
        {
            gManager = gammanager;
        }
        GetComponent<NetworkView>().RPC("AddMonsterToList", RPCMode.All, Network.player, playerGO.GetComponent<NetworkView>().viewID, myName);
    }

    /// <summary>
    /// Unity calls this on the server when a client drops. The manager is found by the "manager"
    /// tag if needed, and the removal is broadcast to all peers.
    /// </summary>
    void OnPlayerDisconnected(NetworkPlayer netPlayer)
    {
        if (this.gManager == null)
        {
            this.gManager = GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>();
            //GETTING GAME MANAGER !!!
        }
        //Remove disconnected player from the list
        GetComponent<NetworkView>().RPC("RemovePlayerFromList", RPCMode.All, netPlayer);
    }

    /// <summary>
    /// Broadcasts ResetKills, which zeroes kills and deaths on every entry on every peer.
    /// </summary>
    public void ResetAllKills()
    {
        GetComponent<NetworkView>().RPC("ResetKills", RPCMode.All);
    }
    //ADD PLAYER TO LIST
    //the server will always handle this part.
    //Players WILL NOT BE ADDED here only when server connect.
    //So only the server will edit this
    #region Players
    [RPC]
    void AddPlayerToList(NetworkPlayer nPlayer, string myName, int myTeam, int mySkin, int idChar, bool isChar, string myRank)
    {
        //use class to store player data
        //this is pretty self explanatory
        //if you add new data for a player do it here
        //use arrays, multiple sets etc..

        PlayerDataClass PD = new PlayerDataClass();
        PD.networkPlayer = int.Parse(nPlayer.ToString());
        PD.playerName = myName;
        PD.playerTeam = myTeam;

        PD.idCharacter = idChar;
        PD.isCharacter = isChar;
        PD.playerRank = myRank;
        //player skin
        PD.skinID = mySkin;


        bool pExist = false; //do not add same player to the list (do not connect twice)
        int ctr = 0;
        // The counter is pushed to Count on a match so the loop exits. An empty list skips the
        // scan.
        if (this.PlayerList.Count > 0)
        {
            do
            {
                if (this.PlayerList[ctr].networkPlayer == PD.networkPlayer)
                {
                    pExist = true;
                    ctr = PlayerList.Count;
                }
                ctr++;
            } while (ctr < PlayerList.Count);
        }

        if (pExist == false)
        {
            this.PlayerList.Add(PD);
            // Falls back to the object tagged "ServerCore" when no manager has been assigned on
            // this peer yet.
            if (gManager == null)
            {
                this.gManager = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<GameManager>();
                //GETTING GAME MANAGER !!!
            }
            gManager.ServerAllowedJoin(nPlayer); //Only server does this
            //will always be overriden when needed. Used to display team avatars at the top of the game
            if (!Constants.DEATHMACH)
            {
                gManager.SetTeamMembers();
            }
        }

    }
    
    /// <summary>
    /// Local-only move of one entry from PlayerList to monsterList. PlayerDataClass has no Equals
    /// override, so Remove and Contains compare by reference, and a repeated call adds no
    /// duplicate.
    /// </summary>
    public void AddMonsterToList(PlayerDataClass pClass)
    {
        this.PlayerList.Remove(pClass);
        if (!this.monsterList.Contains(pClass))
        {
            this.monsterList.Add(pClass);
        }
    }

    void RevokeMonster(string netViewID)
    {
        
    }

    [RPC]
    void AddAIPlayerToList(
        NetworkPlayer nPlayer,
        NetworkViewID networkViewID,
        string myName,
        int myTeam,
        int mySkin,
        bool aiOrNot,
        int idChar,
        bool isChar,
        bool isMonster, string playerRank)
    {
        //use class to store player data
        //this is pretty self explanatory
        //if you add new data for a player do it here
        //use arrays, multiple sets etc..

        PlayerDataClass PD = new PlayerDataClass();
        PD.networkPlayer = int.Parse(nPlayer.ToString());
        PD.playerName = myName;
        PD.playerTeam = myTeam;
        PD.networkViewID = networkViewID.ToString();
        PD.skinID = mySkin;
        PD.isAI = aiOrNot;
        PD.idCharacter = idChar;
        PD.isCharacter = isChar;
        PD.playerRank = playerRank;

        bool pExist = false;
        if (this.PlayerList.Count > 0)
        {
            for (int i = 0; i < PlayerList.Count; i++)
            {
                if (this.PlayerList[i].networkViewID == PD.networkViewID)
                {
                    pExist = true;
                    i = PlayerList.Count;
                    break;
                }
            }
        }
        if (pExist == false)
        {
            this.PlayerList.Add(PD);
            if (gManager == null)
            {
                this.gManager = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<GameManager>();
                //GETTING GAME MANAGER !!!
            }
            gManager.ServerAllowedJoin(nPlayer); //Only server does this
            gManager.PlayerArrived(PD.networkViewID);
            if (!Constants.DEATHMACH)
            {
                gManager.SetTeamMembers();
            }
            // Monster entries also get trophy info buttons keyed by their character ID.
            if (isMonster)
            {
                gManager.MakeTrophyInfoButtons(PD.idCharacter);
            }
        }


    }

    [RPC]
    void RemovePlayerFromList(NetworkPlayer nPlayer)
    { 
        for ( int i = 0; i < PlayerList.Count; i++)
        {
           
            if (PlayerList[i].networkPlayer == int.Parse(nPlayer.ToString()))
            {
                
                PlayerList.RemoveAt(i);

                //removing from team
                gManager.SetTeamMembers();
            }
        }
        

    }
    #endregion

    #region update player local
    //EDIT PLAYER LIST TO RECORD NAME and SKIN
    //this must go here beacuse server must broadcast new player names
    //so new players nees to know all the others names
    [RPC]
    void EditPlayerListWithNameAndSkin(string nPlayerViewId, string pName, int skinID, int characterID, bool isCharacter)
    {
        for (int i = 0; i < PlayerList.Count; i++)
        {
            if (PlayerList[i].networkViewID == nPlayerViewId.ToString())
            {
                PlayerList[i].playerName = pName;
                PlayerList[i].skinID = skinID;
                PlayerList[i].idCharacter = characterID;
                PlayerList[i].isCharacter = isCharacter;
            }
        }
    }
    #endregion

    #region player list request
    //use this to get the The Big List! O.o
    public List<PlayerDataClass> GetAll()
    {
        return PlayerList;
    }

    /// <summary>
    /// Playable entries only, taken from the live list.
    /// </summary>
    public List<PlayerDataClass> GetAllNotMonsters()
    {
        List<PlayerDataClass> retPl = new List<PlayerDataClass>();

        foreach(PlayerDataClass pl in PlayerList)
        {
            if (pl.isCharacter)
            {
                retPl.Add(pl);
            }
        }

        return retPl;
    }
    
    /// <summary>
    /// Non-character entries that have already been moved into monsterList.
    /// </summary>
    public List<PlayerDataClass> GetAllMonstersForServer()
    {
        List<PlayerDataClass> retPl = new List<PlayerDataClass>();

        foreach (PlayerDataClass pl in monsterList)
        {
            if (!pl.isCharacter)
            {
                retPl.Add(pl);
            }
        }

        return retPl;
    }
    //set the correct team that wins the maych
    //returns correct team
    public int GetVinnerTeam()
    {
        
        int teamAKills = 0;
        int teamBKills = 0;
        for (int i = 0; i < PlayerList.Count; i++)
        {
            if (PlayerList[i].playerTeam == 1)
            {
                teamAKills += PlayerList[i].playerKills;
            }
            else if (PlayerList[i].playerTeam == 2)
            {
                teamBKills += PlayerList[i].playerKills;
            }
            
        }
        if (teamAKills >= teamBKills)
        {
            return 1;
        }
        else
        {
            return 2;
        }
    }

    /// <summary>
    /// Broadcasts a team change keyed by network player number, so every entry of that player, AI
    /// included, moves.
    /// </summary>
    public void ChangeTeam(int netPlayer, int atim)
    {
        GetComponent<NetworkView>().RPC("ChangeTeamMember", RPCMode.All, netPlayer, atim);
    }
    
    [RPC]
    void ChangeTeamMember(int whatPlayer, int pTeam)
    {
        for (int i = 0; i < PlayerList.Count; i++)
        {
            if (PlayerList[i].networkPlayer == whatPlayer)
            {
                PlayerList[i].playerTeam = pTeam;
            }
        }
        gManager.SetTeamMembers();
    }
    #endregion

    #region player data get
    //delete kills
    [RPC]
    void ResetKills()
    {
        // Uses the properties, so avarageScore is recomputed to 0 as well.
        for (int i = 0; i < PlayerList.Count; i++)
        {
            PlayerList[i].playerKills = 0;
            PlayerList[i].playerDead = 0;
        }
    }
    //call to get My kills
    public int GetMyKills()
    {
        int myNetPlayer = int.Parse(Network.player.ToString());
        for (int i = 0; i < PlayerList.Count; i++)
        {
            if (PlayerList[i].networkPlayer == myNetPlayer)
            {
                return PlayerList[i].playerKills;
            }
        }
        return 0;
    }

    //call to increse my kills
    public int IncreseMyKills()
    {
        int myNetPlayer = int.Parse(Network.player.ToString());
        for (int i = 0; i < PlayerList.Count; i++)
        {
            if (PlayerList[i].networkPlayer == myNetPlayer)
            {
                PlayerList[i].playerKills += 1;
                Debug.Log(PlayerList[i].playerName+" kills "+ PlayerList[i].playerKills);
            }
        }
        return 0;
    }

    //get the skinID of the requested player
    public PlayerDataClass GetSkinForSpecifiedPlayer(string networkViewId)
    {
        PlayerDataClass clPl = PlayerList.FirstOrDefault(g => g.networkViewID == networkViewId);
        return clPl;
    }
    #endregion

    #region set all data if connecting
    /// <summary>
    /// Sent only to the server. It carries this machine's NetworkPlayer, so the reply can be picked
    /// out by the right client.
    /// </summary>
    public void SetAllData()
    {
        GetComponent<NetworkView>().RPC("AskServerForData", RPCMode.Server, Network.player);
    }

    [RPC]
    void AskServerForData(NetworkPlayer netPlayer)
    {
        int i = 0;
        Dictionary<string, object> AllplayerData = new Dictionary<string, object>();

        foreach (PlayerDataClass player in this.PlayerList)
        {
            Dictionary<string, object> plData = new Dictionary<string, object>();

            plData.Add("networkPlayer", player.networkPlayer.ToString());
            plData.Add("networkViewID", player.networkViewID);
            plData.Add("playerName", player.playerName);
            plData.Add("playerKills", player.playerKills.ToString());
            plData.Add("playerDead", player.playerDead.ToString());
            plData.Add("playerTeam", player.playerTeam.ToString());
            plData.Add("skinID", player.skinID.ToString());
            plData.Add("playerScore", player.playerScore.ToString());
            plData.Add("isAI", player.isAI.ToString());
            plData.Add("idCharacter", player.idCharacter.ToString());
            plData.Add("isCharacter", player.isCharacter.ToString());
            plData.Add("isDestroyed", player.isDestroyed.ToString());
            plData.Add("playerRank", player.playerRank.ToString());


            AllplayerData.Add(i.ToString(), plData);
            i++;
        }


        foreach (PlayerDataClass player in this.monsterList)
        {
            Dictionary<string, object> plData = new Dictionary<string, object>();

            plData.Add("networkPlayer", player.networkPlayer.ToString());
            plData.Add("networkViewID", player.networkViewID);
            plData.Add("playerName", player.playerName);
            plData.Add("playerKills", player.playerKills.ToString());
            plData.Add("playerDead", player.playerDead.ToString());
            plData.Add("playerTeam", player.playerTeam.ToString());
            plData.Add("skinID", player.skinID.ToString());
            plData.Add("playerScore", player.playerScore.ToString());
            plData.Add("isAI", player.isAI.ToString());
            plData.Add("idCharacter", player.idCharacter.ToString());
            plData.Add("isCharacter", player.isCharacter.ToString());
            plData.Add("isDestroyed", player.isDestroyed.ToString());
            plData.Add("playerRank", player.playerRank.ToString());

            AllplayerData.Add(i.ToString(), plData);
            i++;
        }

        string jsonResult = MiniJSON.Json.Serialize(AllplayerData);
        int totalparts = 0;

        float maxSize = 4050; //might change
        float jsonSize = jsonResult.Length;
        if (jsonSize > 0)
        {
            // The JSON is split into chunks of at most 4050 characters. For example, 9000
            // characters give ceil(9000 / 4050) = 3 parts.
            totalparts = (int)Math.Ceiling(jsonSize / maxSize);
        }

            if (totalparts <= 1)
            {
                // A single chunk is sent with part 0, which tells the receiver to parse at once.
                GetComponent<NetworkView>().RPC("ReturnDataToPlayer", RPCMode.Others, netPlayer, jsonResult, 0);
            }
            else
            {
                string[] subsParts = new string[totalparts];
                for (int i1 = 0; i1 < totalparts; i1++)
                {
                    // Full-size chunks carry a countdown (3 then 2 in the 9000-character case).
                    // The last chunk takes the remaining 9000 - 2 * 4050 = 900 characters and is
                    // marked 0.
                    if (i1 < totalparts - 1)
                    {
                        subsParts[i1] = jsonResult.Substring((int)(i1 * maxSize), (int)maxSize);
                        GetComponent<NetworkView>().RPC("ReturnDataToPlayer", RPCMode.Others, netPlayer, subsParts[i1], totalparts - i1);
                    }
                    else
                    {
                        subsParts[i1] = jsonResult.Substring((int)(i1 * maxSize), (int)(jsonSize - i1 * maxSize));
                        GetComponent<NetworkView>().RPC("ReturnDataToPlayer", RPCMode.Others, netPlayer, subsParts[i1], 0);
                    }
                }
            }



    }

    //return the player data
    [RPC]
    void ReturnDataToPlayer(NetworkPlayer netPlayer, string serializedData, int part)
    {
        if (Network.player == netPlayer)
        {
            Debug.LogError("part " + part);
            jsonSplited += serializedData;
            if (part == 0)
            {
                try
                {
                    Dictionary<string, object> tmpData = (Dictionary<string, object>)MiniJSON.Json.Deserialize(jsonSplited);
                    foreach (string pl in tmpData.Keys)
                    {
                        Dictionary<string, object> playerSettings = (Dictionary<string, object>)tmpData[pl];
                        int netplayerData = 0;
                        string networkViewIDData = string.Empty;
                        string playerNameData = string.Empty;
                        int playerKillsData = 0;
                        int playerDeadData = 0;
                        int playerTeamData = 0;
                        int skinIDData = 0;
                        int playerScoreData = 0;
                        bool isAIData = false;
                        int idCharacter = 0;
                        // Defaults used when a key is missing. A missing isDestroyed counts as
                        // true, so such an entry is routed to monsterList.
                        bool isCharacter = true;
                        bool isDestroyed = true;
                        string rank = "";

                        if (playerSettings.ContainsKey("networkPlayer"))
                        {
                            netplayerData = int.Parse(playerSettings["networkPlayer"].ToString());
                        }
                        if (playerSettings.ContainsKey("networkViewID"))
                        {
                            // A null view ID is kept as null rather than turned into text.
                            networkViewIDData = playerSettings["networkViewID"] == null ? null : playerSettings["networkViewID"].ToString();
                        }
                        if (playerSettings.ContainsKey("playerName"))
                        {
                            playerNameData = playerSettings["playerName"].ToString();
                        }
                        if (playerSettings.ContainsKey("playerKills"))
                        {
                            playerKillsData = int.Parse(playerSettings["playerKills"].ToString());
                        }
                        if (playerSettings.ContainsKey("playerDead"))
                        {
                            playerDeadData = int.Parse(playerSettings["playerDead"].ToString());
                        }
                        if (playerSettings.ContainsKey("playerTeam"))
                        {
                            playerTeamData = int.Parse(playerSettings["playerTeam"].ToString());
                        }
                        if (playerSettings.ContainsKey("skinID"))
                        {
                            skinIDData = int.Parse(playerSettings["skinID"].ToString());
                        }
                        if (playerSettings.ContainsKey("playerScore"))
                        {
                            playerScoreData = int.Parse(playerSettings["playerScore"].ToString());
                        }
                        if (playerSettings.ContainsKey("isAI"))
                        {
                            isAIData = bool.Parse(playerSettings["isAI"].ToString());
                        }
                        if (playerSettings.ContainsKey("idCharacter"))
                        {
                            idCharacter = int.Parse(playerSettings["idCharacter"].ToString());
                        }
                        if (playerSettings.ContainsKey("isCharacter"))
                        {
                            isCharacter = bool.Parse(playerSettings["isCharacter"].ToString());
                        }
                        if (playerSettings.ContainsKey("isDestroyed"))
                        {
                            isDestroyed = bool.Parse(playerSettings["isDestroyed"].ToString());
                        }
                        if (playerSettings.ContainsKey("playerRank"))
                        {
                            rank = playerSettings["playerRank"].ToString();
                        }
                        // Merges each decoded entry into the local lists. The manager is told that
                        // the join data arrived only after all entries are in.
                        SetDataLocaly(
                            netplayerData, 
                            networkViewIDData, 
                            playerNameData, 
                            playerKillsData, 
                            playerDeadData, 
                            playerTeamData, 
                            skinIDData,
                            playerScoreData, 
                            isAIData, 
                            idCharacter, 
                            isCharacter,
                            isDestroyed, rank);
                    }
                    
                    gManager.DataReceivedFromServerOnJoin();
                }
                catch (Exception ex)
                {
                    Debug.LogError("Receiving data proble. " + ex);
                }
            }
           
        }
    }

    /// <summary>
    /// Upsert by view ID. isDestroyed chooses whether PlayerList or monsterList is searched and
    /// appended to. An existing entry is overwritten field by field, otherwise a new one is added.
    /// Kills and deaths go through the properties, so avarageScore follows.
    /// </summary>
    void SetDataLocaly(
        int netplayerData, 
        string networkViewIDData, 
        string playerNameData,
        int playerKillsData, 
        int playerDeadData, 
        int playerTeamData, 
        int skinIDData, 
        int playerScoreData, 
        bool isAIData, 
        int idCharacter,
        bool isCharacter,
        bool isDestroyed, string rank)
    {

        PlayerDataClass pl = null;
        if (!isDestroyed)
        {
            pl = PlayerList.FirstOrDefault(g => g.networkViewID == networkViewIDData);
        }
        else
        {
            pl = monsterList.FirstOrDefault(g => g.networkViewID == networkViewIDData);
        }

        if (pl != null)
        {
            
            pl.networkPlayer = netplayerData;
            pl.networkViewID = networkViewIDData;
            pl.playerName = playerNameData;
            pl.playerKills = playerKillsData;
            pl.playerDead = playerDeadData;
            pl.playerTeam = playerTeamData;
            pl.skinID = skinIDData;
            pl.playerScore = playerScoreData;
            pl.isAI = isAIData;
            pl.idCharacter = idCharacter;
            pl.isCharacter = isCharacter;
            pl.isDestroyed = isDestroyed;
            pl.playerRank = rank;
            
        }
        else
        {
            pl = new PlayerDataClass();
            pl.networkPlayer = netplayerData;
            pl.networkViewID = networkViewIDData;
            pl.playerName = playerNameData;
            pl.playerKills = playerKillsData;
            pl.playerDead = playerDeadData;
            pl.playerTeam = playerTeamData;
            pl.skinID = skinIDData;
            pl.playerScore = playerScoreData;
            pl.isAI = isAIData;
            pl.idCharacter = idCharacter;
            pl.isCharacter = isCharacter;
            pl.isDestroyed = isDestroyed;
            pl.playerRank = rank;

            if (!isDestroyed)
            {
                this.PlayerList.Add(pl);
            }
            else
            {
                monsterList.Add(pl);
            }
            
            
        }

        // Non-character entries, whether new or updated, get trophy info buttons.
        if(!pl.isCharacter)
        {
            gManager.MakeTrophyInfoButtons(pl.idCharacter);
        }

    }


    /// <summary>
    /// Collects the view IDs of every live entry with that player number, so a host's AI entries
    /// are included.
    /// </summary>
    public List<string> GetAllDiscPlayers(NetworkPlayer netPlayer)
    {
        int pl = int.Parse(netPlayer.ToString());
        List<string> plList = new List<string>();
        foreach (PlayerDataClass player in this.PlayerList)
        {
            if (player.networkPlayer == pl)
            {
                plList.Add(player.networkViewID);
            }
        }
        return plList;
    }

    #endregion


    //GET TEAM for player for bullet
    public int GetTeamForPlayer(string netView)
    {
        PlayerDataClass clPl = PlayerList.FirstOrDefault(g => g.networkViewID == netView);

        return clPl.playerTeam;
    }

    //GET ENEMY TEAM
    public List<string> GetEnemyTeamPlayers(string netView)
    {
        List<string> enemyTeam = new List<string>();
        int myTeam = GetTeamForPlayer(netView);
        for (int i = 0; i < PlayerList.Count; i++)
        {
            if (PlayerList[i].playerTeam != myTeam)
            {
                enemyTeam.Add(PlayerList[i].networkViewID);
            }
        }
        return enemyTeam;
    }


    /// <summary>
    /// Marks the matching live entry destroyed and moves it to monsterList, unless that list
    /// already holds it. Trophy buttons are removed for non-characters.
    /// </summary>
    void RemoveMonsterLocally(string netViewId)
    {
        for (int i = 0; i < PlayerList.Count; i++)
        {
            if (PlayerList[i].networkViewID == netViewId)
            {
                int charID = PlayerList[i].idCharacter;
                bool isChar = PlayerList[i].isCharacter;
                PlayerList[i].isDestroyed = true;
                if (!monsterList.Contains(PlayerList[i]))
                {
                    monsterList.Add(PlayerList[i]);
                    PlayerList.RemoveAt(i);
                }
                
                
                if (!isChar)
                {
                    gManager.RemoveTrophyInfoButtons(charID);
                }
            }
        }

    }


    /// <summary>
    /// Local removal followed by dropping the entry from the radar singleton.
    /// </summary>
    public void DeleteCharacter(string netViewId)
    {
        RemoveMonsterLocally(netViewId);
        RadarUGUI.rInstance.RemoveMonster(netViewId);
    }

    /// <summary>
    /// Unlike GetAllMonstersForServer, this reads the live list, so it returns monsters still in
    /// play.
    /// </summary>
    public List<PlayerDataClass> GetAllMonsters()
    {
        List<PlayerDataClass> retPl = new List<PlayerDataClass>();

        foreach (PlayerDataClass pl in PlayerList)
        {
            if (!pl.isCharacter)
            {
                retPl.Add(pl);
            }
        }

        return retPl;
    }

    #region Player find
    /// <summary>
    /// Searches live entries first, then monsterList. Returns null if neither has the view ID.
    /// </summary>
    public PlayerDataClass FindCharacter(string netViewID)
    {
        PlayerDataClass pl = null;
        pl = PlayerList.FirstOrDefault(g => g.networkViewID == netViewID);
        if (pl == null)
        {
            pl = monsterList.FirstOrDefault(g => g.networkViewID == netViewID);
        }
        return pl;
           
    }
    #endregion
     //get the player name to display on the scoreboards
    public string GetName(NetworkPlayer nPlayer)
    {

        string playerName = string.Empty;

        for (int i = 0; i < PlayerList.Count; i++)
        {
            if (PlayerList[i].networkPlayer == int.Parse(nPlayer.ToString()))
            {
                playerName = PlayerList[i].playerName;
            }
        }
        return playerName;
    }
    //get the player name to display on the scoreboards
    public string GetName(string nPlayer)
    {

        string playerName = string.Empty;

        for (int i = 0; i < PlayerList.Count; i++)
        {
            if (PlayerList[i].networkViewID == nPlayer)
            {
                playerName = PlayerList[i].playerName;
            }
        }
        return playerName;
    }

    public void ChangeTeamHnS(string netPlayerID, int newTeam)
    {
        // Buffered, so peers that connect later also receive this team change when they join.
        GetComponent<NetworkView>().RPC("ChangeTeamMemberHnS", RPCMode.AllBuffered, netPlayerID, newTeam);
    }

    [RPC]
    void ChangeTeamMemberHnS(string whatPlayerNetViewID, int pTeam)
    {
        for (int i = 0; i < PlayerList.Count; i++)
        {
            if (PlayerList[i].networkViewID == whatPlayerNetViewID)
            {
                PlayerList[i].playerTeam = pTeam;
            }
        }
        // The hide-and-seek team display and the player refresh run on every call, even when no
        // entry matched.
        gManager.SetTeamMembersForHideAndSeek();
        gManager.RefreshPlayers();
    }
}
