/*
 * Tracks explosive barrels by their index in Barrells so RPCs can carry an int instead of an
 * object. A hit barrel is found and blown on every peer, or locally in single player, which
 * triggers the FuelBarrel on its first child and schedules reactivation after 59 seconds.
 * CallRandomTime sends a delay so every peer blows the barrel after the same wait. When a player
 * connects, the inactive barrels are sent again so the newcomer hides them too.
 */
using UnityEngine;
using System.Collections;



public class FuelBarrelRPC : MonoBehaviour
{
    public GameObject[] Barrells;
 
    /// <summary>
    /// Raises the player connected event.
    /// </summary>
    void OnPlayerConnected()
    {
        // Unity's legacy networking calls this on the server when a client connects.
        CheckInactiveBarrels();
    }
  [RPC]
    public void CheckForBarrel( GameObject Barrel)
    {
        for (int i = 0; i < Barrells.Length; i++)
        {
            // Compares against every entry, so a barrel listed twice is blown under both indices.
            if (Barrells[i].gameObject == Barrel)
            {
                
                if (!Constants.IS_SINGLE_PLAYER)
                {
                    GetComponent<NetworkView>().RPC("BlowBarrel", RPCMode.All, i);
                }
                else
                {
                    BlowBarrel(i);
                }
            }
        }
    }
  [RPC]
    private void BlowBarrel(int i)
    {
        Barrells[i].transform.GetChild(0).GetComponent<FuelBarrel>().BlowBarrel();
        StartCoroutine(WaitToRespawn(i));
    }
    IEnumerator WaitToRespawn(int i)
    {
        // The respawn wait is counted separately on each peer that ran BlowBarrel.
        yield return new WaitForSeconds(59);
        if (!Constants.IS_SINGLE_PLAYER)
        {
            GetComponent<NetworkView>().RPC("SetBarrelActive", RPCMode.All, i);
        }
        else
        {
            SetBarrelActive(i);
        }
    }
    /// <summary>
    /// Checks for new clients if there is inactive barrells in scene and deactivates them.
    /// </summary>
    [RPC]
    void CheckInactiveBarrels()
    {
        for (int i = 0; i < Barrells.Length; i++)
        {
            if (!Barrells[i].activeInHierarchy)
            {
                GetComponent<NetworkView>().RPC("SetBarrelInactive", RPCMode.All,i);           
            }
        }    
    }
    [RPC]
    void SetBarrelInactive(int i)
    {
        Barrells[i].SetActive(false);
    }
    [RPC]
    void SetBarrelActive(int i)
    {
        Barrells[i].SetActive(true);
    }
    [RPC]
    void RestartAllBarrels()
    {
        for (int i = 0; i < Barrells.Length; i++)
        {        
           GetComponent<NetworkView>().RPC("SetBarrelActive", RPCMode.All, i);
        }
    }
    /// <summary>
    /// Calls the time exploding barrell Random Time.
    /// </summary>
    [RPC]
    public void CallRandomTime(GameObject Barrel,float t)
    {
        for (int i = 0; i < Barrells.Length; i++)
        {
            if (Barrells[i].gameObject == Barrel)
            {  
                    // There is no single-player branch here; this always goes through the
                    // NetworkView.
                    GetComponent<NetworkView>().RPC("RandomTimeExpBarrel", RPCMode.All, i,t);
            }
        }

    }
    /// <summary>
    /// Randoms time explosion Barrell.
    /// </summary>
    /// <param name="i">Index.</param>
    /// <param name="time">Time.</param>
    [RPC]
    public void RandomTimeExpBarrel(int i, float time)
    {
        StartCoroutine(RandomTimeCoroutine(i,time));
    }
    /// <summary>
    /// Randoms time explosion Barrell.
    /// </summary>
    /// <returns>The time coroutine.</returns>
    /// <param name="i">Index.</param>
    /// <param name="t">T.</param>
    [RPC]
    IEnumerator RandomTimeCoroutine(int i,float t)
    {
        yield return new WaitForSeconds(t);
        BlowBarrel(i);
    }
}
