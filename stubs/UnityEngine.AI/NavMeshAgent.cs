// Stand-in for UnityEngine.AI.NavMeshAgent (Unity engine, not available here): walks in a straight
// line; there is no navigation mesh.
using System.Collections.Generic;

namespace UnityEngine.AI
{
    /// <summary>
    /// An agent that walks straight toward its destination at speed units per scaled second.
    /// Setting a destination makes pathPending true until the path is "found" in the next
    /// frame's agent update; then hasPath is true and remainingDistance shrinks as it walks. It
    /// stops within stoppingDistance (velocity zero). Only an enabled agent on an active object
    /// moves. With updatePosition false it walks without moving its Transform. Once arrived,
    /// remainingDistance reads at most stoppingDistance.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        private static readonly List<NavMeshAgent> _agents = new List<NavMeshAgent>();

        private Vector3 _destination;
        private bool _pathPending;
        private int _pathRequestFrame;
        private bool _hasPath;
        private bool _arrived;
        private Vector3 _velocity;
        private Vector3 _simulatedPosition;
        private bool _positionKnown;

        /// <summary>
        /// A new agent, moved by the player loop.
        /// </summary>
        public NavMeshAgent()
        {
            _agents.Add(this);
        }

        /// <summary>Walking speed, units per second.</summary>
        public float speed { get; set; } = 3.5f;

        /// <summary>How close to the destination it stops.</summary>
        public float stoppingDistance { get; set; }

        /// <summary>Whether walking moves the Transform.</summary>
        public bool updatePosition { get; set; } = true;

        /// <summary>Whether it stands still on its path.</summary>
        public bool isStopped { get; set; }

        /// <summary>Whether it stands on the navigation mesh (always, here).</summary>
        public bool isOnNavMesh
        {
            get { return isActiveAndEnabled; }
        }

        /// <summary>Whether a path is still being computed.</summary>
        public bool pathPending
        {
            get { return _pathPending; }
        }

        /// <summary>Whether it has a path.</summary>
        public bool hasPath
        {
            get { return _hasPath; }
        }

        /// <summary>Its current velocity.</summary>
        public Vector3 velocity
        {
            get { return _velocity; }
            set { _velocity = value; }
        }

        /// <summary>
        /// The distance left along the path (infinity while the path is pending; 0 without a path).
        /// </summary>
        public float remainingDistance
        {
            get
            {
                if (_pathPending)
                {
                    return float.PositiveInfinity;
                }

                if (!_hasPath)
                {
                    return 0f;
                }

                float distance = Vector3.Distance(CurrentPosition(), _destination);
                return _arrived ? Mathf.Min(distance, stoppingDistance) : distance;
            }
        }

        /// <summary>
        /// Where it walks to; setting it asks for a new path.
        /// </summary>
        public Vector3 destination
        {
            get { return _destination; }
            set { SetDestination(value); }
        }

        /// <summary>
        /// Asks for a path to a point; false if the agent is not enabled and active.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }

            _destination = target;
            _arrived = false;
            _pathPending = true;
            _pathRequestFrame = Time.frameCount;
            return true;
        }

        /// <summary>
        /// Stands still (the old name of isStopped = true).
        /// </summary>
        public void Stop()
        {
            isStopped = true;
            _velocity = Vector3.zero;
        }

        /// <summary>
        /// Walks again (the old name of isStopped = false).
        /// </summary>
        public void Resume()
        {
            isStopped = false;
        }

        /// <summary>
        /// Forgets the path.
        /// </summary>
        public void ResetPath()
        {
            _hasPath = false;
            _arrived = false;
            _pathPending = false;
            _velocity = Vector3.zero;
        }

        /// <summary>
        /// The agent update of a frame: paths asked for in an earlier frame are found, then every
        /// agent walks scaledDt seconds.
        /// </summary>
        internal static void StepAll(float scaledDt)
        {
            _agents.RemoveAll(a => a.destroyed);
            foreach (NavMeshAgent agent in _agents.ToArray())
            {
                if (!agent.destroyed && agent.owner != null && agent.isActiveAndEnabled)
                {
                    agent.Walk(scaledDt);
                }
            }
        }

        internal static void ResetAll()
        {
            _agents.Clear();
        }

        private Vector3 CurrentPosition()
        {
            if (updatePosition || !_positionKnown)
            {
                return transform.position;
            }

            return _simulatedPosition;
        }

        private void Walk(float dt)
        {
            if (_pathPending && Time.frameCount > _pathRequestFrame)
            {
                _pathPending = false;
                _hasPath = true;
            }

            Vector3 position = CurrentPosition();
            if (!_hasPath || isStopped || dt <= 0f)
            {
                _velocity = Vector3.zero;
                return;
            }

            Vector3 toTarget = _destination - position;
            float distance = toTarget.magnitude;
            float walkable = distance - stoppingDistance;
            if (walkable <= 0f)
            {
                _arrived = true;
                _velocity = Vector3.zero;
                return;
            }

            Vector3 direction = toTarget / distance;
            if (speed * dt >= walkable)
            {
                _arrived = true;
                position = _destination - direction * stoppingDistance;
                _velocity = Vector3.zero;
            }
            else
            {
                position = position + direction * (speed * dt);
                _velocity = direction * speed;
            }

            _simulatedPosition = position;
            _positionKnown = true;
            if (updatePosition)
            {
                transform.position = position;
            }
        }
    }
}
