/*
 * Drives a guard companion in a networked game. On the peer that owns it, Update makes the guard
 * follow GuardingTarget, which defaults to the object tagged "Player". Once Target is set, for
 * example by Deffend when the guard is hit, the guard turns toward it, closes in, attacks, and
 * drops it when either distance passes chaseRange. Every behavior change goes through
 * ChangeAnimatorState, which adjusts the agent speed, sets the Animator's "State" integer and
 * sends that state to the other peers, where SetStateOverTheNetwork only updates the animation.
 * SetAnimsOnAvatar or StartFromCharConnector must run first, because they set the Animator and
 * connector and call Initialize; until then Update does nothing.
 */
using UnityEngine;

public class Guard : MonoBehaviour , IAnimConnector
{

    private const float attackRangeFromRun = 6;
    private const float attackRangeFromStand = 5;
    private const float walkRange = 1000;
    private const float walkSpeed = 5;
    private const float runSpeed = 10;
    private const float chaseRange = 30;
    /// <summary>
    /// Kept as an int so it can be handed to Animator.SetInteger and the RPC unchanged.
    /// </summary>
    private int currentState = (int)State.Walk; 
    public LayerMask layerMask;
    private int areaMask;
    private Animator anim;
    /// <summary>
    /// The state last applied by ChangeAnimatorState; comparing against it keeps a repeated request
    /// from resetting the speed and resending the RPC.
    /// </summary>
    private int lastState;
    private Rigidbody rg;
    private HealthAndDamage hDamage;
    private GameManager gManager;
    private CharConnector connector;
    private bool initialized;
    private NavMeshAgent agent;
    private NavMeshHit agentHit;
    private Vector3 guardingPosition;
    private Transform target;
    private bool hasEnemyTarget;
    public float distanceToTarget;
    public float distanceToGuardingTarget;
    public Transform GuardingTarget { get; set; }
    private bool onwater;

    /// <summary>
    /// The setter keeps the agent in step with the target: a non-null target makes the agent stop 5
    /// units short and move at runSpeed (10), while null makes it stop on the point at walkSpeed
    /// (5). It touches agent, so it can only be used after Initialize has found the NavMeshAgent.
    /// </summary>
    public Transform Target
    {
        get { return target; }
        set
        {
            target = value;
            if (target)
            {
                hasEnemyTarget = true;
                agent.stoppingDistance = 5;
                agent.speed = runSpeed;
            }
            else
            {
                hasEnemyTarget = false;
                agent.stoppingDistance = 0;
                agent.speed = walkSpeed;
            }
        }
    }

    void Awake()
    {
        // Both masks are single bits built from a layer index and a NavMesh area index.
        layerMask = 1 << LayerMask.NameToLayer("Default");
        areaMask = 1 << NavMesh.GetAreaFromName("Walking");
    }

    public void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con)
    {
        anim = goAvatar.GetComponent<Animator>();
        connector = con;
        Initialize();
        initialized = true;
    }
	
	public void StartFromCharConnector (CharConnector cCon)
	{
		// A bot animates its third-person avatar, the one SetAnimsOnAvatar is given.
		anim = cCon.avatar.GetComponent<Animator>();
		connector = cCon;
		Initialize();
		initialized = true;
	}

    /// <summary>
    /// Fills any component reference the caller did not supply from this GameObject, then takes the
    /// game manager and health from the connector. It hooks the game-finished event and starts the
    /// guard standing with a stopped agent.
    /// </summary>
    private void Initialize()
    {
        if (!connector)
        {
            connector = transform.GetComponent<CharConnector>();
        }
        if (!agent)
        {
            agent = GetComponent<NavMeshAgent>();
        }
        if (!rg)
        {
            rg = GetComponent<Rigidbody>();
        }
        gManager = connector.gManager;
        hDamage = connector.hDamage;
        // The handler is removed before it is added, so the game-finished event reaches this once.
        gManager.onGameIsFinished-=StartStopMe;
        gManager.onGameIsFinished+=StartStopMe;
        // Stops at once a guard that starts after the game has already finished.
        if (gManager.IsGameFinished)
        {
            StartStopMe(true);
        }
        agent.velocity = Vector3.zero;
        agent.Stop();
        if (currentState != (int)State.Stand)
        {
            ChangeAnimatorState((int)State.Stand);
        }
        
        // GameObject.FindGameObjectWithTag returns only one match, so with several "Player"
        // objects the guard follows whichever Unity returns.
        if (!GuardingTarget)
        {
            GuardingTarget = GameObject.FindGameObjectWithTag("Player").transform;
        }
    }

    /// <summary>
    /// Runs every physics step inside a collider named "Water". When the state really changes to
    /// Walk, ChangeAnimatorState resets the speed to walkSpeed (5), so the 3 only sticks from the
    /// next step on. Walk is forced unless the guard has a target or stands.
    /// </summary>
    void OnTriggerStay(Collider coll)
    {
        if (coll.transform.name == "Water")
        {
            anim.speed = 0.75f;
            agent.speed = 3f;
            if (currentState != (int) State.Walk && currentState != (int) State.Stand && !hasEnemyTarget)
            {
                ChangeAnimatorState((int)State.Walk);
            }
            onwater = true;
        }
    }

    /// <summary>
    /// Leaving water restores normal animation speed and picks Run or Walk from whether a target is
    /// held. The agent speed changes only if that state differs from the current one; otherwise
    /// Update's follow branch restores walkSpeed.
    /// </summary>
    void OnTriggerExit(Collider coll)
    {
        if (coll.transform.name == "Water")
        {
            anim.speed = 1f;
            if (hasEnemyTarget)
            {
                if(currentState != (int)State.Run)
                {
                    ChangeAnimatorState((int)State.Run);
                }
            }
            else
            {
                if(currentState != (int)State.Walk)
                {
                    ChangeAnimatorState((int)State.Walk);   
                }
            }
            onwater = false;
        }
    }
    /// <summary>
    /// Called from Update only while the target is at least attackRangeFromRun (6) away.
    /// </summary>
    private void Chase()
    {
        if (Target)
        {
            // A partial or invalid path means the target can't be reached. The guard stands, but
            // SetDestination still asks for a fresh path so the next call can test it again.
            if (agent.path.status == NavMeshPathStatus.PathPartial || agent.path.status == NavMeshPathStatus.PathInvalid)
            {
                agent.velocity = Vector3.zero;
                agent.Stop();
                if (currentState != (int) State.Stand)
                {
                    ChangeAnimatorState((int)State.Stand);
                }
                agent.SetDestination(Target.transform.position);
                // The target is dropped when the guard is over 30 units from it or from the
                // guarded object. For example, with an enemy 10 away but the player 31 away, the
                // target is cleared.
                if(distanceToTarget>chaseRange || distanceToGuardingTarget>chaseRange)
                {
                    ClearTarget();
                }
            }
            else
            {
                agent.Resume();
                if (currentState != (int)State.Run)
                {
                    ChangeAnimatorState((int) State.Run);   
                }
                agent.SetDestination(Target.transform.position);
                if(distanceToTarget>chaseRange || distanceToGuardingTarget>chaseRange)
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
    /// Setting Target to null also resets stoppingDistance to 0 and speed to walkSpeed through the
    /// property setter.
    /// </summary>
    private void ClearTarget()
    {
        agent.velocity = Vector3.zero;
        agent.ResetPath();
        Target = null;
        if (currentState != (int)State.Walk){
            ChangeAnimatorState((int)State.Walk);
        }
    }

    /// <summary>
    /// Only refreshes guardingPosition and the Walk state; Update decides whether the guard
    /// actually moves there.
    /// </summary>
    private void FollowGuardingTarget()
    {
        guardingPosition = GetPositionBehindTarget();
        if (currentState != (int)State.Walk){
            ChangeAnimatorState((int)State.Walk);
        }
    }

    private Vector3 GetPositionBehindTarget()
    {
        // Equals position + 0.5·forward − 0.5·right. For a target at the origin facing +z with
        // right along +x, the result is (−0.5, 0, 0.5).
        return GuardingTarget.position - GuardingTarget.forward * -.5f + GuardingTarget.right * -.5f;
    }

    /// <summary>
    /// Faces Target while an enemy is held, otherwise GuardingTarget.
    /// </summary>
    private void LookAt()
    { 
        if (!GuardingTarget)
        {
            GuardingTarget = GameObject.FindGameObjectWithTag("Player").transform;
        }
        var rotation = Quaternion.LookRotation((hasEnemyTarget?Target.transform.position:GuardingTarget.position) - transform.position);
        // Zeroing x and z of the quaternion leaves only the turn about the vertical axis.
        rotation.x = 0;
        rotation.z = 0;
        // The blend factor is deltaTime × 8, about 0.13 per frame at 60 fps, so the turn eases in
        // over several frames.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 8);
    }

    /// <summary>
    /// Damage is dealt only when the target still has health left and is within 5 units. A missing
    /// target, or one that is the guarded object, is cleared instead.
    /// </summary>
    public void Attack()
    {
        if (Target && Target!=GuardingTarget)
        {
            var txTargetDamage = Target.GetComponent<HealthAndDamage>();
            if (!txTargetDamage.destroyed)
            {
                // The test is <= 5, while Update enters the Attack state only below 5.
                if (distanceToTarget <= attackRangeFromStand)
                {
                    txTargetDamage.myAttacker = transform.name;
                    txTargetDamage.JustHited(connector.Character.BaseAttack,
                        gManager.GetHited(transform, Target), Helpers.NetViewID);
                }
            }
        }
        else
        {
            ClearTarget();
        }
    }

    /// <summary>
    /// Returns early when the guard is destroyed or already has a target. Otherwise it resolves the
    /// attacker from its network view id and makes it the Target.
    /// </summary>
    public void Deffend(string attackerViewId)
    {
        if(hDamage.destroyed){return;}
        if(hasEnemyTarget){return;}
        if (currentState != (int)State.Run)
        {
            ChangeAnimatorState((int)State.Run);   
        }
        Transform attackerTarget = gManager.GetPlayerFromNetViewID(attackerViewId);
        // A hit from the guarded object never turns it into a target.
        if(attackerTarget == GuardingTarget){return;}
        Target = attackerTarget;
        return;
    }

    /// <summary>
    /// Only the owning peer runs the AI; the other peers receive state changes through
    /// SetStateOverTheNetwork.
    /// </summary>
    void Update()
    {
        if (initialized)
        {
            if(connector.isMine)
            {
                if (!hDamage.destroyed)
                {
                    if (hasEnemyTarget)
                    {
                        if (Target)
                        {
                            LookAt();
                            distanceToTarget = Vector3.Distance(transform.position, Target.transform.position);
                            if (GuardingTarget)
                            {
                                distanceToGuardingTarget = Vector3.Distance(transform.position, GuardingTarget.position);
                            }
                            // With the ranges 6 and 5: at a distance of 4 the guard attacks, at
                            // 5.5 it keeps moving to the target in WalkBack, and at 6 or more it
                            // chases.
                            if (distanceToTarget < attackRangeFromRun)
                            {
                                if (distanceToTarget < attackRangeFromStand)
                                {
                                    if (currentState != (int)State.Attack)
                                    {
                                        ChangeAnimatorState((int) State.Attack);
                                    }
                                }
                                else
                                {
                                    agent.SetDestination(Target.transform.position);
                                    if (currentState != (int)State.WalkBack)
                                    {
                                        ChangeAnimatorState((int) State.WalkBack);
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
                        if (GuardingTarget)
                        {
                            distanceToGuardingTarget = Vector3.Distance(transform.position, GuardingTarget.position);
                            FollowGuardingTarget();
                            // Within 4 units the guard copies the guarded object's rotation and
                            // stands with its path cleared.
                            if (distanceToGuardingTarget < 4f)
                            {
                                if (currentState != (int)State.Stand)
                                {
                                    transform.rotation = GuardingTarget.rotation;
                                    ChangeAnimatorState((int)State.Stand);
                                    agent.velocity = Vector3.zero;
                                    agent.ResetPath();
                                    agent.Stop();
                                }
                            }
                            else
                            {
                                LookAt();
                                NavMeshPath path = new NavMeshPath();
                                // The path is tested before moving, so an unreachable follow point
                                // leaves the guard standing rather than walking part of the way.
                                agent.CalculatePath(guardingPosition, path);
                                if (path.status == NavMeshPathStatus.PathInvalid || path.status == NavMeshPathStatus.PathPartial)
                                {
                                    if(currentState != (int)State.Stand)
                                    {
                                        ChangeAnimatorState((int)State.Stand);
                                        agent.velocity = Vector3.zero;
                                        agent.ResetPath();
                                        agent.Stop();
                                    }
                                }
                                else
                                {
                                    // Restores the walking speed after water or a chase has
                                    // changed it.
                                    if (agent.speed != walkSpeed)
                                    {
                                        agent.speed = walkSpeed;
                                    }
                                    if (currentState != (int)State.Walk)
                                    {
                                        ChangeAnimatorState((int)State.Walk);
                                    }
                                    agent.SetDestination(guardingPosition);
                                    agent.Resume();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Two names and two view ids are compared, and only both matching counts as a suicide. The
    /// guard then stops, enters Destroyed and plays the death sound through the connector.
    /// </summary>
    public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker,string attackersViewId)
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
        if (currentState != (int)State.Destroyed)
        {
            ChangeAnimatorState((int)State.Destroyed);
        }
        connector.StartPlayDeathSoundCoroutine();
    }

    /// <summary>
    /// Nothing happens unless the new state differs from lastState. When it does, the speed, the
    /// Animator and the remote peers are updated together.
    /// </summary>
    void ChangeAnimatorState(int stateValue)
    {
        currentState = stateValue;
        if (lastState != currentState)
        {
            // Only Destroyed, Walk and Run set a speed; Attack, WalkBack and Stand keep the
            // current one.
            switch (currentState)
            {
                case (int) State.Destroyed:
                case (int) State.Walk:
                    agent.speed = walkSpeed;
                    break;
                case (int)State.Run:
                    agent.speed = runSpeed;
                    break;
            }
            anim.SetInteger("State", currentState);
            lastState = currentState;
            GetComponent<NetworkView>()
                .RPC("SetStateOverTheNetwork", RPCMode.Others, currentState);
        }
    }

    /// <summary>
    /// Runs on the receiving peers and only drives the animation. The connector check stands in for
    /// "anim has been assigned", since both are set together.
    /// </summary>
    [RPC]
    void SetStateOverTheNetwork(int state)
    {
        if (connector != null)
        {
            anim.SetInteger("State", state);
        }
    }

    public void DestoyMonsterOverTheNetwork()
    {
        // Only the owning peer calls Network.Destroy, which removes the object on every peer.
        if (GetComponent<NetworkView>().isMine)
        {
            Network.Destroy(gameObject);
        }
    }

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

    /// <summary>
    /// Disables only this component; the NavMeshAgent stays as it is.
    /// </summary>
    public void StopMonster()
    {
        enabled = false;
    }

    /// <summary>
    /// Unhooks from the manager so the event no longer calls into a destroyed guard.
    /// </summary>
    void OnDestroy()
    {
        if (gManager != null)
        {
            gManager.onGameIsFinished-=StartStopMe;
        }
    }

    /// <summary>
    /// true disables this component and stops and disables the agent. false enables the component
    /// and re-enables the agent only when this peer owns an AI-driven character.
    /// </summary>
    void StartStopMe(bool StopOrStart)
    {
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
            if (connector.isMine)
            {
                if (connector.isAI)
                {
                    agent.enabled = true;
                }
            }
        }
    }
}
