using UnityEngine;

public class robotpunchattack : MonoBehaviour {

    bool once = true;

	void OnAwake()
    {
        once = true;
    }
	
	void OnEnable()
    {
        once = true;
    }

    void OnCollisionEnter(Collision other)
    {
        // The once flag keeps one contact from both damaging and destroying, and it is reset at
        // the end of every call.
        if (other.gameObject.tag == "Enemy" && once)
        {
            DamagePackage _dmgPkg = default(DamagePackage);
            _dmgPkg.Damage = 100;
            _dmgPkg.Owner = this.gameObject;

            // Enemies without an ApplyDamage receiver are skipped quietly, and each receives a
            // flat 100 damage.
            other.collider.gameObject.SendMessage("ApplyDamage", _dmgPkg, SendMessageOptions.DontRequireReceiver);
            once = false;

        }

        if (other.gameObject.tag == "Destroyable" && once)
        {
            // This call requires a receiver, so Unity logs an error if the target has no
            // SplitCar method.
            other.gameObject.SendMessage("SplitCar");
            once = false;
        }
        once = true;
    }
}
