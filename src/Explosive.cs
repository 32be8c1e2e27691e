/*
 * Explosive that collects enemy players entering its trigger and damages them all when it
 * detonates, either after a timer or when Detonate is called directly. InitExplosive must run
 * before use: it records the owner, team, damage and timing, finds the Explosion child and clears
 * the target list. OnTriggerEnter and OnTriggerExit keep that list current, and Detonate applies
 * the damage through the network or single-player path, shows the effect and hides the object 0.7
 * seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Explosive : MonoBehaviour {

    public enum ExplosiveType
    {
        Detonate,
        Timer,
    }

    string userViewId;
    int userTeam;
    float detonationTime;   
    bool timerStartsOnCollision;
    bool timerRunning;
    ExplosiveType myType;
    float myDamage;
    GameObject explosionParticle;
    string attacker;
    CharConnector localPlayer;

    List<HealthAndDamage> targetsToDamage = new List<HealthAndDamage>();
    float defaultDetonationTime = 5;

    /// <summary>
    /// A timer starts at once unless it is meant to start on collision; detonationTime defaults
    /// to 0, so the explosive then goes off on the next frame unless a time is passed.
    /// </summary>
    public void InitExplosive(CharConnector connector, int playerTeam, ExplosiveType explosionType, float damage, string mAttacker, float detonationTime = 0, bool timerStartsOnCollision = false)
    {
        if (!Constants.IS_SINGLE_PLAYER)
        {
            // In multiplayer the owner is identified by its network view ID string, which is
            // compared with targets' view IDs to skip the owner. Single player uses -1 and
            // compares transform roots instead.
            this.userViewId = connector.GetComponent<NetworkView>().viewID.ToString();
        }
        else
        {
            userViewId = "-1";
        }


        this.userTeam = playerTeam;
        myType = explosionType;
        myDamage = damage;
        attacker = mAttacker;

        localPlayer = connector;


        this.detonationTime = detonationTime;
        this.timerStartsOnCollision = timerStartsOnCollision;
        
        explosionParticle = transform.Find("Explosion").gameObject;

        // Cleared so a reused object does not carry targets over from its last use.
        targetsToDamage = new List<HealthAndDamage>();
        
        if (!timerStartsOnCollision)
            StartTimer();
    }

    public void Detonate()
    {
        // Targets are those still inside the trigger at detonation. Damage is truncated to int, so
        // 12.7 deals 12.
        for (int i = 0; i < targetsToDamage.Count; i++)
        {
            if (!Constants.IS_SINGLE_PLAYER)
            {
                // The hit marker is shown only on the client whose shooter owns this explosive.
                if (userViewId == Helpers.GetShooter().GetComponent<NetworkView>().viewID.ToString())
                {
                    localPlayer.gManager.ShowHitCrossLocally(targetsToDamage[i].transform, (int)myDamage);
                }

                targetsToDamage[i].myAttacker = attacker;
                targetsToDamage[i].JustHited((int)myDamage, 0, userViewId);
            }
            else
            {
                targetsToDamage[i].myAttacker = attacker;
                targetsToDamage[i].JustHitedSinglePlayer((int)myDamage, 0);
            }
        }
        timerRunning = false;
        explosionParticle.SetActive(true);

        Invoke("DisableObject", 0.7f);
        localPlayer.WeaponAudio.StartShooting();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            HealthAndDamage tempHp = other.GetComponent<HealthAndDamage>();

                if (tempHp != null)
                {
                    if (!Constants.IS_SINGLE_PLAYER)
                    {
                        // Team modes skip teammates and the owner; deathmatch skips only the
                        // owner.
                        if (!Constants.DEATHMACH)
                        {
                            if (tempHp.myTeam != userTeam)
                            {
                                if (tempHp.gameObject.GetComponent<NetworkView>().viewID.ToString() != userViewId)
                                {
                                    targetsToDamage.Add(tempHp);
                                }
                            }
                        }
                        else
                        {
                            if (tempHp.gameObject.GetComponent<NetworkView>().viewID.ToString() != userViewId)
                            {
                                targetsToDamage.Add(tempHp);
                            }
                        }
                    }
                    else
                    {
                        // Anything in the owner's own hierarchy is skipped.
                        if (tempHp.transform.root != localPlayer.transform.root)
                            targetsToDamage.Add(tempHp);
                    }
                }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            HealthAndDamage tempHp = other.GetComponent<HealthAndDamage>();
            
            if (tempHp !=null)
                targetsToDamage.Remove(tempHp);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (myType == ExplosiveType.Timer)
        {
            // The timerRunning guard lets only the first collision start the countdown; later
            // bounces do not restart it.
            if (timerStartsOnCollision && !timerRunning)
            {
                StartTimer();
                Debug.LogError("Collision occured " + collision.transform.name);
            }
        }
        else
        {
            // A Detonate-type explosive is hidden on any collision without dealing damage.
            DisableObject();
        }
    }

    #region TimeCodes
    IEnumerator StartTimerCoroutine ()
    {
        timerRunning = true;

        yield return new WaitForSeconds(detonationTime);
        Detonate();
    }
    public void StartTimer()
    {
        // Stopping first means a second call restarts the wait instead of running two countdowns.
        // The string form of StopCoroutine matches the string-started coroutine.
        StopTimer();
        StartCoroutine("StartTimerCoroutine");
    }
    void StopTimer()
    {
        StopCoroutine("StartTimerCoroutine");
    }
    #endregion

    void DisableObject()
    {
        this.gameObject.SetActive(false);
        // The particle is turned off so the effect is not showing when the object is enabled
        // again.
        explosionParticle.SetActive(false);
        
    }
}
