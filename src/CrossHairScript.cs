using UnityEngine;

public class CrossHairScript : MonoBehaviour {
    public Texture2D crosshair;
    public Rect position;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Recomputed every frame so the crosshair stays centred after a resolution change. For
        // example, 32 px on a 1280-wide screen gives x 624.
        position = new Rect((Screen.width - crosshair.width) / 2, (Screen.height - crosshair.height) / 2, crosshair.width, crosshair.height);
    }
    void OnGUI()
    {
        GUI.DrawTexture(position, crosshair);
    }
}
