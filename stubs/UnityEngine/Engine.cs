// Stand-in for the Unity engine: time, input, screen, camera, settings, saved preferences,
// JSON, and the render, sound and animation components as plain placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// This stub fixes deltaTime at one sixtieth of a second, so every frame advances the same
        /// time. In Unity, deltaTime is read-only and measures the last real frame.
        /// </summary>
        public static float deltaTime = 1 / 60f;
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cleanthebeach");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// This stub only prints the address, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);
    }

    public static class QualitySettings { public static int vSyncCount; }
    public static class RenderSettings { public static Color fogColor; }

    public static class PlayerPrefs
    {
        static string file => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        static Dictionary<string, int> Read() => File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();

        public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            var all = Read();
            all[key] = value;
            File.WriteAllLines(file, all.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public static class Screen
    {
        public static int width = 720, height = 1280;
    }

    public static class Input
    {
        static bool held, down;
        public static Vector3 mousePosition;
        /// <summary>
        /// This stub ignores the button argument, so every button reads the one simulated touch.
        /// Unity tracks each mouse button separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButton(int button) => held;

        /// <summary>Touches the screen at x, or drags the touch there while it is held.</summary>
        public static void Press(float x)
        {
            down = !held;
            held = true;
            mousePosition = new Vector3(x, Screen.height / 2f, 0);
        }

        public static void Release() => held = down = false;
        internal static void EndFrame() => down = false;
    }

    public class Camera : Behaviour
    {
        public static Camera main => PlayerLoop.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);
        public float aspect => (float)Screen.width / Screen.height;
    }

    public class Texture : Object { }
    public class Mesh : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Dictionary<string, Texture> textures = new();
        public void SetTexture(string name, Texture value) => textures[name] = value;
    }

    public class MeshFilter : Component { public Mesh mesh; }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public Gradient colorGradient;
        public bool emitting = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class Animation : Behaviour
    {
        public string playing;
        public void Play(string animation) => playing = animation;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop, isPlaying;
        public void Play() => isPlaying = true;
        /// <summary>
        /// This stub stores the played clip in clip, unlike Unity, whose PlayOneShot leaves clip
        /// unchanged.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => this.clip = clip;
    }
}
