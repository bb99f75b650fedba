// Stand-in for the Unity engine (UnityEngine): the members the game calls, and Host, the Unity player's
// part (scene, frames, taps) for example/ and the tests. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A prefab from Resources is already a fresh copy.
        public static T Instantiate<T>(T original) where T : Object => original;
    }

    public class GameObject : Object
    {
        List<Component> m_Components = new List<Component>();
        bool m_Active = true;

        public GameObject(string name)
        {
            this.name = name;
            Attach(typeof(RectTransform));
        }

        public Transform transform => (Transform)m_Components[0];
        public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only a flag here; Unity also calls OnEnable or OnDisable on the object's behaviours.
        /// </summary>
        public void SetActive(bool value) => m_Active = value;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();

        public Component AddComponent(Type type)
        {
            Component c = Attach(type);
            // Awake runs at once here, even on an inactive object; Unity waits until the object is
            // active.
            Host.Call(c, "Awake");
            return c;
        }

        internal Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            m_Components.Add(c);
            Host.All.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;
    }

    public class Transform : Component
    {
        /// <summary>
        /// Independent fields here, so moving a parent moves no child, unlike Unity, where position
        /// is in world space and follows the parents.
        /// </summary>
        public Vector3 position, localEulerAngles, localScale = Vector3.one;
        public Transform parent;

        // Only the draw order changes, and nothing is drawn here.
        public void SetAsLastSibling() { }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta, anchoredPosition;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Color
    {
        public float a;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool m_Down;
        public static bool GetMouseButtonDown(int button) => m_Down && button == 0;
    }

    public class Camera
    {
        public static Camera main = new Camera();
        /// <summary>
        /// Returns the point unchanged, unlike Unity, which maps it through the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed here; in Unity these give the current display's size.
        /// </summary>
        public const int width = 1280, height = 720;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play() { isPlaying = true; Console.WriteLine("music " + clip.name); }
        public void Pause() { isPlaying = false; Console.WriteLine("music paused"); }

        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip.name);
    }

    // The device's storage, kept in memory.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => m_Ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => m_Ints[key] = value;
        public static void DeleteAll() => m_Ints.Clear();
    }

    // Resources/ in the output folder. A prefab is the MonoBehaviour named like the file, its fields read
    // from <path>.json; a part (blank Image, or Text) is made for each, with its fields and "active" if given.
    public static class Resources
    {
        static JsonSerializerOptions m_Json = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (typeof(T) == typeof(TextAsset))
            {
                return new TextAsset { text = File.ReadAllText(file + ".txt") } as T;
            }
            if (typeof(T) == typeof(AudioClip))
            {
                return new AudioClip { name = name } as T;
            }
            GameObject go = new GameObject(name);
            Component c = go.Attach(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null));
            Set(c, File.Exists(file + ".json") ? JsonDocument.Parse(File.ReadAllText(file + ".json")).RootElement : null, go);
            // Awake runs at load here; in Unity a loaded prefab is an asset whose Awake waits for
            // Instantiate.
            Host.Call(c, "Awake");
            return go as T;
        }

        static object Set(object target, JsonElement? json, GameObject owner)
        {
            foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                JsonElement value = default;
                if (json != null && json.Value.TryGetProperty(f.Name, out value) || !f.FieldType.IsValueType && f.FieldType != typeof(string))
                {
                    f.SetValue(target, Make(f.FieldType, f.Name, value.ValueKind == JsonValueKind.Undefined ? null : value, owner));
                }
            }
            return target;
        }

        static object Make(Type type, string name, JsonElement? json, GameObject owner)
        {
            if (type == typeof(GameObject) || type.IsSubclassOf(typeof(Component)))
            {
                return Part(type, name, json, owner);
            }
            if (type.IsArray)
            {
                JsonElement[] items = json == null ? new JsonElement[0] : json.Value.EnumerateArray().ToArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++)
                {
                    array.SetValue(Make(type.GetElementType(), name, items[i], owner), i);
                }
                return array;
            }
            if (type.IsClass && type != typeof(string))
            {
                return Set(Activator.CreateInstance(type), json, owner);
            }
            return json.Value.Deserialize(type, m_Json);
        }

        static object Part(Type type, string name, JsonElement? json, GameObject owner)
        {
            GameObject go = new GameObject(name);
            RectTransform rect = (RectTransform)go.transform;
            rect.parent = owner.transform;
            rect.sizeDelta = new Vector2(100, 100);
            // Every part starts as a 100 by 100 rect at the screen's centre, unlike Unity, where
            // the prefab sets each part's layout.
            rect.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            Component c = go.AddComponent(type == typeof(UI.Text) ? type : typeof(UI.Image));
            if (!type.IsInstanceOfType(c) && type != typeof(GameObject) && !type.IsInstanceOfType(rect))
            {
                c = go.AddComponent(type);
            }
            if (json != null)
            {
                go.SetActive(!json.Value.TryGetProperty("active", out JsonElement active) || active.GetBoolean());
                Set(c, json, go);
            }
            return type == typeof(GameObject) ? go : type.IsInstanceOfType(rect) ? rect : c;
        }
    }

    public static class Host
    {
        public static List<Component> All = new List<Component>();

        public static void NewScene()
        {
            All.Clear();
            DG.Tweening.DOTween.m_Tweens.Clear();
            PlayerPrefs.DeleteAll();
        }

        // Start once before an object's first Update, then Update on every active MonoBehaviour, then the tweens.
        public static void Frame(float seconds)
        {
            List<MonoBehaviour> live = All.OfType<MonoBehaviour>().Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();
            foreach (MonoBehaviour b in live.Where(m => !m.m_Started))
            {
                b.m_Started = true;
                Call(b, "Start");
            }
            live.ForEach(b => Call(b, "Update"));
            DG.Tweening.DOTween.Step(seconds);
            Input.m_Down = false;
        }

        public static void Tap(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.m_Down = true;
            Frame(0);
        }

        internal static void Call(Component c, string method)
        {
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
        }
    }
}
