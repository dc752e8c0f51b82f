using UnityEngine;
using FluffyUnderware.Curvy.Controllers;

public class PuchEffect : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void PunchEffectHandler()
    {
        print("Traffice Car Hitted");
        // The method is looked up by its name string five seconds later, so renaming
        // EnableSplineController silently stops the call.
        Invoke("EnableSplineController", 5.0f);
    }

    void EnableSplineController()
    {
        print("Enabled Called");
    }
}
