/*
 * Drives the player's weapon UI and shooting mode from button callbacks. GunChanger steps a
 * counter through a punch slot and four guns, updating the button sprite, the visible gun model
 * and the static currentGun. ShootStart and ShootEnd switch between the fire and normal cameras
 * and toggle the bulletInstantiation component, while the static StartShooting, AnimationEnd and
 * ShouldKick flags expose this state to other scripts. Kick raises ShouldKick for two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireManagerScript : MonoBehaviour
{
    public GameObject Player;
    public GameObject FireCam, NormalCam;
    public static bool StartShooting = false;
    public GameObject Cube2;
    public static bool ShouldKick;
    public static bool AnimationEnd = false;
    public Sprite[] Guns;
    public static int currentGun = 0;
    public GameObject fireButton1, fireButton2, PunchButton;
    public Button GunChangerButton;
    public GameObject[] GunsObjects;
    bool Shooting;
    public Transform Temperory;
    /// <summary>
    /// Selector position: 0 is the punch slot, and 1 to 4 select GunsObjects[0] to GunsObjects[3].
    /// </summary>
    int count;
    /// <summary>
    /// Guards ShootStart so repeated presses do nothing until ShootEnd clears it.
    /// </summary>
    bool startFire;
    Image gunchangerImage;
    void Start()
    {
        startFire = false;
        count = 0;
        gunchangerImage = GunChangerButton.GetComponent<Image>();
    }
    public void GunChanger()
    {
        // Example: from count 4 a press gives 5, which wraps to 0 and swaps the fire buttons for
        // the punch button; any other press shows the fire buttons.
        count += 1;
        if (count > 4)
        {
            count = 0;
            fireButton1.SetActive(false);
            fireButton2.SetActive(false);
            PunchButton.SetActive(true);
        }
        else { fireButton1.SetActive(true); fireButton2.SetActive(true); PunchButton.SetActive(false); }
        // Each gun case sets currentGun to count minus one, shows sprite Guns[count] and enables
        // only the matching model, so Guns needs five sprites and GunsObjects four entries; case 0
        // hides every model and leaves currentGun as it was.
        switch (count)
        {
            case 0:
                {
                    gunchangerImage.sprite = Guns[0];
                    GunsObjects[0].SetActive(false);
                    GunsObjects[1].SetActive(false);
                    GunsObjects[2].SetActive(false);
                    GunsObjects[3].SetActive(false);
                    break;
                }
            case 1:
                {
                    currentGun = 0;
                    gunchangerImage.sprite = Guns[1];
                    GunsObjects[0].SetActive(true);
                    GunsObjects[1].SetActive(false);
                    GunsObjects[2].SetActive(false);
                    GunsObjects[3].SetActive(false);
                    break;
                }
            case 2:
                {
                    currentGun = 1;
                    gunchangerImage.sprite = Guns[2];
                    GunsObjects[0].SetActive(false);
                    GunsObjects[1].SetActive(true);
                    GunsObjects[2].SetActive(false);
                    GunsObjects[3].SetActive(false);
                    break;
                }
            case 3:
                {
                    currentGun = 2;
                    gunchangerImage.sprite = Guns[3];
                    GunsObjects[0].SetActive(false);
                    GunsObjects[1].SetActive(false);
                    GunsObjects[2].SetActive(true);
                    GunsObjects[3].SetActive(false);
                    break;
                }
            case 4:
                {
                    currentGun = 3;
                    gunchangerImage.sprite = Guns[4];
                    GunsObjects[0].SetActive(false);
                    GunsObjects[1].SetActive(false);
                    GunsObjects[2].SetActive(false);
                    GunsObjects[3].SetActive(true);
                    break;
                }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            // This key plays only the animation; unlike Kick it leaves Cube2 and ShouldKick
            // untouched.
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().Play("Kick");
        }
    }
    public void Kick()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().Play("Kick");
        Cube2.SetActive(true);
        ShouldKick = true;
        // ShouldKick stays true for two seconds, until DontKick clears it.
        Invoke("DontKick", 2);

    }
    void DontKick()
    {
        ShouldKick = false;

    }
    public void ShootStart()
    {
        if (startFire == false)
        {
            startFire = true;
            Shooting = true;
            FireCam.SetActive(true);
            NormalCam.SetActive(false);
            gameObject.GetComponent<bulletInstantiation>().enabled = true;
            StartShooting = true;
            AnimationEnd = false;
            // Aligns this object with the player's facing when firing begins.
            transform.rotation = Player.transform.rotation;
            print(AnimationEnd);
        }

    }
    public void ShootEnd()
    {
        AnimationEnd = true;
        startFire = false;
        Shooting = false;
        FireCam.SetActive(false);
        NormalCam.SetActive(true);
        gameObject.GetComponent<bulletInstantiation>().enabled = false;
        StartShooting = false;
        // Pitch and roll are kept; yaw is forced to 90.
        Player.transform.rotation = Quaternion.Euler(Player.transform.eulerAngles.x, 90f, Player.transform.eulerAngles.z);
        // Reads the player's angles after the line above has set them, so the camera copies the
        // player's new rotation.
        NormalCam.transform.rotation = Quaternion.Euler(Player.transform.eulerAngles.x, 90f, Player.transform.eulerAngles.z);

    }
}
