// Stand-in for the Unity engine (headless): Component, Behaviour and Transform (hierarchy, sibling
// order, local/world position, rotation and scale, Find by path).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_go;

        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go.transform; } }
        public override string name { get { return m_go.name; } set { m_go.name = value; } }
        public string tag { get { return m_go.tag; } set { m_go.tag = value; } }

        public T GetComponent<T>() where T : Component { return m_go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_go.GetComponent(type); }
        public T[] GetComponents<T>() where T : Component { return m_go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return m_go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return m_go.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value) { m_go.SendMessage(methodName, value); }

        public Animation animation { get { return m_go.animation; } }
        public ParticleSystem particleSystem { get { return m_go.particleSystem; } }
        public Renderer renderer { get { return m_go.renderer; } }
        public Collider2D collider2D { get { return m_go.collider2D; } }
    }

    public class Behaviour : Component
    {
        internal bool m_bEnabled = true;

        public bool enabled
        {
            get { return m_bEnabled; }
            set
            {
                if (value == m_bEnabled) return;
                m_bEnabled = value;
                var mb = this as MonoBehaviour;
                if (mb != null && mb.m_bAwoken && !m_bDestroyed && m_go.activeInHierarchy)
                    EngineLoop.Message(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_lstChildren = new List<Transform>();
        internal Vector3 m_v3LocalPosition;
        internal Quaternion m_qLocalRotation = Quaternion.identity;
        internal Vector3 m_v3LocalScale = Vector3.one;

        public Vector3 localPosition { get { return m_v3LocalPosition; } set { m_v3LocalPosition = value; } }
        public Quaternion localRotation { get { return m_qLocalRotation; } set { m_qLocalRotation = value; } }
        public Vector3 localScale { get { return m_v3LocalScale; } set { m_v3LocalScale = value; } }
        /// <summary>
        /// Multiplies the local scales down the parent chain axis by axis and ignores rotation, so
        /// under a rotated parent with non-uniform scale it differs from Unity, which takes
        /// lossyScale from the whole world matrix; TransformPoint and InverseTransformPoint build
        /// on this value.
        /// </summary>
        public Vector3 lossyScale { get { return m_parent == null ? m_v3LocalScale : Vector3.Scale(m_parent.lossyScale, m_v3LocalScale); } }
        public Quaternion rotation
        {
            get { return m_parent == null ? m_qLocalRotation : m_parent.rotation * m_qLocalRotation; }
            set { m_qLocalRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 position
        {
            get { return m_parent == null ? m_v3LocalPosition : m_parent.TransformPoint(m_v3LocalPosition); }
            set { m_v3LocalPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_parent) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            EngineLoop.ChangeHierarchy(gameObject, () => SetParentRaw(p));
            if (!worldPositionStays) return;
            position = pos;
            rotation = rot;
            Vector3 ps = m_parent == null ? Vector3.one : m_parent.lossyScale;
            m_v3LocalScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
        }
        internal void SetParentRaw(Transform p)
        {
            if (m_parent != null) m_parent.m_lstChildren.Remove(this);
            else EngineLoop.s_lstRoots.Remove(gameObject);
            m_parent = p;
            if (p != null) p.m_lstChildren.Add(this);
            else if (!gameObject.m_bTemplate) EngineLoop.s_lstRoots.Add(gameObject);
        }

        public int childCount { get { return m_lstChildren.Count; } }
        public Transform GetChild(int index) { return m_lstChildren[index]; }
        /// <summary>
        /// Iterates a copy of the child list taken when the loop starts, so children added, moved
        /// or removed during the loop don't change which ones it visits; Unity's Transform
        /// enumerator reads the live children by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return m_lstChildren.ToArray().GetEnumerator(); }
        public void SetSiblingIndex(int index)
        {
            // A root object stays where it is in this stub, unlike Unity, which reorders it among
            // the scene's root objects.
            if (m_parent == null) return;
            List<Transform> lst = m_parent.m_lstChildren;
            lst.Remove(this);
            lst.Insert(Math.Max(0, Math.Min(index, lst.Count)), this);
        }

        // Path of child names separated by '/'; inactive children are found too.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.m_lstChildren) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }
    }
}
