using UnityEngine;

public class MissionHandler : MonoBehaviour {

    public static string MissionDefiner;
}
