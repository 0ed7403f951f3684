// Stand-in for the Unity engine, not a rebuild of it: the engine's part of the frame loop, which
// the example and the tests drive. Not a Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(GameObject obj, double due)> destroys = new List<(GameObject, double)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static int frame;
        internal static double time;
        internal static double levelStart;

        // Starts loading a new scene: objects made until the next Step get their Awake then, after
        // the host has set their fields, as a scene load does.
        public static void Load(string level)
        {
            objects.Clear();
            routines.Clear();
            destroys.Clear();
            contacts.Clear();
            frame = 0;
            time = levelStart = 0;
            Input.Clear();
            Random.rng = new System.Random(1);
            Application.loadedLevelName = level;
            Application.levelAsked = null;
            Application.quitAsked = false;
            loading = true;
        }

        // Keeps the object out of the scene: a prefab, whose scripts never run.
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        // Sets a field by name, private ones too, as a scene load sets [SerializeField] fields.
        public static void Set(object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                {
                    f.SetValue(target, value);
                    return;
                }
            }
            throw new ArgumentException(field);
        }

        // One frame: Start, FixedUpdate, the physics step, Update, coroutines, due destroys.
        public static void Step(int frames = 1)
        {
            for (int n = 0; n < frames; n++)
            {
                if (loading)
                {
                    loading = false;
                    foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) Awaken(go);
                }
                frame++;
                // Time advances exactly 0.02 s a frame and FixedUpdate runs once a frame, unlike
                // Unity, where frame length varies and FixedUpdate can run zero or more times per
                // frame.
                time = frame * 0.02;
                Input.NextFrame();
                foreach (MonoBehaviour b in Running()) if (Runs(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
                foreach (MonoBehaviour b in Running()) if (Runs(b) && b.started) Call(b, "FixedUpdate");
                Physics();
                foreach (MonoBehaviour b in Running()) if (Runs(b) && b.started) Call(b, "Update");
                foreach (Routine r in routines.ToList())
                {
                    bool due = r.frame > 0 ? frame >= r.frame : time >= r.due - 1e-6;
                    if (routines.Contains(r) && due) Resume(r);
                }
                foreach (var d in destroys.Where(d => d.due <= time + 1e-6).ToList())
                {
                    destroys.Remove(d);
                    Kill(d.obj.transform);
                    d.obj.transform.parent = null;
                }
            }
        }

        static List<MonoBehaviour> Running() => objects.Where(o => o.running).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static bool Runs(MonoBehaviour b) => b.gameObject.running && b.enabled;

        static void Kill(Transform t)
        {
            foreach (Transform c in t.children.ToList()) Kill(c);
            t.gameObject.destroyed = true;
            objects.Remove(t.gameObject);
            routines.RemoveAll(r => ReferenceEquals(r.owner.gameObject, t.gameObject));
        }

        static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                Type[] types = args.Select(a => a.GetType()).ToArray();
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
            }
            m?.Invoke(b, args);
        }

        internal static void Awaken(Component c)
        {
            if (!loading && c is MonoBehaviour b && !b.awoken && b.gameObject.running)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        internal static void Awaken(GameObject go)
        {
            foreach (Component c in go.components.ToList()) Awaken(c);
            foreach (Transform child in go.transform.children.ToList()) Awaken(child.gameObject);
        }

        // Runs a coroutine to its next yield and notes when it is due again.
        internal static void Resume(Routine r)
        {
            routines.Remove(r);
            if (!r.body.MoveNext()) return;
            if (r.body.Current is WaitForSeconds wait)
            {
                r.frame = 0;
                r.due = time + wait.seconds;
            }
            else
            {
                r.frame = frame + 1;
            }
            routines.Add(r);
        }

        // Moves bodies by their velocity and sends trigger enter / exit to both objects.
        static void Physics()
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>().Where(b => b.gameObject.running))
            {
                // Bodies move only by their velocity, with no gravity and no collision response,
                // unlike Unity, where a Rigidbody2D falls under gravity by default and colliders
                // push apart.
                body.transform.position += (Vector3)(body.velocity * step);
            }
            Collider2D[] all = Physics2D.Colliders(~0);
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D a in all)
            {
                foreach (Collider2D b in all)
                {
                    // Any overlapping pair with a trigger counts, with no Rigidbody2D needed,
                    // unlike Unity, which sends trigger messages only when one of the two has a
                    // Rigidbody2D.
                    if (a.id < b.id && (a.isTrigger || b.isTrigger) && Physics2D.Overlap(a, b.transform.position, b.radius)) now.Add((a, b));
                }
            }
            foreach (var (a, b) in now.Except(contacts).ToList()) Trigger("OnTriggerEnter2D", a, b);
            foreach (var (a, b) in contacts.Except(now).ToList()) Trigger("OnTriggerExit2D", a, b);
            contacts = now;
        }

        static void Trigger(string message, Collider2D a, Collider2D b)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                if (!self.gameObject.running) continue;
                foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(script, message, other);
            }
        }
    }
}
