// Stand-in for Unity's NavMeshAgent (Unity engine replacement; no nav mesh): the agent walks the straight line to its
// destination (on the ground, where the mesh is) at its speed, stops within stoppingDistance and turns to face where it
// goes. NavMeshLoop.Step moves every live agent once per engine step.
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

        // Run-time state.
        [NonSerialized] bool hasPathFlag;
        [NonSerialized] Vector3 target;
        [NonSerialized] bool stopped;
        [NonSerialized] Vector3 currentVelocity;
        [NonSerialized] bool wasActive;

        public NavMeshAgent()
        {
            agents.Add(this);
        }

        public float speed { get { return m_Speed; } set { m_Speed = value; } }
        public float acceleration { get { return m_Acceleration; } set { m_Acceleration = value; } }
        public float stoppingDistance { get { return m_StoppingDistance; } set { m_StoppingDistance = value; } }

        public bool hasPath { get { return isActiveAndEnabled && hasPathFlag; } }
        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }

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
            target = new Vector3(destination.x, 0f, destination.z); // the nearest point of the mesh: the ground (NavMesh)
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
            // A whole step while outside the stopping distance, so that it comes to rest within it (as Unity's agent does).
            float travel = Mathf.Min(speed * dt, dist);
            currentVelocity = dir * (travel / dt);
            transform.position = pos + dir * travel;
            Vector3 flat = new Vector3(dir.x, 0f, dir.z);
            if (flat.sqrMagnitude > 1e-8f)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), m_AngularSpeed * dt);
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
