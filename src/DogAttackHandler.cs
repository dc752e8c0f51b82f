using UnityEngine;

public class DogAttackHandler : MonoBehaviour {

    /// <summary>
    /// Trigger on the attacking animal. It deals 100 damage to enemies and calls SplitCar on a
    /// collider whose parent is tagged Destroyable. Pedestrians die only while
    /// MoveBehaviour.pantherattack is true.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag=="Enemy")
        {
            DamagePackage damage;
            damage.Damage = 100;
            damage.Owner = this.gameObject;

            other.GetComponent<Collider>().gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);

        }
        // Root objects have no parent, so the parent is checked for null before its tag is read.
        if(other.gameObject.transform.parent != null && other.gameObject.transform.parent.tag=="Destroyable")
        {
            other.gameObject.transform.parent.SendMessage("SplitCar");

        }
        if (other.gameObject.tag == "Pedestrians" && MoveBehaviour.pantherattack == true)
        {
            other.gameObject.GetComponent<PadestrianHandler>().Death();
        }
    }
}
