// Stand-in for the Unity engine's player loop and scene loading; the engine is not rebuilt.
// A host calls Engine.Frame to run one frame, and builds each scene the scripts load through BuildScene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double time;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static int frameCount;
        static double now;
        internal static int nextScene = -1;
        internal static AsyncOperation loading;

        // Builds the scene of a build index; set by the host.
        public static Action<int> BuildScene;

        // Clears every object, coroutine, key, input and clock, as a new start of the program does.
        public static void Reset()
        {
            GameObject.scene.Clear();
            routines.Clear();
            PlayerPrefs.DeleteAll();
            Input.axes.Clear();
            Input.buttons.Clear();
            Time.timeScale = 1;
            AudioListener.volume = 1;
            now = 0;
            nextScene = -1;
            loading = null;
        }

        // One frame: pending Starts, FixedUpdate, Update, due coroutines and invokes, LateUpdate,
        // then any scene switch.
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            var behaviours = GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => Active(b) && !b.started))
            {
                b.started = true;
                if (Send(b, "Start") is IEnumerator start)
                {
                    b.StartCoroutine(start);
                }
            }
            Send(behaviours, "FixedUpdate");
            Send(behaviours, "Update");
            foreach (var r in routines.ToList())
            {
                if (!r.owner.destroyed && frameCount >= r.frame && now >= r.time)
                {
                    Step(r);
                }
            }
            Send(behaviours, "LateUpdate");
            SwitchScene();
        }

        static bool Active(MonoBehaviour b) => !b.destroyed && b.gameObject.activeSelf;

        static void Send(List<MonoBehaviour> behaviours, string message)
        {
            foreach (var b in behaviours.Where(b => Active(b) && b.started))
            {
                Send(b, message);
            }
        }

        // Calls a message by name, private ones included; a script's exception is logged and the
        // loop goes on, as in Unity.
        internal static object Send(Component target, string message)
        {
            var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                return method?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }

        // A coroutine runs to its first yield at once, then on from frame to frame.
        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frameCount + 1;
            r.time = r.body.Current is WaitForSeconds wait ? now + wait.seconds : 0;
        }

        static void SwitchScene()
        {
            if (loading != null)
            {
                if (loading.progress < 0.9f)
                {
                    loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
                }
                else
                {
                    nextScene = loading.index;
                    loading.progress = 1;
                    loading.isDone = true;
                    loading = null;
                }
            }
            if (nextScene < 0)
            {
                return;
            }
            int index = nextScene;
            nextScene = -1;
            foreach (var g in GameObject.scene.Where(g => !g.kept).ToList())
            {
                Object.Destroy(g);
            }
            routines.RemoveAll(r => r.owner.destroyed);
            BuildScene?.Invoke(index);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        internal static float unscaledDeltaTime;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        internal int index;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.loading = new AsyncOperation { index = sceneBuildIndex };
    }
}
