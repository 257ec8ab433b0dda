// Stand-in for the Unity player loop: the host registers scene builders, loads a build index,
// holds keys and steps frames. One frame is one physics step of 0.02 s: FixedUpdate, then
// rigidbodies and nav agents move, then trigger and collision messages, then Update, then due
// Invokes, then due destroys, then a requested scene load.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Host
    {
        public const float Step = 0.02f;
        public static Action<string> Report = text => { };
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static int ActiveScene { get; private set; }
        public static int Frame { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        internal static int? requested;
        static readonly List<Due> destroys = new List<Due>();
        static readonly List<Due> invokes = new List<Due>();
        static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static float Time
        {
            get { return Frame * Step; }
        }

        // Forgets every object, key, timer and shader, for a fresh start.
        public static void Reset()
        {
            objects.Clear();
            shaders.Clear();
            destroys.Clear();
            invokes.Clear();
            touching.Clear();
            Input.held.Clear();
            Input.NextFrame();
            Input.NextFrame();
            requested = null;
            Frame = 0;
            Cursor.visible = true;
            AudioListener.volume = 1f;
        }

        public static void Start(int buildIndex)
        {
            Load(buildIndex);
        }

        public static void Hold(params KeyCode[] keys)
        {
            Input.held.Clear();
            Input.held.UnionWith(keys);
        }

        // Keeps an object and its children out of the scene: a prefab for Instantiate.
        public static void Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
            {
                Prefab(child.gameObject);
            }
        }

        public static void AddShader(string name)
        {
            shaders[name] = new Shader { name = name };
        }

        // Components of type T on live, active objects, in the order the objects were made.
        public static List<T> Live<T>() where T : Component
        {
            var found = new List<T>();
            foreach (GameObject go in objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component component in go.components)
                    {
                        if (component is T match)
                        {
                            found.Add(match);
                        }
                    }
                }
            }
            return found;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Step);
            for (int i = 0; i < frames; i++)
            {
                StepFrame();
            }
        }

        /// <summary>
        /// Unity may run FixedUpdate several times or not at all between Updates; here each frame
        /// runs each of them exactly once, so game time advances by Step per frame.
        /// </summary>
        public static void StepFrame()
        {
            Frame++;
            Input.NextFrame();
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                Begin(behaviour);
            }
            Send("FixedUpdate");
            foreach (Rigidbody body in Live<Rigidbody>())
            {
                body.Move();
            }
            foreach (NavMeshAgent agent in Live<NavMeshAgent>())
            {
                agent.Move();
            }
            Contacts();
            Send("Update");
            RunInvokes();
            RunDestroys();
            if (requested.HasValue)
            {
                Load(requested.Value);
            }
        }

        static void Load(int buildIndex)
        {
            requested = null;
            Action build;
            if (!Scenes.TryGetValue(buildIndex, out build))
            {
                Report("Scene with build index " + buildIndex + " couldn't be loaded: it is not in the build");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.keep)
                {
                    Kill(go);
                }
            }
            ActiveScene = buildIndex;
            Report("Scene " + buildIndex + " loaded");
            build();
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                Awaken(behaviour);
            }
        }

        /// <summary>
        /// Awake runs only when a scene is built or at the start of the next frame, whereas Unity
        /// calls it as soon as a component is added or its object is activated; the host itself
        /// never sends OnEnable, OnDisable or OnDestroy, though Unity does.
        /// </summary>
        internal static void Awaken(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake", null);
            }
        }

        static void Begin(MonoBehaviour behaviour)
        {
            Awaken(behaviour);
            if (!behaviour.started)
            {
                behaviour.started = true;
                Call(behaviour, "Start", null);
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (behaviour && behaviour.gameObject.activeInHierarchy)
                {
                    Begin(behaviour);
                    Call(behaviour, message, null);
                }
            }
        }

        static void SendTo(GameObject target, string message, object argument)
        {
            foreach (Component component in target.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && target.activeInHierarchy)
                {
                    Call(behaviour, message, argument);
                }
            }
        }

        static void Call(MonoBehaviour behaviour, string message, object argument)
        {
            MethodInfo method = Find(behaviour.GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static MethodInfo Find(Type type, string message)
        {
            string key = type.FullName + "." + message;
            MethodInfo method;
            if (methods.TryGetValue(key, out method))
            {
                return method;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type at = type; at != null && method == null; at = at.BaseType)
            {
                method = at.GetMethod(message, flags);
            }
            methods[key] = method;
            return method;
        }

        // Boxes that start to overlap, where at least one has a Rigidbody, send OnTriggerEnter to
        // both if either is a trigger, else OnCollisionEnter; boxes that part send OnTriggerExit.
        static void Contacts()
        {
            List<Collider> colliders = Live<Collider>();
            var bodies = new Rigidbody[colliders.Count];
            for (int i = 0; i < colliders.Count; i++)
            {
                bodies[i] = colliders[i].gameObject.GetComponentInParent<Rigidbody>();
            }
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if (bodies[i] == bodies[j] || !a.Overlaps(b))
                    {
                        continue;
                    }
                    var pair = new KeyValuePair<Collider, Collider>(a, b);
                    now.Add(pair);
                    if (!touching.Contains(pair) && a && b)
                    {
                        Touch(a, b);
                    }
                }
            }
            foreach (KeyValuePair<Collider, Collider> pair in touching)
            {
                if (!now.Contains(pair) && pair.Key && pair.Value && (pair.Key.isTrigger || pair.Value.isTrigger))
                {
                    SendTo(pair.Key.gameObject, "OnTriggerExit", pair.Value);
                    SendTo(pair.Value.gameObject, "OnTriggerExit", pair.Key);
                }
            }
            touching = now;
        }

        static void Touch(Collider a, Collider b)
        {
            if (a.isTrigger || b.isTrigger)
            {
                SendTo(a.gameObject, "OnTriggerEnter", b);
                SendTo(b.gameObject, "OnTriggerEnter", a);
                return;
            }
            SendTo(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
            SendTo(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
        }

        static int FramesAfter(float seconds)
        {
            return Frame + (int)Math.Ceiling(seconds / Step - 0.001);
        }

        // A call or a destroy that falls due at a frame.
        class Due
        {
            public int frame;
            public MonoBehaviour behaviour;
            public string method;
            public Object target;
        }

        static List<Due> TakeDue(List<Due> pending)
        {
            List<Due> due = pending.FindAll(entry => entry.frame <= Frame);
            pending.RemoveAll(entry => entry.frame <= Frame);
            return due;
        }

        internal static void InvokeLater(MonoBehaviour behaviour, string method, float time)
        {
            invokes.Add(new Due { frame = FramesAfter(time), behaviour = behaviour, method = method });
        }

        internal static void CancelInvokes(MonoBehaviour behaviour)
        {
            invokes.RemoveAll(entry => ReferenceEquals(entry.behaviour, behaviour));
        }

        // A destroyed behaviour's pending Invokes are dropped.
        static void RunInvokes()
        {
            foreach (Due entry in TakeDue(invokes))
            {
                if (entry.behaviour)
                {
                    Call(entry.behaviour, entry.method, null);
                }
            }
        }

        internal static void DestroyLater(Object obj, float t)
        {
            destroys.Add(new Due { frame = FramesAfter(t), target = obj });
        }

        static void RunDestroys()
        {
            foreach (Due entry in TakeDue(destroys))
            {
                Kill(entry.target);
            }
        }

        // Destroys at once: an object goes with its children and components.
        internal static void Kill(Object obj)
        {
            if (ReferenceEquals(obj, null))
            {
                return;
            }
            obj.destroyed = true;
            if (!(obj is GameObject go))
            {
                return;
            }
            objects.Remove(go);
            go.transform.SetParent(null);
            foreach (Component component in go.components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Kill(child.gameObject);
            }
        }

        internal static void SetPlaying(Component source, ref bool playing, bool value)
        {
            if (playing != value)
            {
                Report(source.GetType().Name + " " + source.gameObject.name + (value ? " plays" : " stops"));
            }
            playing = value;
        }
    }
}
