// Stand-in for the Unity engine (not Unity's code): objects, components, the transform hierarchy,
// Instantiate, Destroy and DontDestroyOnLoad, with only the members that the game's scripts and the host call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object compares equal to null, as in Unity. Destroy marks the object and its
    /// whole subtree and removes them from the engine's list at once, where Unity waits until the
    /// end of the frame.
    /// </summary>
    public class Object
    {
        static int _lastId;
        readonly int _id = ++_lastId;
        internal bool _destroyed;

        public string name { get; set; }

        public int GetInstanceID() => _id;

        // Unity's null: a destroyed object equals null and is false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a._destroyed, bNull = b is null || b._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => _id;

        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
                Relink(c, map);
            Engine.Awake(copy);
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored here; Unity gives the copy that rotation.
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            return copy;
        }

        public static void Destroy(GameObject obj)
        {
            foreach (GameObject go in obj.Tree(false).ToList())
            {
                go._destroyed = true;
                go._components.ForEach(c => c._destroyed = true);
                Engine._objects.Remove(go);
            }
            obj.transform.parent = null;
        }

        public static void DontDestroyOnLoad(GameObject target) => target._kept = true;

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, _active = original._active };
            map[original] = copy;
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original._components.Where(c => !(c is Transform)))
            {
                Component clone = c.Clone();
                clone.gameObject = copy;
                map[c] = clone;
                copy._components.Add(clone);
            }
            foreach (Transform child in original.transform._children.ToList())
                Copy(child.gameObject, copy.transform, map);
            map[original.transform] = copy.transform;
            return copy;
        }

        // Fields that point inside the copied tree point at the copies.
        static void Relink(Component c, Dictionary<Object, Object> map)
        {
            for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                        f.SetValue(c, mapped);
                    else if (value is Object[] array)
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] is Object item && map.TryGetValue(item, out Object m))
                                copy[i] = m;
                        f.SetValue(c, copy);
                    }
                }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _active = true, _kept, _prefab;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            _components.Add(transform);
            Engine._objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            _active = value;
            Engine.Awake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            _components.Add(c);
            Engine.Awake(this);
            return c;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Tree(true).SelectMany(go => go._components.OfType<T>()).ToArray();

        public static GameObject FindWithTag(string tag) => Engine._objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);

        // This object, then its children in order, depth first.
        internal IEnumerable<GameObject> Tree(bool activeOnly)
        {
            yield return this;
            foreach (Transform child in transform._children.ToList())
                if (!activeOnly || child.gameObject._active)
                    foreach (GameObject go in child.gameObject.Tree(activeOnly))
                        yield return go;
        }
    }

    public class Component : Object
    {
        internal bool _awoken, _started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal Component Clone()
        {
            var c = (Component)MemberwiseClone();
            c._awoken = c._started = false;
            return c;
        }
    }

    // Positions are in the world; a child keeps its offset from its parent. Objects don't rotate.
    public class Transform : Component
    {
        internal readonly List<Transform> _children = new List<Transform>();
        Transform _parent;
        Vector3 _offset;

        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// A parent's localScale does not change where its children are: a child's offset is added
        /// unscaled. In Unity, a parent flipped to a negative x scale also mirrors its children's
        /// positions.
        /// </summary>
        public Vector3 position
        {
            get => _parent == null ? _offset : _parent.position + _offset;
            set => _offset = _parent == null ? value : value - _parent.position;
        }

        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 p = position;
                _parent?._children.Remove(this);
                _parent = value;
                value?._children.Add(this);
                position = p;
            }
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class SerializeField : System.Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds) => _seconds = seconds;
    }
}
