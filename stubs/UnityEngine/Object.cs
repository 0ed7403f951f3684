// Stand-in for the Unity engine, not a rebuild of it: scene objects, components and
// Instantiate / Destroy, with only the members the game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int serial;
        internal readonly int id = ++serial;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in Unity.
        internal virtual bool alive => true;

        static bool IsNull(Object o) => (object)o == null || !o.alive;

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => id;

        // Copies the object with its children and components into the scene; fields that point
        // inside the original point at the copy.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Awaken(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            Transform from = source.transform;
            var copy = new GameObject(source.name, from.GetType()) { tag = source.tag, layer = source.layer };
            copy.activeSelf = source.activeSelf;
            copy.transform.parent = parent;
            copy.transform.position = from.position;
            copy.transform.rotation = from.rotation;
            copy.transform.localScale = from.localScale;
            map[source] = copy;
            map[from] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            }
            foreach (Transform child in from.children)
            {
                Clone(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field, private ones too, is copied unless marked
                    // NonSerialized, unlike Unity, which copies only the public and
                    // [SerializeField] fields it can serialize.
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                    {
                        value = mapped;
                    }
                    else if (value is Object[] array)
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy[i] is Object item && map.TryGetValue(item, out Object m)) copy[i] = m;
                        }
                        value = copy;
                    }
                    f.SetValue(to, value);
                }
            }
        }

        // The object leaves the scene at the end of the frame t seconds from now.
        public static void Destroy(Object obj, float t = 0f)
        {
            // The cast takes only a GameObject: a component passed in throws InvalidCastException,
            // unlike Unity, which removes just that component.
            Engine.destroys.Add(((GameObject)obj, Engine.time + t));
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            // Inactive objects are included, unlike Unity's FindObjectsOfType, which skips them.
            return Engine.objects.Where(o => o.live).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        internal bool prefab;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;

        // A new object joins the scene; a Transform type among the components replaces its Transform.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type transformType = components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform = (Transform)Attach((Component)Activator.CreateInstance(transformType));
            Engine.objects.Add(this);
            foreach (Type t in components.Where(t => t != transformType))
            {
                Engine.Awaken(Attach((Component)Activator.CreateInstance(t)));
            }
        }

        internal override bool alive => !destroyed;
        internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;
        // In the scene and not part of a prefab, so its scripts run.
        internal bool live => !destroyed && !root.prefab;
        // Live and active: its scripts get their calls.
        internal bool running => live && activeInHierarchy;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool active
        {
            get { return activeSelf; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent, unlike Unity; only a first Awake can follow.
            activeSelf = value;
            Engine.Awaken(this);
        }

        internal Component Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Attach((Component)Activator.CreateInstance(typeof(T)));
            Engine.Awaken(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Gives null for a tag that was never defined, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.running && o.tag == tag);

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        /// <summary>
        /// Matches the whole name only, unlike Unity, which also takes a path such as "a/b".
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.running && o.name == name);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        internal override bool alive => owner != null && owner.alive;
        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        // Runs the routine to its first yield at once; the frame loop resumes it.
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(new Engine.Routine { owner = this, body = routine });
        }

        public void StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        // Stops that same enumerator; a fresh one matches nothing, as in Unity.
        public void StopCoroutine(IEnumerator routine)
        {
            Engine.routines.RemoveAll(r => r.body == routine);
        }

        public void StopAllCoroutines()
        {
            Engine.routines.RemoveAll(r => r.owner == this);
        }
    }

    public class Transform : Component
    {
        Vector3 pos;
        Quaternion rot = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale { get; set; } = Vector3.one;

        // Children follow their parent's moves.
        public Vector3 position
        {
            get { return pos; }
            set { Shift(value - pos); }
        }

        void Shift(Vector3 delta)
        {
            pos += delta;
            foreach (Transform c in children) c.Shift(delta);
        }

        public Quaternion rotation
        {
            get { return rot; }
            // Setting the rotation neither turns nor moves the children, unlike Unity, where they
            // follow their parent's rotation.
            set { rot = value; }
        }

        public Vector3 right => rot * Vector3.right;
        public Vector3 up => rot * Vector3.up;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// Searches direct children by exact name only, unlike Unity, which also follows a path
        /// such as "a/b".
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

        public Transform FindChild(string name) => Find(name);

        public void Rotate(Vector3 eulers) => rotation = rot * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    public class RectTransform : Transform
    {
    }
}
