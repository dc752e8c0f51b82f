/*
 * Fires the current gun at whatever lies under the screen centre, as seen from FireCamera. Two
 * paths share the nextFire cooldown: holding F, and a flag that FireFunction sets and StopFire
 * clears. Each shot spawns a bullet of FireManagerScript.currentGun's type at spawner, sends it
 * toward the ray hit at 400 units/s and reacts to the hit's tag, such as damaging enemies, killing
 * pedestrians, police and soldiers while raising Stars, or splitting destroyable cars. The flag
 * path also drains ExpBar by gun, and OnGUI draws the crosshair while the helicopter is inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class bulletInstantiation : MonoBehaviour {

    public GameObject[] bullet;
    public GameObject spawner;
    public Texture crosshairImage;
    public GameObject FireCamera;
    Camera mycamera;
    public float[] fireRate;
    float nextFire;
    bool FirePressed;
    public GameObject heli;
    /// <summary>
    /// While once is true, F-key shots send no enemy damage; ResetOnce clears it 2 s after it is
    /// set.
    /// </summary>
    bool once;
    /// <summary>
    /// Holds the latest F-key bullet, which becomes the damage owner.
    /// </summary>
    GameObject newBall;

    // Use this for initialization
    void Start () {

        FirePressed = false;
        mycamera = FireCamera.GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKey("f") && Time.time > nextFire) //PC
        {
            // fireRate needs an entry for every gun index; for example, fireRate[2] = 0.5 allows
            // the next shot no sooner than 0.5 s later.
            nextFire = Time.time + fireRate[FireManagerScript.currentGun];
            // This is the centre pixel, for example (960, 540) on a 1920×1080 screen.
            int x = Screen.width / 2;
            int y = Screen.height / 2;
            RaycastHit hit;
            Ray ray = mycamera.ScreenPointToRay(new Vector3(x, y));
            Debug.DrawRay(ray.origin, ray.direction * 1000, new Color(1f, 0.922f, 0.016f, 1f));

            // A ray that hits nothing spawns no bullet and has no effect.
            if (Physics.Raycast(ray, out hit))
            {
                print("Collider" + hit.collider.tag);
                if (hit.collider.gameObject.tag != "Player")
                {
                    newBall = Instantiate(bullet[FireManagerScript.currentGun], spawner.transform.position, spawner.transform.rotation);
                    // The direction is normalised, so the speed is 400 at any range; the bullet is
                    // removed after 3 s even if it has not landed.
                    newBall.GetComponent<Rigidbody>().velocity = (hit.point - spawner.transform.position).normalized * 400;
                    Destroy(newBall, 3f);
                }
                if (hit.collider.gameObject.tag == "Enemy")
                {
                    print("Enemy is Hitting");
                    // Example: with a 0.2 s fire rate, ten shots land in 2 s, but only the first
                    // deals its 20 damage.
                    if (!once)
                    {
                        once = true;

                        DamagePackage damage;
                        damage.Damage = 20;
                        damage.Owner = newBall;

                        hit.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                        Invoke("ResetOnce", 2f);
                    }
                }
                else if (hit.collider.gameObject.tag == "Pedestrians")
                {
                    hit.collider.gameObject.GetComponent<PadestrianHandler>().Death();
                    // Each kill adds 0.04 to Stars, so 25 kills fill the bar from empty.
                    GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().Stars.fillAmount += 0.04f;
                    Destroy(hit.collider.gameObject, 3f);
                }
                else if ((hit.collider.gameObject.CompareTag("PoliceOfficer") || hit.collider.gameObject.CompareTag("Solider")))
                {
                    hit.collider.gameObject.GetComponent<Animator>().Play("Death");
                    Destroy(hit.collider.gameObject, 3f);
                    GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().Stars.fillAmount += 0.04f;
                }
            }
              
        }
        // This path shares nextFire with the F key, so pressing both in one frame still fires only
        // once.
        if (FirePressed && Time.time > nextFire)
        {

            // This flag is set on every flag-path shot, even if the ray misses.
            GettingSpawnPoints.DestructionStarted = true;
            nextFire = Time.time + fireRate[FireManagerScript.currentGun];
            int x = Screen.width / 2;
            int y = Screen.height / 2;
            RaycastHit hit;
            Ray ray = mycamera.ScreenPointToRay(new Vector3(x, y));
            Debug.DrawRay(ray.origin, ray.direction * 1000, new Color(1f, 0.922f, 0.016f, 1f));

            if (Physics.Raycast(ray, out hit))
            {
                print("Collider" + hit.collider.tag);
                if (hit.collider.gameObject.tag != "Player")
                {
                    GameObject newBall = Instantiate(bullet[FireManagerScript.currentGun], spawner.transform.position, spawner.transform.rotation);
                    // Only this path turns the bullet to face the hit point.
                    newBall.transform.LookAt(hit.point);
                    newBall.GetComponent<Rigidbody>().velocity = (hit.point - spawner.transform.position).normalized * 400;
                    Destroy(newBall, 3f);

                    if (hit.collider.gameObject.tag == "Enemy")
                    {
                        // In this path, once only decides when ResetOnce is scheduled; damage and
                        // the 0.04 Stars gain apply on every enemy hit.
                        if (!once) Invoke("ResetOnce", 2f);
                        once = true;

                        DamagePackage damage;
                        damage.Damage = 20;
                        damage.Owner = this.gameObject;

                        hit.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);

                        GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().Stars.fillAmount += 0.04f;


                    }
                    // SendMessage uses the default options here, so Unity logs an error if the hit
                    // object has no SplitCar receiver.
                    if (hit.collider.gameObject.tag == "Destroyable")
                    {
                        if (!once) Invoke("ResetOnce", 2f);
                        once = true;
                        hit.collider.gameObject.SendMessage("SplitCar");

                    }
                    else if (hit.collider.gameObject.tag == "Pedestrians")
                    {
                        hit.collider.gameObject.GetComponent<PadestrianHandler>().Death();
                        GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().Stars.fillAmount += 0.04f;
                        Destroy(hit.collider.gameObject, 3f);
                    }
                    else if ((hit.collider.gameObject.CompareTag("PoliceOfficer") || hit.collider.gameObject.CompareTag("Solider")))
                    {
                        hit.collider.gameObject.GetComponent<Animator>().Play("Death");
                        Destroy(hit.collider.gameObject, 3f);
                        GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().Stars.fillAmount += 0.04f;
                    }
                }


            }
            // The drain per shot depends on the gun, and index 0 or any index above 5 drains
            // nothing. For example, gun 1 at 60 fps takes 5 × 0.0167 ≈ 0.083 per shot, so about 12
            // shots empty a full bar.
            switch (FireManagerScript.currentGun)
            {
                default:
                    break;
                case 1:
                    GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().ExpBar.fillAmount -= 5f * Time.deltaTime;
                    break;
                case 2:
                    GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().ExpBar.fillAmount -= 0.1f * Time.deltaTime;
                    break;
                case 3:
                    GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().ExpBar.fillAmount -= 0.2f * Time.deltaTime;
                    break;
                case 4:
                    GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().ExpBar.fillAmount -= 2.5f * Time.deltaTime;
                    break;
                case 5:
                    GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().ExpBar.fillAmount -= 0.3f * Time.deltaTime;
                    break;
            }
            
        }
	}

    /// <summary>
    /// Called through Invoke 2 s after once is set, so enemies can take F-key damage again.
    /// </summary>
    void ResetOnce()
    {
        once = false;
    }
    void OnGUI()
    {
        // The crosshair is hidden while heli is active; for example, a 64-pixel texture on a
        // 1920-wide screen is drawn at x = 960 − 32 = 928.
        if(!heli.activeSelf)
        {  
        float XPos = Screen.width / 2 - crosshairImage.width / 2 ;
        float YPos = Screen.height / 2 - crosshairImage.height / 2;
        GUI.DrawTexture(new Rect(XPos,YPos,crosshairImage.width,crosshairImage.height),crosshairImage);
        }
    }
    /// <summary>
    /// While the flag stays set, Update fires once per cooldown until StopFire clears it.
    /// </summary>
    public void FireFunction()
    {
        FirePressed = true;
    }
    public void StopFire()
    {
        FirePressed = false;
    }
}
