// Stand-in for UnityEngine.Object: names, Destroy, Instantiate (deep copy with references remapped),
// FindObjectOfType, DontDestroyOnLoad and Unity's "fake null" for destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

    public class Object
    {
        private string objectName = "";
        internal bool destroyed;
        public HideFlags hideFlags;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object exists) { return exists != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// ToString gives the bare name, while Unity's adds the type, as "Cube
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj != null) Engine.ScheduleDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.Objects()) {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                foreach (Component c in go.components) {
                    if (type.IsInstanceOfType(c)) return c;
                }
            }
            return null;
        }

        public static Object Instantiate(Object original)
        {
            return Instantiate(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, true, position, rotation);
        }

        private static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            Engine.BeginBuild();
            GameObject copy = Copy(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map) {
                if (pair.Value is Component) Remap(pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            if (place) {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            Engine.EndBuild();
            return map[original];
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, false);
            map[source] = go;
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelfValue = source.activeSelf;
            foreach (Component c in source.components) {
                Component clone = c.CloneFor(go);
                map[c] = clone;
                if (clone is Transform) go.transform = (Transform)clone;
            }
            go.transform.SetParentRaw(parent);
            foreach (Transform child in source.transform.children.ToArray()) {
                Copy(child.gameObject, go.transform, map);
            }
            return go;
        }

        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] FieldsOf(Type type)
        {
            FieldInfo[] fields;
            if (!fieldCache.TryGetValue(type, out fields)) {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType) {
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                }
                fields = list.ToArray();
                fieldCache[type] = fields;
            }
            return fields;
        }

        private static void Remap(Object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in FieldsOf(target.GetType())) {
                if (f.DeclaringType == typeof(Transform) || f.DeclaringType == typeof(Component)) continue;
                object value = f.GetValue(target);
                if (value == null) continue;
                object mapped = RemapValue(value, map);
                if (!ReferenceEquals(mapped, value)) f.SetValue(target, mapped);
            }
        }

        private static object RemapValue(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if ((object)o != null) {
                Object copy;
                return map.TryGetValue(o, out copy) ? copy : value;
            }
            Array array = value as Array;
            if (array != null) {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) {
                    object item = copy.GetValue(i);
                    if (item is Object) copy.SetValue(RemapValue(item, map), i);
                }
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType) {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(item is Object ? RemapValue(item, map) : item);
                return copy;
            }
            // Any other value comes back unchanged, such as an instance of a plain serializable
            // class, so Remap leaves the clone's field as CloneFor set it. Unity's Instantiate
            // gives the clone its own copy of such a serialized class, with the references inside
            // it remapped too.
            return value;
        }

        private class ReferenceComparer : IEqualityComparer<Object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }
    }
}
