// Stand-in for the Unity engine: the members the game and its start call, kept plain and in memory, with a player loop the host runs frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Destroy acts at once here and only on GameObjects, so a component passed in stays in
        /// place, while Unity also removes components and defers destruction until the end of the
        /// frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g)
            {
                g.destroyed = true;
                GameObject.all.Remove(g);
            }
        }
    }

    public class GameObject : Object
    {
        public static List<GameObject> all = new List<GameObject>();
        public List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { activeSelf = value; }

        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public T GetComponent<T>() where T : Component
        {
            return transform as T ?? components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType.IsArray)
                    f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
            if (c is Transform t) transform = t;
            else components.Add(c);
            return c;
        }

        /// <summary>
        /// A method name that no component has is silently ignored here, whereas Unity's default
        /// option logs an error when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (destroyed || !activeInHierarchy) return;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                PlayerLoop.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
        Vector3 angles;

        public Vector3 eulerAngles
        {
            get { return angles; }
            set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        static float Wrap(float a) { return a - 360f * MathF.Floor(a / 360f); }

        public Vector3 forward { get { return Turn(new Vector3(0, 0, 1)); } }
        public Vector3 right { get { return Turn(new Vector3(1, 0, 0)); } }

        public void SetParent(Transform p) { parent = p; }

        /// <summary>
        /// Only a direct child with exactly this name matches here; Unity also accepts a
        /// slash-separated path that reaches deeper descendants.
        /// </summary>
        public Transform Find(string n)
        {
            return GameObject.all.FirstOrDefault(g => g.transform.parent == this && g.name == n)?.transform;
        }

        /// <summary>
        /// relativeTo is ignored and the angles are simply added to the Euler angles, while Unity
        /// rotates about the local or world axes as chosen.
        /// </summary>
        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self)
        {
            eulerAngles += new Vector3(x, y, z);
        }

        public void Translate(float x, float y, float z)
        {
            position += Turn(new Vector3(x, y, z));
        }

        Vector3 Turn(Vector3 v)
        {
            float r = MathF.PI / 180f, x = angles.x * r, y = angles.y * r, z = angles.z * r;
            v = new Vector3(v.x * MathF.Cos(z) - v.y * MathF.Sin(z), v.x * MathF.Sin(z) + v.y * MathF.Cos(z), v.z);
            v = new Vector3(v.x, v.y * MathF.Cos(x) - v.z * MathF.Sin(x), v.y * MathF.Sin(x) + v.z * MathF.Cos(x));
            return new Vector3(v.x * MathF.Cos(y) + v.z * MathF.Sin(y), v.y, v.z * MathF.Cos(y) - v.x * MathF.Sin(y));
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public enum Space { World, Self }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent never adds the required component, as Unity does.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public float mass = 1f;

        public void AddForce(Vector3 force)
        {
            velocity += force / mass * Time.deltaTime;
        }
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
    }

    public class AudioClip : Object { }

    public class Texture : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        /// <summary>
        /// Equality here is exact per coordinate; Unity's Vector3 == treats vectors within a tiny
        /// distance of each other as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && v == this; }
        public override int GetHashCode() { return HashCode.Combine(x, y, z); }
        public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color operator *(Color c, float d) { return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color c && c == this; }
        public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
        public static float Sqrt(float f) { return MathF.Sqrt(f); }
        public static float Atan2(float y, float x) { return MathF.Atan2(y, x); }
        public static float Cos(float f) { return MathF.Cos(f); }
        public static float Sin(float f) { return MathF.Sin(f); }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds times timeScale here, unlike Unity, which
        /// measures each frame's real time.
        /// </summary>
        public static float deltaTime { get { return 0.02f * timeScale; } }
    }

    public enum KeyCode { A, D, E, Q, S, W, Space }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static SortedDictionary<int, Touch> touches = new SortedDictionary<int, Touch>();
        static Vector3 lastMouse;
        static bool mouseHeld;
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches.Values.ElementAt(index); }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }

        public static float GetAxisRaw(string axisName)
        {
            if (axisName == "Mouse X") return mousePosition.x - lastMouse.x;
            if (axisName == "Mouse Y") return mousePosition.y - lastMouse.y;
            // Any other axis name gives 0 here; Unity reads its configured axes, such as
            // Horizontal, and throws for an undefined name.
            return 0f;
        }

        public static void HoldKey(KeyCode key) { if (held.Add(key)) down.Add(key); }
        public static void ReleaseKey(KeyCode key) { held.Remove(key); }
        public static void SetMouseButton(bool pressed) { mouseHeld = pressed; }

        public static void SetTouch(int finger, float x, float y, TouchPhase phase)
        {
            Touch t = new Touch { position = new Vector2(x, y), phase = phase };
            if (phase == TouchPhase.Moved && touches.TryGetValue(finger, out Touch last))
                t.deltaPosition = t.position - last.position;
            touches[finger] = t;
        }

        internal static void EndFrame()
        {
            down.Clear();
            lastMouse = mousePosition;
            foreach (int finger in touches.Keys.ToArray())
            {
                Touch t = touches[finger];
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) touches.Remove(finger);
                else touches[finger] = new Touch { position = t.position, phase = TouchPhase.Stationary };
            }
        }
    }

    public static class PlayerPrefs
    {
        public static SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class PlayerLoop
    {
        public static void RunFrame()
        {
            Each(b => !b.awoken, b => { b.awoken = true; Call(b, "Awake", null); });
            Each(b => !b.started, b => { b.started = true; Call(b, "Start", null); });
            Each(b => b.started, b => Call(b, "Update", null));
            foreach (GameObject g in GameObject.all.ToArray())
            {
                Rigidbody body = g.GetComponent<Rigidbody>();
                // Bodies move only by their velocity here, with no gravity applied, unlike Unity,
                // whose Rigidbody uses gravity by default.
                if (body != null && !body.isKinematic && g.activeInHierarchy)
                    g.transform.position += body.velocity * Time.deltaTime;
            }
            Input.EndFrame();
            SceneManager.LoadPending();
        }

        static void Each(Func<MonoBehaviour, bool> due, Action<MonoBehaviour> act)
        {
            foreach (GameObject g in GameObject.all.ToArray())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                    if (!g.destroyed && g.activeInHierarchy && due(b)) act(b);
        }

        internal static void Call(MonoBehaviour b, string method, object value)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m == null) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }
}
