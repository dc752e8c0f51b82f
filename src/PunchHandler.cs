using UnityEngine;

public class PunchHandler : MonoBehaviour {

    public static bool PunchOccured;
}
