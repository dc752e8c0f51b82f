// Stand-in for the Unity engine's UI, AI and SceneManagement modules (Image, Slider, Button, Text,
// NavMeshAgent, SceneManager): no drawing, no navigation mesh and no scene files.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;
        public Sprite sprite;
        // The engine keeps the fill within 0 and 1.
        public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0f, 1f); }
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour { }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.AI
{
    // Host walks an enabled agent straight toward its destination at speed, until within
    // stoppingDistance: there is no path finding.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        internal Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // There are no scene files: the scene asked for is logged and kept in Host.LoadedScene.
        public static void LoadScene(string sceneName)
        {
            Debug.Log("LoadScene " + sceneName);
            Host.LoadedScene = sceneName;
        }
    }
}
