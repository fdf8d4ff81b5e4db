// Stand-in for Unity (UnityEngine): the engine's own loop, which Unity runs and a host program
// drives here. One Step is one frame: Start, physics, Update, coroutines, destruction, end of frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the engine's frame loop for a host program. Each Step advances time, starts scripts
    /// that have become runnable, runs physics, calls Update, resumes coroutines and then carries
    /// out queued destructions. Scripts are awoken as they become active and are called by name
    /// through a cached reflection lookup. Clone copies an object tree through a reflection-based
    /// field copy. All of this state is static and shared by every object.
    /// </summary>
    public static class Engine
    {
        private sealed class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public float resumeAt;
            public int frame;
            public bool stopped;
        }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Routine> running = new List<Routine>();
        private static List<Routine> waiting = new List<Routine>();
        private static List<Routine> endOfFrame = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static int order, frame, building;

        /// <summary>Raised with the clip's name whenever an AudioSource plays one.</summary>
        public static event Action<string> SoundPlayed;

        /// <summary>Makes Resources.Load(path) find the asset.</summary>
        public static void AddResource(string path, Object asset) => resources[path] = asset;

        /// <summary>Runs one frame that lasts the given seconds of unscaled time.</summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.Advance(seconds);
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Invoke(b, "Start");
                }
            }
            // Physics runs once per frame on the frame's delta time. Unity instead steps it on a
            // fixed timestep and calls FixedUpdate and LateUpdate, which this stub never sends.
            Simulation.Simulate(Time.deltaTime);
            for (int i = 0, count = behaviours.Count; i < count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.started && Runs(b))
                {
                    Invoke(b, "Update");
                }
            }
            Resume(ref waiting, true);
            DestroyPending();
            Resume(ref endOfFrame, false);
            DestroyPending();
        }

        internal static void PlaySound(AudioClip clip) => SoundPlayed?.Invoke(clip.name);

        private static bool Runs(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Register(Component component)
        {
            component.order = ++order;
            if (component is MonoBehaviour b)
            {
                behaviours.Add(b);
            }
            else if (component is Collider2D collider)
            {
                Simulation.colliders.Add(collider);
            }
            else if (component is Rigidbody2D body)
            {
                Simulation.bodies.Add(body);
            }
        }

        /// <summary>Awakes, in the order they were made, the scripts that have just become active.</summary>
        internal static void WakeUp(GameObject go)
        {
            if (building > 0 || !go.activeInHierarchy)
            {
                return;
            }
            List<MonoBehaviour> asleep = new List<MonoBehaviour>();
            Collect(go.transform, asleep);
            asleep.RemoveAll(b => b.awoken);
            asleep.Sort((a, b) => a.order.CompareTo(b.order));
            foreach (MonoBehaviour b in asleep)
            {
                if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    // Only Awake is sent here. Unity also sends OnEnable to each enabled script
                    // right after Awake, which this stub never does.
                    Invoke(b, "Awake");
                }
            }
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && !m.IsGenericMethodDefinition)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                methods[(type, name)] = found;
            }
            return found != null && found.GetParameters().Length == parameters ? found : null;
        }

        private static void Invoke(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = Method(b.GetType(), message, args.Length);
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Invoke(b, args);
                if (result is IEnumerator routine)
                {
                    StartRoutine(b, routine, null);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>Sends a message to every script on the object, enabled or not.</summary>
        internal static void Send(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.destroyed && go.activeInHierarchy)
                {
                    Invoke(b, message, arg);
                }
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null || !owner.gameObject.activeInHierarchy)
            {
                Application.Write("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!", LogType.Error);
                return null;
            }
            Routine r = new Routine { owner = owner, name = name };
            r.stack.Push(routine);
            running.Add(r);
            Advance(r);
            return new Coroutine();
        }

        internal static void StopRoutines(MonoBehaviour owner, string name)
        {
            foreach (Routine r in running)
            {
                if (r.owner == owner && r.name == name)
                {
                    r.stopped = true;
                }
            }
        }

        private static bool Ended(Routine r) => r.stopped || r.owner.destroyed || !r.owner.gameObject.activeInHierarchy;

        private static void Advance(Routine r)
        {
            while (!Ended(r))
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                if (!more)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0)
                    {
                        break;
                    }
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                if (Ended(r))
                {
                    break;
                }
                r.frame = frame;
                if (top.Current is WaitForEndOfFrame)
                {
                    endOfFrame.Add(r);
                }
                else
                {
                    // WaitForSeconds resumes by Time.time. Every other yielded value that is not
                    // an IEnumerator or WaitForEndOfFrame resumes on the next frame.
                    r.resumeAt = top.Current is WaitForSeconds wait ? Time.time + wait.seconds : float.MinValue;
                    waiting.Add(r);
                }
                return;
            }
            running.Remove(r);
        }

        private static void Resume(ref List<Routine> list, bool timed)
        {
            List<Routine> batch = list;
            list = new List<Routine>();
            foreach (Routine r in batch)
            {
                if (Ended(r))
                {
                    running.Remove(r);
                }
                else if (timed && (r.frame >= frame || Time.time < r.resumeAt))
                {
                    list.Add(r);
                }
                else
                {
                    Advance(r);
                }
            }
        }

        private static void DestroyPending()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in batch)
                {
                    if (obj is GameObject go)
                    {
                        go.transform.Detach();
                        Kill(go);
                    }
                    else if (obj is Component c && !(c is Transform))
                    {
                        // Destroyed scripts get no OnDisable or OnDestroy here, unlike Unity,
                        // which sends both.
                        c.destroyed = true;
                        c.gameObject.components.Remove(c);
                    }
                }
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        private static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                Kill(child.gameObject);
            }
        }

        /// <summary>Active objects only, depth first, in sibling order.</summary>
        internal static void Collect<T>(Transform t, List<T> found)
        {
            if (t.destroyed || !t.gameObject.activeSelf)
            {
                return;
            }
            List<Component> components = t.gameObject.components;
            for (int i = 0; i < components.Count; i++)
            {
                if (components[i] is T item && !components[i].destroyed)
                {
                    found.Add(item);
                }
            }
            for (int i = 0; i < t.children.Count; i++)
            {
                Collect(t.children[i], found);
            }
        }

        internal static List<T> Live<T>()
        {
            List<T> found = new List<T>();
            for (int i = 0; i < roots.Count; i++)
            {
                Collect(roots[i], found);
            }
            return found;
        }

        internal static GameObject Source(Object original) => original is GameObject go ? go : ((Component)original).gameObject;

        /// <summary>
        /// Deep-copies the original's whole object, its children and their components; references
        /// inside the copy point at the copy, others stay. The copies run in the originals' order.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent, Action<Transform> place) where T : Object
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject source = Source(original);
            building++;
            GameObject copy = CopyTree(source, parent, map, sources);
            copy.name = source.name + "(Clone)";
            place(copy.transform);
            sources.Sort((a, b) => a.order.CompareTo(b.order));
            foreach (Component from in sources)
            {
                GameObject owner = (GameObject)map[from.gameObject];
                Component to = (Component)Activator.CreateInstance(from.GetType(), true);
                to.gameObject = owner;
                owner.components.Add(to);
                map[from] = to;
            }
            foreach (Component from in sources)
            {
                Component to = (Component)map[from];
                Serialized(to, from, map);
                Register(to);
            }
            building--;
            WakeUp(copy);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject to = new GameObject(from.name, from.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            to.tag = from.tag;
            to.activeSelfValue = from.activeSelfValue;
            to.transform.SetParent(parent, false);
            to.transform.CopyPose(from.transform);
            if (from.transform is RectTransform rect)
            {
                ((RectTransform)to.transform).sizeDelta = rect.sizeDelta;
            }
            map[from] = to;
            map[from.transform] = to.transform;
            foreach (Component c in from.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    sources.Add(c);
                }
            }
            foreach (Transform child in from.transform.children)
            {
                CopyTree(child.gameObject, to.transform, map, sources);
            }
            return to;
        }

        /// <summary>
        /// Unity's serializer: a script's public fields of serializable types are copied (and its
        /// arrays and lists start empty, not null); an engine component's whole state is copied.
        /// </summary>
        internal static void Serialized(Component to, Component from, Dictionary<Object, Object> map)
        {
            Type type = to.GetType();
            bool engine = type.Assembly == typeof(Object).Assembly;
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // For scripts, only public, writable fields of the types accepted by
                    // Serializable are copied. Unity also copies private fields marked
                    // SerializeField and fields of serializable classes and structs, which keep
                    // their defaults in the copy here.
                    if (!engine && (!field.IsPublic || field.IsInitOnly || !Serializable(field.FieldType)))
                    {
                        continue;
                    }
                    if (from != null)
                    {
                        field.SetValue(to, Remap(field.GetValue(from), map));
                    }
                    else if (!engine && field.GetValue(to) == null && (field.FieldType.IsArray || field.FieldType.IsGenericType))
                    {
                        field.SetValue(to, field.FieldType.IsArray ? Array.CreateInstance(field.FieldType.GetElementType(), 0) : Activator.CreateInstance(field.FieldType));
                    }
                }
            }
            if (from is Behaviour behaviour)
            {
                ((Behaviour)to).enabled = behaviour.enabled;
            }
        }

        private static bool Serializable(Type type)
        {
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && Serializable(type.GetElementType()) && !type.GetElementType().IsArray;
            }
            if (type.IsGenericType)
            {
                return type.GetGenericTypeDefinition() == typeof(List<>) && Serializable(type.GetGenericArguments()[0]);
            }
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color) || type == typeof(Quaternion);
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object copy) ? copy : obj;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }
    }
}
