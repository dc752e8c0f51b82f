using UnityEngine;

public class StreetLightsScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision other)
    {
        // Any collision hands the light to physics so it falls, and it stays non-kinematic
        // afterwards.
        this.GetComponent<Rigidbody>().isKinematic = false;
    }
}
