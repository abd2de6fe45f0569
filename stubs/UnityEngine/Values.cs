// A stand-in for the Unity engine, written from the scripts' calls: vectors, time, input, random,
// sound, animation, UI and scenes, each keeping what the host reads.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    // Keeps the Euler angles; Transform.right reads the yaw.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public static class Time
    {
        internal static int frame;
        /// <summary>
        /// The frame time is fixed at 0.02 s; Unity's deltaTime is the measured time of the last
        /// frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => frame * deltaTime;
    }

    public enum KeyCode { A, D, LeftArrow, RightArrow, Space, Mouse0, Mouse1 }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();

        // The host holds these keys, and releases the rest, from the next frame on.
        public static void Hold(params KeyCode[] keys) => held = new HashSet<KeyCode>(keys);

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && last.Contains(key);
        /// <summary>
        /// Any button name reads Space here; Unity looks the name up in the input settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => GetKeyDown(KeyCode.Space);

        /// <summary>
        /// Any axis name reads the horizontal keys here.
        /// </summary>
        public static float GetAxisRaw(string axisName) =>
            (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1f : 0f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool quitting;
        /// <summary>
        /// This only sets the flag that the host's loop checks; Unity closes the player.
        /// </summary>
        public static void Quit() => quitting = true;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class Animator : Component
    {
        public string state;
        public void Play(string stateName) => state = stateName;
    }

    public class SpriteRenderer : Component { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        float current;
        public float minValue = 0f, maxValue = 1f;
        public float value { get => current; set => current = System.Math.Clamp(value, minValue, maxValue); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string active;

        public static Scene GetActiveScene() => new Scene { name = active };

        // Removes every object of the old scene but those kept through DontDestroyOnLoad, then
        // the host builds the new one, and it wakes.
        public static void LoadScene(string sceneName)
        {
            // The load happens at once, inside this call; Unity's LoadScene completes in the next
            // frame.
            active = sceneName;
            Engine.objects.RemoveAll(o => !o.keep);
            Engine.build?.Invoke(sceneName);
            Engine.Wake();
        }
    }
}
