// Stand-in for the Unity engine, written from what the game's scripts call (not the engine's code):
// objects, game objects, components and transforms. Engine.cs beside it runs the frame loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in the engine.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        // Copies a game object with its components and children; the copy wakes at once.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only game objects can be passed here; a component throws at this cast, while Unity
            // copies the component's game object.
            GameObject copy = ((GameObject)original).Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Awake(copy);
            return copy;
        }

        // Takes effect after this frame's Update calls, before its LateUpdate.
        public static void DestroyObject(Object obj) => Engine.doomed.Add(obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Turning an object off leaves its coroutines waiting, to go on once it is active again,
        /// where Unity stops them.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                Engine.Awake(this);
            }
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Sends no Awake, unlike Unity, which wakes a behaviour added to an active object at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { active = active };
            copy.transform.parent = parent;
            copy.transform.local = transform.local;
            copy.transform.angle = transform.angle;
            foreach (Component component in components.Skip(1))
            {
                copy.components.Add(component.Clone(copy));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        // Field values are copied as they are.
        internal virtual Component Clone(GameObject owner)
        {
            // Unity points references to objects inside the copied hierarchy at their copies; here
            // they keep pointing at the originals.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component Clone(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone(owner);
            copy.awoken = copy.started = false;
            return copy;
        }

        // Runs to the first yield now; the frame loop resumes it.
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Places are kept relative to the parent and turned with it; turns are about z only.
    public class Transform : Component
    {
        internal Vector3 local;
        internal float angle;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        float worldAngle => angle + (parent == null ? 0 : parent.worldAngle);

        public Vector3 position
        {
            get { return parent == null ? local : parent.position + Turn(local, parent.worldAngle); }
            set
            {
                if (parent == null)
                {
                    local = value;
                    return;
                }
                Vector3 origin = parent.position;
                local = Turn(new Vector3(value.x - origin.x, value.y - origin.y, value.z - origin.z), -parent.worldAngle);
            }
        }

        public Quaternion rotation
        {
            get { return new Quaternion(worldAngle); }
            set { angle = value.angle - (parent == null ? 0 : parent.worldAngle); }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Turns about z only: x and y are ignored, unlike Unity.
        /// </summary>
        public void Rotate(float x, float y, float z) => angle += z;

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double rad = degrees * System.Math.PI / 180, cos = System.Math.Cos(rad), sin = System.Math.Sin(rad);
            return new Vector3((float)(v.x * cos - v.y * sin), (float)(v.x * sin + v.y * cos), v.z);
        }
    }
}
