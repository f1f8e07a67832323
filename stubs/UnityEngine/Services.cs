// Stand-in for Unity's services and plain components (UnityEngine): logging, URLs, saved prefs, the
// screen and camera, and art, animation and sound objects that keep their state but draw and play nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>The last URL opened: no browser here.</summary>
        public static string lastOpenedURL { get; private set; }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
            lastOpenedURL = url;
        }
    }

    /// <summary>Kept in a small tab-separated file beside the program, so that it survives a restart.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
            File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(file);
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public class Camera : Behaviour
    {
        public Camera()
        {
            main ??= this;
        }

        /// <summary>The first camera made.</summary>
        public static Camera main { get; internal set; }

        public Vector3 ScreenToViewportPoint(Vector3 position) =>
            new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
    }

    public static class RectTransformUtility
    {
        /// <summary>A canvas point is a screen pixel.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => worldPoint;
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
    }

    public class ParticleSystem : Component
    {
        float startSize = 1;

        public MainModule main => new MainModule(this);

        /// <summary>Writes through to its system, as Unity's module structs do.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float startSize { get => system.startSize; set => system.startSize = value; }
        }
    }

    public class Animator : Behaviour { }

    public class AudioClip : Object { }

    /// <summary>Keeps what it was told to play; no sound is made.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }

        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
    }
}
