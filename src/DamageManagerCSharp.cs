using UnityEngine;

public class DamageManagerCSharp : MonoBehaviour {
    public float HP = 100f;
    public AudioClip[] hitsound;
    public GameObject effect;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Reached through SendMessage. It plays a random hit clip when any are set, and Dead runs once
    /// HP is at or below 0; hits after that, before the object is gone, do nothing.
    /// </summary>
    void ApplyDamage(DamagePackage damage)
    {
        if (HP <= 0) return;
        //play  random hit sound
        if (hitsound.Length > 0)
        {
            AudioSource.PlayClipAtPoint(hitsound[Random.Range(0, hitsound.Length)], transform.position);
        }
        HP -= damage.Damage;
        if (HP <= 0)
        {
            Dead();
        }
    }

    void Dead()
    {
        if (effect)
        {
            // effect is optional; when set, it spawns at the object's pose before the object is
            // destroyed.
            Instantiate(effect, transform.position, transform.rotation);
        }
        Destroy(gameObject);
    }
}
