// Stand-in for the rest of the Unity engine API that the game's scripts call: time, input,
// logging, scene loading, physics, rendering and audio, each doing only its plain work. The host
// in example/ sets the time and input, loads the scene asked for and reads what is played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public static class Time
    {
        /// <summary>Seconds the current frame stands for; set by the host.</summary>
        public static float deltaTime { get; set; }
    }

    public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        /// <summary>The keys (KeyCode names) and buttons held down, set by the host.</summary>
        public static readonly HashSet<string> held = new HashSet<string>();
        /// <summary>The axes' values, set by the host; an axis not set reads 0.</summary>
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>The scene asked for during this frame; the host loads it at the frame's end.</summary>
        public static string levelToLoad;
        public static void LoadLevel(string name) => levelToLoad = name;
    }

    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7;
        public Vector3 angularVelocity;

        /// <summary>Adds the torque, turned from the body's own axes to the world's, for one frame.</summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity = angularVelocity + transform.rotation * torque * Time.deltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity)
                angularVelocity = angularVelocity * (maxAngularVelocity / angularVelocity.magnitude);
        }
    }

    public class Shader : Object
    {
        /// <summary>The shaders the host has put in the build; Find knows no others.</summary>
        public static readonly HashSet<string> inBuild = new HashSet<string>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static Shader Find(string name) => inBuild.Contains(name) ? new Shader { name = name } : null;

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out var id))
                ids.Add(name, id = ids.Count + 1);
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public Material(Shader shader) { name = shader.name; }
        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out var value) ? value : 0;
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
    }

    public class ParticleSystem : Component { }
    public class Collider : Component { }
}

namespace UnityEngine.UI
{
    /// <summary>Empty: the scripts only name this namespace.</summary>
    public class Text { }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Empty: the scripts only name this namespace.</summary>
    public class SceneManager { }
}
