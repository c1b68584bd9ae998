// Stand-in for Unity's object model (Object, GameObject, components, transforms): no rendering,
// just the hierarchy, activation and the lifecycle calls the game relies on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b)
            {
                return !a && !b;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return ReferenceEquals(this, o);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            var go = original as GameObject;
            if (go != null)
            {
                return (T)(Object)Cloner.CloneGameObject(go);
            }
            var copy = (Object)Cloner.CopyInstance(original, new Dictionary<object, object>());
            copy.name = original.name + "(Clone)";
            return (T)copy;
        }

        public static void Destroy(Object obj)
        {
            Engine.DestroyLater(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            var root = go.transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            root.gameObject.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        private bool _active = true;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Engine.objects.Add(this);
            Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (var t in types.Where(t => t != typeof(RectTransform)))
            {
                AddComponent(t);
            }
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy
        {
            get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_active == value)
            {
                return;
            }
            var was = activeInHierarchy;
            _active = value;
            if (was != activeInHierarchy)
            {
                Engine.Propagate(this, !was);
            }
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Component AddComponent(Type type)
        {
            var c = Attach((Component)Activator.CreateInstance(type, true));
            if (activeInHierarchy)
            {
                Engine.Enable(c);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Engine.Subtree(this).Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        internal bool awoken;
        internal bool started;
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy)
                {
                    Engine.Call(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.Resume(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            routine.done = true;
        }

        public void StopCoroutine(string methodName)
        {
            // Only coroutines started by name stop here; nothing starts them by name.
        }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = type.Name;
            return so;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get;
            private set;
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var was = gameObject.activeInHierarchy;
            var world = position;
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            if (was != gameObject.activeInHierarchy)
            {
                Engine.Propagate(gameObject, !was);
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion rotation
        {
            get { return localRotation; }
            set { localRotation = value; }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }
    }

    /// <summary>
    /// Copies what Unity serializes: public and [SerializeField] fields, nested [Serializable]
    /// values deep, references into a copied hierarchy pointed at the copy.
    /// </summary>
    internal static class Cloner
    {
        public static GameObject CloneGameObject(GameObject original)
        {
            var map = new Dictionary<object, object>();
            var copy = CopyTree(original, null, map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.name = original.name + "(Clone)";
            if (copy.activeInHierarchy)
            {
                Engine.Propagate(copy, true);
            }
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            var t = copy.transform;
            t.SetParent(parent, false);
            t.localPosition = original.transform.localPosition;
            t.localRotation = original.transform.localRotation;
            var rt = original.transform as RectTransform;
            if (rt != null)
            {
                ((RectTransform)t).sizeDelta = rt.sizeDelta;
            }
            foreach (var c in original.components.Skip(1))
            {
                var b = c as Behaviour;
                var cc = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
                if (b != null)
                {
                    ((Behaviour)cc).enabled = b.enabled;
                }
                map[c] = cc;
            }
            foreach (var child in original.transform.children)
            {
                CopyTree(child.gameObject, t, map);
            }
            return copy;
        }

        public static object CopyInstance(object src, Dictionary<object, object> map)
        {
            var dst = src is ScriptableObject ? ScriptableObject.CreateInstance(src.GetType()) : Activator.CreateInstance(src.GetType(), true);
            CopyFields(src, dst, map);
            return dst;
        }

        public static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (var f in SerializedFields(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
        }

        private static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType)
            {
                return v;
            }
            var o = v as Object;
            if (!ReferenceEquals(o, null))
            {
                object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            var array = v as Array;
            if (array != null)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (var i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            var list = v as IList;
            if (list != null && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            return v.GetType().IsDefined(typeof(SerializableAttribute), false) ? CopyInstance(v, map) : null;
        }
    }
}
