/*
 * Hides its own object two seconds after every time it is enabled.
 */
using UnityEngine;

public class GuideControls : MonoBehaviour
{
    private void OnEnable()
    {
        Invoke("Disable", 2);
    }
    void Disable()
    {
        this.gameObject.SetActive(false);
    }
}
