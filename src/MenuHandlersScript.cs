using UnityEngine;

public class MenuHandlersScript : MonoBehaviour {

    public static bool Next;
}
