/*
 * Chases the Player-tagged object with its NavMesh agent and, on first coming within the agent's
 * stopping distance, plays a transform animation and sound, then one second later swaps itself for
 * its first child.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class EnemyRobotScript : MonoBehaviour
{

	NavMeshAgent agent;
	GameObject Player;

	bool called;
	// Start is called before the first frame update
	void Start()
	{
		agent = GetComponent<NavMeshAgent>();
		Player = GameObject.FindGameObjectWithTag("Player");
	}

	// Update is called once per frame
	void Update()
	{

		if (GetComponent<NavMeshAgent>().enabled == true)
		{
			agent.SetDestination(Player.transform.position);
		}
		if (Vector3.Distance(Player.transform.position, transform.position) <= agent.stoppingDistance)
		{
			if (called == false)
			{
				called = true;
				GetComponent<Animator>().Play("Transform");
				GetComponent<AudioSource>().Play();
				Invoke("ShowEnemy", 1);
			}

		}

	}
	void ShowEnemy()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
		transform.GetChild(0).gameObject.SetActive(true);
		// Detaching the child before Destroy keeps it alive when this object is removed.
		transform.GetChild(0).gameObject.transform.parent = null;
		Destroy(this.gameObject);
	}
}
