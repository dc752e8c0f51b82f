/*
 * Makes an enemy face the player every frame and choose what to do by distance. Within 30 units it
 * fires at most once per second, cutting the health bar and sending Shoot to its gun. Between 30
 * and 80 units it walks toward the player at Speed, and farther away it stands idle. It stops
 * firing once the animator's Die flag is set.
 */
using UnityEngine;

public class EnemyFiringScript : MonoBehaviour {

    GameObject Player;
    private float FireRate = 1f;
    public GameObject Gun;
    float NextFire;
    bool called;
    UnityEngine.AI.NavMeshAgent agent;
    public float Speed;
    public GameObject healthhandler;
    // Use this for initialization
    void Start () {
        Player = GameObject.FindGameObjectWithTag("Player");        
    }
	
	// Update is called once per frame
	void Update () {

        // The player is looked up again every frame, so a newly tagged Player object is followed.
        Player = GameObject.FindGameObjectWithTag("Player");
        this.transform.LookAt(Player.transform);
        float playerDistance = Vector3.Distance(Player.transform.position, this.transform.position);

            if (playerDistance <= 30f)
            {
                called = true;
                if (Time.time > NextFire)
                {
                    if (!this.GetComponent<Animator>().GetBool("Die"))
                    {
                        NextFire = Time.time + FireRate;
                        this.GetComponent<Animator>().SetBool("Fire", true);
                        this.GetComponent<Animator>().SetBool("Walk", false);
                        // The cut scales with frame time, about 0.04 × 0.0167 ≈ 0.00067 of the bar
                        // per shot at 60 fps.
                        GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().HealthBar.fillAmount -= 0.04f * Time.deltaTime;
                        Gun.SendMessage("Shoot");
                    }
                }
            }
            else if (playerDistance > 30f && playerDistance < 80f)
            {

                // MoveTowards never overshoots, and at a Speed of 5 the enemy closes at most 5
                // units per second.
                this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, Player.transform.position, Speed * Time.deltaTime);
                this.GetComponent<Animator>().SetBool("Walk", true);
                this.GetComponent<Animator>().SetBool("Fire", false);
            }
            else
            {
                this.GetComponent<Animator>().SetBool("Walk", false);
                this.GetComponent<Animator>().SetBool("Fire", false);
            }
           

        }
}
