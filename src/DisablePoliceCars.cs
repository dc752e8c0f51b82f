using UnityEngine;

public class DisablePoliceCars : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The police car deactivates itself 30 s after its first start.
        Invoke("HideCar", 30f);

	}
	void HideCar()
    {
        this.gameObject.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
		
	}
}
