/*
 * Cycles geysers through twelve patterns, indexGejzir 0 to 11. Each pattern starts three or four
 * Gejziri for timeLapse seconds, then ResetAll turns every geyser off, advances the index and
 * starts the next. The server, or a single-player game, starts the cycle 0.1 s after Start. A
 * client instead asks the server for its index and remaining time and schedules its own ResetAll
 * to match.
 */
using UnityEngine;

public class GejzirRPC : MonoBehaviour {

    /// <summary>
    /// Patterns reach index 16, so at least 17 geysers must be assigned.
    /// </summary>
    public Gejzir[] Gejziri;

    public int indexGejzir;

    bool canReset = true;

    public float remainingTime;

    float currentTime;

    float timeLapse = 3f;

	// Use this for initialization
	void Start () {

        if (!Constants.IS_SINGLE_PLAYER)
        {
            if (Network.isServer)
            {
                Invoke("SwitchIndex", 0.1f);
            }
            else
	    	{
			    // Asks only the server; the reply reaches this client through ReturnTimeToClient.
			    GetComponent<NetworkView>().RPC("GetTimerOnServer", RPCMode.Server);
            }

        }    
        else
        {
            Invoke("SwitchIndex", 0.1f);
        }
	}
    [RPC]
    void GetTimerOnServer()
    {
        // Sent to Others, so every connected client, not only the one asking, receives it and
        // reschedules.
        GetComponent<NetworkView>().RPC("ReturnTimeToClient", RPCMode.Others, indexGejzir, getTime());
    }
    [RPC]
    void ReturnTimeToClient(int indexGejzirOnServer, float remainingTimeFromServer)
    {
        indexGejzir = indexGejzirOnServer;
        remainingTime = remainingTimeFromServer;

        // The client does not start the pattern it was told about; its first ResetAll advances to
        // the next index and starts that one. Cancelling first leaves only one pending ResetAll.
        CancelInvoke("ResetAll");

        Invoke("ResetAll", remainingTime);
    }


    void SwitchIndex()
    {
        // An index outside 0 to 11 matches no case, so nothing starts and setTimer is not called,
        // which ends the cycle.
        switch (indexGejzir)
        {
            case 0:
                    Gejziri[0].StartTween();
                    Gejziri[3].StartTween();
                    Gejziri[6].StartTween();
                    setTimer();
                break;
            case 1:
                    Gejziri[1].StartTween();
                    Gejziri[4].StartTween();
                    Gejziri[8].StartTween();
                    setTimer();
                break;
            case 2:
                    Gejziri[2].StartTween();
                    Gejziri[5].StartTween();
                    Gejziri[7].StartTween();
                    setTimer();
                break;
            case 3:
                    Gejziri[12].StartTween();
                    Gejziri[9].StartTween();
                    Gejziri[8].StartTween();
                    Gejziri[16].StartTween();
                    setTimer();
                break;
            case 4:
                    Gejziri[15].StartTween();
                    Gejziri[13].StartTween();
                    Gejziri[4].StartTween();
                    setTimer();
                break;
            case 5:
                    Gejziri[14].StartTween();
                    Gejziri[10].StartTween();
                    Gejziri[5].StartTween();
                    setTimer();
                break;
            case 6:
                    Gejziri[11].StartTween();
                    Gejziri[8].StartTween();
                    Gejziri[1].StartTween();
                    setTimer();
                break;
            case 7:
                    Gejziri[13].StartTween();
                    Gejziri[6].StartTween();
                    Gejziri[7].StartTween();
                    Gejziri[3].StartTween();
                    setTimer();
                break;
            case 8:
                    Gejziri[10].StartTween();
                    Gejziri[4].StartTween();
                    Gejziri[0].StartTween();
                    Gejziri[1].StartTween();
                    setTimer();
                break;
            case 9:
                    Gejziri[8].StartTween();
                    Gejziri[2].StartTween();
                    Gejziri[9].StartTween();
                    Gejziri[14].StartTween();
                    setTimer();
                break;
            case 10:
                    Gejziri[10].StartTween();
                    Gejziri[16].StartTween();
                    Gejziri[3].StartTween();
                    setTimer();
                break;
            case 11:
                    Gejziri[7].StartTween();
                    Gejziri[5].StartTween();
                    Gejziri[0].StartTween();
                    Gejziri[12].StartTween();
                    setTimer();
                break;
        }
    }

    void ResetAll()
    {
        for (int i = 0; i < Gejziri.Length; i++)
            Gejziri[i].ResetPosition();

        // Wraps from 11 back to 0, for example 10, 11, 0, 1.
        if (indexGejzir < 11)
            indexGejzir++;
        else
            indexGejzir = 0;

        SwitchIndex();
    }

    void setTimer()
    {
        currentTime = Time.time;
        Invoke("ResetAll", timeLapse);
    }

    float getTime()
    {
        // Seconds left in the current pattern: if it started at 100 s and it is now 101.2 s, 100 +
        // 3 - 101.2 gives 1.8.
        return currentTime + timeLapse - Time.time;
    }
}
