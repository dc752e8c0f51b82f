/*
 * Plays the Death animation on any Pedestrians-tagged object this collides with, and removes that
 * object three seconds later.
 */
using UnityEngine;

public class TriggerPedestrians : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Pedestrians"))
        {
            other.gameObject.GetComponent<Animator>().Play("Death");
            Destroy(other.gameObject, 3f);
        }
    }

}
