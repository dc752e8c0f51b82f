/*
 * Spawns enemy robots and police cars at tagged spawn-point colliders near this object. Start
 * schedules an enemy spawn every 50 seconds and a destruction check every 20 seconds, both first
 * running after 5 seconds. While the static DestructionStarted flag is set, each check starts
 * police spawning every 30 seconds and schedules its stop 30 seconds later.
 */
using UnityEngine;

public class GettingSpawnPoints : MonoBehaviour
{
    public GameObject[] EnemyObjects, PoliceCars;
    public static bool DestructionStarted = false;
    float timeToPlay;
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("CheckDestruction", 5, 20);
        InvokeRepeating("SpawnEnemyCarsFunction", 5, 50);
         // The flag is static, so it is cleared here to drop any value left from a previous scene.
         DestructionStarted = false;
    }

    // Update is called once per frame
    void Update()
    {
         if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Falling"))
        {
            // Time.time counts seconds since startup, so this only skips the first 0.4 seconds.
            if(Time.time > 0.4f){
            print("Falling is Calling");           
            }
        }
        if (Input.GetKeyDown(KeyCode.J))
        {
            // This key spawns using a smaller radius of 30 instead of 100.
            SpawnEnemyCars(transform.position, 30);
        }

    }
    void SetBackPosition(){
        transform.position = new Vector3(transform.position.x, transform.position.y + 0.05f, transform.position.z);
    }
    /// <summary>
    /// Each call while DestructionStarted is true adds another repeating police spawner;
    /// StopDestruction clears the flag and cancels them.
    /// </summary>
    public void CheckDestruction()
    {
        if (DestructionStarted == true)
        {
            InvokeRepeating("SpawnPoliceCarsFunction", 5, 30);
            Invoke("StopDestruction", 30);
        }
    }
    void StopDestruction()
    {
        DestructionStarted = false;
        // CancelInvoke by name cancels every pending SpawnPoliceCarsFunction repeat, including
        // those added by several checks.
        CancelInvoke("SpawnPoliceCarsFunction");
    }
    void SpawnEnemyCarsFunction()
    {
        SpawnEnemyCars(transform.position, 100);
    }
    void SpawnPoliceCarsFunction()
    {
        SpawnPoliceCars(transform.position, 100);
    }
    void SpawnEnemyCars(Vector3 center, float radius)
    {
        Collider[] overlapCheck = Physics.OverlapSphere(center, radius);
        for (int i = 0; i < overlapCheck.Length; i++)
        {
            if (overlapCheck[i].CompareTag("EnemySpawnPoint"))
            {
                var Check = GameObject.FindGameObjectsWithTag("EnemyRobots");
                print("Length of Enemy Array is: " + Check.Length);
                // An enemy is placed only while no EnemyRobots-tagged object exists.
                if (Check.Length < 1)
                {
                    Instantiate(EnemyObjects[Random.Range(0, EnemyObjects.Length)], overlapCheck[i].transform.position, Quaternion.identity); 
                }
                
            }

        }
    }
    void SpawnPoliceCars(Vector3 center, float radius)
    {
        Collider[] overlapCheck = Physics.OverlapSphere(center, radius);
        for (int i = 0; i < overlapCheck.Length; i++)
        {
            if (overlapCheck[i].CompareTag("PoliceSpawnPoints"))
            {
                var Check = GameObject.FindGameObjectsWithTag("PoliceCar");
                print("Length of Police Array is: " + Check.Length);
                 if(Check.Length<5){
                Instantiate(PoliceCars[Random.Range(0, PoliceCars.Length)], overlapCheck[i].transform.position, Quaternion.identity);                   
                 }
                // The point is deactivated whether or not a car spawned, so its collider drops out
                // of later overlap checks and each police point is used once.
                overlapCheck[i].gameObject.SetActive(false);

            }

        }
    }
}
