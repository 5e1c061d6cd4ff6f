// Stand-in for the rest of the Unity engine that the scripts call: maths, colours, components with no
// behaviour of their own (rendering, sound and physics are not rebuilt), input set by host/, scene
// loading, PlayerPrefs kept in a text file, and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public static readonly Vector3 one = new Vector3(1, 1, 1);
        public static readonly Vector3 up = new Vector3(0, 1, 0);
        public static readonly Vector3 down = new Vector3(0, -1, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        // Component-wise division; a zero scale leaves that component as it is.
        public static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? a.x : a.x / b.x, b.y == 0 ? a.y : a.y / b.y, b.z == 0 ? a.z : a.z / b.z);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    // Only the identity rotation is ever asked for.
    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public static readonly Color black = new Color(0, 0, 0, 1);
        public static readonly Color white = new Color(1, 1, 1, 1);

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static bool operator ==(Color x, Color y) { return x.Equals(y); }
        public static bool operator !=(Color x, Color y) { return !x.Equals(y); }
        public override bool Equals(object o) { return o is Color c && c.r == r && c.g == g && c.b == b && c.a == a; }
        public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }

        public override string ToString()
        {
            // The components are printed unformatted, unlike Unity's three decimals.
            return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        /// <summary>
        /// An empty list throws here, unlike Unity, which returns 0.
        /// </summary>
        public static int Min(params int[] values) { return values.Min(); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material(string name)
        {
            this.name = name;
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    // Reading material gives this renderer its own copy, so changing its colour changes no other renderer.
    public class Renderer : Component
    {
        public Material sharedMaterial;
        [NonSerialized] bool own;

        public Material material
        {
            get
            {
                // The copy keeps the same name, unlike Unity, which appends " (Instance)".
                if (!own && sharedMaterial != null)
                    sharedMaterial = new Material(sharedMaterial);
                own = true;
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                own = false;
            }
        }
    }

    public class Collider : Component
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play()
        {
            // isPlaying is never reset, unlike Unity, where it turns false when the clip ends.
            isPlaying = true;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        // A fixed projection: 40 pixels a unit, the world's origin at the screen's centre.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            return new Vector3(Screen.width / 2 + p.x * 40, Screen.height / 2 + p.y * 40, p.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray { origin = p };
        }
    }

    public static class Physics
    {
        // The ray hits the collider of the object that the pointer is on, if any.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            GameObject p = Input.pointer;
            hit = new RaycastHit { collider = p != null && p.inScene && p.activeInHierarchy ? p.GetComponent<Collider>() : null };
            return hit.collider != null;
        }
    }

    // The mouse, as host/ sets it for each frame.
    public static class Input
    {
        public static GameObject pointer;
        public static bool button, down, up;
        public static float mouseX, mouseY;
        /// <summary>
        /// This stays at the screen centre, even during a drag, unlike Unity's live mouse position.
        /// </summary>
        public static Vector3 mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);

        public static bool GetMouseButton(int b) { return b == 0 && button; }
        public static bool GetMouseButtonDown(int b) { return b == 0 && down; }
        public static bool GetMouseButtonUp(int b) { return b == 0 && up; }
        /// <summary>
        /// An unknown axis name gives 0 here, unlike Unity, which throws.
        /// </summary>
        public static float GetAxis(string axis) { return axis == "Mouse X" ? mouseX : axis == "Mouse Y" ? mouseY : 0; }
    }

    public static class Screen
    {
        public const int width = 800;
        public const int height = 600;
    }

    public static class Time
    {
        public static float timeSinceLevelLoad;
    }

    public static class QualitySettings
    {
        public static int antiAliasing;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // The load happens at the end of the current frame.
    public static class Application
    {
        public static void LoadLevel(int index) { Engine.LoadLevel(index); }
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
    }

    // Kept as key=value lines in the file that PLAYERPREFS names, else playerprefs.txt.
    public static class PlayerPrefs
    {
        static string Path
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS") is string p && p != "" ? p : "playerprefs.txt"; }
        }

        static Dictionary<string, int> Read()
        {
            if (!File.Exists(Path))
                return new Dictionary<string, int>();
            return File.ReadAllLines(Path).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => int.Parse(p[1]));
        }

        public static int GetInt(string key)
        {
            return Read().TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            // Each SetInt writes the file at once, unlike Unity, which saves on quit or on
            // PlayerPrefs.Save.
            File.WriteAllLines(Path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }
}
