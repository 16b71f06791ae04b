// A stand-in for the Unity engine: the frame loop, time, input, screen, saved preferences, scene loading
// and the device; the browser and the activity indicator write to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // Not Unity API: the host (the example or a test) calls Frame to run one frame of the running scene.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

        /// <summary>
        /// Only Start, Update, due coroutines and one OnGUI pass run here. Unity also calls Awake,
        /// FixedUpdate and LateUpdate, and calls OnGUI once for each GUI event.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                if (behaviour.gameObject.activeSelf)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            Run("Update");
            foreach (var due in routines.Where(r => r.due <= Time.time && r.owner.gameObject.activeSelf).ToArray())
            {
                routines.Remove(due);
                Resume(due.owner, due.routine);
            }
            Run("OnGUI");
            Array.Clear(Input.mouseButtonDown);
            Array.Clear(Input.mouseButtonUp);
        }

        static MonoBehaviour[] Behaviours()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        }

        static void Run(string method)
        {
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.gameObject.activeSelf)
                {
                    Call(behaviour, method);
                }
            }
        }

        // Unity finds these methods by name, private ones too.
        internal static object Call(MonoBehaviour behaviour, string method)
        {
            var found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return found?.Invoke(behaviour, null);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values last only while the process runs, whereas Unity's PlayerPrefs are saved on the
        /// device and survive a restart.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out var value) ? value : 0;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Application
    {
        public static string loadedLevelName;

        // Ends the running scene: its objects and coroutines are dropped.
        public static void LoadLevel(string name)
        {
            // Unlike Unity, nothing of the named scene is built and the current objects go at
            // once; the host creates the next scene's objects itself.
            Engine.objects.Clear();
            Engine.routines.Clear();
            loadedLevelName = name;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public enum AndroidActivityIndicatorStyle
    {
        Small
    }

    public static class Handheld
    {
        static AndroidActivityIndicatorStyle style;

        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle value)
        {
            style = value;
        }

        public static void StartActivityIndicator()
        {
            Console.WriteLine("Activity indicator: " + style);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        // An editor line: nothing is drawn.
        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }
    }

    public enum TouchPhase
    {
        Stationary,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // The host sets the touches and the mouse buttons of the frame; Frame clears the buttons after it.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static readonly bool[] mouseButtonDown = new bool[3];
        public static readonly bool[] mouseButtonUp = new bool[3];

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return mouseButtonDown[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return mouseButtonUp[button];
        }
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
    }
}
