// Stand-in for Unity (UnityEngine): objects, game objects, components and scripts. A destroyed
// object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = string.Empty;

        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return Engine.Clone(original, parent, t =>
            {
                if (worldPositionStays)
                {
                    t.SetWorld(Engine.Source(original).transform.position, Engine.Source(original).transform.WorldAngle);
                }
            });
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Engine.Clone(original, parent, t => t.SetWorld(position, rotation.angle));
        }

        /// <summary>Takes effect at the end of the frame; null and destroyed objects are ignored.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Engine.destroyQueue.Add(obj);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            List<T> found = Engine.Live<T>();
            return found.Count > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        private readonly Transform ownTransform;

        /// <summary>
        /// A plain field that takes any string here, while in Unity tag is a property and setting a
        /// tag that is not defined throws.
        /// </summary>
        public string tag = "Untagged";

        /// <summary>Listing typeof(RectTransform) gives the object a RectTransform, as a UI object has.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            ownTransform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            ownTransform.gameObject = this;
            this.components.Add(ownTransform);
            Engine.roots.Add(ownTransform);
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform))
                {
                    AddComponent(type);
                }
            }
        }

        public Transform transform => ownTransform;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (ownTransform.parent is null || ownTransform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelfValue = value;
            Engine.WakeUp(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found && !component.destroyed)
                {
                    return found;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            Engine.Serialized(component, null, null);
            components.Add(component);
            Engine.Register(component);
            Engine.WakeUp(this);
            return component;
        }

        public T GetComponentInParent<T>() => ownTransform.GetComponentInParent<T>();
        public T GetComponentInChildren<T>() => ownTransform.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => ownTransform.GetComponentsInChildren<T>();

        /// <summary>
        /// A tag that is not defined just finds nothing here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (Transform t in Engine.Live<Transform>())
            {
                if (t.gameObject.tag == tag)
                {
                    found.Add(t.gameObject);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// The name is compared whole here, so a name with a slash finds only an object of that
        /// exact name; Unity's Find reads a slash as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (Transform t in Engine.Live<Transform>())
            {
                if (t.gameObject.name == name)
                {
                    return t.gameObject;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal int order;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Inactive objects are searched too here, while Unity's GetComponentInParent skips them
        /// unless includeInactive is set.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default;
        }

        /// <summary>Active objects only, this one first, then its children depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            if (gameObject.activeInHierarchy)
            {
                Engine.Collect(transform, found);
            }
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so setting it calls no OnEnable or OnDisable, as setting Unity's
        /// enabled property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.StartRoutine(this, (IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) => Engine.StopRoutines(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame
    {
    }
}
