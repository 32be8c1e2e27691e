// Stand-in for Unity's NavMeshAgent (Unity engine replacement; no nav mesh): the agent walks the straight line to its
// destination at its speed, stops within stoppingDistance and turns to face where it goes. NavMeshLoop.Step moves
// every live agent once per engine step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class NavMeshAgent : Behaviour
    {
        static readonly List<NavMeshAgent> agents = new List<NavMeshAgent>();

        // Inspector settings (copied by Instantiate), with Unity's defaults.
        [SerializeField] float m_Speed = 3.5f;
        [SerializeField] float m_AngularSpeed = 120f;
        [SerializeField] float m_Acceleration = 8f;
        [SerializeField] float m_StoppingDistance = 0f;
        [SerializeField] bool m_AutoBraking = true;
        [SerializeField] bool m_AutoRepath = true;
        [SerializeField] bool m_AutoTraverseOffMeshLink = true;
        [SerializeField] float m_Radius = 0.5f;
        [SerializeField] float m_Height = 2f;
        [SerializeField] float m_BaseOffset = 0f;
        [SerializeField] int m_AreaMask = NavMesh.AllAreas;
        [SerializeField] int m_AvoidancePriority = 50;
        [SerializeField] ObstacleAvoidanceType m_ObstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;

        // Run-time state.
        [NonSerialized] bool hasPathFlag;
        [NonSerialized] Vector3 target;
        [NonSerialized] bool stopped;
        [NonSerialized] Vector3 currentVelocity;
        [NonSerialized] bool wasActive;

        public NavMeshAgent()
        {
            updatePosition = true;
            updateRotation = true;
            agents.Add(this);
        }

        public float speed { get { return m_Speed; } set { m_Speed = value; } }
        public float angularSpeed { get { return m_AngularSpeed; } set { m_AngularSpeed = value; } }
        public float acceleration { get { return m_Acceleration; } set { m_Acceleration = value; } }
        public float stoppingDistance { get { return m_StoppingDistance; } set { m_StoppingDistance = value; } }
        public bool autoBraking { get { return m_AutoBraking; } set { m_AutoBraking = value; } }
        public bool autoRepath { get { return m_AutoRepath; } set { m_AutoRepath = value; } }
        public bool autoTraverseOffMeshLink { get { return m_AutoTraverseOffMeshLink; } set { m_AutoTraverseOffMeshLink = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }
        public float baseOffset { get { return m_BaseOffset; } set { m_BaseOffset = value; } }
        public int areaMask { get { return m_AreaMask; } set { m_AreaMask = value; } }
        public int avoidancePriority { get { return m_AvoidancePriority; } set { m_AvoidancePriority = value; } }
        public ObstacleAvoidanceType obstacleAvoidanceType { get { return m_ObstacleAvoidanceType; } set { m_ObstacleAvoidanceType = value; } }
        public bool updatePosition { get; set; }
        public bool updateRotation { get; set; }

        /// <summary>An agent is on the (imagined) nav mesh whenever it is active and enabled.</summary>
        public bool isOnNavMesh { get { return isActiveAndEnabled; } }
        public bool isOnOffMeshLink { get { return false; } }
        public bool pathPending { get { return false; } }
        public bool isPathStale { get { return false; } }
        public bool hasPath { get { return isActiveAndEnabled && hasPathFlag; } }
        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }

        public bool isStopped
        {
            get { return Check("isStopped") && stopped; }
            set { if (Check("isStopped")) { stopped = value; if (value) currentVelocity = Vector3.zero; } }
        }

        public Vector3 destination
        {
            get { return hasPath ? target : Position(); }
            set { SetDestination(value); }
        }

        public Vector3 velocity
        {
            get { return isActiveAndEnabled ? currentVelocity : Vector3.zero; }
            set { currentVelocity = value; }
        }

        public Vector3 desiredVelocity
        {
            get
            {
                if (!hasPath || stopped) return Vector3.zero;
                Vector3 to = target - Position();
                float dist = to.magnitude;
                return dist <= Mathf.Max(stoppingDistance, 1e-4f) ? Vector3.zero : to / dist * speed;
            }
        }

        public Vector3 steeringTarget { get { return hasPath ? target : Position(); } }

        public Vector3 nextPosition
        {
            get { return Position(); }
            set { if (transform != null) transform.position = value; }
        }

        public float remainingDistance
        {
            get
            {
                if (!Check("GetRemainingDistance")) return float.PositiveInfinity;
                return hasPathFlag ? Vector3.Distance(Position(), target) : 0f;
            }
        }

        public NavMeshPath path
        {
            get
            {
                var p = new NavMeshPath();
                if (hasPath) p.SetStraight(Position(), target);
                return p;
            }
            set { SetPath(value); }
        }

        public bool SetDestination(Vector3 destination)
        {
            if (!Check("SetDestination")) return false;
            target = destination;
            hasPathFlag = true;
            return true;
        }

        public bool SetPath(NavMeshPath path)
        {
            if (!Check("SetPath")) return false;
            if (path == null || path.cornerList.Length == 0 || path.status == NavMeshPathStatus.PathInvalid)
            {
                hasPathFlag = false;
                return false;
            }
            target = path.cornerList[path.cornerList.Length - 1];
            hasPathFlag = true;
            return true;
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            if (!Check("CalculatePath")) return false;
            if (path == null) throw new ArgumentNullException("path");
            path.SetStraight(Position(), targetPosition);
            return true;
        }

        public void ResetPath()
        {
            if (!Check("ResetPath")) return;
            hasPathFlag = false;
        }

        public void Stop()
        {
            if (!Check("Stop")) return;
            stopped = true;
            currentVelocity = Vector3.zero;
        }

        [Obsolete("Use Stop() instead")]
        public void Stop(bool stopUpdates) { Stop(); }

        public void Resume()
        {
            if (!Check("Resume")) return;
            stopped = false;
        }

        public bool Warp(Vector3 newPosition)
        {
            if (transform == null) return false;
            transform.position = newPosition;
            hasPathFlag = false;
            currentVelocity = Vector3.zero;
            return true;
        }

        public void Move(Vector3 offset)
        {
            if (!Check("Move")) return;
            transform.position = transform.position + offset;
        }

        public bool SamplePathPosition(int areaMask, float maxDistance, out NavMeshHit hit)
        {
            Vector3 pos = Position();
            Vector3 end = hasPath ? target : pos;
            float dist = Vector3.Distance(pos, end);
            float along = Mathf.Min(maxDistance, dist);
            Vector3 at = dist > 0f ? pos + (end - pos) / dist * along : pos;
            hit = new NavMeshHit { position = at, normal = Vector3.up, distance = along, mask = 1, hit = false };
            return false;
        }

        Vector3 Position() { return transform != null ? transform.position : Vector3.zero; }

        /// <summary>Unity logs this error when a path call reaches an agent that is disabled or inactive.</summary>
        bool Check(string call)
        {
            if (isActiveAndEnabled) return true;
            Debug.LogError("\"" + call + "\" can only be called on an active agent that has been placed on a NavMesh.");
            return false;
        }

        internal override void OnDestroyInternal()
        {
            agents.Remove(this);
            base.OnDestroyInternal();
        }

        // ---------------- the per-step walk ----------------
        internal static void StepAll(float dt)
        {
            foreach (var agent in agents.ToList())
            {
                if (agent.destroyed) { agents.Remove(agent); continue; }
                agent.StepOne(dt);
            }
        }

        void StepOne(float dt)
        {
            if (!isActiveAndEnabled)
            {
                // Disabling an agent drops its path and stop state, as Unity does when it leaves the crowd.
                if (wasActive) { hasPathFlag = false; stopped = false; currentVelocity = Vector3.zero; }
                wasActive = false;
                return;
            }
            wasActive = true;
            if (!hasPathFlag || stopped || dt <= 0f) { currentVelocity = Vector3.zero; return; }

            Vector3 pos = transform.position;
            Vector3 to = target - pos;
            float dist = to.magnitude;
            float left = dist - stoppingDistance;
            if (left <= 1e-4f) { currentVelocity = Vector3.zero; return; }

            Vector3 dir = to / dist;
            float travel = Mathf.Min(speed * dt, left);
            currentVelocity = dir * (travel / dt);
            if (updatePosition) transform.position = pos + dir * travel;
            if (updateRotation)
            {
                Vector3 flat = new Vector3(dir.x, 0f, dir.z);
                if (flat.sqrMagnitude > 1e-8f)
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * dt);
            }
        }

        internal static void ResetAll()
        {
            agents.RemoveAll(a => a.destroyed);
        }
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>The nav mesh's part of the engine step (Engine.Step calls it after Update, before LateUpdate).</summary>
    public static class NavMeshLoop
    {
        public static void Step() { NavMeshAgent.StepAll(Time.deltaTime); }
        public static void Reset() { NavMeshAgent.ResetAll(); }
    }
}
