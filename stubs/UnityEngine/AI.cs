// Stand-in for the Unity engine's navigation (UnityEngine.AI.NavMeshAgent), written from what the
// game's scripts call. There is no navigation mesh: an agent moves straight toward its
// destination at its speed each frame.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 m_Destination;
        bool m_HasPath;

        public float speed = 3.5f;
        public float acceleration = 8f;
        public float angularSpeed = 120f;
        public bool autoBraking = true;

        public Vector3 destination { get { return m_Destination; } set { SetDestination(value); } }
        public bool pathPending { get { return false; } }

        public float remainingDistance { get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; } }

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        internal void Step(float dt)
        {
            if (!m_HasPath) return;
            Vector3 to = m_Destination - transform.position;
            float step = speed * dt;
            if (to.magnitude <= step) transform.position = m_Destination;
            else
            {
                transform.position += to.normalized * step;
                Vector3 heading = new Vector3(to.x, 0f, to.z);
                if (heading.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(heading);
            }
        }
    }
}
