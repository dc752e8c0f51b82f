using UnityEngine;

/// <summary>
/// This has no behaviour of its own, since both callbacks are empty.
/// </summary>
public class splashScript : MonoBehaviour {
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
