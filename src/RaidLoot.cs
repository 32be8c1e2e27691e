/*
 * Handles a character's droppable loot. The loot is attached under its CharConnector and reports
 * state changes through that parent's NetworkView. In multiplayer, only the local shooter touching
 * it asks GameManager to control the pickup and gains invulnerability. UpdateEverywhere then swaps
 * the loot mark for the trophy mark, turns off the collider and reparents the loot onto the
 * picker. After InvokePickedUp, PickedUp runs 10.5 seconds later. If the loot is still on the
 * local shooter, the trophy count is saved to PlayerPrefs, and the loot is then returned to its
 * owner.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

[RequireComponent(typeof(BoxCollider))]
public class RaidLoot : MonoBehaviour {

    public GameObject TrophyMark, LootMark;
    BoxCollider _MyCollider;
    GameManager gman;
    public string c_name;
    public int id;
    bool isPickedUp;
    /// <summary>
    /// Maps a trophy id to how many times it was caught. It is stored in PlayerPrefs under
    /// "HunterTrophy".
    /// </summary>
    Dictionary<int, int> trophy = new Dictionary<int, int>();
    Transform currentParent;
    string ID;
    public RemainingTimer rm;

    public string myParentViewID;
    public NetworkView parentNetworkView;
    CharConnector connector;
    /// <summary>
    /// Recorded in Start so ResetMyPositionInOriginalParent can put the loot back in the same
    /// place.
    /// </summary>
    Vector3 initLocalPosition;
    public float timer;

    private int catchedTrophyNumber;

    void Awake()
    {
        _MyCollider = GetComponent<BoxCollider>();

    }

    /// <summary>
    /// Start places the marks, registers this loot on its parent's connector, takes the owner's
    /// name and id, and then deactivates the loot until it is needed. The parent must have both a
    /// NetworkView and a CharConnector.
    /// </summary>
    void Start () {
        gman = FindObjectOfType<GameManager>();
        LootMark.transform.position = transform.position;
        TrophyMark.transform.position = transform.position + new Vector3(0, 3, 0);
        LootMark.SetActive(true);
        TrophyMark.SetActive(false);

        parentNetworkView = transform.parent.GetComponent<NetworkView>();
        myParentViewID = parentNetworkView.viewID.ToString();
        connector = transform.parent.GetComponent<CharConnector>();
        connector.myLoot = this;
        initLocalPosition = transform.localPosition;

        c_name = connector.Character.characterName;
        id = connector.Character.id;

        gameObject.SetActive(false);

    }

    void OnTriggerEnter(Collider other)
    {
        // Colliders without a CharConnector and AI-driven characters are ignored.
        if (other.GetComponent<CharConnector>() == null) return;

        if (other.GetComponent<CharConnector>().isAI) return;
        if (other.transform.tag == "Player" && !gman.iAmDead)
        {
            if (gman == null)
            {
                gman = FindObjectOfType(typeof(GameManager)) as GameManager;
            }
            if (!Constants.IS_SINGLE_PLAYER)
            {
                // Only the local shooter's own touch is acted on. This keeps the server request
                // and the notification from firing once per client.
                if (other.gameObject == Helpers.GetShooter())
                {
                    ID = other.GetComponent<NetworkView>().viewID.ToString();
                    gman.ServerControlLootTest(ID, myParentViewID.ToString());
                    gman.ChickNotification("You picked up " + c_name + "'s loot!", false, false, false);

                    // The flag makes invulnerability switch on only once per pickup, even if the
                    // trigger fires again. PickedUp or an "off" update clears the flag.
                    if (!isPickedUp)
                    {
                        isPickedUp = true;
                        Helpers.GetShooter().GetComponent<HealthAndDamage>().ActivateInvulnerability(true);
                    }

                }
            }
       }
    }

    /// <summary>
    /// This runs through the delayed Invoke from InvokePickedUp. An "off" update cancels it.
    /// </summary>
    void PickedUp()
    {
        if (isPickedUp)
        {
            isPickedUp = false;
            Helpers.GetShooter().GetComponent<HealthAndDamage>().ActivateInvulnerability(false);
        }

        // The parent is compared by name with the local shooter, so the trophy goes only to the
        // client that is carrying the loot. This check must come before the loot is re-parented
        // below.
        if (transform.parent != null && transform.parent.name == Helpers.GetShooter().name)
        {
            gman.AddTrophyToCatchedList(id);
            gman.ChickNotification("Congratulation! Now you have " + c_name + "'s trophy!", false, false, false);
            SaveTrophyToPlayerPrefs(id);
        }

        transform.gameObject.SetActive(false);

        // The loot is removed from GameManager's list and put back under its owner only if the
        // list still holds it, so a second run does not re-parent it.
        if (gman.lootList.ContainsKey(myParentViewID))
        {
            gman.lootList.Remove(myParentViewID);
            ResetMyPositionInOriginalParent();
        }

        gman.SetTrophyData();
    }

    public void InvokePickedUp()
    {
        Invoke("PickedUp", 10.5f);
    }

    /// <summary>
    /// This merges with the saved data rather than overwriting it. For example, with {3: 2} stored,
    /// catching id 3 saves {3: 3}, and catching id 5 saves {3: 2, 5: 1}.
    /// </summary>
    void SaveTrophyToPlayerPrefs(int id)
    {
        if (PlayerPrefs.HasKey("HunterTrophy"))
        {
            DeserializeTrophyData();
            if (trophy.ContainsKey(id))
            {
                int t = trophy[id];
                t += 1;
                trophy[id] = t;
            }
            else
            {
                trophy.Add(id, 1);
            }
            SerializeTrophyData();

        }
        else
        {
            trophy.Add(id, 1);
            SerializeTrophyData();

        }

    }

    /// <summary>
    /// PlayerPrefs only holds strings, so the binary-serialized dictionary is stored as Base64
    /// text.
    /// </summary>
    public void SerializeTrophyData()
    {

        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bf.Serialize(ms, trophy);

        string data = System.Convert.ToBase64String(ms.ToArray());
        PlayerPrefs.SetString("HunterTrophy", data);
    }

    /// <summary>
    /// A missing or empty key returns early and leaves the current dictionary as it is. Otherwise
    /// the whole dictionary is replaced. `as` yields null if the stored object is not a
    /// Dictionary&lt;int, int&gt;.
    /// </summary>
    public void DeserializeTrophyData()
    {
        string st = string.Empty;
        if (PlayerPrefs.HasKey("HunterTrophy"))
        {
            st = PlayerPrefs.GetString("HunterTrophy");
        }

        if (st == string.Empty)
        {
            return;
        }

        MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(st));
        BinaryFormatter bf = new BinaryFormatter();
        trophy = bf.Deserialize(ms) as Dictionary<int, int>;


    }

    /// <summary>
    /// The RPC goes through the parent's NetworkView and is buffered for all clients, so late
    /// joiners replay it.
    /// </summary>
    public void ParentDied(bool on, string live)
    {
        parentNetworkView.RPC("UpdateEverywhere", RPCMode.AllBuffered, on, live);
    }

    public void UpdateMyInfo(bool on, string player)
    {
        // An empty or null player name picks the RPC without a player argument.
        if (string.IsNullOrEmpty(player))
        {
            parentNetworkView.RPC("UpdateEverywhereWithoutPlayer", RPCMode.AllBuffered, on);
        }
        else
        {
            parentNetworkView.RPC("UpdateEverywhere", RPCMode.AllBuffered, on, player);
        }
    }

    public void StartRemainingTimeViaNetwork(int id, NetworkViewID lootID)
    {
        if (!Constants.IS_SINGLE_PLAYER)
        {
            parentNetworkView.RPC("StartDinoOverNetwork", RPCMode.AllBuffered, id, lootID);
        }
    }

    /// <summary>
    /// This starts the first free timer for this id and links it both ways with every listed loot
    /// whose parent view id matches lootid. UpdateEverywhere can then stop that timer.
    /// </summary>
    public void StartDinoTimer(int id, string lootid)
    {
        if (gman == null)
        {
            gman = FindObjectOfType(typeof(GameManager)) as GameManager;
        }

        GameObject obj = gman.GetFirstAvailableTrophyTimer(id.ToString());
        obj.GetComponent<RemainingTimer>().StartTime();
        foreach (RaidLoot r in gman.lootList.Values)
        {
            if (r.myParentViewID == lootid)
            {
                RemainingTimer rrr = obj.GetComponent<RemainingTimer>();
                r.rm = rrr ;
                rrr.loot = r;
            }
        }
    }

    /// <summary>
    /// With on set, the loot shows the trophy mark and disables its collider so it cannot be picked
    /// up again. It also follows the picker if the picker is found. With on cleared, the loot
    /// returns to the loot mark, detaches, cancels a pending PickedUp, resets the flag, stops and
    /// hides its timer, and re-enables pickup.
    /// </summary>
    public void UpdateEverywhere(bool on, string player)
    {
        if (on)
        {
            LootMark.SetActive(false);
            TrophyMark.SetActive(true);
            _MyCollider.enabled = false;
            GameObject picker = PlayerWhoIsPickedUpLoot(player);
            if (picker != null)
            {
                transform.parent = picker.transform;
            }
        }
        else
        {
            LootMark.SetActive(true);
            TrophyMark.SetActive(false);
            transform.parent = null;
            this.CancelInvoke("PickedUp");
            isPickedUp = false;
            if (rm != null)
            {
                rm.StopTime();
                rm.gameObject.SetActive(false);
                rm = null;
            }
            _MyCollider.enabled = true;            
        }

    }


    [RPC]
    public void UpdateEverywhereWithoutPlayer(bool on)
    {
        if (on)
        {
            LootMark.SetActive(false);
            TrophyMark.SetActive(true);
            _MyCollider.enabled = false;
        }
        else
        {
            LootMark.SetActive(true);
            TrophyMark.SetActive(false);
            transform.parent = null;
            this.CancelInvoke("PickedUp");
            isPickedUp = false;
            if (rm != null)
            {
                rm.StopTime();
                rm.gameObject.SetActive(false);
                rm = null;
            }
            _MyCollider.enabled = true;

        }

    }

    [RPC]
    public GameObject PlayerWhoIsPickedUpLoot(string id)
    {
        if (gman == null)
        {
            gman = FindObjectOfType(typeof(GameManager)) as GameManager;
        }

        GameObject _obj = null;
        if (gman.allPlayers.ContainsKey(id))
        {
            _obj = gman.allPlayers[id];
        }

        return _obj;
    }

    public void ResetMyPositionInOriginalParent()
    {
        transform.parent = connector.transform;
        transform.localPosition = initLocalPosition;
    }

}
