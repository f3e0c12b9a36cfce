// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component
// and MonoBehaviour, with the blank-scene rule and structural copies for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate and the name rules match Unity, but see 83, 95, 103, 113, 159, 189 and 210 for
    /// where this stub differs.
    /// </summary>
    public class Object
    {
        string m_name = string.Empty;
        internal bool destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal Object Shallow() { return (Object)MemberwiseClone(); }

        public static Object Instantiate(Object original)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject prefab = original as GameObject;
            if (prefab != null && prefab.build != null) return prefab.build();
            if (prefab != null) return GameObject.Copy(prefab);
            // Any other non-GameObject original, including a Component, gets a memberwise copy
            // with no new GameObject behind it, unlike Unity, where instantiating a Component
            // clones its whole GameObject and returns the copied component.
            Object copy = original.Shallow();
            copy.destroyed = false;
            copy.name = original.name + "(Clone)";
            return copy;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null)) return;
            if (t > 0f) { EngineLoop.DestroyLater(obj, t); return; }
            // A zero delay destroys at once, so the object reads as null straight after this call,
            // unlike Unity, which waits until the end of the current frame.
            DestroyNow(obj);
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null) { go.DestroyTree(); return; }
            Component c = obj as Component;
            // Destroying a Transform is silently ignored here, unlike Unity, which logs an error.
            if (c != null && !(c is Transform)) { c.gameObject.DestroyComponent(c); return; }
            if (c == null) obj.destroyed = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in EngineLoop.liveObjects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                // Only components are searched, so FindObjectsOfType<GameObject>() always gives an
                // empty array here, unlike Unity, which returns the active GameObjects.
                foreach (Component c in go.components) if (c is T) found.Add(c as T);
            }
            return found.ToArray();
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Func<GameObject> build;           // set on the unbuilt prefab handles of Resources
        bool m_active = true;
        readonly RectTransform m_transform;

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool live)
        {
            this.name = name;
            m_transform = new RectTransform();
            m_transform.gameObject = this;
            components.Add(m_transform);
            if (live) EngineLoop.liveObjects.Add(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!m_active) return false;
                Transform p = m_transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool was = activeInHierarchy;
            m_active = value;
            // Only the inactive-to-active change in the hierarchy raises OnEnable; deactivating
            // raises no OnDisable in this stub, unlike Unity.
            if (!was && activeInHierarchy) NotifyActive(this);
        }

        static void NotifyActive(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed) EngineLoop.CallLife(mb, "OnEnable");
            }
            foreach (Transform child in go.m_transform.children.ToArray())
                if (child.gameObject.activeSelf) NotifyActive(child.gameObject);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return m_transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (!EngineLoop.IsEngineType(type)) FillBlanks(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) EngineLoop.Register(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T) return (T)(object)c;
            // A missing component of an auto-added type is created and returned here, unlike
            // Unity, which returns null.
            if (!destroyed && build == null && EngineLoop.IsAutoAdded(typeof(T))) return (T)(object)AddComponent(typeof(T));
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            if (!destroyed && build == null && EngineLoop.IsAutoAdded(type)) return AddComponent(type);
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components) if (c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        // ---- the blank scene: engine-typed public fields left null get a blank child or asset ----
        static void FillBlanks(Component owner)
        {
            foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // Each public engine-typed field still null after AddComponent is filled with a
                // blank asset or a new child object, and each such array with five of them, unlike
                // Unity, which leaves these fields null.
                if (f.IsInitOnly || f.GetValue(owner) != null) continue;
                Type ft = f.FieldType;
                if (ft.IsArray && EngineLoop.IsBlankable(ft.GetElementType()))
                {
                    Array arr = Array.CreateInstance(ft.GetElementType(), 5);
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Blank(ft.GetElementType(), f.Name + i, owner), i);
                    f.SetValue(owner, arr);
                }
                else if (EngineLoop.IsBlankable(ft)) f.SetValue(owner, Blank(ft, f.Name, owner));
            }
        }
        static object Blank(Type t, string name, Component owner)
        {
            if (t == typeof(Sprite)) return new Sprite { name = name };
            if (t == typeof(AudioClip)) return new AudioClip { name = name };
            if (t == typeof(Material)) return new Material { name = name };
            GameObject child = new GameObject(name);
            child.transform.SetParent(owner.transform, false);
            if (t == typeof(GameObject)) return child;
            return child.AddComponent(t);
        }

        // ---- destruction ----
        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (Transform child in m_transform.children.ToArray()) child.gameObject.DestroyTree();
            foreach (Component c in components.ToArray()) if (!(c is Transform)) DestroyComponent(c);
            m_transform.SetParentRaw(null);
            m_transform.destroyed = true;
            destroyed = true;
            EngineLoop.liveObjects.Remove(this);
        }
        internal void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) EngineLoop.Unregister(mb);
            c.destroyed = true;
            components.Remove(c);
        }

        // ---- structural copy (Instantiate of a live object) ----
        internal static Object Copy(GameObject root)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> made = new List<Component>();
            GameObject copy = CopyTree(root, map, made);
            copy.name = root.name + "(Clone)";
            copy.m_transform.localPosition = root.m_transform.position;   // a copy starts at the root, where the original is
            copy.m_transform.localRotation = root.m_transform.rotation;
            foreach (Component c in made) Remap(c, map);
            foreach (Component c in made) c.OnCloned();
            foreach (Component c in made)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed) EngineLoop.Register(mb);
            }
            return copy;
        }
        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<Component> made)
        {
            GameObject dst = new GameObject(src.name);
            dst.m_active = src.m_active;
            RectTransform s = src.m_transform, d = dst.m_transform;
            d.localPosition = s.localPosition;
            d.localRotation = s.localRotation;
            d.localScale = s.localScale;
            d.sizeDelta = s.sizeDelta;
            map[src] = dst;
            map[s] = d;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component k = (Component)c.Shallow();
                k.gameObject = dst;
                k.ResetState();
                dst.components.Add(k);
                map[c] = k;
                made.Add(k);
            }
            foreach (Transform child in s.children)
            {
                GameObject cc = CopyTree(child.gameObject, map, made);
                cc.m_transform.SetParentRaw(d);
            }
            return dst;
        }
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    object v = f.GetValue(c);
                    Object o = v as Object;
                    Object m;
                    if (!ReferenceEquals(o, null)) { if (map.TryGetValue(o, out m)) f.SetValue(c, m); }
                    else if (v is Array)
                    {
                        Array a = (Array)((Array)v).Clone();
                        for (int i = 0; i < a.Length; i++)
                        {
                            Object e = a.GetValue(i) as Object;
                            if (!ReferenceEquals(e, null) && map.TryGetValue(e, out m)) a.SetValue(m, i);
                        }
                        f.SetValue(c, a);
                    }
                    else if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        IList l = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in (IList)v)
                        {
                            Object eo = e as Object;
                            l.Add(!ReferenceEquals(eo, null) && map.TryGetValue(eo, out m) ? m : e);
                        }
                        f.SetValue(c, l);
                    }
                }
            }
        }
    }

    public abstract class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name
        {
            get { return ReferenceEquals(gameObject, null) ? base.name : gameObject.name; }
            set { if (ReferenceEquals(gameObject, null)) base.name = value; else gameObject.name = value; }
        }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal virtual void ResetState() { destroyed = false; }
        internal virtual void OnCloned() { }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal override void ResetState() { base.ResetState(); started = false; }

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }
        public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time); }
        public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }
        public static void print(object message) { Debug.Log(message); }
    }
}
