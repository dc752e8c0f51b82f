/*
 * Shows its first child only while the player is within distance, checked every frame. The player
 * is looked up by tag each frame, and a distance exactly equal to the limit counts as near.
 */
using UnityEngine;

public class DISTANCECALCULATION : MonoBehaviour {
    GameObject Player;
    public float distance;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Player = GameObject.FindGameObjectWithTag("Player");
        if (Vector3.Distance(Player.transform.position, this.transform.position) <= distance)
        {
            this.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            this.transform.GetChild(0).gameObject.SetActive(false);
        }
	}
}
