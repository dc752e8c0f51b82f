using UnityEngine;

/// <summary>
/// Holds references only; Start does nothing.
/// </summary>
public class FlashColorSelector : MonoBehaviour {

	public Texture[] flashColor;

	public GameObject eyesEffect;

	// Use this for initialization
	void Start () {
		
	}
	
}
