// Stand-in for the Unity engine: Object (fake null, Instantiate, Destroy, DontDestroyOnLoad).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private static int nextId;
        /// <summary>
        /// Every object here, instantiated copies included, takes the next positive count from 1,
        /// whereas Unity gives objects created at run time negative instance IDs.
        /// </summary>
        private readonly int instanceId = ++nextId;
        private string objectName = "";
        internal bool destroyed;
        internal bool destroying;

        public string name
        {
            get { return GetObjectName(); }
            set { SetObjectName(value); }
        }

        internal virtual string GetObjectName()
        {
            return objectName;
        }

        internal virtual void SetObjectName(string value)
        {
            objectName = value;
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        private static bool IsNull(Object o)
        {
            return o is null || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a);
            bool bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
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

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return destroyed;
            }
            Object o = other as Object;
            return !(o is null) && this == o;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null, false, default(Vector3), default(Quaternion));
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, null, true, position, rotation);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Clone(original, parent, false, default(Vector3), default(Quaternion));
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
            {
                return;
            }
            Host.QueueDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            Component c = target as Component;
            if (c != null)
            {
                go = c.gameObject;
            }
            if (go == null)
            {
                return;
            }
            if (go.transform.parent != null)
            {
                Host.Out.WriteLine("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.dontDestroyOnLoad = true;
        }
    }

    // Instantiate's copying: the hierarchy, then the fields, with references inside the copy pointed at the copies.
    internal static class Cloner
    {
        private const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Assembly EngineAssembly = typeof(Object).Assembly;

        public static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject srcRoot = original as GameObject;
            if (original is Component comp)
            {
                srcRoot = comp.gameObject;
            }
            if (srcRoot == null)
            {
                Object copy = (Object)New(original.GetType());
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            List<Component> pairs = new List<Component>();
            List<GameObject> made = new List<GameObject>();
            GameObject root = CopyTree(srcRoot, null, map, pairs, made);
            for (int i = 0; i < pairs.Count; i += 2)
            {
                CopyFields(pairs[i], pairs[i + 1], map, 0);
                if (pairs[i] is Behaviour b)
                {
                    ((Behaviour)pairs[i + 1]).enabled = b.enabled;
                }
            }
            root.name = srcRoot.name + "(Clone)";
            // Without a parent or a position the copy keeps the original's local position and rotation.
            if (parent != null)
            {
                root.transform.SetParent(parent, false);
            }
            else if (placed)
            {
                root.transform.localPosition = position;
                root.transform.localRotation = rotation;
            }
            for (int i = 0; i < made.Count; i += 2)
            {
                made[i + 1].SetActiveRaw(made[i].activeSelf);
            }
            Host.HierarchyChanged(root);
            return map[original];
        }

        private static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> pairs, List<GameObject> made)
        {
            GameObject dst = new GameObject(src.name);
            dst.SetActiveRaw(false);
            made.Add(src);
            made.Add(dst);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.dontDestroyOnLoad = false;
            Transform s = src.transform;
            Transform d = dst.transform;
            if (parent != null)
            {
                d.SetParent(parent, false);
            }
            d.localPosition = s.localPosition;
            d.localRotation = s.localRotation;
            d.localScale = s.localScale;
            map[src] = dst;
            map[s] = d;
            foreach (Component c in src.components.ToArray())
            {
                if (c is Transform)
                {
                    continue;
                }
                Component nc = dst.AddComponentRaw(c.GetType());
                map[c] = nc;
                pairs.Add(c);
                pairs.Add(nc);
            }
            foreach (Transform child in s.children.ToArray())
            {
                CopyTree(child.gameObject, d, map, pairs, made);
            }
            return dst;
        }

        private static object New(Type t)
        {
            if (t.IsValueType || t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(t, true);
            }
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        private static bool IsBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(Transform) || t == typeof(ScriptableObject) || t == typeof(object);
        }

        // Engine-assembly types: every field. Game types: what the engine serializes (public or [SerializeField]).
        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && !IsBase(t); t = t.BaseType)
            {
                bool engine = t.Assembly == EngineAssembly;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsLiteral)
                    {
                        continue;
                    }
                    if (!engine)
                    {
                        if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || !Serialized(f.FieldType))
                        {
                            continue;
                        }
                    }
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, engine, depth));
                }
            }
        }

        private static bool Serialized(Type t)
        {
            // Any struct passes here and CopyValue then copies it whole, whereas Unity serializes
            // a custom struct field only when the struct is marked [Serializable].
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType)
            {
                return true;
            }
            if (t.IsArray)
            {
                // Nested collections such as int[][] or List<List<int>> pass this check and get
                // copied, though Unity does not serialize a collection of collections.
                return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serialized(t.GetGenericArguments()[0]);
            }
            return t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
                && t.Namespace != "System" && !(t.Namespace ?? "").StartsWith("System.");
        }

        private static object CopyValue(object v, Dictionary<Object, Object> map, bool engine, int depth)
        {
            if (v == null)
            {
                return null;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            Type vt = v.GetType();
            if (vt.IsValueType || v is string || depth > 10)
            {
                return v;
            }
            if (v is Array a)
            {
                Array na = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    na.SetValue(CopyValue(a.GetValue(i), map, engine, depth + 1), i);
                }
                return na;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)v)
                {
                    nl.Add(CopyValue(item, map, engine, depth + 1));
                }
                return nl;
            }
            if (engine && v is IDictionary d && vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                IDictionary nd = (IDictionary)Activator.CreateInstance(vt);
                foreach (DictionaryEntry e in d)
                {
                    nd[e.Key] = CopyValue(e.Value, map, engine, depth + 1);
                }
                return nd;
            }
            if (Serialized(vt))
            {
                object copy = New(vt);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return v;
        }
    }
}
