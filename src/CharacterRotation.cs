using UnityEngine;

public class CharacterRotation : MonoBehaviour {

    private void Update()
    {        
        // Spins 3 degrees per frame, so the speed depends on frame rate: 180 degrees per second at
        // 60 fps.
        this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, this.transform.eulerAngles.y + 3f, this.transform.eulerAngles.z);
    }
}
