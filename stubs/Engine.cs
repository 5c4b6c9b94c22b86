// Stand-in for the Unity engine: the loop that Unity itself runs. It loads scenes from their builder,
// runs frames and fixed steps, finds contacts and calls the scripts' callbacks by name. The start and
// the tests drive it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// The objects of scene n, made with their components and fields set; null for a scene that is not built.
        /// </summary>
        public static Func<int, GameObject[]> Builder;
        public static int Scene { get; private set; }
        /// <summary>
        /// Why the run has ended, or null while it goes on.
        /// </summary>
        public static string Stopped;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> Dying = new HashSet<GameObject>();
        internal static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>(), Pressed = new HashSet<KeyCode>();
        internal static int? Next;
        static readonly HashSet<MonoBehaviour> awake = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static float due;
        static int steps;

        public static void Reset()
        {
            Objects.Clear();
            Dying.Clear();
            Held.Clear();
            Pressed.Clear();
            awake.Clear();
            started.Clear();
            contacts.Clear();
            Next = null;
            Stopped = null;
            due = 0;
            steps = 0;
            Time.fixedTime = 0;
            Time.timeScale = 1;
        }

        public static void Hold(KeyCode key)
        {
            if (Held.Add(key)) Pressed.Add(key);
        }

        public static void Release(KeyCode key) => Held.Remove(key);

        /// <summary>
        /// The current scene's objects are gone; scene n's are all made, then woken.
        /// </summary>
        public static void Load(int n)
        {
            foreach (GameObject go in Objects) go.destroyed = true;
            Objects.Clear();
            Dying.Clear();
            contacts.Clear();
            Next = null;
            Scene = n;
            GameObject[] built = Builder(n);
            if (built == null)
            {
                Stopped = $"scene {n} is not built";
                return;
            }
            Objects.AddRange(built);
            foreach (GameObject go in built) Wake(go);
        }

        /// <summary>
        /// Runs that many frames of 0.02 s, fewer where the run ends.
        /// </summary>
        public static void Run(int frames)
        {
            // A button clicked between frames was clicked in the last one: its scene loads first.
            if (Next is int next) Load(next);
            for (int i = 0; i < frames && Stopped == null; i++)
            {
                for (due += Time.timeScale; due >= 1; due--) Step();
                Call(Live(), "Update");
                Flush();
                Pressed.Clear();
                if (Next is int n) Load(n);
            }
        }

        internal static void Add(GameObject go)
        {
            Objects.Add(go);
            Wake(go);
        }

        internal static void Wake(GameObject go)
        {
            if (!go.activeSelf || !Objects.Contains(go)) return;
            foreach (MonoBehaviour s in go.GetComponents<MonoBehaviour>())
            {
                if (awake.Add(s)) Invoke(s, "Awake");
            }
        }

        static void Step()
        {
            steps++;
            Time.fixedTime = (float)(steps * 0.02);
            List<GameObject> live = Live();
            Call(live, "FixedUpdate");
            Touch(live);
            Flush();
        }

        /// <summary>
        /// The active objects now in the scene, their scripts started; objects made after this join the next pass.
        /// </summary>
        static List<GameObject> Live()
        {
            List<GameObject> live = Objects.Where(go => go.activeSelf).ToList();
            foreach (MonoBehaviour s in live.SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList())
            {
                if (started.Add(s)) Invoke(s, "Start");
            }
            return live;
        }

        static void Call(List<GameObject> live, string callback)
        {
            foreach (GameObject go in live) Send(go, callback);
        }

        /// <summary>
        /// Every two overlapping boxes of different objects are in contact: a trigger is told once, when
        /// the contact begins; solid boxes are told when it begins and in each step that it stays.
        /// </summary>
        static void Touch(List<GameObject> live)
        {
            List<Collider2D> colliders = live.SelectMany(go => go.GetComponents<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    bool first = !contacts.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (!first) continue;
                        Send(a.gameObject, "OnTriggerEnter2D", b);
                        Send(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        string callback = first ? "OnCollisionEnter2D" : "OnCollisionStay2D";
                        Send(a.gameObject, callback, new Collision2D(b.gameObject));
                        Send(b.gameObject, callback, new Collision2D(a.gameObject));
                    }
                }
            }
            contacts = now;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Math.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2 && Math.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2;
        }

        static void Flush()
        {
            foreach (GameObject go in Dying)
            {
                go.destroyed = true;
                Objects.Remove(go);
            }
            Dying.Clear();
        }

        static void Send(GameObject go, string callback, params object[] args)
        {
            foreach (MonoBehaviour s in go.GetComponents<MonoBehaviour>()) Invoke(s, callback, args);
        }

        static void Invoke(MonoBehaviour s, string callback, params object[] args)
        {
            MethodInfo method = s.GetType().GetMethod(callback, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(s, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                // As in Unity, a callback's exception is logged and the frame goes on.
                Console.Error.WriteLine($"{s.name}.{callback}: {e}");
            }
        }
    }
}
