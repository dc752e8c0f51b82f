/*
 * Shows the Kick object while an Enemy-tagged collider is inside this trigger and hides it on
 * exit.
 */
using UnityEngine;

public class hittingScript : MonoBehaviour {
	public GameObject Kick;
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag ("Enemy"))
		{
			Kick.SetActive (true);
		}
	}
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.CompareTag ("Enemy"))
		{
			Kick.SetActive (false);
		}
	}
}
