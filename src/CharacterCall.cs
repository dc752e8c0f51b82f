/*
 * Drives a gunman who chases the player. The first GoTrue call starts the chase, and from then on
 * Update steers the NavMeshAgent toward the player every frame. Inside the agent's stopping
 * distance it shows the pistol and schedules its own removal 30 s later. While StartFiring holds,
 * it also raycasts from the pistol's first child and trims the health bar at most once per second
 * on a Player hit. Outside that range it hides the pistol and runs again. A later GoTrue call
 * kills it, and the player entering or leaving its trigger stops the firing, mutes it and removes
 * it after 5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class CharacterCall : MonoBehaviour {

    NavMeshAgent agent;
    GameObject player;
    public GameObject Pistol;
    public GameObject HitParticles;
    float fireRate;
    float nextFire;
    bool hide;
    bool Go;
    bool StartFiring;
	// Use this for initialization
	void Start () {
        // Minimum gap in seconds between two registered hits, enforced through nextFire.
        fireRate = 1f;
        agent = this.GetComponent<NavMeshAgent>();
        player = GameObject.FindGameObjectWithTag("Player");
        Go = false;
	}
    void HideCharacter()
    {
        // Only schedules removal; the hide flag keeps this to one call per object.
        Destroy(this.gameObject, 30f);
    }
	// Update is called once per frame
	void Update () {

        if(Go)
        {
            this.transform.LookAt(player.transform);
            this.GetComponent<Animator>().SetBool("Run", true);
            agent.SetDestination(player.transform.position);
            // Straight-line distance is compared with the agent's stopping distance, so a long
            // path around walls still counts as in range.
            if (Vector3.Distance(player.transform.position, this.transform.position) <= agent.stoppingDistance)
            {
                Pistol.SetActive(true);
                if(!hide)
                {
                    HideCharacter();
                    hide = true;
                }
                if (StartFiring)
                {
                    this.GetComponent<Animator>().SetBool("GunFire", true);
                    Pistol.transform.GetChild(0).transform.LookAt(player.transform);
                    RaycastHit hit;
                    // nextFire is checked only after the ray strikes something within 2500 units,
                    // so a clear miss leaves the cooldown untouched.
                    if (Physics.Raycast(Pistol.transform.GetChild(0).transform.position, Pistol.transform.GetChild(0).transform.forward, out hit, 2500f))
                    {
                        if (Time.time > nextFire)
                        {
                            nextFire = Time.time + fireRate;
                            Debug.DrawRay(Pistol.transform.GetChild(0).transform.position, Pistol.transform.GetChild(0).transform.forward, Color.green, 2000f);
                            if (hit.collider.CompareTag("Player"))
                            {
                                // The cut scales with frame time, for example 0.02 × 0.0167 ≈
                                // 0.00033 of the bar per hit at 60 fps.
                                GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().HealthBar.fillAmount -= 0.02f * Time.deltaTime;
                                print("PlayerHitted");
                            }
                        }
                    }
                }
            }
            else
            {
                Pistol.SetActive(false);
                this.GetComponent<Animator>().SetBool("GunFire", false);
                this.GetComponent<Animator>().Play("Running");
            }
        }     
	}
    /// <summary>
    /// Public: it shows the pistol's second child and plays the sound, and the coroutine below
    /// hides that child 0.5 s later.
    /// </summary>
    public void InstantiateMuzleFlash()
    {

        Pistol.transform.GetChild(1).gameObject.SetActive(true);
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(HideMuzzleFlash());
    }
    IEnumerator HideMuzzleFlash()
    {
        yield return new WaitForSeconds(0.5f);
        Pistol.transform.GetChild(1).gameObject.SetActive(false);
    }
    /// <summary>
    /// The first call starts the chase. Any later call plays the death animation, ends the chase,
    /// adds 0.04 to the wanted meter and destroys the object after 2 s.
    /// </summary>
    public void GoTrue()
    {
        if (!Go)
        {
            Go = true;
            StartFiring = true;
        }
        else
        {
            this.GetComponent<Animator>().Play("Death");
            // Disabling the script stops Update, so the chase and firing end, and disabling the
            // agent halts its movement during the death animation.
            this.enabled = false;
            agent.enabled = false;
            // Each kill adds 0.04, so 25 kills fill the Stars bar from empty.
            GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().Stars.fillAmount += 0.04f;
            Destroy(this.gameObject, 2f);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            // Enter and exit react the same way, so touching the player in either direction stops
            // the shooting and starts the 5 s removal.
            StartFiring = false;
            this.GetComponent<AudioSource>().mute = true;
            Destroy(this.gameObject, 5f);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            StartFiring = false;
            this.GetComponent<AudioSource>().mute = true;
            Destroy(this.gameObject, 5f);
        }
    }
}
