// Stand-in for the Unity engine, which is not on these machines: only the types and members that
// src/ and the example call, and the frame loop that the engine would run (Engine.Frame). There is
// no physics and no renderer; GUI.Box records the boxes drawn in the current frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)>();

        public static void NewScene()
        {
            objects.Clear();
            routines.Clear();
        }

        // One frame: Start once before a component's first Update, Update, coroutines, then OnGUI.
        public static void Frame()
        {
            // OnGUI is called once per frame here; Unity calls it once per GUI event, often
            // several times a frame.
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in live.Where(b => b.enabled && b.gameObject.activeInHierarchy))
                Call(b, "Update");
            foreach (var r in routines.Where(r => r.at <= Time.time).ToList())
            {
                routines.Remove(r);
                Resume(r.routine);
            }
            GUI.boxes.Clear();
            foreach (var b in live)
                Call(b, "OnGUI");
            Time.time += Time.deltaTime;
            Input.down = false;
        }

        static void Call(MonoBehaviour b, string name)
        {
            b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        // Runs to the next yield: WaitForSeconds resumes after that much game time, anything else next frame.
        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? Time.deltaTime)));
        }
    }

    public class GameObject
    {
        public string name;
        public string tag;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public static GameObject Find(string name) { return Engine.objects.Find(o => o.activeInHierarchy && o.name == name); }
        public static GameObject FindWithTag(string tag) { return Engine.objects.Find(o => o.activeInHierarchy && o.tag == tag); }
        /// <summary>
        /// Removes the object from the scene at once; Unity's Destroy takes effect only after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(GameObject o) { Engine.objects.Remove(o); }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }
    }

    // Rotation and scale are not applied to the children's positions.
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            // A null value throws here, and the old parent keeps the child in its list. In Unity,
            // null makes the object a root, and reparenting moves the object out of its old
            // parent.
            set { parentTransform = value; value.children.Add(this); }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
    }

    public class Camera : Component
    {
        public static Camera main { get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z); }
    }

    public class AudioSource : Component
    {
        public int plays;
        public void Play() { plays++; }
        /// <summary>
        /// Stop does nothing here, unlike Unity, where it halts playback; plays only counts Play
        /// calls.
        /// </summary>
        public void Stop() { }
    }

    public class Animator : Component { public float speed = 1; }
    public class SpriteRenderer : Component { public Sprite sprite; }
    public class Sprite { public Bounds bounds; }
    public struct Bounds { public Vector3 size; }
    public class Texture { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { return magnitude == 0 ? this : this * (1 / magnitude); } }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
        public override string ToString() { return $"({x:0.##}, {y:0.##}, {z:0.##})"; }
    }

    public struct Quaternion { public static Quaternion identity; }

    // Keeps only translation and scale: GUI.matrix is only ever built with no rotation.
    public struct Matrix4x4
    {
        public Vector3 position, scale;
        public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) { return new Matrix4x4 { position = position, scale = scale }; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public float xMin { get { return x; } }
        public float yMin { get { return y; } }
        public float xMax { get { return x + width; } }
        public float yMax { get { return y + height; } }
        public override string ToString() { return $"(x:{x:0.##}, y:{y:0.##}, width:{width:0.##}, height:{height:0.##})"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() { return $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})"; }
    }

    public struct Color32
    {
        /// <summary>
        /// The channel values are dropped, because this stub stores nothing, unlike Unity's
        /// Color32, which keeps r, g, b and a.
        /// </summary>
        public Color32(byte r, byte g, byte b, byte a) { }
    }

    public class GUIStyle
    {
        public string name;
        public float fixedHeight;
    }

    public class GUISkin
    {
        public GUIStyle[] customStyles;
        public GUIStyle GetStyle(string name) { return Array.Find(customStyles, s => s.name == name); }
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
        public static Color color = new Color(1, 1, 1), backgroundColor = color, contentColor = color;
        // What this frame drew, on the screen: the group's offset and the matrix applied.
        public static List<(Rect rect, Color color, GUIStyle style)> boxes = new List<(Rect, Color, GUIStyle)>();
        static Vector2 group;

        public static void Box(Rect r, string text, GUIStyle style)
        {
            boxes.Add((new Rect(matrix.position.x + matrix.scale.x * (group.x + r.x), matrix.position.y + matrix.scale.y * (group.y + r.y),
                matrix.scale.x * r.width, matrix.scale.y * r.height), color, style));
        }

        /// <summary>
        /// Groups neither nest nor clip here. A new group replaces the offset and EndGroup resets
        /// it to zero, whereas Unity stacks groups and clips to them.
        /// </summary>
        public static void BeginGroup(Rect r, GUIStyle style) { group = new Vector2(r.x, r.y); }
        public static void EndGroup() { group = new Vector2(0, 0); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are writable here so a test can resize the screen; in Unity they are read-only.
        /// </summary>
        public static int width = 480, height = 800;
    }

    public static class Input
    {
        internal static bool down;
        public static Vector3 mousePosition;
        public static bool GetMouseButtonDown(int button) { return down && button == 0; }

        // The start's tap: the button is down for the next frame only.
        public static void Tap(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            down = true;
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step of 0.02 s every frame, unlike Unity, where deltaTime follows each frame's
        /// real length.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class Mathf
    {
        public static float Clamp01(float t) { return Math.Max(0, Math.Min(1, t)); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static float value { get { return (float)random.NextDouble(); } }
        public static float Range(float min, float max) { return min + (max - min) * value; }
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class PropertyAttribute : Attribute { }
    public class SpaceAttribute : PropertyAttribute { public SpaceAttribute(float height) { } }
    public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string loadedScene;

        /// <summary>
        /// Only records and prints the name; Unity would replace the current scene, which here
        /// keeps running.
        /// </summary>
        public static void LoadScene(string name)
        {
            loadedScene = name;
            Console.WriteLine("LoadScene " + name);
        }
    }
}
