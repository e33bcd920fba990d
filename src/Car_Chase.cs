/*
 * Drives a NavMeshAgent around the points array in a loop. It takes the next waypoint each time it
 * enters a "DestPoint" trigger.
 */
using UnityEngine;

public class Car_Chase : MonoBehaviour
{

	public Transform[] points;
	private int destPoint = 0;
	private UnityEngine.AI.NavMeshAgent agent;


	void Start()
	{
		agent = GetComponent<UnityEngine.AI.NavMeshAgent>();

		GotoNextPoint();
	}


	void GotoNextPoint()
	{
		if (points.Length == 0)
		{
			return;
		}

		transform.LookAt(points[destPoint].position);
		agent.destination = points[destPoint].position;
		// With 3 points the order is 0, 1, 2, 0 and so on. An empty array returns early above and
		// leaves no destination set.
		destPoint = (destPoint + 1) % points.Length;
	}


	void OnTriggerEnter(Collider other)
	{

		if (other.gameObject.tag == "DestPoint")
		{
			GotoNextPoint();
		}

	}
}
