using UnityEngine;

public class AnimatorPlayerScript : MonoBehaviour {

    /// <summary>
    /// True while the player is the robot, false while the car.
    /// </summary>
    public static bool RobotActive;
}
