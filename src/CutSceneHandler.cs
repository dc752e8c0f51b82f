/*
 * Runs a fixed cut-scene timeline from Start: a flash object appears, then slow motion with motion
 * blur, and finally the audio stops and the loading screen shows. OnFlashEnd knocks down every
 * enemy and stops the flash object's spline movement.
 */
using UnityEngine;
using System.Collections;
using FluffyUnderware.Curvy.Controllers;
using UnityStandardAssets.ImageEffects;

public class CutSceneHandler : MonoBehaviour
{

    public GameObject loading;
    public GameObject flash;
    public GameObject[] enemies;

    public GameObject flashEffect;
    public GameObject cam;

    // Use this for initialization
    void Start()
    {
     StartCoroutine(Cutscenewait());
    }
    IEnumerator Cutscenewait()
    {
        yield return new WaitForSeconds(4f);
        flash.SetActive(true);
        yield return new WaitForSeconds(6f);       
        cam.GetComponent<MotionBlur>().enabled=true;
        // WaitForSeconds counts scaled time, so the following 5 s wait lasts about 10 real seconds
        // at half speed.
        Time.timeScale = 0.5f;
        yield return new WaitForSeconds(5f);
        Time.timeScale = 1f;
        yield return new WaitForSeconds(2f);      
        cam.GetComponent<MotionBlur>().enabled = false;
        yield return new WaitForSeconds(1.5f);
        cam.GetComponent<AudioSource>().enabled = false;
        loading.SetActive(true);

    }

    public void OnFlashEnd()
    {
        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i].GetComponent<Animator>().Play("Knockdown");
        }
        flash.GetComponent<SplineController>().enabled = false;
    }
}
