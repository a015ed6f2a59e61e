// Stand-in for the Unity engine, written from what the game's scripts need (not the engine's code):
// the scene loader and the frame loop that the host program drives. A frame is 0.02 s of game time.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame, float until)> waiting =
            new List<(MonoBehaviour, IEnumerator, int, float)>();
        internal static int frame;
        internal static bool mouseDown;
        internal static string pending;

        public static string Scene { get; private set; }

        // Every object of the scene, active or not.
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void AddScene(string name, System.Action build) => scenes[name] = build;

        // Destroys the scene before, builds the named one and wakes its active objects.
        public static void Load(string name)
        {
            System.Console.WriteLine("Scene: " + name);
            foreach (GameObject go in objects.ToList())
            {
                Kill(go);
            }
            doomed.Clear();
            waiting.Clear();
            pending = null;
            Scene = name;
            scenes[name]();
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
            {
                Awake(go);
            }
        }

        // One frame; pressed holds the mouse button down for it, clicked is the object under it.
        public static void Frame(bool pressed, GameObject clicked)
        {
            mouseDown = pressed;
            foreach (MonoBehaviour behaviour in Behaviours(objects).Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Send("FixedUpdate");
            if (clicked != null)
            {
                foreach (MonoBehaviour behaviour in Behaviours(new[] { clicked }))
                {
                    Send(behaviour, "OnMouseDown");
                }
            }
            Send("Update");
            var due = waiting.Where(w => w.frame < frame && Time.time >= w.until && w.owner.gameObject.activeInHierarchy).ToList();
            waiting.RemoveAll(due.Contains);
            foreach (var w in due)
            {
                Resume(w.owner, w.routine);
            }
            foreach (GameObject go in doomed.OfType<GameObject>().ToList())
            {
                Kill(go);
            }
            doomed.Clear();
            Send("LateUpdate");
            mouseDown = false;
            ++frame;
            if (pending != null)
            {
                Load(pending);
            }
        }

        // Wakes the behaviours of an active object and its children that have not woken yet.
        internal static void Awake(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                Awake(child.gameObject);
            }
        }

        // `yield return new WaitForSeconds(s)` waits s seconds; anything else waits one frame.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
                waiting.Add((owner, routine, frame, Time.time + wait));
            }
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component component in go.components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                Kill(child.gameObject);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours(IEnumerable<GameObject> among) =>
            among.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()).Where(b => b.enabled);

        // Only behaviours that have started get the frame's messages.
        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours(objects).Where(b => b.started))
            {
                Send(behaviour, message);
            }
        }

        // Messages are found by name, private ones included.
        static void Send(MonoBehaviour behaviour, string message) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }
}
