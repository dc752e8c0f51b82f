/*
 * Whenever this object is deactivated, it schedules itself to switch back on 15 s later.
 */
using UnityEngine;

public class DisablePoliceSpawnPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	void Update () {

    }

    private void OnDisable()
    {
        Invoke("ShowPoint", 15f);
    }
    void ShowPoint ()
    {
        this.gameObject.SetActive(true);
    }
}
