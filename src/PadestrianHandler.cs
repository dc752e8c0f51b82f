using UnityEngine;

public class PadestrianHandler : MonoBehaviour {

    /// <summary>
    /// The pedestrian's death, as TriggerPedestrians does it: Death plays and it is removed three
    /// seconds later.
    /// </summary>
    public void Death()
    {
        GetComponent<Animator>().Play("Death");
        Destroy(this.gameObject, 3f);
    }
}
