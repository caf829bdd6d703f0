// Part of the Unity engine stand-in (not Unity API): Instantiate. Copies a GameObject tree with its components'
// serialized fields (public or [SerializeField], of serializable types; every field of engine components),
// re-pointing references to objects inside the tree at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Type[] s_EngineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(ScriptableObject), typeof(object) };

        public static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            var sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            if (sourceGo == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.m_Name = original.name + "(Clone)";
                (copy as ScriptableObject)?.Enable();
                return copy;
            }
            GameObject root;
            EngineLoop.s_CreatingAssets++;
            try { root = CopyTree(sourceGo, map); }
            finally { EngineLoop.s_CreatingAssets--; }
            foreach (var pair in map.ToArray())
                if (!(pair.Key is GameObject)) CopyFields(pair.Key, pair.Value, map);
            root.m_Name = sourceGo.name + "(Clone)";
            foreach (var pair in map)
            {
                var go = pair.Value as GameObject;
                if (go == null) continue;
                go.m_IsAsset = false;
                EngineLoop.s_GameObjects.Add(go);
            }
            // The root is given the active scene even when a parent is passed, while in Unity a
            // child takes its parent's scene.
            root.m_Scene = SceneManagement.SceneManager.GetActiveScene().handle;
            var t = root.transform;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
                if (worldSpace && position == null)
                {
                    // Only position and rotation keep their world values; local scale is copied
                    // unchanged, whereas Unity also adjusts scale to keep the world size under a
                    // scaled parent.
                    t.position = sourceGo.transform.position;
                    t.rotation = sourceGo.transform.rotation;
                }
            }
            if (position != null) t.position = position.Value;
            if (rotation != null) t.rotation = rotation.Value;
            EngineLoop.RefreshTree(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { m_ActiveSelf = source.m_ActiveSelf, tag = source.tag, layer = source.layer };
            map[source] = go;
            foreach (var c in source.m_Components)
            {
                Component copy;
                if (c is Transform)
                {
                    if (c is RectTransform) go.transform.ReplaceWith(new RectTransform());
                    copy = go.transform;
                }
                else
                {
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(copy);
                }
                map[c] = copy;
            }
            foreach (var child in source.transform.m_Children)
            {
                var childCopy = CopyTree(child.m_GameObject, map).transform;
                childCopy.m_Parent = go.transform;
                go.transform.m_Children.Add(childCopy);
            }
            return go;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            var behaviour = source as Behaviour;
            if (behaviour != null) ((Behaviour)target).m_Enabled = behaviour.m_Enabled;
            var transform = source as Transform;
            if (transform != null)
            {
                var t = (Transform)target;
                t.m_LocalPosition = transform.m_LocalPosition;
                t.m_LocalRotation = transform.m_LocalRotation;
                t.m_LocalScale = transform.m_LocalScale;
            }
            CopySerialized(source, target, map, 0, source is Object);
            FillNulls(target, 0);
        }

        // Engine types (this assembly) keep every field of their own; game types only what Unity serializes.
        static void CopySerialized(object source, object target, Dictionary<Object, Object> map, int depth, bool engineState)
        {
            for (var type = source.GetType(); !s_EngineBases.Contains(type); type = type.BaseType)
            {
                var all = engineState && type.Assembly == typeof(Object).Assembly;
                foreach (var f in type.GetFields(Fields))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    var serialized = IsSerialized(f);
                    if (!serialized && !(all && (IsSerializableType(f.FieldType) || f.FieldType.IsValueType))) continue;
                    f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
                }
            }
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Nested collections such as int[][] or List<List<int>> pass this check, though
            // Unity's serializer skips such multilevel types.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            return t.IsSerializable && !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t)
                && !typeof(IDictionary).IsAssignableFrom(t) && !(t.IsGenericType && t.Namespace == "System.Collections.Generic");
        }

        // Unity's serializer leaves no serialized field of a game type null: "" for strings, empty arrays and lists,
        // new [Serializable] objects.
        internal static void FillNulls(object target, int depth)
        {
            if (depth > 7) return;
            for (var type = target.GetType(); !s_EngineBases.Contains(type); type = type.BaseType)
            {
                if (type.Assembly == typeof(Object).Assembly) continue;
                foreach (var f in type.GetFields(Fields))
                {
                    if (!IsSerialized(f) || typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType.IsValueType) continue;
                    var value = f.GetValue(target);
                    if (value == null)
                    {
                        var t = f.FieldType;
                        value = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
                            : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                            ? Activator.CreateInstance(t, true) : null;
                        if (value == null) continue;
                        f.SetValue(target, value);
                    }
                    if (!(value is string) && !(value is IList)) FillNulls(value, depth + 1);
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            var obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string) return value;
            if (type.IsArray)
            {
                var source = (Array)value;
                var array = Array.CreateInstance(type.GetElementType(), source.Length);
                for (var i = 0; i < source.Length; i++) array.SetValue(CopyValue(source.GetValue(i), map, depth), i);
                return array;
            }
            var list = value as IList;
            if (list != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(CopyValue(item, map, depth));
                return copy;
            }
            if (type.IsValueType && type.Assembly == typeof(Object).Assembly) return value;
            if (!IsSerializableType(type) || depth >= 10) return type.IsValueType ? value : null;
            var target = type.IsValueType ? value : type.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            CopySerialized(value, target, map, depth + 1, false);
            return target;
        }
    }
}
