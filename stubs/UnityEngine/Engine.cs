// Stand-in for the Unity engine, not the engine itself: input, time, scenes, the player loop and the
// UI text that the scripts in src/ use, with the host's part to press keys and run frames (see README.md).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum KeyCode { Space, E, J, K, L, P, U, W }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<int> buttonsDown = new HashSet<int>(), buttonsHeld = new HashSet<int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
        public static bool GetMouseButton(int button) => buttonsHeld.Contains(button) || buttonsDown.Contains(button);
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;

        /// <summary>Host's part: a press lasts for the next frame.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);
        public static void PressMouseButton(int button) => buttonsDown.Add(button);
        public static void HoldMouseButton(int button, bool held)
        {
            if (held) buttonsHeld.Add(button);
            else buttonsHeld.Remove(button);
        }
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame()
        {
            keysDown.Clear();
            buttonsDown.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            buttonsHeld.Clear();
            axes.Clear();
            mousePosition = default;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; internal set; }
    }

    public static class Application
    {
        /// <summary>Where saved files are read; the host may point it at any folder.</summary>
        public static string persistentDataPath = AppContext.BaseDirectory;
    }

    /// <summary>Runs the scripts of the active scene as Unity's player loop does.</summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> destroying = new List<(Object, float)>();

        /// <summary>Host's part: starts the game in the named scene, empty, with time and input reset.</summary>
        public static void Open(string scene)
        {
            Enter(scene);
            Time.timeScale = 1;
            Time.time = 0;
            Input.Reset();
        }

        /// <summary>One fixed step and one frame: Start, FixedUpdate, physics, Update, end of frame.</summary>
        public static void Step()
        {
            var now = objects.ToArray();
            foreach (var script in Scripts(now))
            {
                if (script.started) continue;
                script.started = true;
                script.Call("Start");
            }
            if (Time.timeScale > 0)
            {
                foreach (var script in Scripts(now)) script.Call("FixedUpdate");
                foreach (var obj in now)
                {
                    if (obj.activeSelf && !obj.destroyed) obj.GetComponent<Rigidbody2D>()?.Simulate();
                }
                Time.time += Time.fixedDeltaTime;
            }
            foreach (var script in Scripts(now)) script.Call("Update");

            Input.EndFrame();
            foreach (var entry in destroying.ToArray())
            {
                if (entry.at > Time.time) continue;
                destroying.Remove(entry);
                entry.obj.destroyed = true;
                if (entry.obj is GameObject gameObject && objects.Remove(gameObject)) gameObject.End();
            }
            if (SceneManager.loading != null) Enter(SceneManager.loading);
        }

        /// <summary>Runs the given number of steps.</summary>
        public static void Step(int steps)
        {
            for (int i = 0; i < steps; i++) Step();
        }

        static IEnumerable<MonoBehaviour> Scripts(GameObject[] now)
        {
            foreach (var obj in now)
            {
                foreach (var component in obj.components.ToArray())
                {
                    if (component is MonoBehaviour script && obj.activeSelf && !obj.destroyed) yield return script;
                }
            }
        }

        static void Enter(string scene)
        {
            foreach (var obj in objects) obj.End();
            objects.Clear();
            destroying.Clear();
            SceneManager.active = new Scene { name = scene };
            SceneManager.loading = null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>Scenes are not written: a loaded scene starts empty.</summary>
    public static class SceneManager
    {
        internal static Scene active;
        internal static string loading;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => loading = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
