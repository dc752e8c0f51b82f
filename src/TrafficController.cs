/*
 * Halts the parent car on its spline while a Player or traffic object is inside this trigger, then
 * resumes at speed 5: at once for Player, two seconds later for traffic.
 */
using UnityEngine;
using System.Collections;
using FluffyUnderware.Curvy.Controllers;

public class TrafficController : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" || other.tag == "traffic")
        {
            this.gameObject.transform.parent.GetComponent<SplineController>().Speed = 0;
            // A restart still waiting from a car that left is dropped.
            StopAllCoroutines();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            this.transform.parent.GetComponent<SplineController>().Speed = 5;
        }
        if(other.tag == "traffic")
        {
            // Two traffic exits start two waits, and both later set speed 5.
            StartCoroutine(TrafficWait());
        }
    }

    IEnumerator TrafficWait()
    {
        yield return new WaitForSeconds(2.0f);
        this.gameObject.transform.parent.GetComponent<SplineController>().Speed = 5;
    }
}
