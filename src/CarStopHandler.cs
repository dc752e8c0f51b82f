/*
 * Stops the parent's spline-following movement while a player or traffic car stays in this
 * trigger, and sets its speed to 5 when one leaves.
 */
using UnityEngine;
using FluffyUnderware.Curvy.Controllers;

public class CarStopHandler : MonoBehaviour {

    private void OnTriggerStay(Collider other)
    {
        if(other.tag == "Player" || other.tag == "Traffic Car")
        {
            this.gameObject.transform.parent.GetComponent<SplineController>().Speed = 0f;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" || other.tag == "Traffic Car")
        {
            // If another matching collider is still inside, the next OnTriggerStay sets the speed
            // back to 0.
            this.gameObject.transform.parent.GetComponent<SplineController>().Speed = 5f;
        }
    }
}
