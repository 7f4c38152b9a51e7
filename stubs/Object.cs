// Stand-in for the Unity engine: the object model (objects, components, behaviours, transforms and
// coroutines) that the scripts run on. A plain replacement written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        private static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Host.Clone(original, position, rotation);

        /// <summary>
        /// Casts to GameObject, so passing a component throws InvalidCastException, where Unity's
        /// Destroy removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => Host.Doom((GameObject)obj, t);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object => Host.Active().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live = true, kept, active = true;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (live)
            {
                Host.Refresh();
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (live)
            {
                Host.Refresh();
            }
            return component;
        }

        public static GameObject Find(string name) => Host.Active().FirstOrDefault(g => g.name == name);

        public static GameObject FindWithTag(string tag) => Host.Active().FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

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

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Engine state: Awake done, Start done, and between OnEnable and OnDisable.
        internal bool awoken, started, running;
        internal List<Coroutine> routines = new List<Coroutine>();

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = copy.running = false;
            copy.routines = new List<Coroutine>();
            return copy;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            routines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines() => routines.Clear();

        // Runs a coroutine to its next yield; it resumes on a later frame, or once the scaled wait
        // has passed.
        private void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                routines.Remove(coroutine);
                return;
            }
            coroutine.frame = Host.frame;
            // A yielded Coroutine or IEnumerator is handled like null and resumes next frame,
            // where Unity waits for the nested one to finish.
            coroutine.until = coroutine.routine.Current is WaitForSeconds wait ? Host.clock + wait.seconds : 0;
        }

        internal void Resume()
        {
            foreach (Coroutine coroutine in routines.ToList())
            {
                if (routines.Contains(coroutine) && coroutine.frame < Host.frame && Host.clock >= coroutine.until)
                {
                    Step(coroutine);
                }
            }
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal int frame;
        internal double until;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum Space
    {
        World,
        Self
    }

    /// <summary>
    /// A 2D transform: rotation is about z only.
    /// </summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal float angle;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            // Keeps localPosition, angle and localScale, so the world position moves with the new
            // parent, whereas Unity's parent setter keeps the world position.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        private float WorldAngle => angle + (parent?.WorldAngle ?? 0f);

        internal Vector3 lossyScale => parent == null ? localScale : new Vector3(localScale.x * parent.lossyScale.x, localScale.y * parent.lossyScale.y, localScale.z * parent.lossyScale.z);

        public Vector3 position
        {
            // Parent scale is left out here, unlike Unity, which scales localPosition by the
            // parent's lossy scale.
            get => parent == null ? localPosition : parent.position + Rotate(localPosition, parent.WorldAngle);
            set => localPosition = parent == null ? value : Rotate(value - parent.position, -parent.WorldAngle);
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(0, 0, WorldAngle);
            set => angle = value.eulerAngles.z - (parent?.WorldAngle ?? 0f);
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 up => Rotate(Vector3.up, WorldAngle);

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) => position += relativeTo == Space.World ? translation : Rotate(translation, WorldAngle);

        /// <summary>
        /// Matches only a direct child's name, where Unity's Find also follows a path such as
        /// "a/b".
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);

        private static Vector3 Rotate(Vector3 v, float degrees)
        {
            float cos = Mathf.Cos(degrees * Mathf.Deg2Rad), sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
