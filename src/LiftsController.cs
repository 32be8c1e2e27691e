/*
 * Syncs every lift's direction and position from the server to the clients. A client calls
 * AskServerForLiftsData, which runs GetLiftObjects on the server through an RPC. The server sends
 * its lifts as JSON, keyed "0", "1" and so on, to the other peers through SetLiftObjects. The
 * receiver parses them and applies them by list index, so both sides' LiftObjects must list the
 * lifts in the same order.
 */
using System.Linq;
using MiniJSON;
using System.Collections.Generic;
using UnityEngine;

public class LiftsController : MonoBehaviour
{
    public List<Lift> LiftObjects = new List<Lift>();

    private void SetupLiftObjects()
    {
        // Replaces any list set in the inspector with every Lift currently in the scene.
        LiftObjects = GameObject.FindObjectsOfType<Lift>().ToList<Lift>();
    }
    public void AskServerForLiftsData()
    {
        SetupLiftObjects();
        if (LiftObjects.Count <= 0) return;

        // Only a networked client asks; a server or a single-player game keeps its own lift state.
        if (!Constants.IS_SINGLE_PLAYER && !Network.isServer)
        {
            GetComponent<NetworkView>().RPC("GetLiftObjects", RPCMode.Server);
        }
    }

    [RPC]
    public void GetLiftObjects()
    {
        // Sends the server's LiftObjects as they are; this method does not refresh the list
        // itself.
        Dictionary<string, object> finalObject = new Dictionary<string, object>();

        Dictionary<string, object> marks = new Dictionary<string, object>();
        int cnt = 0;
        foreach (Lift lift in LiftObjects)
        {
            Dictionary<string, object> markObj = new Dictionary<string, object>();
            markObj["GoingToGoal"] = lift.GoingToGoal;
            markObj["PositionX"] = lift.transform.position.x;
            markObj["PositionY"] = lift.transform.position.y;
            markObj["PositionZ"] = lift.transform.position.z;

            marks.Add(cnt.ToString(), markObj);
            cnt++;
        }

        // With no lifts the JSON is an empty object, and receivers then change nothing.
        if (marks.Count > 0)
            finalObject.Add("LiftObjects", marks);


        var serializedInput = Json.Serialize(finalObject);
        GetComponent<NetworkView>().RPC("SetLiftObjects", RPCMode.Others, serializedInput);
    }
    [RPC]
    public void SetLiftObjects(string serializedInput)
    {
        Dictionary<string, object> liftData = Json.Deserialize(serializedInput) as Dictionary<string, object>;
        List<Lift> lftObjects = new List<Lift>();

        Dictionary<string, object> posPerLift = null;
        if (liftData != null && liftData.ContainsKey("LiftObjects"))
            posPerLift = liftData["LiftObjects"] as Dictionary<string, object>;

        if (posPerLift != null)
        {
            int j = 0;
            foreach (string id in posPerLift.Keys.ToList())
            {
                // Entries that are not objects are skipped, so the received list can be shorter
                // than the number of keys.
                Dictionary<string, object> p = posPerLift[id] as Dictionary<string, object>;
                if (p == null) continue;

                bool tGoingToGoal = false;
                float x = 0, y = 0, z = 0;

                // Each field is parsed from its text; a missing or unparsable field stays false or
                // 0. A bool's ToString gives "True", which Boolean.TryParse accepts.
                if (p.ContainsKey("GoingToGoal") && p["GoingToGoal"] != null) System.Boolean.TryParse(p["GoingToGoal"].ToString(), out tGoingToGoal);
                if (p.ContainsKey("PositionX") && p["PositionX"] != null) float.TryParse(p["PositionX"].ToString(), out x);
                if (p.ContainsKey("PositionY") && p["PositionY"] != null) float.TryParse(p["PositionY"].ToString(), out y);
                if (p.ContainsKey("PositionZ") && p["PositionZ"] != null) float.TryParse(p["PositionZ"].ToString(), out z);

                Vector3 markPosition = new Vector3(x, y, z);
                
                
                
                // This Lift is only a holder for the two parsed values and is never added to the
                // scene.
                Lift lft = new Lift();
                lft.GoingToGoal = tGoingToGoal;
                lft.Position = markPosition;
                lftObjects.Add(lft);
                j++;
            }
        }

        // Only matching indexes are updated. Example: 3 local lifts and 2 received updates the
        // first two, and the third keeps its state.
        int count = Mathf.Min(LiftObjects.Count, lftObjects.Count);
        for (int i = 0; i < count; i++)
        {
            LiftObjects[i].GoingToGoal = lftObjects[i].GoingToGoal;
            // Only the position and direction are taken from the server; GoalPosition stays local.
            LiftObjects[i].transform.position = lftObjects[i].Position;
        }
    }

}
