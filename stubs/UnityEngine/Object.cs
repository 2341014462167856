// Stand-in for the Unity engine: Object, the base of everything the engine owns, with
// Destroy, Instantiate and the engine's null test (a destroyed object equals null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        private string objectName = string.Empty;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public override bool Equals(object other)
        {
            if (other is Object o)
                return this == o;
            return other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
                return;
            Player.ScheduleDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
                return;
            Player.DestroyNow(obj);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Player.AllComponents().OfType<T>().Where(c => !(c is Component comp) || comp.gameObject.activeInHierarchy).ToArray();
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null);
        }

        // Copies the whole hierarchy of the original's GameObject: fields that point inside the
        // copied hierarchy point at the copy; arrays, lists and [Serializable] classes are copied
        // deeply with the same rule.
        private static Object Clone(Object original, Transform parent)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
                return (Object)Remap(original, new Dictionary<object, object>(), true);

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneStructure(source, map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from)
                    CopyFields(from, pair.Value, from.GetType(), map);
            }
            // Unity names a clone with no space before "(Clone)", as in "Cube(Clone)".
            copy.name = source.name + " (Clone)";
            if (parent != null)
                copy.transform.Attach(parent);
            Player.Activate(copy);
            return original is GameObject ? copy : (Object)map[original];
        }

        private static GameObject CloneStructure(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, true);
            copy.layer = source.layer;
            copy.activeSelfFlag = source.activeSelfFlag;
            map[source] = copy;
            foreach (Component c in source.components)
            {
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneStructure(child.gameObject, map);
                childCopy.transform.Attach(copy.transform);
            }
            return copy;
        }

        private static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields are copied even without [SerializeField] here, whereas
                    // Unity's Instantiate copies only public or [SerializeField] fields.
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    object value = f.GetValue(from);
                    if (value != null && !Copyable(value.GetType()))
                        continue;
                    f.SetValue(to, Remap(value, map, false));
                }
            }
        }

        private static bool Copyable(Type t)
        {
            return t.IsValueType || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t)
                || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                || (t.IsSerializable && t.Assembly != typeof(object).Assembly);
        }

        private static object Remap(object value, Dictionary<object, object> map, bool copyObject)
        {
            if (value == null || value is string || value.GetType().IsValueType)
                return value;
            if (value is Object o && !copyObject)
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is Array array)
            {
                var result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    result.SetValue(Remap(array.GetValue(i), map, false), i);
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    result.Add(Remap(item, map, false));
                return result;
            }
            object made = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, made, value.GetType(), map);
            return made;
        }
    }
}
