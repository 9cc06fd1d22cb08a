// Part of a stand-in for the Unity engine: the host's part (frames, input, build list, quit) and
// the static engine APIs that src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// What the real engine does on its own: the only members here that are not Unity's API.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> Objects = new List<GameObject>();
        internal static int FrameCount;

        /// <summary>
        /// The build list: the builder at index i creates the objects of scene i.
        /// </summary>
        public static List<Action> Scenes = new List<Action>();
        public static bool QuitCalled { get; internal set; }

        /// <summary>
        /// Runs one frame: Awake, Start, Update, then the coroutines that are due.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            FrameCount++;
            Time.deltaTime = deltaTime;
            var behaviours = Object.FindObjectsOfType<MonoBehaviour>();

            foreach (var behaviour in behaviours.Where(b => b.Live && !b.Awoken))
            {
                behaviour.Awoken = true;
                behaviour.Call("Awake");
            }

            foreach (var behaviour in behaviours.Where(b => b.Live && b.enabled && !b.Started))
            {
                behaviour.Started = true;
                behaviour.Call("Start");
            }

            foreach (var behaviour in behaviours.Where(b => b.Live && b.enabled && b.Started))
            {
                behaviour.Call("Update");
            }

            foreach (var behaviour in behaviours)
            {
                behaviour.RunCoroutines();
            }

            Input.Down.Clear();
        }

        public static void Press(KeyCode key)
        {
            if (Input.Held.Add(key))
            {
                Input.Down.Add(key);
            }
        }

        public static void Release(KeyCode key)
        {
            Input.Held.Remove(key);
        }

        public static Vector3 MousePosition
        {
            set { Input.mousePosition = value; }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        A, D, Space, LeftControl, R, LeftShift
    }

    public static class Input
    {
        internal static HashSet<KeyCode> Held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> Down = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key)
        {
            return Held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Down.Contains(key);
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.QuitCalled = true;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class WaitForSeconds
    {
        internal float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static int ActiveIndex;

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = ActiveIndex };
        }

        /// <summary>
        /// Clears the loaded scene's objects and builds scene index; an index with no scene loads nothing.
        /// </summary>
        public static void LoadScene(int index)
        {
            if (index < 0 || index >= Engine.Scenes.Count)
            {
                return;
            }

            foreach (var obj in Engine.Objects.ToArray())
            {
                obj.Remove();
            }

            ActiveIndex = index;
            Engine.Scenes[index]();
        }
    }
}
