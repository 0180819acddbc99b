// Stand-in for Unity's NavMeshAgent, NavMeshObstacle and ObstacleAvoidanceType: there is no
// navigation mesh. An enabled agent walks its transform in a straight line toward its destination
// at its speed, once per frame; an obstacle only keeps whether it is enabled. The agent is a
// MonoBehaviour here (a Behaviour in Unity) so that the frame loop sends it Update.
namespace UnityEngine
{
    public enum ObstacleAvoidanceType
    {
        NoObstacleAvoidance = 0,
        LowQualityObstacleAvoidance = 1,
        MedQualityObstacleAvoidance = 2,
        GoodQualityObstacleAvoidance = 3,
        HighQualityObstacleAvoidance = 4,
    }

    public class NavMeshAgent : MonoBehaviour
    {
        Vector3 m_destination;
        bool m_hasPath;

        public NavMeshAgent()
        {
            speed = 3.5f;
            radius = 0.5f;
            obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        }

        public float speed { get; set; }

        public float radius { get; set; }

        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; }

        public bool SetDestination(Vector3 target)
        {
            m_destination = target;
            m_hasPath = true;
            return true;
        }

        /// <summary>
        /// Drops the path: the agent stands until it is given a destination again.
        /// </summary>
        public void Stop()
        {
            m_hasPath = false;
        }

        void Update()
        {
            if (!m_hasPath)
            {
                return;
            }
            transform.position = Vector3.MoveTowards(transform.position, m_destination, speed * Time.deltaTime);
            if (transform.position == m_destination)
            {
                m_hasPath = false;
            }
        }
    }

    public class NavMeshObstacle : Behaviour
    {
    }
}
