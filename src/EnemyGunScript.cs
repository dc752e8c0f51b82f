using UnityEngine;

/// <summary>
/// Sits on the ranged enemy's Gun: each Shoot from EnemyFiringScript plays the shot's sound.
/// </summary>
public class EnemyGunScript : MonoBehaviour {

    void Shoot()
    {
        this.GetComponent<AudioSource>().Play();
    }
}
