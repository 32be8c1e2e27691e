/*
 * Keeps the scene's movable objects in step across networked peers and routes pick-up and fire
 * actions for them. The server, or a single-player game, gathers every MovableObject and numbers
 * it. A client asks the server over RPC, and the server serializes each object's ID, pick-up
 * state, owner and rounded pose into JSON, which every other peer applies to its own list by
 * index. After that, objects are addressed by ID: CallSetParent and CallFire broadcast to all
 * peers, including the caller, so each peer runs the same reparenting or firing locally, while
 * single-player paths call the local handlers directly. SetupMovableObjects must run first,
 * because it fills the list and the GameManager reference used to find players.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class MovableObjectsController : MonoBehaviour
{
    private GameManager gManager = null;
    private PlayerDatabase pDatabase = null;

    /// <summary>
    /// The list order is what links peers in SetMovableObjects, and on the server or in single
    /// player index i carries ID i + 1.
    /// </summary>
    public List<MovableObject> MovableObjects = new List<MovableObject>();
    private void SetupMovableObjects()
    {
        // The bool casts use Unity's object test, so a reference that is unset or destroyed is
        // looked up again, and later calls reuse the cached ones.
        if (!(bool)gManager)
            gManager = FindObjectOfType<GameManager>();
        if(!(bool)pDatabase)
            pDatabase = ServerControl.instance.GetComponent<PlayerDatabase>();

        // The list is rebuilt on every call and replaces earlier contents; FindObjectsOfType
        // leaves out inactive objects.
        MovableObjects = FindObjectsOfType<MovableObject>().ToList();
    }
    public void AskServerForMovableObjects()
    {
        SetupMovableObjects();

        // Only a networked client defers to the server, and its IDs arrive later through
        // SetMovableObjects; the authority numbers its objects itself, so three objects found get
        // IDs 1, 2 and 3.
        if (!Constants.IS_SINGLE_PLAYER && !Network.isServer)
        {
            GetComponent<NetworkView>().RPC("GetMovableObjects", RPCMode.Server);
        }
        else
        {
            for(int i = 0; i < MovableObjects.Count; i++)
            {
                MovableObjects[i].ID = i + 1;
            }
        }
    }

	[RPC]
	public void GetMovableObjects()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        Dictionary<string, object> inner = new Dictionary<string, object>();
        // Entries in inner are keyed "0", "1", and so on, one per object in list order.
        int counter = 0;
        foreach (var mo in MovableObjects)
        {
            Dictionary<string, object> mDictionary = new Dictionary<string, object>();
            mDictionary["ID"] = mo.ID;
            mDictionary["PickedUp"] = mo.PickedUp;
            mDictionary["OwnersViewId"] = mo.OwnersViewId;
            // Values go as strings with three decimals in invariant culture, so a comma-decimal
            // locale cannot change the text; the receiver parses them with the same culture.
            mDictionary["PositionX"] = mo.transform.position.x.ToString("0.000", CultureInfo.InvariantCulture);
            mDictionary["PositionY"] = mo.transform.position.y.ToString("0.000", CultureInfo.InvariantCulture);
            mDictionary["PositionZ"] = mo.transform.position.z.ToString("0.000", CultureInfo.InvariantCulture);
            // q and -q are the same rotation; the one with w >= 0 is sent, so the receiver can rebuild w.
            float sign = mo.transform.rotation.w < 0 ? -1f : 1f;
            // Only x, y and z are sent. For example, w = -0.6 with x = 0.8 is sent as x = -0.8,
            // and the receiver rebuilds w = sqrt(1 - 0.64) = 0.6, which is the same rotation.
            mDictionary["RotationX"] = (sign * mo.transform.rotation.x).ToString("0.000", CultureInfo.InvariantCulture);
            mDictionary["RotationY"] = (sign * mo.transform.rotation.y).ToString("0.000", CultureInfo.InvariantCulture);
            mDictionary["RotationZ"] = (sign * mo.transform.rotation.z).ToString("0.000", CultureInfo.InvariantCulture);
            
            inner.Add(counter.ToString(), mDictionary);
            counter++;
        }
        // With no objects the key is left out, and SetMovableObjects then applies nothing.
        if(inner.Count > 0)
        {
            data.Add("MovableObjects", inner);
        }
        
        var serializedString = MiniJSON.Json.Serialize(data);
        // Others sends the snapshot to every peer except this one, not just to the client that
        // asked.
        GetComponent<NetworkView>().RPC("SetMovableObjects", RPCMode.Others, serializedString);
    }
    
    [RPC]
    public void SetMovableObjects(string serializedInput)
    {
        var deserializedInput = MiniJSON.Json.Deserialize(serializedInput) as Dictionary<string, object>;
        List<MovableObject> moList = new List<MovableObject>();
        // A missing or malformed payload leaves moList empty, so the apply loop below changes
        // nothing.
        var mosDictionary = deserializedInput != null && deserializedInput.ContainsKey("MovableObjects")
            ? deserializedInput["MovableObjects"] as Dictionary<string, object>
            : null;
        if (mosDictionary != null)
        {
            int counter = 0;
            foreach (var key in mosDictionary.Keys.ToList())
            {
                var moDictionary = mosDictionary[key] as Dictionary<string, object>;
                if (moDictionary == null)
                {
                    continue;
                }
                int id = 0;
                bool isPickedUp = false;
                string ownersViewId = string.Empty;
                float pX = 0.0f, pY = 0.0f, pZ = 0.0f;
                float rX = 0.0f, rY = 0.0f, rZ = 0.0f;

                // Each missing field keeps its default of 0, false or empty, while a value that is
                // present but unparsable makes Parse throw.
                if (moDictionary.ContainsKey("ID"))
                {
                    id = Int32.Parse(moDictionary["ID"].ToString());
                }
                if (moDictionary.ContainsKey("PickedUp"))
                {
                    isPickedUp = Boolean.Parse(moDictionary["PickedUp"].ToString());
                }
                if (moDictionary.ContainsKey("OwnersViewId"))
                {
                    ownersViewId = moDictionary["OwnersViewId"].ToString();
                }
                if (moDictionary.ContainsKey("PositionX"))
                {
                    pX = float.Parse(moDictionary["PositionX"].ToString(), CultureInfo.InvariantCulture);
                }
                if (moDictionary.ContainsKey("PositionY"))
                {
                    pY = float.Parse(moDictionary["PositionY"].ToString(), CultureInfo.InvariantCulture);
                }
                if (moDictionary.ContainsKey("PositionZ"))
                {
                    pZ = float.Parse(moDictionary["PositionZ"].ToString(), CultureInfo.InvariantCulture);
                }
                Vector3 pos = new Vector3(pX, pY, pZ);
                if (moDictionary.ContainsKey("RotationX"))
                {
                    rX = float.Parse(moDictionary["RotationX"].ToString(), CultureInfo.InvariantCulture);
                }
                if (moDictionary.ContainsKey("RotationY"))
                {
                    rY = float.Parse(moDictionary["RotationY"].ToString(), CultureInfo.InvariantCulture);
                }
                if (moDictionary.ContainsKey("RotationZ"))
                {
                    rZ = float.Parse(moDictionary["RotationZ"].ToString(), CultureInfo.InvariantCulture);
                }
                // w is rebuilt from the unit-length rule x² + y² + z² + w² = 1, so (0, 0.6, 0)
                // gives w = 0.8; Max keeps rounding from pushing the sum past 1 and taking the
                // root of a negative.
                float rW = Mathf.Sqrt(Mathf.Max(0.0f, 1.0f - rX * rX - rY * rY - rZ * rZ));
                Quaternion rot = new Quaternion(rX, rY, rZ, rW);

                var mo = new MovableObject()
                {
                    ID = id,
                    PickedUp = isPickedUp,
                    OwnersViewId = ownersViewId,
                    Position = pos,
                    Rotation = rot,
                };
                moList.Add(mo);
                counter++;
            }
        }
        // Entries are matched to local objects by position rather than by ID, so both peers' lists
        // must be in the same order; any surplus on either side is ignored.
        for (int i = 0; i < MovableObjects.Count && i < moList.Count; i++)
        {
            MovableObjects[i].ID = moList[i].ID;
            MovableObjects[i].transform.position = moList[i].Position;
            MovableObjects[i].transform.rotation = moList[i].Rotation;
            MovableObjects[i].gameObject.SetActive(moList[i].IsActive);
            // gManager comes from SetupMovableObjects, which must already have run on this peer;
            // the owner's telekinesis MOParent becomes the holder.
            if (moList[i].PickedUp)
            {
                Transform ownersTransform = gManager.GetPlayerFromNetViewID(moList[i].OwnersViewId);
                GameObject par = ownersTransform.GetComponent<GARTETO.Abilities.AbilityTelekinesis>().MOParent;
                MovableObjects[i].SetParent(par, moList[i].OwnersViewId);
            }
        }
    }

    public void CallSetParent(int objectId, string networkViewId)
    {
        // RPCMode.All includes this peer, so the caller is reparented through the same RPC as
        // everyone else.
        GetComponent<NetworkView>().RPC("SetParentOfMovableObject", RPCMode.All, objectId, networkViewId);
    }

    public void CallFire(int objectId)
    {
        if (!Constants.IS_SINGLE_PLAYER)
        {
            // The ID must match an object in MovableObjects, and that object must have a parent,
            // whose forward vector gives the fire direction.
            var ob = MovableObjects.FirstOrDefault(i => i.ID == objectId);
            // Pose and direction are captured on the sender, so every peer fires from the same
            // state.
            GetComponent<NetworkView>().RPC("FireMovableObject", RPCMode.All, objectId, ob.transform.position, ob.transform.rotation, ob.transform.parent.forward);
        }
        else
        {
            var ob = MovableObjects.FirstOrDefault(i => i.ID == objectId);
            FireObject(objectId, ob.transform.position, ob.transform.rotation, ob.transform.parent.forward);
        }
    }

    [RPC]
    public void FireMovableObject(int objectId, Vector3 pos, Quaternion rot, Vector3 dir)
    {        
        FireObject(objectId, pos, rot, dir);
    }

    private void FireObject(int objectId, Vector3 pos, Quaternion rot, Vector3 dir)
    {
        var ob = MovableObjects.FirstOrDefault(i => i.ID == objectId);
        // Snapping to the sent pose before firing cancels any drift between this peer's copy and
        // the sender's.
        ob.transform.position = new Vector3(pos.x, pos.y, pos.z);
        ob.transform.rotation = rot;
        ob.Fire(dir);
    }

    [RPC]
    public void SetParentOfMovableObject(int objectId, string networkViewId)
    {
        var ob = MovableObjects.FirstOrDefault(i => i.ID == objectId);
        // In multiplayer the holder is found through GameManager by network view ID.
        var parent = gManager.GetPlayerFromNetViewID(networkViewId).GetComponent<GARTETO.Abilities.AbilityTelekinesis>().GetMOParent();
        ob.SetParent(parent, networkViewId);
    }

    public void SetParentOfMovableObjectSinglePlayer(int objectId, string networkViewId)
    {
        // The ID here is the one given by the single-player branch of AskServerForMovableObjects.
        var ob = MovableObjects.FirstOrDefault(i => i.ID == objectId);
        // In single player the holder is named by its object name (AbilityTelekinesis passes transform.name).
        var parent = GameObject.Find(networkViewId).GetComponent<GARTETO.Abilities.AbilityTelekinesis>().GetMOParent();
        ob.SetParent(parent, networkViewId);
    }
}
