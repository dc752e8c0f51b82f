/*
 * Plays a timed wreck sequence after SplitCar is called. After 1 s the fire particles appear, and
 * 3 s later they give way to the explosion effect while every material of MeshToChange turns
 * black. The whole object is destroyed 8 s after the call.
 */
using UnityEngine;

public class carSplittingScript : MonoBehaviour {


    public GameObject[] mesh;

    public GameObject MeshToChange;
    public GameObject ExploisionEffect;
    public GameObject FireParticles;
    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SplitCar()
    {
        Invoke("StartFire", 1f);
        Destroy(this.gameObject, 8f);
    }

    void StartFire()
    {
        FireParticles.SetActive(true);        
        Invoke("ChangeTexture", 3f);

    }

    void ChangeTexture()
    {
        FireParticles.SetActive(false);
        if (ExploisionEffect != null)
        {
            ExploisionEffect.SetActive(true);
        }
        // Renderer.materials gives this renderer its own material instances, so blackening them
        // does not recolour other cars that share the material.
        for (int i = 0; i < MeshToChange.GetComponent<Renderer>().materials.Length; i++)
        {
            MeshToChange.GetComponent<Renderer>().materials[i].color = Color.black;
        }

    }

    
}
