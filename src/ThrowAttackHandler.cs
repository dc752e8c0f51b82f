/*
 * Fires a projectile from the FireballSpawnPoint-tagged object and destroys it when it hits an
 * Enemy or after six seconds.
 */
using UnityEngine;
using System.Collections;

public class ThrowAttackHandler : MonoBehaviour {
	public float speed;
	GameObject throwTransform;

	void Start () {
		throwTransform = GameObject.FindGameObjectWithTag("FireballSpawnPoint");
		// Velocity is set once, so later movement of the spawn point doesn't steer it.
		GetComponent<Rigidbody>().velocity = throwTransform.transform.forward * speed;
		StartCoroutine(Destruction());
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Enemy")
		{
			GetComponent<SphereCollider>().enabled = false;
			Destroy(this.gameObject);
		}
	}

	IEnumerator Destruction()
	{
		yield return new WaitForSeconds(6);
		Destroy(this.gameObject);
	}
}
