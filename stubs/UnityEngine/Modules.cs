// Stands in for the Unity engine's UI, scene-loading and navigation modules: no drawing, no
// scenes on disk, no path-finding.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;

        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0, 1); } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>No scene is on disk: a load is printed and kept in Host.LoadRequested.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.sceneName, buildIndex = Host.buildIndex };
        }

        public static void LoadSceneAsync(string sceneName)
        {
            Host.LoadRequested = sceneName;
            Console.WriteLine("LoadSceneAsync " + sceneName);
        }

        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            LoadSceneAsync(sceneBuildIndex.ToString());
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>No path-finding: the speed and the destination are kept where a run can read them.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed;
        public Vector3 destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}
