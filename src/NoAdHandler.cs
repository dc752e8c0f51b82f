/*
 * Switches its own object off three seconds after it starts.
 */
using UnityEngine;

public class NoAdHandler : MonoBehaviour {

    void Start () {
        Invoke("Disable", 3f);
    }

    void Disable()
    {
        this.gameObject.SetActive(false);
    }
}
