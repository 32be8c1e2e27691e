/*
 * Steers a NavMesh agent that wanders to random reachable points, scans for nearby player
 * characters, chases and strikes the nearest one, and mirrors its animation state to other
 * clients. SetAnimsOnAvatar or StartFromCharConnector runs Init, which starts the
 * ChangeTargetPosition and SeekForTarget coroutines; both loop until hDamage.destroyed. Update
 * runs only on the owning instance and, depending on hasEnemyTarget, either walks toward
 * targetPosition or chases target. SeekForTarget and Deffend set a target and ClearTarget drops
 * it. Every state switch goes through ChangeAnimationState, which also adjusts agent speed and
 * sends the state by RPC.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Bear : MonoBehaviour, IAnimConnector {

    /// <summary>
    /// Bit mask holding only the Default layer, so SeekForTarget's overlap sphere finds colliders
    /// on that layer alone.
    /// </summary>
    private LayerMask layerMask;
    private Animator anim;
    private Rigidbody rbody;
    private HealthAndDamage hDamage;

    private GameManager gManager;

    private Vector3 targetPosition;
    private Transform target;
    /// <summary>
    /// areaMask holds the Walkable NavMesh area for sampling and path checks. currentState is the
    /// animation state (-1 death, 0 when stopped, 1 walk, 2 run). lastState lets
    /// ChangeAnimationState change agent speed only on a real change.
    /// </summary>
    private int areaMask, lastState, currentState;

    private CharConnector connector;
    private NavMeshAgent agent;
    private NavMeshHit agentHit;
    private NavMeshPath path;

    private float walkSpeed = 3f;
    private float runSpeed = 6f;
    /// <summary>
    /// Wait between wander points; ChangePosition replaces it with a random 10 to 14 seconds after
    /// each move.
    /// </summary>
    private float timeToChangePosition = 10f;
    private float walkRange = 20f;
    /// <summary>
    /// chaseRange is both the scan radius and the distance past which a chase is dropped.
    /// attackRangeFromStand is the stopping distance while a target is held and the reach checked
    /// by Attack.
    /// </summary>
    private float chaseRange = 20f;
    private float attackRangeFromStand = 3f;
    /// <summary>
    /// Set only after Init returns; Update and ChangeTargetPosition do nothing until then.
    /// </summary>
    private bool init;

    private bool hasEnemyTarget;
    /// <summary>
    /// Distance to target while chasing, or to targetPosition while wandering. Chase and Attack
    /// read the value Update last computed.
    /// </summary>
    private float distanceToTarget;

    private void Awake()
    {
        // Shifting 1 by the layer index gives a mask with only that layer's bit set; the NavMesh
        // area mask below is built the same way.
        layerMask = 1 << LayerMask.NameToLayer("Default");
        areaMask = 1 << NavMesh.GetAreaFromName("Walkable");
    }

    /// <summary>
    /// Its Animator receives the state changes. init is raised only after Init, so the coroutine
    /// passes started inside Init still see it false.
    /// </summary>
    public void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con)
    {
        anim = goAvatar.GetComponent<Animator>();
        connector = con;
        Init();
        init = true;
    }

    public void StartFromCharConnector(CharConnector cCon)
    {
        // A bot animates its third-person avatar, the one SetAnimsOnAvatar is given.
        anim = cCon.avatar.GetComponent<Animator>();
        connector = cCon;
        Init();
        init = true;
    }

    /// <summary>
    /// Disabling the component halts Update. The coroutines keep running on a disabled behaviour
    /// until hDamage.destroyed.
    /// </summary>
    public void StopMonster()
    {
        this.enabled = false;
    }

    /// <summary>
    /// Empty body: this character neither reloads nor shoots.
    /// </summary>
    public void ReloadWeapon()
    {
    }

    public void Shoot()
    {
    }

    /// <summary>
    /// Needs a CharConnector, NavMeshAgent and Rigidbody, either already assigned or on this
    /// GameObject. connector must not be null after the lookup, because gManager and hDamage are
    /// read from it.
    /// </summary>
    private void Init()
    {
        if (connector == null)
        {
            connector = GetComponent<CharConnector>();
        }
        if (agent == null)
        {
            agent = GetComponent<NavMeshAgent>();
        }
        if(rbody == null) {
            rbody = GetComponent<Rigidbody>();
        }
        gManager = connector.gManager;
        hDamage = connector.hDamage;
        // Subscribing and then checking IsGameFinished covers setup after the game already ended,
        // when the event would not fire again.
        gManager.onGameIsFinished += StartStopMe;
        if (gManager.IsGameFinished)
        {
            StartStopMe(true);
        }

        // Starts standing still. currentState defaults to 0, so a first Init sends no animation
        // change or RPC.
        agent.velocity = Vector3.zero;
        agent.Stop();
        if (currentState != 0)
        {
            ChangeAnimationState(0);
        }
        StartCoroutine("ChangeTargetPosition");
        StartCoroutine("SeekForTarget");
    }

    /// <summary>
    /// true freezes it by disabling both the component and the agent. false re-enables the
    /// component, but re-enables the agent only on the owning AI instance.
    /// </summary>
    private void StartStopMe(bool stopOrStart)
    {
        if (stopOrStart)
        {
            this.enabled = false;
            agent.Stop();
            agent.enabled = false;
        }
        else
        {
            this.enabled = true;
            if (connector.isMine && connector.isAI)
            {
                agent.enabled = true;
            }
        }
    }

    /// <summary>
    /// Speed changes only when the state differs from lastState: -1 falls through to walk speed, 2
    /// sets run speed, and 0 leaves the speed untouched. The Animator and the RPC are updated on
    /// every call, so callers guard with currentState checks. Example: from state 0,
    /// ChangeAnimationState(2) sets speed 6 and sends 2 to the other peers.
    /// </summary>
    private void ChangeAnimationState(int state) {
        currentState = state;
        if (lastState != currentState)
        {
            switch (currentState)
            {
                case -1: //death
                case 1: //walk
                    agent.speed = walkSpeed;
                    break;
                case 2: //run
                    agent.speed = runSpeed;
                    break;
            }
        }
        anim.SetInteger("State", currentState);
        lastState = currentState;
        // Requires a NetworkView on this GameObject; the state goes to every other peer.
        GetComponent<NetworkView>().RPC("SetStateOverNetwork", RPCMode.Others, currentState);
    }

    /// <summary>
    /// Runs on the other peers. The Animator is set only once connector is assigned, because anim
    /// is assigned in the same setup call.
    /// </summary>
    [RPC]
    void SetStateOverNetwork(int state)
    {
        if (this.connector != null)
        {
            anim.SetInteger("State", state);
        }
    }

    /// <summary>
    /// Started from Init before init is set, so its immediate first pass skips the move and the
    /// first wander point comes after the initial 10 second wait. Later waits use whatever value
    /// ChangePosition stored.
    /// </summary>
    IEnumerator ChangeTargetPosition()
    {
        while (!hDamage.destroyed)
        {
            if (!hasEnemyTarget && init)
            {
                ChangePosition();
            }
            yield return new WaitForSeconds(timeToChangePosition);
        }
    }

    void ChangePosition()
    {
        // Random offset within a 20-unit sphere around the current position, snapped to the
        // nearest Walkable NavMesh point within walkRange.
        Vector3 randomPos = Random.insideUnitSphere * walkRange;
        randomPos += transform.position;
        NavMesh.SamplePosition(randomPos, out agentHit, walkRange, areaMask);
        targetPosition = agentHit.position;
        // Only the destination is stored here; Update's wandering branch hands it to the agent.
        // Stopping distance 0 lets the agent walk onto the point.
        agent.ResetPath();
        agent.stoppingDistance = 0;
        if (currentState != 1)
        {
            ChangeAnimationState(1);
        }
        // The int overload excludes the upper bound, so the next wait is 10 to 14 seconds.
        timeToChangePosition = Random.Range(10, 15);
    }

    /// <summary>
    /// Every 3 seconds, on the owner and only while no target is held, picks the nearest valid
    /// character within chaseRange.
    /// </summary>
    IEnumerator SeekForTarget()
    {
        while (!hDamage.destroyed)
        {
            yield return new WaitForSeconds(3f);
            if (!hasEnemyTarget && connector.isMine)
            {
                Collider[] overlapEnemies = Physics.OverlapSphere(transform.position, chaseRange, layerMask);
                List<Transform> tempEnemyList = new List<Transform>();
                List<float> tempEnemiesDistance = new List<float>();
                if (overlapEnemies.Length != 0)
                {
                    for (int i = 0; i < overlapEnemies.Length; i++)
                    {
                        // First pass keeps colliders whose HealthAndDamage is not this one's own,
                        // is not hidden, is not destroyed, and belongs to a character with
                        // isCharacter set.
                        HealthAndDamage overlapEnemyHealth = overlapEnemies[i].GetComponent<HealthAndDamage>();
                        if (overlapEnemyHealth && overlapEnemyHealth != hDamage && !overlapEnemyHealth.isHidden)
                        {
                            if (overlapEnemyHealth.connector.Character.isCharacter && !overlapEnemyHealth.destroyed)
                                tempEnemyList.Add(overlapEnemies[i].transform);
                        }
                    }
                    // Second pass also requires the Player tag. Matches get their distance
                    // appended and others are removed, so tempEnemiesDistance[i] always belongs to
                    // tempEnemyList[i].
                    for (int i = 0; i < tempEnemyList.Count; i++)
                    {
                        Transform hitTarget = tempEnemyList[i];
                        if (hitTarget.tag == "Player" && hitTarget != transform && !hitTarget.GetComponent<HealthAndDamage>().destroyed && hitTarget.GetComponent<CharConnector>().Character.isCharacter)
                        {
                            float tempDistance = Vector3.Distance(transform.position, hitTarget.position);
                            tempEnemiesDistance.Add(tempDistance);
                        }
                        else
                        {
                            // Stepping i back revisits the element that RemoveAt shifted into this
                            // slot.
                            tempEnemyList.RemoveAt(i);
                            i--;
                        }
                    }
                    if (tempEnemiesDistance.Count != 0)
                    {
                        // FindIndex returns the first equal distance, so ties go to the earlier
                        // collider: distances 7.5, 4.2, 4.2 select index 1.
                        float tempMinDistance = tempEnemiesDistance.Min();
                        int tempIndex = tempEnemiesDistance.FindIndex(i => i == tempMinDistance);
                        if (tempEnemyList[tempIndex] != transform)
                        {
                            target = tempEnemyList[tempIndex];
                            hasEnemyTarget = true;
                            if (currentState != 1)
                            {
                                ChangeAnimationState(1);
                            }
                            agent.stoppingDistance = attackRangeFromStand;
                            tempEnemiesDistance.Clear();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns toward the target. The x and z components of the look rotation are zeroed before
    /// blending, and Slerp with deltaTime * 8 closes about 13% of the gap per frame at 60 fps.
    /// </summary>
    void LookAt()
    {
        Quaternion tempLook = Quaternion.LookRotation(target.transform.position - transform.position);
        tempLook.x = 0;
        tempLook.z = 0;
        transform.rotation = Quaternion.Slerp(transform.rotation, tempLook, Time.deltaTime * 8);
    }

    /// <summary>
    /// Called from Update only while the target is beyond attack range. The NavMeshPath is
    /// allocated once and reused.
    /// </summary>
    void Chase()
    {
        if (path == null)
        {
            path = new NavMeshPath();
        }
        if (target != null && !hDamage.destroyed)
        {
            NavMesh.CalculatePath(transform.position, target.transform.position, areaMask, path);
            // If the target cannot be fully reached, the agent stops and idles but keeps the
            // target, so the path is retried next frame.
            if (path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid)
            {
                agent.velocity = Vector3.zero;
                agent.Stop();
                if (currentState != 0)
                {
                    ChangeAnimationState(0);
                }
            }
            else
            {
                agent.Resume();
                if (currentState != 1)
                {
                    ChangeAnimationState(1);
                }
                agent.SetDestination(target.transform.position);
                // ChangeAnimationState(1) sets walk speed when it switches state, so run speed is
                // forced back here; the chase plays the walk state at run speed.
                if (agent.speed != runSpeed)
                {
                    agent.speed = runSpeed;
                }
                // distanceToTarget comes from Update this frame; beyond 20 units the chase ends.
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

    /// <summary>
    /// Returns to wandering toward the stored targetPosition with zero stopping distance.
    /// </summary>
    void ClearTarget()
    {
        agent.velocity = Vector3.zero;
        agent.ResetPath();
        hasEnemyTarget = false;
        agent.stoppingDistance = 0;
        target = null;
        if (currentState != 1)
        {
            ChangeAnimationState(1);
        }
    }

    /// <summary>
    /// Deals BaseAttack damage only when the target is alive and within attackRangeFromStand by the
    /// last measured distance, recording this object's name on the victim first. Without a target
    /// it returns to wandering.
    /// </summary>
    public void Attack()
    {
        if(target != null) {
            HealthAndDamage tempHDamage = target.GetComponent<HealthAndDamage>();
            if (!tempHDamage.destroyed && distanceToTarget <= attackRangeFromStand) {
                tempHDamage.myAttacker = transform.name;
                tempHDamage.JustHited(connector.Character.BaseAttack, gManager.GetHited(transform, target), Helpers.NetViewID);
            }
        } else {
            ClearTarget();
        }
    }

    /// <summary>
    /// Reaction to being hit: while alive and without a target, it targets the attacker found by
    /// view id. An existing target is kept. If the lookup returns null, Update clears it on the
    /// next frame.
    /// </summary>
    public void Deffend(string attackerViewId)
    {
        if (hDamage.destroyed)
        {
            return;
        }
        if (hasEnemyTarget)
        {
            return;
        }
        if (currentState != 1)
        {
            ChangeAnimationState(1);
        }
        target = gManager.GetPlayerFromNetViewID(attackerViewId);
        hasEnemyTarget = true;
        agent.stoppingDistance = attackRangeFromStand;
    }
    
    /// <summary>
    /// All steering runs on the owner only, after setup, and stops once destroyed.
    /// </summary>
    void Update() {
        if (init && connector.isMine) {
            if (hDamage.destroyed) {
                return;
            }
            if(hasEnemyTarget)
            {
                if (target != null)
                {
                    LookAt();
                    distanceToTarget = Vector3.Distance(transform.position, target.transform.position);
                    // Inside attack range the run state (2) is set and the agent halts at its
                    // stopping distance. Otherwise Chase moves closer.
                    if (distanceToTarget < attackRangeFromStand)
                    {
                        if (distanceToTarget < attackRangeFromStand)
                        {
                            if (currentState != 2)
                            {
                                ChangeAnimationState(2);
                            }
                        }
                        else
                        {
                            agent.SetDestination(target.transform.position);
                            if (currentState != 2)
                            {
                                ChangeAnimationState(2);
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
                // Wandering: within 4 units of the point it idles, and the currentState guard
                // keeps the stop from repeating every frame.
                distanceToTarget = Vector3.Distance(transform.position, targetPosition);
                if (distanceToTarget < 4)
                {
                    if (currentState != 0)
                    {
                        ChangeAnimationState(0);
                        agent.velocity = Vector3.zero;
                        agent.ResetPath();
                        agent.Stop();
                    }
                }
                else
                {
                    // The path is checked again each frame, and an unreachable point is replaced
                    // at once by a new one.
                    NavMeshPath path = new NavMeshPath();
                    agent.CalculatePath(targetPosition, path);
                    if (path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid)
                    {
                        ChangePosition();
                        return;
                    }
                    // Resume clears the Stop left by idling.
                    agent.Resume();
                    if (currentState != 1)
                    {
                        ChangeAnimationState(1);
                    }
                    agent.SetDestination(targetPosition);
                }
            }
        }
    }

    /// <summary>
    /// Counts as suicide only when both the names and the view ids match. The agent is then stopped
    /// and the death state -1 is shown, which also sets walk speed.
    /// </summary>
    public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker, string attackersViewId)
    {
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
            ChangeAnimationState(-1);
        }
        connector.StartPlayDeathSoundCoroutine();
    }
}
