/*
 * Toggles the Player animator's sprint flags and drains stamina, finding objects by tag on every
 * call.
 */
using UnityEngine;

public class sprinthandler : MonoBehaviour
{

    /// <summary>
    /// The stamina drain is scaled by Time.deltaTime, so the rate holds only when this is called
    /// every frame.
    /// </summary>
    public void StartSprint()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("SprintAnim", true);

        // Reduce the players stamina by 2% per second
        GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().StaminaBar.fillAmount -= 0.02f * Time.deltaTime;
    }

    public void StopSprint()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("SprintEnd", true);
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("SprintAnim", false);
    }
    
}
