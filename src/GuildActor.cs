/*
 * Makes an actor wander between five fixed points with a NavMeshAgent. Every 10 seconds while
 * standing, it picks idle, relax or run at random. A run picks a new point and steers there each
 * physics step while the Animator is in "run", then returns to idle on arrival.
 */
using UnityEngine;

public class GuildActor : MonoBehaviour
{
	public Vector3[] scenePosArray = new Vector3[7];

	public const int STATE_IDLE = 0;

	public const int STATE_RELAX = 1;

	public const int STATE_RUN = 2;

	public const int STATE_SWITCH_TIME = 10;

	private int currentState;

	private float lastSwitchTime;

	private float _distance;

	private Animator animator;

	private NavMeshAgent m_agent;

	private NavMeshObstacle m_obstacle;

	private bool needMove;

	private Vector3 targetPos;

	private int randomIndex;

	private float radius;

	private int PosIndex;

	private void Start()
	{
		currentState = STATE_IDLE;
		animator = GetComponent<Animator>();
		m_agent = GetComponent<NavMeshAgent>();
		m_obstacle = GetComponent<NavMeshObstacle>();
		m_agent.enabled = true;
		m_agent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
		radius = m_agent.radius;
		m_obstacle.enabled = false;
		scenePosArray[0] = new Vector3(4f, base.transform.position.y, 0f);
		scenePosArray[1] = new Vector3(-5f, base.transform.position.y, 0f);
		// Random.Range(0, 2) gives 0 or 1, so this point's z is -4.5 or 4.5, chosen once per
		// actor.
		scenePosArray[2] = new Vector3(-13.8f, base.transform.position.y, (Random.Range(0, 2) * 2 - 1) * 4.5f);
		scenePosArray[3] = new Vector3(-20f, base.transform.position.y, 0f);
		scenePosArray[4] = new Vector3(-31f, base.transform.position.y, 0f);
		targetPos = GetRandomPos();
	}

	private void FixedUpdate()
	{
		if (needMove)
		{
			animator.SetInteger("Action", 3);
			// Arrival means being within 1 plus the agent's radius of the point.
			if (Vector3.Distance(base.transform.position, targetPos) <= 1f + radius)
			{
				needMove = false;
				currentState = STATE_IDLE;
				animator.SetInteger("Action", 0);
				return;
			}
			if (animator.GetCurrentAnimatorStateInfo(0).IsName("run"))
			{
				m_agent.SetDestination(targetPos);
			}
		}
		else if (Time.time - lastSwitchTime >= STATE_SWITCH_TIME)
		{
			lastSwitchTime = Time.time;
			// The integer range excludes 3, so the choices 0, 1 and 2 match the three state
			// constants.
			int choice = Random.Range(0, 3);
			if (choice == STATE_IDLE)
			{
				animator.SetInteger("Action", 0);
				currentState = STATE_IDLE;
				needMove = false;
			}
			else if (choice == STATE_RELAX)
			{
				animator.SetInteger("Action", 1);
				currentState = STATE_RELAX;
				needMove = false;
			}
			else
			{
				targetPos = GetRandomPos();
				currentState = STATE_RUN;
			}
		}
		// needMove follows currentState, so a run choice starts moving on this same step; arrival
		// returns the actor to idle until a new choice is made.
		switch (currentState)
		{
		case STATE_IDLE:
			needMove = false;
			break;
		case STATE_RELAX:
			needMove = false;
			break;
		case STATE_RUN:
			needMove = true;
			break;
		}
	}

	private Vector3 GetRandomPos()
	{
		// Only indices 0 to 4 are picked, the five points set in Start.
		randomIndex = Random.Range(0, 5);
		return scenePosArray[randomIndex];
	}
}
