// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which no
// registry serves. It holds only the members the game's scripts call, written from those calls, and
// the frame loop (Player) that a host program drives in Unity's place. It is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public enum KeyCode { Mouse0 = 323 }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && v == this;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public class Object
    {
        // Unity's test of a live object, as in `if (hit.collider)`.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);

        public static void DontDestroyOnLoad(Object target) =>
            Player.kept.Add(target is Component c ? c.gameObject : (GameObject)target);
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class GameObject : Object
    {
        public string name;
        public Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Player.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the named method of each script on this object, public or not.</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToList())
            {
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                try { m?.Invoke(c, null); }
                catch (TargetInvocationException e) { Console.Error.WriteLine($"{c.GetType().Name}.{methodName}: {e.InnerException}"); }
            }
        }

        public static GameObject Find(string name) => Player.objects.FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Player.Resume(this, routine);
    }

    public static class Time
    {
        public static float time => Player.frame * Player.step;
    }

    public static class Input
    {
        internal static bool held, down;
        public static Vector3 mousePosition;
        public static bool GetKey(KeyCode key) => held;
        public static bool GetKeyDown(KeyCode key) => down;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    /// <summary>An orthographic 2D camera looking along +z.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float w = orthographicSize * Screen.width / Screen.height;
            Vector3 p = transform.position;
            return new Ray
            {
                origin = new Vector3(p.x + (pos.x / Screen.width * 2 - 1) * w, p.y + (pos.y / Screen.height * 2 - 1) * orthographicSize, p.z),
                direction = new Vector3(0, 0, 1)
            };
        }

        public Vector3 WorldToScreenPoint(Vector3 pos)
        {
            float w = orthographicSize * Screen.width / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(((pos.x - p.x) / w + 1) / 2 * Screen.width, ((pos.y - p.y) / orthographicSize + 1) / 2 * Screen.height, pos.z - p.z);
        }
    }

    public class Collider2D : Component { }

    /// <summary>A box of the given size, centred on its object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>The collider whose box holds the origin's x and y, the nearest to the camera first.</summary>
        public static RaycastHit2D Raycast(Vector3 origin, Vector3 direction) => new RaycastHit2D
        {
            collider = Player.objects.SelectMany(o => o.components).OfType<BoxCollider2D>()
                .Where(b => Math.Abs(origin.x - b.transform.position.x) <= b.size.x / 2 && Math.Abs(origin.y - b.transform.position.y) <= b.size.y / 2)
                .OrderBy(b => b.transform.position.z).FirstOrDefault()
        };
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class RuntimeAnimatorController { }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime;
        public bool IsName(string name) => state == name;
    }

    /// <summary>Plays states by name; each motion of the stand-in lasts one second of game time.</summary>
    public class Animator : Component
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public string state = "";
        float start;

        public void Play(string stateName)
        {
            state = stateName;
            start = Time.time;
        }

        // The controller's transitions are an asset that the stand-in does not have.
        public void SetBool(string name, bool value) { }
        public void SetTrigger(string name) { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { state = state, normalizedTime = Time.time - start };
    }

    public class TextAsset
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Texture2D { }

    public static class Application
    {
        public static string streamingAssetsPath = ".";
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions Fields = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Fields);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Fields);
    }

    /// <summary>
    /// Stand-in only: Unity's player loop. Each frame runs every new script's Start, then Update,
    /// then the coroutines that are due, then LateUpdate; a scene asked for is loaded at its end.
    /// </summary>
    public static class Player
    {
        public const float step = 1f / 60;
        public static int frame;
        public static string scene;
        /// <summary>Set by the host: builds the named scene's objects, false when it holds no such scene.</summary>
        public static Func<string, bool> build;
        internal static string asked;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float until, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();

        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Drops every object not kept and builds the named scene; false when the host holds no such scene.</summary>
        public static bool Load(string name)
        {
            objects.RemoveAll(o => !kept.Contains(o));
            routines.RemoveAll(r => !objects.Contains(r.owner.gameObject));
            scene = name;
            return build(name);
        }

        /// <summary>Runs one frame with the mouse button held or not at the given screen point; returns the scene asked for in it, if any.</summary>
        public static string Frame(bool mouseHeld, Vector3 mouse)
        {
            frame++;
            Input.down = mouseHeld && !Input.held;
            Input.held = mouseHeld;
            Input.mousePosition = mouse;
            List<MonoBehaviour> scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour s in scripts.Where(s => !s.started))
            {
                s.started = true;
                Send(s, "Start");
            }
            foreach (MonoBehaviour s in scripts) Send(s, "Update");
            foreach (var r in routines.ToList())
            {
                if (r.frame == frame || Time.time < r.until - step / 2) continue;
                routines.Remove(r);
                Resume(r.owner, r.routine);
            }
            foreach (MonoBehaviour s in scripts) Send(s, "LateUpdate");
            string name = asked;
            asked = null;
            if (name != null && !Load(name)) scene = null;
            return name;
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            routines.Add((owner, routine, Time.time + wait, frame));
        }

        static void Send(MonoBehaviour s, string message)
        {
            MethodInfo m = s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            // As in Unity, an exception is logged and the frame goes on.
            try { m?.Invoke(s, null); }
            catch (TargetInvocationException e) { Console.Error.WriteLine($"{s.GetType().Name}.{message}: {e.InnerException}"); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Player.asked = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class RawImage : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Texture2D texture;
    }

    public class Slider : Component
    {
        float v;
        public float value { get => v; set => v = Math.Clamp(value, 0f, 1f); }
    }
}
