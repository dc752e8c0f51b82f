// Stand-in for the two outside assets the scripts use: Curvy's SplineController, which moves a
// car along its spline (here: Host moves an enabled one along its forward at Speed), and the
// standard assets' MotionBlur image effect (no rendering: only whether it is on).
using UnityEngine;

namespace FluffyUnderware.Curvy.Controllers
{
    public class SplineController : MonoBehaviour
    {
        public float Speed;
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : MonoBehaviour { }
}
