using UnityEngine;

/// <summary>
/// Hides its object five seconds after each enable.
/// </summary>
public class hideHealthText : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnEnable()
	{
		Invoke ("HideText", 5);
	}

	void HideText()
	{	
		gameObject.SetActive (false);
	}
}
