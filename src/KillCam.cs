/*
 * Records the position and rotation of each player in GameManager.allPlayers every frame into a
 * rolling buffer of up to 300 snapshots, then replays them one per frame by moving those players'
 * transforms. StartRecording and StopRecording toggle the capture that Update performs;
 * PlayRecorded restarts the replay coroutine, which pauses recording while it runs and turns it
 * back on at the end. Start must run before recording, since it creates the buffer and finds the
 * GameManager.
 */
using Exploder.Utils;
using P31RestKit;
using UnityEngine;

public class KillCam : MonoBehaviour
{
    GameManager gman;
    void Start()
    {
        allData = new System.Collections.Generic.List<PlayerSavedRecordingData>();
        gman = Object.FindObjectOfType<GameManager>();
    }
    System.Collections.Generic.List<PlayerSavedRecordingData> allData;
    bool isRecording = false;
    private void Update()
    {
        if (isRecording)
        Record();
    }
    public void StartRecording()
    {
        isRecording = true;
    }
    void Record()
    {
        if (gman == null)
            return;
        // Once 300 snapshots are stored, the oldest is dropped before adding, so the buffer keeps
        // the latest 300 frames.
        if (allData.Count >= 300)
        {
            allData.RemoveAt(0);
            allData.Add(new PlayerSavedRecordingData(gman.allPlayers));
        }else
        {
            allData.Add(new PlayerSavedRecordingData(gman.allPlayers));
        }
    }
    public void StopRecording()
    {
        isRecording = false;
    }
    public void PlayRecorded()
    {
        // Stopping first makes a second call restart playback from the first snapshot rather than
        // run two replays at once.
        StopPlayingRecorded();
        StartCoroutine("CPlayRecording");
    }
    public void StopPlayingRecorded()
    {
        StopCoroutine("CPlayRecording");
    }
    System.Collections.IEnumerator CPlayRecording()
    {
        if (allData == null)
            yield break;
        // Recording is paused so the replayed poses are not captured back into the buffer.
        StopRecording();
        for (int i=0;i<allData.Count;i++)
        {
            foreach (var plr in allData[i].allPlayersData)
            {
                plr.Key.transform.position = plr.Value.GetPos();
                plr.Key.transform.rotation = plr.Value.GetRot();
            }
            yield return new WaitForEndOfFrame();
        }
        StartRecording();
    }
}
public class PlayerSavedRecordingData
{
    public System.Collections.Generic.Dictionary <GameObject,SinglePlayerRecordingData> allPlayersData;
    public PlayerSavedRecordingData(System.Collections.Generic.Dictionary<string, GameObject> allPlayers)
    {
        // If allPlayers is null, allPlayersData stays null.
        if (allPlayers == null)
            return;
        allPlayersData = new System.Collections.Generic.Dictionary<GameObject, SinglePlayerRecordingData>();
        foreach (var plr in allPlayers.Values)
        {
            var srec = new SinglePlayerRecordingData(plr.transform.position, plr.transform.rotation, -1);
            allPlayersData.Add(plr, srec);
        }
    }
}
public class SinglePlayerRecordingData
{
    Vector3 pos;
    Quaternion rot;
    int skinID;
    public SinglePlayerRecordingData(Vector3 pos,Quaternion rot,int skinID)
    {
        this.pos = pos;
        this.rot = rot;
        this.skinID = skinID;
    }
    public Vector3 GetPos()
    {
        return pos;
    }
    public Quaternion GetRot()
    {
        return rot;
    }
    public int GetSkin()
    {
        return skinID;
    }
}
