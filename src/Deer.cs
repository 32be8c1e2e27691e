using UnityEngine;
using System.Collections;

/// <summary>
/// Deer AI, driven only on the owning peer like Bear: it wanders between random navmesh points.
/// A peaceful deer runs away from a character that comes within attackRangeFromRun. An aggressive
/// deer (attackPlayer, set by the temporary campaign) runs at its target from attackRangeFromRun
/// and butts it. Other peers receive only the animation state.
/// </summary>
public class Deer : MonoBehaviour, IAnimConnector
{
    /// <summary>
    /// The character the deer attacks; the temporary campaign sets it to the local player.
    /// </summary>
    [HideInInspector]
    public Transform target;

    public bool attackPlayer;

    /// <summary>
    /// Reach of the deer's reaction: a peaceful deer flees from a character this close, an
    /// aggressive one starts its charge from this far.
    /// </summary>
    public float attackRangeFromRun = 5f;

    private Animator anim;
    private HealthAndDamage hDamage;
    private GameManager gManager;
    private CharConnector connector;
    private NavMeshAgent agent;
    private NavMeshHit agentHit;

    private Vector3 targetPosition;
    private int areaMask, lastState, currentState;

    private float walkSpeed = 2f;
    private float runSpeed = 8f;
    private float timeToChangePosition = 10f;
    private float walkRange = 20f;
    private float fleeDistance = 15f;
    private float attackRangeFromStand = 2.5f;
    private bool init;
    private float distanceToTarget;

    private void Awake()
    {
        areaMask = 1 << NavMesh.GetAreaFromName("Walkable");
    }

    public void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con)
    {
        anim = goAvatar.GetComponent<Animator>();
        connector = con;
        Init();
        init = true;
    }

    public void StartFromCharConnector(CharConnector cCon)
    {
        connector = cCon;
        Init();
        init = true;
    }

    public void StopMonster()
    {
        this.enabled = false;
    }

    public void ReloadWeapon()
    {
    }

    public void Shoot()
    {
    }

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
        gManager = connector.gManager;
        hDamage = connector.hDamage;
        gManager.onGameIsFinished += StartStopMe;
        if (gManager.IsGameFinished)
        {
            StartStopMe(true);
        }
        agent.velocity = Vector3.zero;
        agent.Stop();
        ChangeAnimationState(0);
        StartCoroutine("ChangeTargetPosition");
    }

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
    /// States as Bear's: -1 death, 0 idle, 1 walk, 2 run. Also sent to the other peers.
    /// </summary>
    private void ChangeAnimationState(int state)
    {
        currentState = state;
        if (lastState != currentState)
        {
            agent.speed = (currentState == 2) ? runSpeed : walkSpeed;
        }
        if (anim != null)
        {
            anim.SetInteger("State", currentState);
        }
        lastState = currentState;
        GetComponent<NetworkView>().RPC("SetStateOverNetwork", RPCMode.Others, currentState);
    }

    [RPC]
    void SetStateOverNetwork(int state)
    {
        if (anim != null)
        {
            anim.SetInteger("State", state);
        }
    }

    IEnumerator ChangeTargetPosition()
    {
        while (!hDamage.destroyed)
        {
            // A running deer (charging or fleeing) keeps its course.
            if (init && currentState != 2)
            {
                ChangePosition(transform.position + Random.insideUnitSphere * walkRange, 1);
            }
            yield return new WaitForSeconds(timeToChangePosition);
        }
    }

    private void ChangePosition(Vector3 point, int state)
    {
        NavMesh.SamplePosition(point, out agentHit, walkRange, areaMask);
        targetPosition = agentHit.position;
        agent.ResetPath();
        agent.stoppingDistance = 0;
        agent.Resume();
        agent.SetDestination(targetPosition);
        if (currentState != state)
        {
            ChangeAnimationState(state);
        }
        timeToChangePosition = Random.Range(10, 15);
    }

    private bool IsCharging()
    {
        return attackPlayer && target != null && !TargetDestroyed();
    }

    private bool TargetDestroyed()
    {
        HealthAndDamage targetHealth = target.GetComponent<HealthAndDamage>();
        return targetHealth == null || targetHealth.destroyed;
    }

    void Update()
    {
        if (!init || !connector.isMine || hDamage.destroyed)
        {
            return;
        }

        if (IsCharging())
        {
            distanceToTarget = Vector3.Distance(transform.position, target.position);
            if (distanceToTarget <= attackRangeFromStand)
            {
                // Close enough: stand and butt; the animation event calls Attack.
                agent.velocity = Vector3.zero;
                agent.Stop();
                Quaternion look = Quaternion.LookRotation(target.position - transform.position);
                look.x = 0;
                look.z = 0;
                transform.rotation = Quaternion.Slerp(transform.rotation, look, Time.deltaTime * 8);
                if (currentState != 2)
                {
                    ChangeAnimationState(2);
                }
                return;
            }
            if (distanceToTarget <= attackRangeFromRun)
            {
                agent.Resume();
                agent.stoppingDistance = attackRangeFromStand;
                agent.SetDestination(target.position);
                if (currentState != 2)
                {
                    ChangeAnimationState(2);
                }
                return;
            }
            if (currentState == 2)
            {
                // The target got away: back to wandering.
                ChangePosition(transform.position + Random.insideUnitSphere * walkRange, 1);
                return;
            }
        }
        else if (!attackPlayer)
        {
            Transform threat = NearestCharacter();
            // A new escape point is picked only when not already fleeing or when it was reached.
            if (threat != null && (currentState != 2 || Vector3.Distance(transform.position, targetPosition) < 2f))
            {
                // Runs to a point on the far side, away from the character.
                Vector3 away = (transform.position - threat.position);
                away.y = 0;
                if (away == Vector3.zero)
                {
                    away = transform.forward;
                }
                ChangePosition(transform.position + away.normalized * fleeDistance, 2);
                return;
            }
        }

        distanceToTarget = Vector3.Distance(transform.position, targetPosition);
        if (distanceToTarget < 2f && currentState != 0)
        {
            agent.velocity = Vector3.zero;
            agent.ResetPath();
            agent.Stop();
            ChangeAnimationState(0);
        }
    }

    /// <summary>
    /// The nearest living playable character within attackRangeFromRun, or null.
    /// </summary>
    private Transform NearestCharacter()
    {
        Transform nearest = null;
        float best = attackRangeFromRun;
        foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
        {
            if (player == gameObject)
            {
                continue;
            }
            HealthAndDamage health = player.GetComponent<HealthAndDamage>();
            if (health == null || health.destroyed || health.isHidden || health.connector == null
                || health.connector.Character == null || !health.connector.Character.isCharacter)
            {
                continue;
            }
            float distance = Vector3.Distance(transform.position, player.transform.position);
            if (distance <= best)
            {
                best = distance;
                nearest = player.transform;
            }
        }
        return nearest;
    }

    /// <summary>
    /// Animation event of the butt: hits the target when it is still in reach.
    /// </summary>
    public void Attack()
    {
        if (target == null)
        {
            return;
        }
        HealthAndDamage targetHealth = target.GetComponent<HealthAndDamage>();
        if (targetHealth != null && !targetHealth.destroyed
            && Vector3.Distance(transform.position, target.position) <= attackRangeFromStand)
        {
            targetHealth.myAttacker = transform.name;
            targetHealth.JustHited(connector.Character.BaseAttack, gManager.GetHited(transform, target), Helpers.NetViewID);
        }
    }

    /// <summary>
    /// An aggressive deer turns on whoever hit it; a peaceful one runs from them.
    /// </summary>
    public void Deffend(string attackerViewId)
    {
        if (hDamage.destroyed)
        {
            return;
        }
        Transform attacker = gManager.GetPlayerFromNetViewID(attackerViewId);
        if (attacker == null)
        {
            return;
        }
        if (attackPlayer)
        {
            target = attacker;
        }
        else
        {
            Vector3 away = transform.position - attacker.position;
            away.y = 0;
            ChangePosition(transform.position + away.normalized * fleeDistance, 2);
        }
    }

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
