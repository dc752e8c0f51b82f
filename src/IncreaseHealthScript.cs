/*
 * Health pickup: when a Player touches it, it adds 0.3 to the health bar (capped at full), hides
 * itself, and schedules ShowHealthBox to show it again after 60 seconds.
 */
using UnityEngine;

public class IncreaseHealthScript : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().HealthBar.fillAmount += 0.3f;
            Invoke("ShowHealthBox", 60);
            gameObject.SetActive(false);
        }

    }
    void ShowHealthBox(){
        gameObject.SetActive(true);
    }
}
