// Stand-in for the Unity engine (headless): GameObject with name, tag, active state, components,
// Find over the live scene, SendMessage and the Unity 4 component shortcuts.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_lstComponents = new List<Component>();
        internal bool m_bActive = true;
        internal bool m_bTemplate;          // part of a loaded prefab: not in the scene, no lifecycle
        private readonly Transform m_trans;

        /// <summary>
        /// Any string can be assigned here, unlike Unity, which throws when a tag is set that is
        /// not defined in the tag manager.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool bTemplate)
        {
            this.name = name;
            m_bTemplate = bTemplate;
            m_trans = new Transform();
            m_trans.m_go = this;
            m_lstComponents.Add(m_trans);
            if (!bTemplate) EngineLoop.s_lstRoots.Add(this);
        }

        public Transform transform { get { return m_trans; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_bActive; } }
        public bool activeInHierarchy { get { return m_bActive && (m_trans.m_parent == null || m_trans.m_parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (value != m_bActive) EngineLoop.ChangeHierarchy(this, () => m_bActive = value);
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_lstComponents) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in m_lstComponents)
                for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>() where T : Component
        {
            var lst = new List<T>();
            foreach (Component c in m_lstComponents) if (c is T) lst.Add((T)c);
            return lst.ToArray();
        }
        public T GetComponentInChildren<T>() where T : Component
        {
            T[] arr = GetComponentsInChildren<T>(false);
            return arr.Length > 0 ? arr[0] : null;
        }
        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            var lst = new List<T>();
            Collect(this, includeInactive, lst);
            return lst.ToArray();
        }
        static void Collect<T>(GameObject go, bool bInactive, List<T> lst) where T : Component
        {
            if (!bInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_lstComponents) if (c is T) lst.Add((T)c);
            foreach (Transform child in go.m_trans.m_lstChildren) Collect(child.gameObject, bInactive, lst);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_go = this;
            m_lstComponents.Add(c);
            if (c is MonoBehaviour && !m_bTemplate && activeInHierarchy) EngineLoop.Wake((MonoBehaviour)c);
            return c;
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            bool bRooted = name.StartsWith("/");
            int first = bRooted ? 1 : 0;
            string rest = string.Join("/", parts, first + 1, parts.Length - first - 1);
            foreach (GameObject root in EngineLoop.s_lstRoots.ToArray())
            {
                GameObject go = FindIn(root, parts[first], rest, bRooted);
                if (go != null) return go;
            }
            return null;
        }
        static GameObject FindIn(GameObject go, string head, string rest, bool bRootOnly)
        {
            if (!go.m_bActive) return null;
            if (go.name == head)
            {
                Transform t = rest.Length == 0 ? go.m_trans : go.m_trans.Find(rest);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            if (bRootOnly) return null;
            foreach (Transform child in go.m_trans.m_lstChildren.ToArray())
            {
                GameObject found = FindIn(child.gameObject, head, rest, false);
                if (found != null) return found;
            }
            return null;
        }

        // Calls the method of that name on every MonoBehaviour of this (active) object.
        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        /// <summary>
        /// When no MonoBehaviour on the object has a matching method, this stub quietly does
        /// nothing, while Unity's SendMessage with its default options logs an error that the
        /// message had no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in m_lstComponents.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_bDestroyed) continue;
                for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo mi = null;
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == methodName && m.GetParameters().Length <= 1) { mi = m; break; }
                    if (mi == null) continue;
                    EngineLoop.Call(c, mi, mi.GetParameters().Length == 0 ? null : new object[] { value });
                    break;
                }
            }
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
    }
}
