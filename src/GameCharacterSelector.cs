/*
 * Skins the robot and helicopter for the chosen character: characterIndex 1 to 3 selects robots
 * and balls entries 0 to 2, and any other value leaves both textures unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameCharacterSelector : MonoBehaviour {

	public GameObject robotMesh;
	public Material heliMaterial;
	public Texture[] robots;
	public Texture[] balls;


	// Use this for initialization
	void Start () {

		if (StaticClass.characterIndex == 1) {
			robotMesh.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = robots [0];
			// Setting the texture on the Material object itself changes every renderer that uses
			// that same material.
			heliMaterial.mainTexture = balls [0];
		}
		if (StaticClass.characterIndex == 2) {
			robotMesh.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = robots [1];
			heliMaterial.mainTexture = balls [1];
		}
		if (StaticClass.characterIndex == 3) {
			robotMesh.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = robots [2];
			heliMaterial.mainTexture = balls [2];
		}

	}
}
