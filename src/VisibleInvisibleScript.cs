using UnityEngine;

public class VisibleInvisibleScript : MonoBehaviour {
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    private void OnBecameVisible()
    {
        // Once any camera renders this object, its box collider is turned off for good here.
        this.gameObject.GetComponent<BoxCollider>().enabled = false;
    }
}
