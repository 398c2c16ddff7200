// Stand-in for the Unity engine: time, input, screen and camera, the player's settings and files, sound
// and 2D physics, plainly. There is no sound device and no collision solving.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return 1f / 60f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// Set by the host between frames: mousePosition, acceleration, touches and the mouse button.
    /// </summary>
    public static class Input
    {
        static bool held, down, up;

        public static Vector3 mousePosition;
        public static Vector3 acceleration;
        public static Touch[] touches = new Touch[0];

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButton(int button) { return held; }
        public static bool GetMouseButtonDown(int button) { return down; }
        public static bool GetMouseButtonUp(int button) { return up; }

        /// <summary>
        /// Host-only: presses or releases mouse button 0; Down and Up hold for the next frame only.
        /// </summary>
        public static void SetMouseButton(bool pressed)
        {
            down = pressed && !held;
            up = !pressed && held;
            held = pressed;
        }

        internal static void endFrame()
        {
            down = up = false;
        }

        internal static void reset()
        {
            held = down = up = false;
            touches = new Touch[0];
            acceleration = mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    /// <summary>
    /// An orthographic camera at z = -10: 100 screen pixels a world unit, the screen centred on 0.
    /// </summary>
    public class Camera : Component
    {
        static Camera mainCamera;

        public float orthographicSize = 6.4f;

        public static Camera main
        {
            get
            {
                if (mainCamera == null)
                {
                    GameObject camera = new GameObject("Main Camera");
                    camera.transform.position = new Vector3(0, 0, -10);
                    DontDestroyOnLoad(camera);
                    mainCamera = camera.AddComponent<Camera>();
                }
                return mainCamera;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float pixels = Screen.height / (2 * orthographicSize);
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) / pixels,
                centre.y + (position.y - Screen.height / 2f) / pixels, centre.z + position.z);
        }
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public enum SystemLanguage { Chinese, ChineseSimplified, English }

    /// <summary>
    /// platform, systemLanguage and persistentDataPath are set by the host.
    /// </summary>
    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static int targetFrameRate;
        public static string persistentDataPath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d");
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>
    /// Loads from the Resources folder of the build output: a .png as a Sprite, a .wav as an
    /// AudioClip, any other file as a TextAsset; null when absent.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(file);
            file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(file) + ".*").FirstOrDefault() : null;
            if (file == null)
                return null;
            switch (Path.GetExtension(file))
            {
                case ".png": return new Sprite { name = path };
                case ".wav": return new AudioClip { name = path };
                default: return new TextAsset { name = path, text = File.ReadAllText(file) };
            }
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    /// <summary>
    /// Kept in a file under Application.persistentDataPath, read once a run.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, int> load()
        {
            if (values == null)
                values = File.Exists(file)
                    ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            return values;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return load().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            load()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value));
        }

        internal static void reload()
        {
            values = null;
        }
    }

    /// <summary>
    /// Keeps what it plays in played; there is no sound device.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            played.Add(clip);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        /// <summary>The sprite's size in world units at scale 1.</summary>
        public Vector2 size = Vector2.one;

        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.Scale(size, transform.localScale)); }
        }
    }

    public class Collision2D { }

    public class EdgeCollider2D : Component
    {
        public Vector2[] points = new Vector2[0];
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[2];

        public int GetPositions(Vector3[] positions)
        {
            Array.Copy(this.positions, positions, this.positions.Length);
            return this.positions.Length;
        }

        public void SetPositions(Vector3[] positions)
        {
            this.positions = (Vector3[])positions.Clone();
        }
    }

    public enum RigidbodyConstraints2D { None = 0, FreezePosition = 3 }

    /// <summary>
    /// Moved each physics step by its forces, gravity times gravityScale, drag and angularDrag.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
        public float drag;
        public float angularDrag = 0.05f;
        public float mass = 1;
        public float inertia = 1;
        public RigidbodyConstraints2D constraints;
        Vector2 force;
        float torque;

        public void AddForce(Vector2 force)
        {
            this.force += force;
        }

        // The torque is about the body's position.
        public void AddForceAtPosition(Vector2 force, Vector2 position)
        {
            Vector2 arm = position - (Vector2)transform.position;
            this.force += force;
            torque += arm.x * force.y - arm.y * force.x;
        }

        internal void step(float dt)
        {
            velocity = (velocity + (force / mass + new Vector2(0, -9.81f) * gravityScale) * dt) * (1 / (1 + dt * drag));
            angularVelocity = (angularVelocity + torque / inertia * dt * Mathf.Rad2Deg) * (1 / (1 + dt * angularDrag));
            force = Vector2.zero;
            torque = 0;
            if (constraints == RigidbodyConstraints2D.FreezePosition)
                velocity = Vector2.zero;
            transform.position += (Vector3)(velocity * dt);
            transform.Rotate(0, 0, angularVelocity * dt);
        }
    }
}
