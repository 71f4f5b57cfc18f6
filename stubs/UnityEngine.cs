// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, each doing its
// work as the engine does it, without rendering. Host.cs runs the scenes and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Host.doomed.Add((GameObject)obj);

        /// <summary>
        /// A component passed here throws InvalidCastException, while Unity keeps the component's
        /// GameObject across loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeSelf).SelectMany(g => g.GetComponents<T>()).ToArray();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.SetActive(false);
            copy.transform.position = position;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components)
            {
                // The copy is shallow, so list and array fields are shared with the original;
                // Unity's Instantiate gives the clone its own copies of serialized fields.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                clone.awoken = clone.started = false;
                copy.components.Add(clone);
            }
            copy.SetActive(original.activeSelf);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // The component's name is copied once, so a later rename of the object does not reach
            // it; in Unity a component's name is always its object's name.
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            Wake();
            return component;
        }

        /// <summary>
        /// The Transform is not in components, so GetComponent&lt;Transform&gt;() gives null here,
        /// while Unity always returns it.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // Awake runs once, when the object is active and no scene is being built.
        internal void Wake()
        {
            if (!activeSelf || Host.building) return;
            foreach (var component in components.Where(c => !c.awoken).ToArray())
            {
                component.awoken = true;
                Host.Send(component, "Awake");
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => default;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b) =>
            (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b + a * -1) * Math.Clamp(t, 0, 1);

        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color red => new Color { r = 1, a = 1 };
        public static Color black => new Color { a = 1 };
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public enum KeyCode { Alpha1, Alpha2, P }

    public enum CursorLockMode { None }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 point;
                do point = new Vector3(Unit(), Unit(), Unit());
                while (Vector3.Distance(point, Vector3.zero) > 1);
                return point;
            }
        }

        static float Unit() => (float)random.NextDouble() * 2 - 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Application
    {
        // The browser's part: the address is printed.
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    // Kept in a file, as a device keeps them; the start and the tests may point it elsewhere.
    public static class PlayerPrefs
    {
        public static string file = "PlayerPrefs.txt";
        static Dictionary<string, object> prefs;
        static string loadedFrom;

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (loadedFrom == file) return prefs;
                loadedFrom = file;
                prefs = new Dictionary<string, object>();
                if (File.Exists(file))
                    foreach (var fields in File.ReadAllLines(file).Select(line => line.Split('\t', 3)))
                        prefs[fields[0]] = fields[1] == "int" ? int.Parse(fields[2]) : fields[2];
                return prefs;
            }
        }

        /// <summary>
        /// Every Set writes the whole file at once; Unity writes prefs on PlayerPrefs.Save or on
        /// quit.
        /// </summary>
        static void Save() =>
            File.WriteAllLines(file, Prefs.Select(p => p.Key + (p.Value is int ? "\tint\t" : "\tstring\t") + p.Value));

        public static int GetInt(string key, int defaultValue = 0) =>
            Prefs.TryGetValue(key, out var value) && value is int number ? number : defaultValue;

        public static string GetString(string key) =>
            Prefs.TryGetValue(key, out var value) && value is string text ? text : "";

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            Save();
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }
    }

    // The game's Resources folder is copied beside the program; a sprite is there when its PNG is.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new() =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))
                ? new T { name = Path.GetFileName(path) }
                : null;
    }

    public class Sprite : Object { }

    public class Material : Object { }

    // One material slot, which is all the game uses.
    public class SkinnedMeshRenderer : Component
    {
        public Material material;

        // A copy each way, as the engine hands them.
        public Material[] materials
        {
            get => new[] { material };
            set => material = value[0];
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Collider : Component { }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The attribute is ignored: AddComponent does not add the required component, as Unity
        /// does.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        internal string scene;
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
