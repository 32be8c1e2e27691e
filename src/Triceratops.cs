/*
 * Moves a creature with a NavMeshAgent between wandering and hunting players. Two coroutines
 * started by Initialize feed Update. ChangeTargetPosition sets a random walkable wander point at
 * intervals of 20 to 29 seconds after the first, and SeekForTarget sets target and hasEnemyTarget
 * every 3 seconds when a living Player-tagged character on the Hero layer is within 20 units. On
 * the owning peer, Update turns toward the target and then strikes, closes in or calls Chase
 * according to distance, or walks to the wander point when there is no target. ChangeAnimatorState
 * writes each new state to the animator, adjusts speed and notifies other peers, and the game
 * manager's finished event stops or restarts the component.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Triceratops : MonoBehaviour, IAnimConnector
{
    /// <summary>
    /// Awake replaces this with the single bit of the Hero layer, so a value set in the inspector
    /// does not last.
    /// </summary>
    public LayerMask layerMask;
    private int areaMask;
    private Animator anim;
    private int lastState;
    private Rigidbody rg;
    private HealthAndDamage hDamage;
    private GameManager gManager;
    private CharConnector connector;
    private NavMeshPath path;
    private bool initialized;
    private NavMeshAgent agent;
    private NavMeshHit agentHit;
    private Vector3 targetPosition;
    private Transform target;
    private bool hasEnemyTarget;
    /// <summary>
    /// Holds the distance to the enemy while one is targeted and to the wander point otherwise.
    /// Chase and Attack read whatever value Update stored last.
    /// </summary>
    public float distanceToTarget;
    private AudioClip Bigstep;
    private AudioClip Largesplash;
    private AudioClip Idlecarn;
    private AudioClip Carngrowl1;
    private AudioClip Carngrowl2;
    private AudioClip Bite;
    private AudioClip Swallow;
    private AudioClip Sniff1;
    private AudioClip Rex1;
    private AudioClip Rex2;
    private bool onwater;
    /// <summary>
    /// Starts at 1 while lastState starts at 0, so the first ChangeAnimatorState call with any
    /// value other than 0 is applied and sent.
    /// </summary>
    int currentState = 1;

    /// <summary>
    /// With these values Update strikes below 4, walks straight at the target from 4 up to 5, and
    /// calls Chase from 5 on; Chase drops the target beyond 20. Example: at 4.5 the Chase state is
    /// set and the destination follows the target.
    /// </summary>
    float attackRangeFromRun = 5.0f;
    float attackRangeFromStand = 4f;
    float chaseRange = 20f;
    float timeToChangePosiotion = 10f;
    float walkRange = 20f;
    float walkSpeed = 3f;
    float runSpeed = 6f;
    float defaultSpeed = 3f;

    void Awake()
    {
        layerMask = 1 << LayerMask.NameToLayer("Hero");
        // GetAreaFromName gives an area index, and the shift turns it into the one-bit mask that
        // SamplePosition and CalculatePath take.
        areaMask = 1 << NavMesh.GetAreaFromName("Walkable");
        path = new NavMeshPath();
    }

    void OnDestroy()
    {
        // Unsubscribing stops the manager from calling StartStopMe on a destroyed object.
        if (gManager != null)
        {
            gManager.onGameIsFinished -= StartStopMe;
        }
    }

    public void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con)
    {
        anim = goAvatar.GetComponent<Animator>();
        connector = con;
        Initialize();
        initialized = true;
    }

    public void StartFromCharConnector(CharConnector cCon)
    {
        // A bot animates its third-person avatar, the one SetAnimsOnAvatar is given.
        anim = cCon.avatar.GetComponent<Animator>();
        connector = cCon;
        Initialize();
        initialized = true;
    }

    private void Initialize()
    {

        // Each component is fetched only when not already set, so a reference assigned earlier is
        // kept.
        if (!(bool)connector)
        {
            connector = GetComponent<CharConnector>();
        }

        if (!(bool)agent)
        {
            agent = GetComponent<NavMeshAgent>();
        }

        if (!(bool)rg)
        {
            rg = GetComponent<Rigidbody>();
        }

        // walkSpeed copies the agent's configured speed, so Run and Death use it, while NotIdle
        // uses the fixed runSpeed of 6.
        defaultSpeed = agent.speed;
        walkSpeed = defaultSpeed;
        gManager = connector.gManager;
        hDamage = connector.hDamage;
        gManager.onGameIsFinished += StartStopMe;

        // A game that has already ended is handled here directly rather than waiting for the
        // finished event.
        if (gManager.IsGameFinished)
        {
            StartStopMe(true);
        }


        agent.velocity = Vector3.zero;

        if (agent.enabled)
        {
            agent.Stop();
        }
        
        if (currentState != 0)
        {
            ChangeAnimatorState((int)CharacterState.Idle);
        }

        // StartCoroutine runs each coroutine up to its first yield right away, while initialized
        // is still false. So the first pass of ChangeTargetPosition skips ChangePosition, and no
        // wander point is chosen until the initial ten-second wait ends.
        StartCoroutine("ChangeTargetPosition");
        StartCoroutine("SeekForTarget");
	}
    void OnTriggerStay(Collider coll)
    {
        if (coll.transform.name == "Water")
        {
            
            // This fires on every physics step inside the water trigger, so the 0.75 animation
            // speed and default agent speed are reapplied even after a chase has set runSpeed.
            anim.speed = .75f;
            agent.speed = defaultSpeed;

            if (currentState != 1 && currentState != 0 && !hasEnemyTarget)
            {
                ChangeAnimatorState((int)CharacterState.Run);
            }

            onwater = true;
        }
    }
    void OnTriggerExit(Collider coll)
    {
        if (coll.transform.name == "Water")
        {
            // Leaving water restores the state for the current mode, which lets
            // ChangeAnimatorState set the matching agent speed again.
            anim.speed = 1f;

            if (hasEnemyTarget)
            {
                if (currentState != 2)
                {
                    ChangeAnimatorState((int)CharacterState.NotIdle);
                }
            }
            else if(currentState != 1)
            {
                ChangeAnimatorState((int)CharacterState.Run);
            }

            onwater = false;
        }
    }

    void ChangePosition()
    {
        if (!gManager.IsGameFinished)
        {
            if (agent.enabled)
            {
                // Example: an offset such as (-7,2,15) from the creature is snapped by
                // SamplePosition to the nearest Walkable nav mesh point within 20 units of it.
                Vector3 randomDirection = Random.insideUnitSphere * walkRange;
                randomDirection += transform.position;
                NavMesh.SamplePosition(randomDirection, out agentHit, walkRange, areaMask);
                targetPosition = agentHit.position;
                agent.stoppingDistance = 0f;
                agent.ResetPath();

                if (currentState != 1)
                {
                    ChangeAnimatorState((int)CharacterState.Run);
                }

                // The int overload of Random.Range excludes its upper bound, so the next wait is a
                // whole number from 20 to 29 seconds.
                timeToChangePosiotion = Random.Range(20, 30);
            }
        }
    }

    IEnumerator ChangeTargetPosition()
    {
        while (!hDamage.destroyed)
        {
            if (!hasEnemyTarget)
            {
                if (initialized)
                {
                    ChangePosition();
                }
            }

            // The wait is read on each pass, so a value ChangePosition just set applies to this
            // wait.
            yield return new WaitForSeconds(timeToChangePosiotion);
        }
    }

    IEnumerator SeekForTarget()
    {
        float tempMinDistance;
        while (!hDamage.destroyed)
        {
            yield return new WaitForSeconds(3);
            if (!hasEnemyTarget)
            {
                // This scan depends on initialized and not on ownership, so any peer where the
                // creature is set up looks for targets. Update still acts only on the owning peer.
                if (initialized)
                {
                    Collider[] overlapEnemies = Physics.OverlapSphere(transform.position, chaseRange, layerMask);
                    List<Transform> tempEnemyList = new List<Transform>();
                    List<float> tempEnemiesDistance = new List<float>();

                    if (overlapEnemies.Length != 0)
                    {      
                        for (int i = 0; i < overlapEnemies.Length; i++)
                        {
                            HealthAndDamage overlapEnemyHealth = overlapEnemies[i].GetComponent<HealthAndDamage>();

                            if (overlapEnemyHealth && overlapEnemyHealth != hDamage && !overlapEnemyHealth.isHidden && overlapEnemyHealth.connector.Character.isCharacter && !overlapEnemyHealth.destroyed)
                            {
                                tempEnemyList.Add(overlapEnemies[i].transform);
                            }
                        }

                        // Failing entries are removed and i is stepped back, so each remaining
                        // transform sits at the same index as its distance in tempEnemiesDistance.
                        for (int i = 0; i < tempEnemyList.Count; i++)
                        {
                            Transform hitTarget = tempEnemyList[i];
                            if (hitTarget.tag == "Player" && (hitTarget != transform) && !hitTarget.GetComponent<HealthAndDamage>().destroyed && hitTarget.GetComponent<CharConnector>().Character.isCharacter)
                            {
                                float tempDistance = Vector3.Distance(transform.position, hitTarget.position);
                                tempEnemiesDistance.Add(tempDistance);
                            }
                            else
                            {
                                tempEnemyList.RemoveAt(i);
                                i--;
                            }
                        }

                        if (tempEnemiesDistance.Count != 0)
                        {
                            tempMinDistance = tempEnemiesDistance.Min();
                            // FindIndex returns the first entry equal to the minimum, so on a tie
                            // the player OverlapSphere reported first is chosen.
                            int tempIndex = tempEnemiesDistance.FindIndex(s => s == tempMinDistance);

                            if (tempEnemyList[tempIndex] != transform)
                            {
                                target = tempEnemyList[tempIndex];
                                hasEnemyTarget = true;

                                if (currentState != 2)
                                {
                                    ChangeAnimatorState((int)CharacterState.NotIdle);
                                }

                                // Setting the stopping distance to the strike range makes the
                                // agent halt where Attack can reach, instead of walking into the
                                // target.
                                agent.stoppingDistance = attackRangeFromStand;
                                tempEnemiesDistance.Clear();
                            }
                        }
                    }
                }
            }
        }
    }

    void LookAt()
    {
        Quaternion targetRotation = Quaternion.LookRotation(target.transform.position - transform.position);

        // Zeroing x and z keeps the turn about the vertical axis. Time.deltaTime * 8 moves about
        // 13% of the remaining angle per frame at 60 frames per second.
        targetRotation.x = 0;
        targetRotation.z = 0;
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 8);
    }

    void Chase()
    {
        if (target != null && !hDamage.destroyed)
        {
            NavMesh.CalculatePath(transform.position, target.transform.position, areaMask, path);

            // If the target cannot be fully reached on the Walkable area, the creature stands idle
            // but keeps the target, so the path is tested again next frame.
            if (path.status == NavMeshPathStatus.PathInvalid || path.status == NavMeshPathStatus.PathPartial)
            {
                agent.velocity = Vector3.zero;
                agent.Stop();

                if (currentState != 0)
                {
                    ChangeAnimatorState((int)CharacterState.Idle);
                }

                return;
            }
            else
            {
                agent.Resume();

                if (currentState != 2)
                {
                    ChangeAnimatorState((int)CharacterState.NotIdle);
                }

                agent.SetDestination(target.transform.position);

                if (agent.speed != runSpeed)
                {
                    agent.speed = runSpeed;
                }

                // Update stored distanceToTarget this frame before calling Chase. Example: a
                // target at 25 units still gets a destination, then is dropped because 25 exceeds
                // 20.
                if (distanceToTarget > chaseRange)
                {
                    ClearTarget();
                }
            }
        }
        else
        {
            ClearTarget();
        }
    }

    void ClearTarget()
    {
        // Clearing hasEnemyTarget returns Update to wandering and lets both coroutines act again
        // on their next pass.
        agent.velocity = Vector3.zero;
        agent.ResetPath();
        hasEnemyTarget = false;
        agent.stoppingDistance = 0f;
        target = null;

        if (currentState != 1)
        {
            ChangeAnimatorState((int)CharacterState.Run);
        }
    }
    public void Attack()
    {
        if (target != null)
        {
            HealthAndDamage opponent = target.GetComponent<HealthAndDamage>();

            // This check uses <=, while Update switches to the strike state only below the range,
            // so a target at exactly 4 can still be hit.
            if (!opponent.destroyed && distanceToTarget <= attackRangeFromStand)
            {
                opponent.myAttacker = transform.name;
                opponent.JustHited(connector.Character.BaseAttack, gManager.GetHited(transform, target), Helpers.NetViewID);
            }
        }
        else
        {
            ClearTarget();
        }
    }
    public void Deffend(string attackerViewId)
    {
        // An existing target is kept, so while one is pursued, later attackers get no response.
        if (!hDamage.destroyed && !hasEnemyTarget)
        {
            if (currentState != 2)
            {
                ChangeAnimatorState((int)CharacterState.NotIdle);
            }

            target = gManager.GetPlayerFromNetViewID(attackerViewId);
            hasEnemyTarget = true;
            agent.stoppingDistance = attackRangeFromStand;
        }
    }
    void Update()
    {
        if (initialized)
        {
            if (connector.isMine)
            {
                if (hDamage.destroyed)
                {
                    return;
                }

                if (hasEnemyTarget)
                {
                    if (target != null)
                    {
                        LookAt();

                        distanceToTarget = Vector3.Distance(transform.position, target.transform.position);

                        if (distanceToTarget < attackRangeFromRun)
                        {
                            if (distanceToTarget < attackRangeFromStand)
                            {
                                if (currentState != 3)
                                {
                                    ChangeAnimatorState((int)CharacterState.NotIdle2);
                                }
                            }
                            else
                            {
                                agent.SetDestination(target.transform.position);

                                if (currentState != 4)
                                {
                                    ChangeAnimatorState((int)CharacterState.Chase);
                                }
                            }
                        }
                        else
                        {
                            Chase();
                        }
                    }
                    else
                    {
                        ClearTarget();
                    }
                }
                else
                {
                    // Until ChangePosition first runs, targetPosition holds its default value, the
                    // world origin.
                    distanceToTarget = Vector3.Distance(transform.position, targetPosition);

                    // Within 4 units the wander point counts as reached, and the state guard makes
                    // the stop run once rather than every frame.
                    if (distanceToTarget < 4f)
                    {
                        if (currentState != 0)
                        {
                            ChangeAnimatorState((int)CharacterState.Idle);
                            agent.velocity = Vector3.zero;
                            agent.ResetPath();
                            agent.Stop();
                        }
                    }
                    else
                    {
                        NavMeshPath _path = new NavMeshPath();
                        agent.CalculatePath(targetPosition, _path);

                        // A point that is unreachable or only partly reachable is replaced at once
                        // rather than waiting for the timer.
                        if (_path.status == NavMeshPathStatus.PathInvalid || _path.status == NavMeshPathStatus.PathPartial)
                        {
                            ChangePosition();
                        }
                        else
                        {
                            agent.Resume();

                            if (currentState != 1)
                            {
                                ChangeAnimatorState((int)CharacterState.Run);
                            }

                            agent.SetDestination(targetPosition);
                        }
                    }
                }
            }
        }
    }
    public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker, string attackersViewId)
    {
        // Equal names and equal view ids produce the suicide message, and any other pair produces
        // the killer message.
        if (destroyedPlayer == attacker && netviewId == attackersViewId)
        {
            gManager.GlobalNotification(destroyedPlayer + " suicide", true);
        }
        else
        {
            gManager.GlobalNotification(attacker + " killed " + destroyedPlayer, true);
        }

        agent.velocity = Vector3.zero;
        agent.Stop();

        if (currentState != -1)
        {
            ChangeAnimatorState((int)CharacterState.Death);
        }

        connector.StartPlayDeathSoundCoroutine();
    }

    private void ChangeAnimatorState(int stateValue)
    {
        currentState = stateValue;

        // Repeating the state already applied does nothing, so speeds stay as they are and no
        // duplicate RPC is sent.
        if (lastState != currentState)
        {
            switch (currentState)
            {
                case (int)CharacterState.Death:
                    agent.speed = walkSpeed;
                    break;
                case (int)CharacterState.Run:
                    agent.speed = walkSpeed;
                    break;
                case (int)CharacterState.NotIdle:
                    agent.speed = runSpeed;
                    break;
            }

            anim.SetInteger("State", currentState);
            lastState = currentState;
            // RPCMode.Others reaches every other peer, and the sender has already applied the
            // state itself.
            GetComponent<NetworkView>().RPC("SetStateOverTheNetwork", RPCMode.Others, currentState);
        }
    }

    [RPC]
    private void SetStateOverTheNetwork(int state)
    {
        // Both entry points assign anim before connector, so a non-null connector means the
        // animator exists; messages that arrive earlier are ignored.
        if (connector != null)
        {
            anim.SetInteger("State", state);
        }
    }

    public void DestoyMonsterOverTheNetwork()
    {
        // Only the owner destroys the object, and Network.Destroy removes it on all peers.
        if (GetComponent<NetworkView>().isMine)
        {
            Network.Destroy(gameObject);
        }
    }

    #region Unimplemented methods
    public void Shoot()
    {
    }

    public void ReloadWeapon()
    {
    }

    public void ChangeWeapon(GunClass gun)
    {
        Debug.Log("ChangeWeapon");
    }


    public void StopMonster()
    {
        // Disabling the component stops Update, but coroutines started with StartCoroutine keep
        // running on a disabled MonoBehaviour.
        enabled = false;
    }
    #endregion

    private void StartStopMe(bool StopOrStart)
    {
        // true disables the component and stops its agent. false re-enables the component, and the
        // agent is enabled only for an AI creature this peer owns.
        if (StopOrStart)
        {
            enabled = false;

            if (agent.enabled)
            {
                agent.Stop();
                agent.enabled = false;
            }
        }
        else
        {
            enabled = true;
            if (connector.isMine && connector.isAI)
            {
                agent.enabled = true;
            }
        }
    }
}
