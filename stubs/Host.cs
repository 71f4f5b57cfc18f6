// Stand-in for the Unity player's own loop and scene loading (UnityEngine.SceneManagement), and the
// host side that the start and the tests drive: scenes are built by registered builders, as the scene
// files would build them; frames, keys, triggers and native messages come from the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        internal static bool building;
        internal static string next;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
            public int since;
        }

        public static string scene { get; private set; }

        // Set when the game asks the device to quit.
        public static bool quit { get; internal set; }

        public static void Register(string name, Action build) => scenes[name] = build;

        // Starts the game at the named scene.
        public static void Load(string name)
        {
            Time.timeScale = 1;
            quit = false;
            held.Clear();
            loading.Clear();
            next = null;
            Switch(name);
        }

        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            var live = objects.Where(g => g.activeSelf).SelectMany(g => g.components).ToList();
            foreach (var component in live.Where(c => !c.started && c.gameObject.activeSelf))
            {
                component.started = true;
                Send(component, "Start");
            }
            foreach (var component in live.Where(c => c.started && c.gameObject.activeSelf))
                Send(component, "Update");
            foreach (var routine in routines.Where(r => r.since != frame).ToArray())
                if ((routine.wait -= Time.deltaTime) <= 0 && !Step(routine))
                    routines.Remove(routine);
            // Destroyed objects only leave the list: no OnDestroy or OnDisable is sent, unlike
            // Unity.
            Remove(doomed.Contains);
            doomed.Clear();
            held.Clear();
            foreach (var operation in loading.ToArray())
            {
                // Progress climbs 0.25 a frame, not with real loading, and holds at 0.9 until
                // activation is allowed, as in Unity. An allowed load therefore switches at the
                // end of its fourth frame: 0.25, 0.5, 0.75, 0.9.
                operation.progress = Math.Min(0.9f, operation.progress + 0.25f);
                if (operation.progress < 0.9f || !operation.allowSceneActivation) continue;
                operation.progress = 1;
                operation.isDone = true;
                loading.Remove(operation);
                next = operation.scene;
            }
            if (next != null) Switch(next);
        }

        static void Switch(string name)
        {
            next = null;
            Remove(g => !g.kept);
            scene = name;
            Debug.Log("[scene " + name + "]");
            building = true;
            scenes[name]();
            building = false;
            foreach (var gameObject in objects.ToArray()) gameObject.Wake();
        }

        // A removed object's coroutines end with it.
        static void Remove(Predicate<GameObject> gone)
        {
            objects.RemoveAll(gone);
            routines.RemoveAll(r => !objects.Contains(r.owner.gameObject));
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body, since = frame };
            if (Step(routine)) routines.Add(routine);
        }

        static bool Step(Routine routine)
        {
            if (!routine.body.MoveNext()) return false;
            routine.wait = routine.body.Current is WaitForSeconds delay ? delay.seconds : 0;
            return true;
        }

        public static GameObject Find(string name) => objects.FirstOrDefault(g => g.name == name);

        // Held for the next frame.
        public static void Hold(KeyCode key) => held.Add(key);

        public static void Touch(string trigger, string other)
        {
            var collider = Find(other).GetComponent<Collider>();
            // Only the trigger's components get OnTriggerEnter, and no Rigidbody is needed; Unity
            // sends the message to both objects.
            foreach (var component in Find(trigger).components.ToArray()) Send(component, "OnTriggerEnter", collider);
        }

        // As UnitySendMessage: the method by name, private too, on each component of the object.
        public static void SendMessage(string objectName, string method, string argument)
        {
            foreach (var component in Find(objectName).components.ToArray()) Send(component, method, argument);
        }

        internal static void Send(Component component, string method, params object[] arguments) =>
            component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => Host.next = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation { scene = sceneName };
            Host.loading.Add(operation);
            return operation;
        }
    }
}
