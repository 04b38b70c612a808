// Stands in for the Unity engine's player loop. Host is not engine API: it is the host's side,
// with which the example and the tests load a scene built in code and run its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static List<MonoBehaviour> loading;
        internal static int frameCount;
        internal static string sceneName = "";
        internal static int buildIndex;

        /// <summary>The scene's objects, active or not.</summary>
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        /// <summary>Coroutines not yet finished.</summary>
        public static int Running { get { return coroutines.Count; } }

        /// <summary>The last scene that a script asked SceneManager to load, by name or build index.</summary>
        public static string LoadRequested { get; internal set; }

        /// <summary>Clears the scene, the clock and the prefs.</summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            PlayerPrefs.prefs.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            frameCount = 0;
            LoadRequested = null;
        }

        /// <summary>Makes the named scene active and builds it; its scripts wake once every object is in place.</summary>
        public static void Load(string name, int index, Action build)
        {
            sceneName = name;
            buildIndex = index;
            loading = new List<MonoBehaviour>();
            build();
            var woken = loading;
            loading = null;
            foreach (var script in woken)
            {
                Awaken(script);
            }
        }

        internal static void Awaken(MonoBehaviour script)
        {
            if (loading != null)
            {
                loading.Add(script);
                return;
            }
            script.Call("Awake");
            if (script.gameObject.activeInHierarchy)
            {
                script.Call("OnEnable");
            }
        }

        /// <summary>Runs one frame: Start where due, Update, FixedUpdate, coroutines, then due Destroys.</summary>
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var message in new[] { "Start", "Update", "FixedUpdate" })
            {
                foreach (var script in scripts.Where(s => s.enabled && s.gameObject.activeInHierarchy))
                {
                    if (message != "Start")
                    {
                        script.Call(message);
                    }
                    else if (!script.started)
                    {
                        script.started = true;
                        script.Call(message);
                    }
                }
            }
            foreach (var coroutine in coroutines.ToList())
            {
                if (!coroutine.owner)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.ready())
                {
                    coroutine.Step();
                }
            }
            foreach (var gone in objects.Where(o => o.destroyAt <= Time.time).ToList())
            {
                Remove(gone);
            }
        }

        static void Remove(GameObject gone)
        {
            gone.destroyed = true;
            objects.Remove(gone);
            foreach (var child in gone.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal Func<bool> ready;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>Runs to the next yield and works out when to go on: a wait in scaled time, a finished download, or the next frame.</summary>
        internal void Step()
        {
            if (!routine.MoveNext())
            {
                Host.coroutines.Remove(this);
                return;
            }
            var wait = routine.Current as WaitForSeconds;
            var www = routine.Current as WWW;
            int frame = Host.frameCount;
            if (wait != null)
            {
                float due = Time.time + wait.seconds;
                ready = () => Time.time >= due;
            }
            else if (www != null)
            {
                ready = () => www.isDone;
            }
            else
            {
                ready = () => Host.frameCount > frame;
            }
        }
    }
}
