using UnityEngine;

public class JumpHandler : MonoBehaviour {

    public static bool JumpHappened;
}
