// A stand-in for the Unity engine, written from what src/ calls: the player loop. The engine itself
// is not here; a host (a test, the example) builds what a scene holds and runs it with Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const double FixedStep = 0.02;
        const double Epsilon = 1e-6;
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static double time, unscaled, fixedTime;
        internal static float deltaTime;
        internal static int frame;
        internal static string sceneName = "", sceneToLoad;

        /// <summary>False once Application.Quit has stopped the player.</summary>
        public static bool running { get; internal set; } = true;

        internal sealed record Call(MonoBehaviour owner, string method, double due);

        internal sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
            public int frame;
        }

        /// <summary>
        /// One frame: Awake for what the host added, Start, the fixed steps owed (FixedUpdate, then
        /// 2D physics), Update, due Invokes and coroutines, deferred Destroys, a pending scene load,
        /// then this frame's mouse presses are cleared.
        /// </summary>
        public static void Frame(float seconds = 1f / 60)
        {
            if (!running)
                return;
            frame++;
            unscaled += seconds;
            deltaTime = seconds * Time.timeScale;
            time += deltaTime;

            foreach (var behaviour in pending.ToArray())
                if (!behaviour.awoken && !behaviour.gameObject.prefab && behaviour.gameObject.activeInHierarchy)
                    Wake(behaviour);
            pending.Clear();
            foreach (var behaviour in Behaviours())
                Tick(behaviour, null);
            // Fixed steps are not capped per frame here, unlike Unity, which limits how much time
            // one frame may catch up. A long Frame(seconds) call runs every step owed.
            while (fixedTime + FixedStep <= time + Epsilon)
            {
                fixedTime += FixedStep;
                foreach (var behaviour in Behaviours())
                    Tick(behaviour, "FixedUpdate");
                Physics();
            }
            foreach (var behaviour in Behaviours())
                Tick(behaviour, "Update");

            foreach (var call in invokes.ToArray())
                if (call.due <= time + Epsilon && invokes.Remove(call))
                    Send(call.owner, call.method, null);
            foreach (var routine in routines.ToArray())
                if (routine.frame < frame && routine.due <= time + Epsilon && routines.Remove(routine))
                    Resume(routine);

            foreach (var target in doomed.ToArray())
                Remove(target);
            doomed.Clear();
            if (sceneToLoad != null)
            {
                // A load only removes objects and renames the scene; nothing of the named scene is
                // built, unlike Unity, which loads that scene's contents.
                foreach (var root in objects.Where(o => o.transform.parent is null && !o.keep).ToArray())
                    Remove(root);
                sceneName = sceneToLoad;
                sceneToLoad = null;
            }
            invokes.RemoveAll(c => c.owner.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
            Input.EndFrame();
        }

        /// <summary>Takes a built object, with its children, out of the scene as an asset to copy.</summary>
        public static GameObject Prefab(GameObject gameObject)
        {
            gameObject.prefab = true;
            objects.Remove(gameObject);
            foreach (var child in gameObject.transform.children)
                Prefab(child.gameObject);
            return gameObject;
        }

        /// <summary>Empties the scene, the prefabs, the time, the input and the scene name.</summary>
        public static void Clear()
        {
            objects.Clear();
            pending.Clear();
            doomed.Clear();
            invokes.Clear();
            routines.Clear();
            contacts.Clear();
            time = unscaled = fixedTime = 0;
            deltaTime = 0;
            frame = 0;
            Time.timeScale = 1;
            sceneName = "";
            sceneToLoad = null;
            running = true;
            Input.Reset();
            Shader.shaders.Clear();
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(o => o.activeInHierarchy);

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Wake(MonoBehaviour behaviour)
        {
            behaviour.awoken = true;
            Send(behaviour, "Awake", null);
        }

        /// <summary>Wakes every behaviour below gameObject that is active and never woke.</summary>
        internal static void Awaken(GameObject gameObject)
        {
            foreach (var behaviour in gameObject.GetComponents<MonoBehaviour>())
                if (!behaviour.awoken)
                    Wake(behaviour);
            foreach (var child in gameObject.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Awaken(child.gameObject);
        }

        /// <summary>Starts the behaviour if it has not started, then sends message.</summary>
        static void Tick(MonoBehaviour behaviour, string message)
        {
            if (!behaviour.awoken || !behaviour.enabled || !behaviour.gameObject.activeInHierarchy)
                return;
            if (!behaviour.started)
            {
                behaviour.started = true;
                Send(behaviour, "Start", null);
            }
            if (message != null)
                Send(behaviour, message, null);
        }

        /// <summary>Calls the method of that name, private ones too, if the component has one.</summary>
        static void Send(Component target, string message, object argument)
        {
            int count = argument == null ? 0 : 1;
            var key = (target.GetType(), message, count);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = target.GetType().GetMethods(Members).FirstOrDefault(m => m.Name == message && m.GetParameters().Length == count);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, count == 0 ? null : new[] { argument }, null);
        }

        internal static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
                return;
            routine.frame = frame;
            // Any yielded value other than WaitForSeconds only waits for the next frame here, a
            // nested IEnumerator included. Unity instead runs a yielded routine to its end before
            // resuming.
            routine.due = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : time;
            routines.Add(routine);
        }

        /// <summary>Moves each body, then sends contact messages for touching circles.</summary>
        static void Physics()
        {
            // Only circle colliders are tested, overlapping solid circles are never pushed apart,
            // and no Exit message is ever sent. Unity also needs a Rigidbody2D on one of the pair
            // before sending any contact message, which this loop does not check.
            var live = Live().ToList();
            foreach (var body in live.SelectMany(o => o.GetComponents<Rigidbody2D>()))
                body.Step((float)FixedStep);
            var colliders = live.SelectMany(o => o.GetComponents<CircleCollider2D>()).ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || ((Vector2)a.transform.position - (Vector2)b.transform.position).magnitude > a.radius + b.radius)
                        continue;
                    bool first = !contacts.Contains((a, b));
                    touching.Add((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        string message = first ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                        Broadcast(a.gameObject, message, b);
                        Broadcast(b.gameObject, message, a);
                    }
                    else
                    {
                        string message = first ? "OnCollisionEnter2D" : "OnCollisionStay2D";
                        Broadcast(a.gameObject, message, new Collision2D(b));
                        Broadcast(b.gameObject, message, new Collision2D(a));
                    }
                }
            contacts = touching;
        }

        static void Broadcast(GameObject target, string message, object argument)
        {
            if (target.activeInHierarchy)
                foreach (var behaviour in target.GetComponents<MonoBehaviour>())
                    if (behaviour.awoken)
                        Send(behaviour, message, argument);
        }

        static void Remove(Object target)
        {
            target.destroyed = true;
            if (target is GameObject gameObject)
            {
                foreach (var child in gameObject.transform.children.ToArray())
                    Remove(child.gameObject);
                gameObject.transform.Link(null);
                objects.Remove(gameObject);
                foreach (var component in gameObject.components)
                    component.destroyed = true;
            }
            else if (target is Component component)
                component.gameObject.components.Remove(component);
        }

        /// <summary>
        /// Copies original's object with its children, components and their public fields; a field
        /// that points into the original's hierarchy points into the copy's. The copy wakes at once.
        /// </summary>
        internal static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            var source = (original as GameObject) ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var root = Copy(source, parent, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from)
                    CopyFields(from, (Component)pair.Value, map);
            if (position is Vector3 at)
            {
                root.transform.position = at;
                root.transform.rotation = rotation;
            }
            if (root.activeInHierarchy)
                Awaken(root);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, (Transform)Activator.CreateInstance(source.transform.GetType()));
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            copy.transform.Link(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source.components.Where(c => c is not Transform))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType());
                copy.Attach(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.children)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Only public instance fields are copied, so private fields marked SerializeField
            // start at their defaults on a copy. Unity copies serialized private fields too.
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(from);
                    field.SetValue(to, value is Object reference && map.TryGetValue(reference, out var mapped) ? mapped : value);
                }
        }
    }
}
