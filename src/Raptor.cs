/*
 * Runs a wandering raptor creature that hunts nearby players. On the owning peer, one coroutine
 * picks a random NavMesh point every 10 to 19 seconds while the raptor has no target, and another
 * scans every 3 seconds for the nearest live player character within chaseRange. Update then walks
 * the raptor to its wander point, or faces, chases and attacks the target, using the same Run,
 * WalkBack and Attack distance bands as a guard. ChangeAnimatorState sets speed and animation and
 * mirrors the state to other peers by RPC. SetAnimsOnAvatar or StartFromCharConnector must run
 * first, since Initialize starts both coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Raptor : MonoBehaviour , IAnimConnector
{
    private float attackRangeFromRun = 3;
    private float attackRangeFromStand = 2;
    private float chaseRange = 20;
    private int currentState = (int)State.Walk; 
    /// <summary>
    /// Seconds to wait between wander picks. It starts at 10, and each call to ChangePosition rolls
    /// a new value.
    /// </summary>
    private float timeToChangePosiotion = 10;
    private float walkRange = 20;
    
    /// <summary>
    /// walkSpeed and defaultSpeed are overwritten in Initialize with the agent's configured speed;
    /// runSpeed stays 6.
    /// </summary>
    private float walkSpeed = 3;
    private float runSpeed = 6;
    private float defaultSpeed = 3;
    public LayerMask layerMask;
    private int areaMask;
    private Animator anim;
    private int lastState;
    private Rigidbody rg;
    private HealthAndDamage hDamage;
    private GameManager gManager;
    private CharConnector connector;
    /// <summary>
    /// Reused by Chase so it doesn't allocate a path every frame.
    /// </summary>
    private NavMeshPath path;
    private bool initialized;
    private NavMeshAgent agent;
    private NavMeshHit agentHit;
    private Vector3 targetPosition;
    private Transform target;
    private bool hasEnemyTarget;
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
	private bool onwater = false;

    void Awake()
    {
        // The target search only sees colliders on the "Hero" layer, and wander points are sampled
        // only on the "Walkable" area.
        layerMask = 1 << LayerMask.NameToLayer("Hero");
        areaMask = 1 << NavMesh.GetAreaFromName("Walkable");
        path = new NavMeshPath();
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

    private void Initialize()
    {
        if (!connector)
        {
            connector = GetComponent<CharConnector>();
        }
        if (!agent)
        {
            agent = GetComponent<NavMeshAgent>();
        }
        if (!rg)
        {
            rg = GetComponent<Rigidbody>();
        }
        // Takes the speed set on the NavMeshAgent as both the walking and the in-water speed.
        defaultSpeed = agent.speed;
        walkSpeed = defaultSpeed;
        gManager = connector.gManager;
        hDamage = connector.hDamage;
        gManager.onGameIsFinished-=StartStopMe;
        gManager.onGameIsFinished+=StartStopMe;
        if (gManager.IsGameFinished)
        {
            StartStopMe(true);
        }
        agent.velocity = Vector3.zero;
        // StartStopMe(true) just above may already have disabled the agent, which is why it is
        // checked before Stop.
        if (agent.enabled)
        {
            agent.Stop();
        }
        if (currentState != (int) State.Stand)
        {
            ChangeAnimatorState((int) State.Stand);
        }
        // StartCoroutine runs each coroutine up to its first yield at once. At that moment
        // initialized is still false, so the first ChangeTargetPosition pass skips ChangePosition
        // and waits the initial 10 seconds.
        StartCoroutine("ChangeTargetPosition");
        StartCoroutine("SeekForTarget");
    }

    /// <summary>
    /// Runs every physics step in a collider named "Water" and forces Walk unless the raptor chases
    /// a target or stands. Chase puts run speed back on its next call.
    /// </summary>
    void OnTriggerStay(Collider coll)
    {
        if (coll.transform.name == "Water")
        {
            anim.speed = 0.75f;
            agent.speed = defaultSpeed;
            if (currentState != (int) State.Walk && currentState != (int) State.Stand && !hasEnemyTarget)
            {
                ChangeAnimatorState((int)State.Walk);
            }
            onwater = true;
        }
    }

    /// <summary>
    /// Leaving water restores normal animation speed and switches to Run if a target is held,
    /// otherwise to Walk. The agent speed changes only if that state differs from the current one.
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
    /// Does nothing once the game has finished or the agent is off. It does not set the agent's
    /// destination; Update walks toward targetPosition.
    /// </summary>
    private void ChangePosition()
    {
        if(gManager.IsGameFinished  || !agent.enabled){return;}
        // A point up to 20 units away in any direction is snapped to the nearest Walkable NavMesh
        // point within 20 units. For example, from (0,0,0) a sample of (5,3,−8) is projected down
        // onto the ground mesh near (5,?,−8).
        Vector3 newPosition = UnityEngine.Random.insideUnitSphere * walkRange;
        newPosition += transform.position;
        NavMesh.SamplePosition(newPosition, out agentHit, walkRange, areaMask);
        targetPosition = agentHit.position;
        agent.ResetPath();
        agent.stoppingDistance = 0;
        if (currentState != (int)State.Walk)
        {
            ChangeAnimatorState((int)State.Walk);   
        }
        // The int overload excludes the upper bound, so the next wait is 10 to 19 whole seconds.
        timeToChangePosiotion = UnityEngine.Random.Range(10, 20);
    }

    /// <summary>
    /// Loops until the raptor is destroyed and only picks a new point while it has no target. Each
    /// wait uses the value the latest ChangePosition set.
    /// </summary>
    IEnumerator ChangeTargetPosition()
    {
        while (!hDamage.destroyed)
        {
            if (!hasEnemyTarget && initialized)
            {
                ChangePosition();
            }
            yield return new WaitForSeconds(timeToChangePosiotion);
        }
    }

    /// <summary>
    /// Every 3 seconds, while no target is held, the raptor collects colliders within chaseRange
    /// (20) on the Hero layer. It keeps the live, unhidden characters tagged "Player" other than
    /// itself and locks onto the nearest one.
    /// </summary>
    IEnumerator SeekForTarget()
    {
        float tempMinDistance;
        while (!hDamage.destroyed)
        {
            yield return new WaitForSeconds(3);
            if (!hasEnemyTarget)
            {
                Collider[] overlapEnemies = Physics.OverlapSphere(transform.position, chaseRange, layerMask);
                List<Transform> tempEnemyList = new List<Transform>();
                List<Transform> tempTargetList = new List<Transform>();
                List<float> tempEnemiesDistance = new List<float>();
                if (overlapEnemies.Length != 0)
                {
                    for (var i = 0; i < overlapEnemies.Length; i++)
                    {
                        var overlapEnemyHealth = overlapEnemies[i].GetComponent<HealthAndDamage>();
                        // The first filter needs a HealthAndDamage that isn't this raptor's own
                        // and isn't hidden or destroyed, on a connector whose character is a
                        // character.
                        if (overlapEnemyHealth && overlapEnemyHealth != hDamage && !overlapEnemyHealth.isHidden &&
                            overlapEnemyHealth.connector.Character.isCharacter && !overlapEnemyHealth.destroyed)
                        {
                            tempEnemyList.Add(overlapEnemies[i].transform);
                        }
                    }
                    for (var i = 0; i < tempEnemyList.Count; i++)
                    {
                        Transform hitTarget = tempEnemyList[i];
                        // The second filter also requires the "Player" tag. The distance list and
                        // the target list are filled in step, so an index in one matches the
                        // other.
                        if (hitTarget.tag == "Player" && hitTarget != transform &&
                            !hitTarget.GetComponent<HealthAndDamage>().destroyed &&
                            hitTarget.GetComponent<CharConnector>().Character.isCharacter)
                        {
                            float tempDistance = Vector3.Distance(transform.position, hitTarget.position);
                            tempTargetList.Add(hitTarget);
                            tempEnemiesDistance.Add(tempDistance);
                        }
                    }
                    if (tempEnemiesDistance.Count != 0)
                    {
                        // With distances [12, 7, 15] the minimum is 7, found at index 1, which
                        // picks the second player. When two distances tie, FindIndex returns the
                        // first one.
                        tempMinDistance = tempEnemiesDistance.Min();
                        int tempIndex = tempEnemiesDistance.FindIndex(s => s == tempMinDistance);
                        if (tempTargetList[tempIndex] != transform)
                        {
                            target = tempTargetList[tempIndex];
                            hasEnemyTarget = true;
                            if (currentState != (int)State.Run)
                            {
                                ChangeAnimatorState((int) State.Run);
                            }
                            // Stops 2 units short of the target, which is the attackRangeFromStand
                            // distance.
                            agent.stoppingDistance = attackRangeFromStand;
                            tempEnemiesDistance.Clear();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets a new wander point from outside. Update then walks there while no target is held.
    /// </summary>
    public void SetPosition(Vector3 pos)
    {
        targetPosition = pos;
        if (currentState != (int)State.Walk)
        {
            ChangeAnimatorState((int)State.Walk);
        }
        agent.Resume();
    }

    /// <summary>
    /// Only called from Update after target has been checked for null. Only the vertical-axis turn
    /// is kept, blended at deltaTime × 8.
    /// </summary>
    private void LookAt()
    {
        var rotation = Quaternion.LookRotation(target.transform.position - transform.position);
        rotation.x = 0;
        rotation.z = 0;
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 8);
    }

    /// <summary>
    /// A fresh NavMesh path to the target, limited to the Walkable area, decides between standing
    /// and running. Chase is called only when the target is 3 or more units away.
    /// </summary>
    private void Chase()
    {
        if (target != null && !hDamage.destroyed)
        {
            NavMesh.CalculatePath(transform.position, target.transform.position, areaMask, path);

            if (path.status == NavMeshPathStatus.PathInvalid || path.status == NavMeshPathStatus.PathPartial)
            {
                agent.velocity = Vector3.zero;
                agent.Stop();
                if (currentState != (int)State.Stand)
                {
                    ChangeAnimatorState((int)State.Stand);
                }
            }
            else
            {
                agent.Resume();
                if (currentState != (int)State.Run)
                {
                    ChangeAnimatorState((int)State.Run);   
                }
                agent.SetDestination(target.transform.position);
                // Puts the run speed back, since water or a Walk change can lower it while the
                // target is held.
                if (agent.speed != runSpeed)
                {
                    agent.speed = runSpeed;
                }
                // Gives up once the target is more than 20 units away. This is checked only while
                // the path is complete.
                if(distanceToTarget>chaseRange)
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
    /// Clears hasEnemyTarget and stoppingDistance here because the raptor's target field has no
    /// property setter, so they must be reset by hand. Clearing the flag also lets SeekForTarget
    /// and ChangeTargetPosition act again.
    /// </summary>
    private void ClearTarget()
    {
        agent.velocity = Vector3.zero;
        agent.ResetPath();
        hasEnemyTarget = false;
        agent.stoppingDistance = 0;
        target = null;
        if (currentState != (int)State.Walk){
            ChangeAnimatorState((int)State.Walk);
        }
    }

    /// <summary>
    /// Deals damage only to a target with health left within 2 units, and clears the target when
    /// there is none.
    /// </summary>
    public void Attack()
    {
        if (target != null)
        {
            var txTargetDamage = target.GetComponent<HealthAndDamage>();
            if (!txTargetDamage.destroyed)
            {
                if (distanceToTarget <= attackRangeFromStand)
                {
                    txTargetDamage.myAttacker = transform.name;
                    txTargetDamage.JustHited(connector.Character.BaseAttack,
                        gManager.GetHited(transform, target), Helpers.NetViewID);
                }
            }
        }
        else
        {
            ClearTarget();
        }
    }

    /// <summary>
    /// Ignored when destroyed or already hunting. Otherwise the attacker found from its network
    /// view id becomes the target, with the same stopping distance SeekForTarget uses.
    /// </summary>
    public void Deffend(string attackerViewId)
    {
        if(hDamage.destroyed){return;}
        if(hasEnemyTarget){return;}
        
        if (currentState != (int)State.Run)
        {
            ChangeAnimatorState((int)State.Run);   
        }
        target = gManager.GetPlayerFromNetViewID(attackerViewId);
        hasEnemyTarget = true;
        agent.stoppingDistance = attackRangeFromStand;
    }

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
                        if (target != null)
                        {
                            LookAt();
                            distanceToTarget = Vector3.Distance(transform.position, target.transform.position);
                            // With the ranges 3 and 2: below 2 the raptor attacks, from 2 up to 3
                            // it moves to the target in WalkBack, and at 3 or more it chases.
                            if (distanceToTarget < attackRangeFromRun)
                            {
                                if (distanceToTarget < attackRangeFromStand)
                                {
                                    if (currentState != (int)State.Attack)
                                    {
                                        ChangeAnimatorState((int)State.Attack);
                                    }
                                }
                                else
                                {
                                    agent.SetDestination(target.transform.position);
                                    if (currentState != (int)State.WalkBack)
                                    {
                                        ChangeAnimatorState((int)State.WalkBack);   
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
                        // Without a target, distanceToTarget holds the distance to the wander
                        // point instead. The raptor stands once it is within 4 units.
                        distanceToTarget = Vector3.Distance(transform.position, targetPosition);
                        if (distanceToTarget < 4f)
                        {
                            if (currentState != (int)State.Stand)
                            {
                                ChangeAnimatorState((int)State.Stand);
                                agent.velocity = Vector3.zero;
                                agent.ResetPath();
                                agent.Stop();
                            }
                        }
                        else
                        {
                            NavMeshPath path = new NavMeshPath();
                            agent.CalculatePath(targetPosition, path);
                            // When the wander point can't be fully reached, a new one is picked at
                            // once and this frame ends.
                            if (path.status == NavMeshPathStatus.PathInvalid || path.status == NavMeshPathStatus.PathPartial)
                            {
                                ChangePosition();
                                return;
                            }
                            else
                            {
                                agent.Resume();
                                if (currentState != (int)State.Walk)
                                {
                                    ChangeAnimatorState((int)State.Walk);   
                                }
                                agent.SetDestination(targetPosition);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same as the guard's: a suicide needs both the names and the view ids to match. The raptor
    /// then stops, enters Destroyed and plays the death sound.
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
        if (currentState != (int)State.Destroyed)
        {
            ChangeAnimatorState((int)State.Destroyed);
        }
        connector.StartPlayDeathSoundCoroutine();
    }

    /// <summary>
    /// Nothing happens unless the new state differs from lastState. Destroyed and Walk use
    /// walkSpeed, Run uses runSpeed, and the state is sent to the other peers.
    /// </summary>
    void ChangeAnimatorState(int stateValue)
    {
        currentState = stateValue;
        if (lastState != currentState)
        {
            switch (currentState)
            {
                case (int) State.Destroyed:
                case (int)State.Walk:
                    agent.speed = walkSpeed;
                    break;
                case (int) State.Run:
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
    /// Runs on the receiving peers and only sets the animation.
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
        // Only the owner calls Network.Destroy, which removes the raptor on every peer.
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

    public void StopMonster()
    {
        enabled = false;
    }

    /// <summary>
    /// Unhooks from the manager's event so it no longer calls a destroyed raptor.
    /// </summary>
    void OnDestroy()
    {
        if (gManager != null)
        {
            gManager.onGameIsFinished-=StartStopMe;
        }
    }

    /// <summary>
    /// true disables this component and the agent, which also makes ChangePosition return early.
    /// false re-enables them, with the agent only for an owned AI character.
    /// </summary>
    void StartStopMe(bool StopOrStart)
    {
		if (StopOrStart)
		{
			enabled = false;
			if (agent.enabled)
			{
				agent.Stop();
				agent.enabled=false;
			}
		}
		else
		{
			enabled = true;
			if (connector.isMine)
			{
				if (connector.isAI)
				{
					agent.enabled=true;
				}
			}
		}
    }
}
