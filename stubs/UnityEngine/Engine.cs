// Stand-in for the engine's player loop (not the engine): the one-frame step that the host calls, with
// Time, Input, Screen, Application and PlayerPrefs as src/ and the host use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<MonoBehaviour> added = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frame;

        // Empties the scene and starts the clock again, for a new scene.
        public static void Reset()
        {
            GameObject.all.Clear();
            added.Clear();
            behaviours.Clear();
            routines.Clear();
            frame = 0;
            Time.time = 0;
            Time.timeScale = 1;
            Input.keys.Clear();
            Input.buttons.Clear();
            Input.EndFrame();
            GUI.EndFrame();
            GUI.focus = -1;
        }

        // One frame: the new behaviours wake and start, every behaviour updates, the coroutines whose
        // wait is over go on, then every behaviour draws its GUI.
        public static void Step(float delta)
        {
            frame++;
            Time.deltaTime = delta * Time.timeScale;
            Time.time += Time.deltaTime;
            MonoBehaviour[] starting = added.ToArray();
            added.Clear();
            behaviours.AddRange(starting);
            // Awake, Main and Start all run on the first Step after AddComponent, each for all new
            // behaviours in turn, and Update follows in that same frame; Unity instead calls Awake
            // at once, inside AddComponent.
            foreach (string method in new[] { "Awake", "Main", "Start" })
            {
                foreach (MonoBehaviour behaviour in starting)
                {
                    if (Call(behaviour, method, null) is IEnumerator routine) behaviour.StartCoroutine(routine);
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray()) Call(behaviour, "Update", null);
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.frame < frame && routine.Ready()) routine.Next();
            }
            GUI.BeginFrame();
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                GUI.BeginBehaviour();
                Call(behaviour, "OnGUI", null);
            }
            GUI.EndFrame();
            Input.EndFrame();
        }

        // Calls a script's method if it has one; what it throws is written out and the frame goes on.
        internal static object Call(object target, string name, object value)
        {
            MethodInfo method = target.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (method == null) return null;
            try
            {
                object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Log(e);
                return null;
            }
        }

        static void Log(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }

        internal static void Run(IEnumerator body)
        {
            Routine routine = new Routine { body = body };
            routines.Add(routine);
            routine.Next();
        }

        class Routine
        {
            public IEnumerator body;
            public object wait;
            public float until;
            public int frame;

            public bool Ready()
            {
                if (wait is WaitForSeconds) return Time.time >= until;
                if (wait is WWW download) return download.isDone;
                return true;
            }

            public void Next()
            {
                try
                {
                    if (!body.MoveNext())
                    {
                        routines.Remove(this);
                        return;
                    }
                }
                catch (Exception e)
                {
                    Log(e);
                    routines.Remove(this);
                    return;
                }
                wait = body.Current;
                if (wait is WaitForSeconds seconds) until = Time.time + seconds.seconds;
                frame = Engine.frame;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        A, C, D, E, S, W, Space, LeftShift, LeftControl
    }

    // The host sets, for each frame, the keys and buttons held, the axes and the mouse button.
    public static class Input
    {
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static HashSet<string> buttons = new HashSet<string>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool mouseButton;
        static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        static HashSet<string> lastButtons = new HashSet<string>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool GetKey(KeyCode key) => keys.Contains(key);

        /// <summary>
        /// Accepts only the nine KeyCode names, in any case; Unity's string form also takes names
        /// such as "left shift".
        /// </summary>
        public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>(name, true));

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);

        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName) && !lastButtons.Contains(buttonName);

        /// <summary>
        /// Only button 0 can be down in this stub; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseButton;

        internal static void EndFrame()
        {
            lastKeys = new HashSet<KeyCode>(keys);
            lastButtons = new HashSet<string>(buttons);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080 screen; Unity reports the real window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Application
    {
        public static string dataPath;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Floats only, kept in memory for the run; Unity's PlayerPrefs also holds ints and strings
        /// and saves them to disk.
        /// </summary>
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static float GetFloat(string key, float defaultValue = 0) => floats.TryGetValue(key, out float value) ? value : defaultValue;

        public static void DeleteKey(string key)
        {
            floats.Remove(key);
        }

        public static void SetFloat(string key, float value)
        {
            floats[key] = value;
        }
    }
}
