// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform), which can't be had outside Unity.
// Instantiate clones a whole hierarchy and points references inside it at the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>
        /// As in Unity, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.destroyed;
            bool yNull = y is null || y.destroyed;
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// Unity also appends the type in brackets, as in "Player (UnityEngine.GameObject)"; this
        /// stub gives the name alone.
        /// </summary>
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, null);

        /// <summary>
        /// The rotation argument is ignored here and the copy keeps the original's angles, while
        /// Unity gives the copy that rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, position);

        /// <summary>
        /// Carried out at the end of the frame in which t seconds have passed.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is null) return;
            Engine.doomed.Add((obj, Engine.now + t));
        }

        /// <summary>
        /// Unity keeps only a root object and warns when given a child; this stub walks up from a
        /// child and keeps its whole root.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            while (go.transform.parent is not null) go = go.transform.parent.gameObject;
            if (Engine.roots.Remove(go)) Engine.kept.Add(go);
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>
        /// Active objects of the loaded scene and of the kept ones, in creation order of their roots.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var root in Engine.kept.Concat(Engine.roots).ToArray()) Collect(root, found, true);
            return found.ToArray();
        }

        internal static void Collect<T>(GameObject go, List<T> found, bool withGameObjects)
        {
            if (go.destroyed || !go.activeSelf) return;
            if (withGameObjects && go is T g) found.Add(g);
            found.AddRange(go.components.OfType<T>());
            foreach (var child in go.transform.children.ToArray()) Collect(child.gameObject, found, withGameObjects);
        }

        static T Clone<T>(T original, Transform parent, Vector3? position) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var copy = CopyTree(source, map, pairs);
            copy.name = source.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, typeof(Component), map);
            if (position.HasValue) copy.transform.localPosition = position.Value;
            if (parent is null) Engine.roots.Add(copy);
            else copy.transform.SetParent(parent, false);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name, false) { tag = source.tag };
            go.SetActive(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.CopyPlacement(source.transform);
            foreach (var component in source.components)
            {
                if (component is Transform) continue;
                var c = (Component)RuntimeHelpers.GetUninitializedObject(component.GetType());
                go.Attach(c);
                map[component] = c;
                pairs.Add((component, c));
            }
            foreach (var child in source.transform.children)
            {
                var copy = CopyTree(child.gameObject, map, pairs);
                copy.transform.parentTransform = go.transform;
                go.transform.children.Add(copy.transform);
            }
            return go;
        }

        static void CopyFields(object from, object to, Type stop, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != null && t != stop; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field but NonSerialized ones is copied, private ones
                    // included, and no field initializer runs on the copy; Unity copies only
                    // serialized fields and leaves the rest at the values the class's own
                    // initializers give.
                    if (f.IsNotSerialized) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        /// <summary>
        /// Objects inside the cloned hierarchy map to their copies; lists and serializable classes are
        /// copied; a listener bound to a part of the hierarchy is bound to the matching copy.
        /// </summary>
        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value is null) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Object || value is string) return value;
            var type = value.GetType();
            if (type.IsValueType) return value;
            if (value is Delegate d) return CopyDelegate(d, map);
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            bool own = type.IsSerializable && !(type.Namespace ?? "").StartsWith("System");
            if (own || (type.Namespace ?? "").StartsWith("UnityEngine.Events"))
            {
                var copy = RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                CopyFields(value, copy, typeof(object), map);
                return copy;
            }
            return value;
        }

        static Delegate CopyDelegate(Delegate d, Dictionary<object, object> map)
        {
            if (d.Target is null) return d;
            if (map.TryGetValue(d.Target, out var target)) return Delegate.CreateDelegate(d.GetType(), target, d.Method);
            if (d.Target.GetType().IsDefined(typeof(CompilerGeneratedAttribute)))
            {
                var closure = RuntimeHelpers.GetUninitializedObject(d.Target.GetType());
                CopyFields(d.Target, closure, typeof(object), map);
                return Delegate.CreateDelegate(d.GetType(), closure, d.Method);
            }
            return d;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new RectTransform();
            Attach(transform);
            if (inScene) Engine.roots.Add(this);
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            return c;
        }

        public bool activeSelf => active;

        /// <summary>
        /// False for an object outside the scene, such as a prefab, whatever its own flag.
        /// </summary>
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active) return false;
                var parent = transform.parent;
                if (parent is null) return Engine.roots.Contains(this) || Engine.kept.Contains(this);
                return parent.gameObject.activeInHierarchy;
            }
        }

        /// <summary>
        /// Only the flag changes here; Unity also runs OnEnable or OnDisable on the scripts whose
        /// active state this changes.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found, false);
            return found.ToArray();
        }

        /// <summary>
        /// Calls the named method on every script of this object that has it, as Unity's messages do.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) Engine.Send(b, methodName);
        }

        /// <summary>
        /// A tag that was never defined gives an empty array here, while Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return FindObjectsOfType<GameObject>().Where(go => go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub: setting it calls no OnEnable or OnDisable, as Unity's
        /// property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>
    /// Every object's transform is also its RectTransform. Positions ignore rotation and scale.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 eulerAngles { get; set; }
        public Vector2 anchoredPosition { get; set; }

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            var world = position;
            if (parentTransform is null) Engine.roots.Remove(gameObject);
            else parentTransform.children.Remove(this);
            parentTransform = parent;
            if (parent is null) Engine.roots.Add(gameObject);
            else parent.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public void SetAsFirstSibling()
        {
            // A root is left where it is in this stub, while Unity moves it to the top of the
            // scene's roots.
            if (parentTransform is null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(0, this);
        }

        /// <summary>
        /// Unity turns the object in local space by composing rotations; this stub only adds to the
        /// angles, which differs once more than one axis turns.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            eulerAngles += eulers;
        }

        internal void CopyPlacement(Transform other)
        {
            localPosition = other.localPosition;
            localScale = other.localScale;
            eulerAngles = other.eulerAngles;
            anchoredPosition = other.anchoredPosition;
        }
    }

    public class RectTransform : Transform
    {
    }
}
