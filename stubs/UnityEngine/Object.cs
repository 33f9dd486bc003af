// A stand-in for the Unity engine: objects, components, the hierarchy and the scripts' messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // Unity destroys at the end of the frame; Engine.FlushDestroys does it.
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) Engine.pendingDestroys.Add(obj);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = GameObject.Clone(source);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Awaken();
            if (original is GameObject) return copy as T;
            return copy.GetComponent(original.GetType()) as T;
        }

        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform, so UI code finds one wherever it looks.
            transform = new RectTransform();
            Attach(transform);
            Engine.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            // Deactivation only stops coroutines here, unlike Unity, which also sends OnDisable to
            // each enabled script that goes inactive.
            if (was && !activeInHierarchy) Deactivated();
            else if (!was && activeInHierarchy) Awaken();
        }

        // OnEnable for every live script below this object, as when it comes alive active.
        internal void Awaken()
        {
            // Sends only OnEnable, unlike Unity, which also calls Awake on each script before its
            // first OnEnable; this stub never sends Awake.
            if (!activeInHierarchy || Engine.loading) return;
            foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>())
            {
                b.Enabled();
            }
        }

        internal void Deactivated()
        {
            foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>(true))
            {
                b.StopAllCoroutines();
            }
        }

        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (c is MonoBehaviour) Engine.behaviours.Add(c as MonoBehaviour);
            return c;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = Attach(new T());
            if (c is MonoBehaviour && activeInHierarchy && !Engine.loading) (c as MonoBehaviour).Enabled();
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            // The scene's object had the engine part the code asks for.
            if (type.Assembly == typeof(GameObject).Assembly && !type.IsAbstract && !typeof(Transform).IsAssignableFrom(type) && type != typeof(MonoBehaviour))
            {
                // Adds the component, unlike Unity's GetComponent, which returns null for a
                // component the object lacks.
                return Attach((Component)Activator.CreateInstance(type));
            }
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }
        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !active) return;
            foreach (Component c in components)
            {
                if (c is T) found.Add((T)(object)c);
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Collect(found, includeInactive);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            foreach (GameObject g in Engine.AllObjects())
            {
                if (g.tag == tag && g.activeInHierarchy) return g;
            }
            return null;
        }

        public void SendMessage(string methodName)
        {
            // Each script that has the method gets it; what it throws is kept, as Unity logs it and goes on.
            foreach (Component c in components.ToArray())
            {
                // A message that no script has is dropped silently, unlike Unity's SendMessage,
                // which by default logs an error when no receiver is found.
                if (c is MonoBehaviour) Engine.Call((MonoBehaviour)c, methodName);
            }
        }

        // Instantiate: the object, its components and children, with references inside the copy
        // pointed at the copy, as Unity's serializer does.
        internal static GameObject Clone(GameObject source)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            foreach (Object o in map.Values)
            {
                if (o is Component && !(o is Transform)) Remap(o, o.GetType(), map);
            }
            copy.name = source.name + "(Clone)";
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.active = source.active;
            copy.tag = source.tag;
            copy.layer = source.layer;
            source.transform.CopyTo(copy.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component cc = c.Copy();
                copy.Attach(cc);
                map[c] = cc;
            }
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static object RemapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object && map.ContainsKey((Object)value)) return map[(Object)value];
            if (value is IList && value.GetType().IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(RemapValue(item, map));
                return list;
            }
            if (value != null && value.GetType().IsValueType && value.GetType().IsSerializable && !value.GetType().IsPrimitive)
            {
                return Remap(value, value.GetType(), map);
            }
            return value;
        }

        static object Remap(object target, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                if (t.Assembly == typeof(GameObject).Assembly && t != type) break;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(target, RemapValue(f.GetValue(target), map));
                }
            }
            return target;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        /// <summary>
        /// MemberwiseClone copies every field, private and non-serialized ones included, unlike
        /// Unity's Instantiate, which copies only serialized fields and leaves the rest at their
        /// initial values.
        /// </summary>
        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                // Turning a script off sends no OnDisable here, unlike Unity.
                if (isEnabled == value) return;
                isEnabled = value;
                if (value && this is MonoBehaviour && gameObject.activeInHierarchy) (this as MonoBehaviour).Enabled();
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal double resumeAt;
        internal int readyFrame;
        internal Coroutine waitingOn;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Engine.coroutines.Add(c);
            Engine.Advance(c);
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines)
            {
                if (c.owner == (object)this) c.done = true;
            }
        }

        public static void print(object message) { Debug.Log(message); }

        internal void Enabled()
        {
            if (enabled && !destroyed) Engine.Call(this, "OnEnable");
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        /// <summary>
        /// localRotation and rotation are the same value here, unlike Unity, where rotation is the
        /// world rotation and includes every parent's rotation.
        /// </summary>
        public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

        public Transform parent { get { return parentTransform; } }

        public Vector3 position
        {
            // World position is the sum of the parents' local positions, unlike Unity, which also
            // applies each parent's rotation and scale.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else Engine.roots.Add(gameObject);
            // Only position is kept, unlike Unity, where worldPositionStays also keeps the world
            // rotation and scale.
            if (worldPositionStays) position = world;
            if (was && !gameObject.activeInHierarchy) gameObject.Deactivated();
            else if (!was && gameObject.activeInHierarchy) gameObject.Awaken();
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
        public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z); }

        internal virtual void CopyTo(Transform other)
        {
            other.localPosition = localPosition;
            other.localScale = localScale;
            other.rotation = rotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        /// <summary>
        /// Takes sizeDelta as the size around a centred pivot, unlike Unity, where rect depends on
        /// the anchors and the pivot and sizeDelta equals the size only when the anchors meet.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

        internal override void CopyTo(Transform other)
        {
            base.CopyTo(other);
            (other as RectTransform).anchoredPosition = anchoredPosition;
            (other as RectTransform).sizeDelta = sizeDelta;
        }
    }
}
