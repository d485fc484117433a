// A stand-in for the Unity engine, written from what src/ calls: objects, game objects, components
// and transforms. The player loop that drives them is in Engine.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Game objects register in Engine's shared lists when they are made. Destroy and AddComponent
    /// queue objects there for the frame loop, while SetActive and StartCoroutine act on Engine's
    /// coroutine list at once.
    /// </summary>
    public enum HideFlags { None, DontSave }

    public class Object
    {
        public string name;
        public HideFlags hideFlags;
        internal bool destroyed;

        /// <summary>A destroyed object equals null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        /// <summary>
        /// Equals compares references only, so a destroyed object does not Equal null here, unlike
        /// Unity, where Equals agrees with ==.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Marks obj; it goes after the frame's Updates. Null does nothing.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
                Engine.doomed.Add(obj);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Instantiate(original, null, position, rotation);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Instantiate(original, parent, null, Quaternion.identity);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as GameObject) ?? ((Component)target).gameObject).keep = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; private set; }
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, keep;

        public GameObject(string name) : this(name, new Transform()) { }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            Attach(this.transform = transform);
            Engine.objects.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Host: adds a component; a behaviour gets Awake at the next frame.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            if (component is Transform replacement)
            {
                Transform parent = transform.parent;
                transform.parent = null;
                components.Remove(transform);
                transform = replacement;
                replacement.parent = parent;
            }
            Attach(component);
            // A new behaviour waits for Awake until the next frame, unlike Unity, which calls
            // Awake inside AddComponent on an active object.
            if (component is MonoBehaviour behaviour)
                Engine.pending.Add(behaviour);
            return component;
        }

        /// <summary>Deactivating stops the coroutines below; activating wakes what never woke.</summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value)
                Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
            else if (!prefab && activeInHierarchy)
                Engine.Awaken(this);
        }

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(o => o.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(o => o.tag == tag).ToArray();

        public static GameObject FindWithTag(string tag) => Engine.Live().FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls this behaviour's method of that name, with no parameters, after time scaled seconds.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Call(this, methodName, Engine.time + time));
        }

        /// <summary>Runs the body at once up to its first yield.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(new Engine.Routine { owner = this, body = routine });
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>World position: the parent's plus localPosition.</summary>
        public Vector3 position
        {
            // The world position only adds the parent's position and ignores its rotation and
            // scale, unlike Unity.
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set
            {
                if (Finite(value))
                    localPosition = parentTransform is null ? value : value - parentTransform.position;
            }
        }

        /// <summary>A position with a part that is not a finite number is refused, with an error.</summary>
        bool Finite(Vector3 value)
        {
            if (float.IsFinite(value.x) && float.IsFinite(value.y) && float.IsFinite(value.z))
                return true;
            Debug.Log($"transform.position assign attempt for '{gameObject.name}' is not valid");
            return false;
        }

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                Link(value);
                position = world;
            }
        }

        internal void Link(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        /// <summary>Moves in the object's own space: turned by its rotation, not scaled.</summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
