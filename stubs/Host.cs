// Stand-in for the Unity engine: the player loop (life cycle, frames, scenes, 2D triggers), time,
// input, the screen and the application. Host is not engine API: it is what the host program (the
// example) drives in place of the engine's own player.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameStep = 1f / 60f;

        /// <summary>
        /// The scene builders in build order; each creates its scene's objects with their values.
        /// </summary>
        public static Action[] Scenes = new Action[0];

        /// <summary>
        /// The project's layer names, indexed by layer number.
        /// </summary>
        public static string[] Layers = { "Default" };

        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();

        /// <summary>
        /// The name of each clip played since the host last cleared the list.
        /// </summary>
        public static readonly List<string> Sounds = new List<string>();

        public static bool Quitting;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        internal static int frame;
        internal static double clock;
        internal static int? nextScene;
        private static bool building;
        private static readonly List<(GameObject target, double due)> doomed = new List<(GameObject, double)>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// The objects of the scene and those kept across loads, in creation order.
        /// </summary>
        public static List<GameObject> Objects => objects.ToList();

        internal static List<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

        private static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        private static IEnumerable<GameObject> Tree(GameObject root) => new[] { root }.Concat(root.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        /// <summary>
        /// Makes a template of the object and its children: it leaves the scene and never runs.
        /// </summary>
        public static void Prefab(GameObject template)
        {
            foreach (GameObject g in Tree(template))
            {
                g.live = false;
                objects.Remove(g);
            }
        }

        /// <summary>
        /// Ends every object, kept ones too, and starts time and input afresh.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList())
            {
                Remove(g);
            }
            doomed.Clear();
            touching.Clear();
            Keys.Clear();
            Sounds.Clear();
            Quitting = false;
            nextScene = null;
            clock = 0;
            Time.time = 0;
            Time.timeScale = 1f;
        }

        /// <summary>
        /// Swaps the scene now: every object not kept goes, then the builder runs and the new
        /// objects get Awake and OnEnable.
        /// </summary>
        public static void Load(int index)
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList())
            {
                Remove(g);
            }
            building = true;
            Scenes[index]();
            building = false;
            Refresh();
        }

        /// <summary>
        /// Plays one frame: Start, physics and triggers, Update, coroutines, then the destroys and the
        /// scene load that fall due.
        /// </summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameStep * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;
            List<MonoBehaviour> running = Behaviours().Where(b => b.running).ToList();
            foreach (MonoBehaviour b in running.Where(b => !b.started).ToList())
            {
                b.started = true;
                Send(b, "Start");
            }
            Physics();
            foreach (MonoBehaviour b in running.Where(b => b.running))
            {
                Send(b, "Update");
            }
            foreach (MonoBehaviour b in running.Where(b => b.running))
            {
                b.Resume();
            }
            foreach ((GameObject target, double due) d in doomed.Where(d => d.due <= clock).ToList())
            {
                doomed.Remove(d);
                Remove(d.target);
            }
            if (nextScene is int index)
            {
                nextScene = null;
                Load(index);
            }
            lastKeys = new HashSet<KeyCode>(Keys);
        }

        internal static void Doom(GameObject target, float seconds) => doomed.Add((target, clock + seconds));

        /// <summary>
        /// Brings each behaviour in step with its object: Awake once it is first active, OnEnable
        /// when it starts to run, OnDisable (and its coroutines stop) when it stops.
        /// </summary>
        internal static void Refresh()
        {
            if (building)
            {
                return;
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy || !b.enabled)
                {
                    if (b.running)
                    {
                        b.running = false;
                        b.routines.Clear();
                        Send(b, "OnDisable");
                    }
                    continue;
                }
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                if (!b.running)
                {
                    b.running = true;
                    Send(b, "OnEnable");
                }
            }
        }

        private static void Remove(GameObject root)
        {
            if (root.destroyed)
            {
                return;
            }
            List<GameObject> tree = Tree(root).ToList();
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            Refresh();
            objects.RemoveAll(tree.Contains);
            root.transform.parent = null;
        }

        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool outer = building;
            building = true;
            GameObject copy = CloneTree(original, null, map);
            // Fields that point inside the copied hierarchy are pointed at the copy.
            foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>())
            {
                for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(b);
                        if (value != null && map.TryGetValue(value, out object inner))
                        {
                            f.SetValue(b, inner);
                        }
                    }
                }
            }
            building = outer;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Refresh();
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(original.name) { layer = original.layer, tag = original.tag, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.angle = original.transform.angle;
            foreach (Component c in original.components.Skip(1))
            {
                Component k = c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in original.transform.children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        // Each body moves by its velocity; two colliders that start to overlap both hear of it.
        private static void Physics()
        {
            List<GameObject> active = Active();
            foreach (Rigidbody2D body in active.SelectMany(g => g.components).OfType<Rigidbody2D>())
            {
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            }
            List<Collider2D> colliders = active.SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    (Collider2D, Collider2D) pair = (colliders[i], colliders[j]);
                    if (colliders[i].Touches(colliders[j]) && now.Add(pair) && !touching.Contains(pair))
                    {
                        Trigger(colliders[i], colliders[j]);
                        Trigger(colliders[j], colliders[i]);
                    }
                }
            }
            touching = now;
        }

        private static void Trigger(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().Where(b => b.running).ToList())
            {
                Send(b, "OnTriggerEnter2D", other);
            }
        }

        // Messages are private methods found by name; an error in one is reported and play goes on.
        private static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo method))
            {
                methods[(b.GetType(), message)] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{b.gameObject.name}.{message}: {e.InnerException}");
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode
    {
        Space,
        Escape,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }

    public static class Input
    {
        private static float Key(KeyCode key) => Host.Keys.Contains(key) ? 1f : 0f;

        public static float GetAxis(string axisName) => axisName == "Horizontal"
            ? Key(KeyCode.RightArrow) - Key(KeyCode.LeftArrow)
            : Key(KeyCode.UpArrow) - Key(KeyCode.DownArrow);

        public static bool GetKey(KeyCode key) => Host.Keys.Contains(key);

        public static bool GetKeyDown(KeyCode key) => Host.Keys.Contains(key) && !Host.lastKeys.Contains(key);
    }

    public static class Screen
    {
        public static int width { get; set; } = 540;

        public static int height { get; set; } = 960;
    }

    public static class Application
    {
        public static void Quit() => Host.Quitting = true;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scenes swap at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.nextScene = sceneBuildIndex;

        public static void LoadSceneAsync(int sceneBuildIndex) => Host.nextScene = sceneBuildIndex;
    }
}
