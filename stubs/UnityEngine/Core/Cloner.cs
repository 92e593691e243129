// Stand-in for the copying behind UnityEngine.Object.Instantiate: copies a GameObject tree with its components' serialized field values, pointing references inside the tree at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                // assets (ScriptableObject, Material, ...): a field-by-field copy
                var copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
                var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [original] = copy };
                CopyFields(original, copy, original.GetType(), typeof(object), map);
                copy._destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var objMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(sourceGo, objMap);
            root.name = sourceGo.name + "(Clone)";
            foreach (var pair in objMap.ToArray())
                if (pair.Key is Component src && !(src is Transform))
                    CopyFields(src, pair.Value, src.GetType(), typeof(MonoBehaviour), objMap);

            Transform t = root.transform, st = sourceGo.transform;
            t.SetParent(parent, false);
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            else if (parent == null || worldPositionStays) { t.position = st.position; t.rotation = st.rotation; }

            root._activeSelf = sourceGo._activeSelf;
            EngineHost.RefreshTree(root);
            return (Object)objMap[original];
        }

        // Builds the copies (inactive root, so no callbacks run yet) and records original -> copy.
        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src._components)
            {
                if (c is Transform || c._destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy._go = go;
                go._components.Add(copy);
                if (copy is MonoBehaviour mb) EngineHost.RegisterBehaviour(mb);
                map[c] = copy;
            }
            foreach (Transform child in src.transform._children)
            {
                if (child.gameObject._destroyed) continue;
                GameObject cc = CopyTree(child.gameObject, map);
                cc._activeSelf = child.gameObject._activeSelf;
                cc.transform._parent = go.transform;
                go.transform._children.Add(cc.transform);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Type type, Type stopAt, Dictionary<object, object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst)._enabled = sb._enabled;
            for (Type t = type; t != null && t != stopAt && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    bool serialized = Serialized(f);
                    // the game's non-serialized fields keep what the constructor gave them (as in Unity); stand-in state is copied whole
                    if (!serialized && t.Assembly != typeof(Object).Assembly) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map, serialized));
                }
        }

        static bool Serialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
            && (f.IsPublic || f.GetCustomAttributes(true).Any(a => a.GetType().Name.StartsWith("SerializeField")));

        // References into the copied tree point at the copies; arrays and lists are new; serialized plain [Serializable] objects are copied too.
        static object Remap(object v, Dictionary<object, object> map, bool deep)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object c) ? c : o;
            Type t = v.GetType();
            if (t.IsPrimitive || v is string || t.IsEnum || v is Delegate) return v;
            // An array, list or plain object reached twice gets one shared copy here, while Unity
            // serializes such values by value, so each field that refers to it would get a copy of
            // its own.
            if (map.TryGetValue(v, out object seen)) return seen;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = copy;
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map, deep), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                map[v] = copy;
                foreach (object item in (IList)v) copy.Add(Remap(item, map, deep));
                return copy;
            }
            if (deep && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(t);
                map[v] = copy;
                CopyFields(v, copy, t, typeof(object), map);
                return copy;
            }
            // Any other value, such as a Dictionary or an object whose class lacks [Serializable],
            // stays shared with the original here, while Unity does not serialize such fields and
            // the copy keeps what its constructor gave.
            return v;
        }
    }
}
