using UnityEngine;

public class MoveBehaviour : MonoBehaviour {

    /// <summary>
    /// True while the panther attacks; DogAttackHandler kills pedestrians only then.
    /// </summary>
    public static bool pantherattack;
}
