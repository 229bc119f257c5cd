// Stand-in for the Unity engine (headless): Object with Unity's "destroyed compares equal to null",
// Instantiate (clones a whole GameObject tree and remaps references into it) and deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_szName = "";
        internal bool m_bDestroyed;

        public virtual string name { get { return m_szName; } set { m_szName = value; } }

        static bool IsNull(Object o) { return (object)o == null || o.m_bDestroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool bA = IsNull(a), bB = IsNull(b);
            return bA || bB ? bA && bB : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object x ? this == x : o == null && m_bDestroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) EngineLoop.s_lstDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj) { }   // there is only one scene

        static readonly MethodInfo s_miClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        internal static object Shallow(object o) { return s_miClone.Invoke(o, null); }

        static Object Clone(Object original, bool bPlace, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
            if (srcGo == null)
            {
                // Any other Object, a ScriptableObject for instance, is copied field by field
                // here, so its reference fields still point at the original's objects; Unity
                // copies such an object through its serializer, which gives the copy its own
                // nested serializable data.
                Object copy = (Object)Shallow(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject go = CloneTree(srcGo, null, map, pairs);
            go.name = srcGo.name + "(Clone)";
            if (bPlace)
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            }
            foreach (var p in pairs) RemapFields(p.Value, p.Value.GetType(), map);
            EngineLoop.ActivateTree(go);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name, false);
            go.m_bActive = src.m_bActive;
            go.tag = src.tag;
            go.layer = src.layer;
            Transform t = go.transform, st = src.transform;
            t.m_v3LocalPosition = st.m_v3LocalPosition;
            t.m_qLocalRotation = st.m_qLocalRotation;
            t.m_v3LocalScale = st.m_v3LocalScale;
            if (parent != null) t.SetParentRaw(parent);
            map[src] = go;
            map[st] = t;
            foreach (Component c in src.m_lstComponents)
            {
                if (c is Transform) continue;
                var copy = (Component)Shallow(c);
                copy.m_bDestroyed = false;
                copy.m_go = go;
                if (copy is MonoBehaviour) ((MonoBehaviour)copy).ResetState();
                go.m_lstComponents.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in st.m_lstChildren) CloneTree(child.gameObject, t, map, pairs);
            return go;
        }

        // Fields that point into the source tree are pointed at the clones; collections and
        // [Serializable] classes are copied as Unity's serializer would, so clones share no state.
        static void RemapFields(object target, Type type, Dictionary<object, object> map)
        {
            for (; type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType.IsPrimitive || f.FieldType.IsEnum) continue;
                    object v = f.GetValue(target);
                    if (v != null) f.SetValue(target, Remap(v, map));
                }
            }
        }

        // A plain game object (e.g. a key/value entry) that points straight into the source tree.
        static bool RefersInto(object v, Dictionary<object, object> map)
        {
            for (Type t = v.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object o = f.FieldType.IsValueType ? null : f.GetValue(v);
                    if (o != null && map.ContainsKey(o)) return true;
                }
            return false;
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v is Delegate || v.GetType().IsValueType) return v;
            object mapped;
            if (map.TryGetValue(v, out mapped)) return mapped;
            if (v is Object) return v;
            if (v is Array)
            {
                var arr = (Array)((Array)v).Clone();
                map[v] = arr;
                if (!arr.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
                return arr;
            }
            Type type = v.GetType();
            if (v is IList && type.IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(type);
                map[v] = list;
                foreach (object o in (IList)v) list.Add(Remap(o, map));
                return list;
            }
            if (v is IDictionary && type.IsGenericType)
            {
                var dic = (IDictionary)Activator.CreateInstance(type);
                map[v] = dic;
                foreach (DictionaryEntry e in (IDictionary)v) dic[Remap(e.Key, map)] = Remap(e.Value, map);
                return dic;
            }
            if (type.Assembly == typeof(Object).Assembly && (type.IsSerializable || RefersInto(v, map)))
            {
                object copy = Shallow(v);
                map[v] = copy;
                RemapFields(copy, type, map);
                return copy;
            }
            return v;
        }
    }
}
