// Stand-in for the engine's (UnityEngine) player loop and its static services: the loaded scene,
// the frame that the host (player/, tests/) runs, the input that the host sets for a frame, and
// the messages (Awake, Start, Update, LateUpdate, OnApplicationPause, OnApplicationQuit) sent to
// the behaviours by name, as the engine sends them.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static string level, nextLevel;
        static long frames;
        static List<Routine> routines = new List<Routine>();
        static double now { get { return frames / 60.0; } }

        // What the host sets for the next frame: the touches and the key released.
        public static Touch[] touches = new Touch[0];
        public static KeyCode keyUp;

        // A fresh start: PlayerPrefs read from their file, then the Splash scene.
        public static void Start(string prefsFile)
        {
            PlayerPrefs.Load(prefsFile);
            touches = new Touch[0];
            keyUp = KeyCode.None;
            nextLevel = "Splash";
            Load();
        }

        // One frame: Start where it has not run, Update, coroutines, LateUpdate, then a scene
        // asked for by Application.LoadLevel.
        public static void Frame()
        {
            frames++;
            foreach (GameObject o in objects.ToArray())
                foreach (Behaviour behaviour in Behaviours(o))
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start");
                    }
            Send("Update");
            foreach (Routine routine in routines.ToArray())
                if (now + 1e-6 >= routine.at && !routine.Step())
                    routines.Remove(routine);
            Send("LateUpdate");
            touches = new Touch[0];
            keyUp = KeyCode.None;
            if (nextLevel != null)
                Load();
        }

        public static void Send(string message)
        {
            foreach (GameObject o in objects.ToArray())
                Send(o, message);
        }

        internal static void Send(GameObject o, string message)
        {
            foreach (Behaviour behaviour in Behaviours(o))
                Call(behaviour, message);
        }

        // The enabled behaviours of an active object: those that get messages.
        static IEnumerable<Behaviour> Behaviours(GameObject o)
        {
            foreach (Component component in o.components)
                if (o.active && component is Behaviour behaviour && behaviour.enabled)
                    yield return behaviour;
        }

        static void Call(Behaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            if (method != null)
                method.Invoke(behaviour, null);
        }

        static void Load()
        {
            objects.Clear();
            routines.Clear();
            level = nextLevel;
            nextLevel = null;
            typeof(Scenes).GetMethod(level).Invoke(null, null);
            foreach (GameObject o in objects.ToArray())
                Send(o, "Awake");
        }

        internal static void StartCoroutine(IEnumerator steps)
        {
            Routine routine = new Routine { steps = steps };
            if (routine.Step())
                routines.Add(routine);
        }

        class Routine
        {
            public IEnumerator steps;
            public double at;

            // Runs to the next yield; a WaitForSeconds puts the next step off by its game time.
            public bool Step()
            {
                if (!steps.MoveNext())
                    return false;
                WaitForSeconds wait = steps.Current as WaitForSeconds;
                at = now + (wait == null ? 0 : wait.seconds);
                return true;
            }
        }
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static string loadedLevelName { get { return Engine.level; } }

        // The scene is replaced at the end of the frame; a name that no scene has is ignored.
        public static void LoadLevel(string name)
        {
            if (typeof(Scenes).GetMethod(name) != null)
                Engine.nextLevel = name;
        }

        public static void OpenURL(string url)
        {
            System.Console.WriteLine("[link] opened " + url);
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return 1f / 60; } }
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class Input
    {
        public static int touchCount { get { return Engine.touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return Engine.touches[index];
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Engine.keyUp == key;
        }
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public enum KeyCode { None, Escape }
}

namespace UnityEngine.SocialPlatforms
{
}
