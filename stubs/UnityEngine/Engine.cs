// Stands in for the Unity engine: keys, time, animator values, sprites, the camera, quitting, scenes and UI text.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { LeftArrow, RightArrow, UpArrow, W, Space, Escape }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        // The host holds these keys, and lets go of all others, until it sets keys again.
        public static void SetKeys(params KeyCode[] keys)
        {
            down = keys.Except(held).ToHashSet();
            held = keys.ToHashSet();
        }

        internal static void EndFrame() => down.Clear();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0) : 0;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time;

        /// <summary>
        /// A fixed 0.02 seconds per frame, scaled by timeScale, where Unity measures the real time
        /// since the last frame.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public class Animator : Component
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && (bool)value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var value) ? (int)value : 0;

        internal override Component Clone()
        {
            var clone = (Animator)base.Clone();
            clone.parameters = new Dictionary<string, object>(parameters);
            return clone;
        }
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5, aspect = 16f / 9;

        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.gameObject.CompareTag("MainCamera"));

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var centre = transform.position;
            return new Vector3(centre.x + (position.x - 0.5f) * 2 * orthographicSize * aspect, centre.y + (position.y - 0.5f) * 2 * orthographicSize, centre.z + position.z);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        /// <summary>
        /// Draws nothing; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static int active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        // Ends the objects of the running scene and makes the index the active one.
        public static void LoadScene(int sceneBuildIndex)
        {
            // Loads and destroys everything at once; Unity loads the scene in the next frame and
            // destroys objects at the end of the frame.
            Engine.objects.ToList().ForEach(Object.Destroy);
            active = sceneBuildIndex;
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
