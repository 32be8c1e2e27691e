// Part of the stand-in for UnityEngine.Object.Instantiate (Unity engine replacement): clones an object tree as Unity
// does: new components whose serialized fields (public, or [SerializeField]) are copied, references inside the tree
// pointing at the copies; then Awake and OnEnable run on the new objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.StandIn
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) return CloneAsset(original);

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(srcGo, map);
            copy.name = srcGo.name + "(Clone)";
            copy.isAsset = false;
            // A copy of a prefab, or of blank scene content used as a template (the code copies a list's first item),
            // holds its own parts.
            copy.prefabCopy = srcGo.isAsset || srcGo.isPlaceholder || InPrefabCopy(srcGo);
            foreach (var go in Engine.Tree(copy, true)) go.isAsset = false;
            Engine.Register(copy);
            if (position.HasValue) copy.transformRef.position = position.Value;
            if (rotation.HasValue) copy.transformRef.rotation = rotation.Value;

            foreach (var pair in map)
                if (pair.Key is Component sc && !(sc is Transform))
                {
                    CopyFields(sc, pair.Value, map);
                    ApplySerializedDefaults(pair.Value);
                }
            foreach (var go in Engine.Tree(copy, true).ToList())
                foreach (var c in go.components.ToList())
                    if (!(c is Transform)) Engine.ComponentAdded(c);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.isPlaceholder, true, null);
            go.tag = src.tag;
            go.layer = src.layer;
            go.absent = src.absent;
            go.activeSelfFlag = src.activeSelfFlag;
            if (src.transformRef is RectTransform) go.AddComponent(typeof(RectTransform));
            go.transformRef.CopyLocal(src.transformRef);
            map[src] = go;
            map[src.transformRef] = go.transformRef;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObjectRef = go;
                if (c is Behaviour b) ((Behaviour)nc).enabledFlag = b.enabledFlag;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in src.transformRef.children.ToList())
            {
                if (child.destroyed) continue;
                var cgo = CloneTree(child.gameObjectRef, map);
                cgo.transformRef.SetParentRaw(go.transformRef);
            }
            return go;
        }

        static Object CloneAsset(Object original)
        {
            Object copy;
            if (original is ScriptableObject)
            {
                copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
            }
            else
            {
                copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.instanceId = Object.NextId();
            }
            copy.name = original.name + "(Clone)";
            return copy;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || f.Name.Contains("<")) return false;
            return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) yield return f;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (var f in SerializedFields(src.GetType()))
            {
                if (!Copyable(f.FieldType)) continue;
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
            }
        }

        static bool Copyable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Copyable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0]);
            if (t.IsGenericType && !t.IsValueType) return false; // Unity serializes no other generic class (Dictionary ...)
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            if (t.IsValueType) return true;
            return t.IsSerializable || t.GetCustomAttribute<SerializableAttribute>() != null;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return na;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in list) nl.Add(CopyValue(e, map, depth));
                return nl;
            }
            if (depth >= 7) return v;
            object copy = RuntimeHelpers.GetUninitializedObject(t);
            foreach (var f in AllFields(t)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
            return copy;
        }

        /// <summary>What Unity's deserialization leaves in a scene or prefab object: serialized strings are "", arrays and
        /// lists empty, and serializable classes instances, never null (to a depth of 7).</summary>
        internal static void ApplySerializedDefaults(object obj, int depth = 0)
        {
            if (depth >= 7) return;
            foreach (var f in SerializedFields(obj.GetType()))
            {
                Type t = f.FieldType;
                if (!Copyable(t) || typeof(Object).IsAssignableFrom(t)) continue;
                object v = f.GetValue(obj);
                if (v != null)
                {
                    if (!t.IsValueType && !t.IsArray && !(v is string) && !(v is IList)) ApplySerializedDefaults(v, depth + 1);
                    else if (v is IList items)
                        foreach (var e in items)
                            if (e != null && !(e is Object) && !(e is string) && !e.GetType().IsValueType) ApplySerializedDefaults(e, depth + 1);
                    continue;
                }
                if (t == typeof(string)) v = "";
                else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
                else if (t.IsClass && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    v = Activator.CreateInstance(t, true);
                    ApplySerializedDefaults(v, depth + 1);
                }
                else continue;
                f.SetValue(obj, v);
            }
        }

        /// <summary>The inspector references of a scene or prefab component that has no scene data: each null reference
        /// becomes blank content, as missing scene content and art are. Art becomes a blank asset (not a render target: a
        /// camera without one draws to the screen); an object, transform
        /// or engine component a blank child object named after the field; one of the game's components is looked up
        /// on the object itself as GetComponent on a placeholder does, unless the scene already holds one (a scene's
        /// own script; for an instantiated prefab, which cannot reference the scene, one on a root object: a manager)
        /// or it is the component's own type. A [HideInInspector] field is no inspector reference: the designer cannot
        /// set it, so it stays null until the code sets it.</summary>
        internal static void FillReferences(Component c)
        {
            foreach (var f in SerializedFields(c.GetType()))
            {
                Type t = f.FieldType;
                if (!typeof(Object).IsAssignableFrom(t) || t.IsAbstract || f.GetValue(c) is Object existing && existing != null) continue;
                if (f.GetCustomAttribute<HideInInspector>() != null) continue;
                // No blank render texture: a camera draws to the screen unless it is given a texture.
                if (typeof(RenderTexture).IsAssignableFrom(t)) continue;
                object v = null;
                bool engineType = t.Assembly == typeof(Object).Assembly;
                if (t == typeof(GameObject)) v = GameObject.CreatePlaceholder(f.Name, c.transform);
                else if (t == typeof(Transform) || t == typeof(RectTransform)) v = GameObject.CreatePlaceholder(f.Name, c.transform).transform;
                else if (typeof(Component).IsAssignableFrom(t))
                {
                    if (engineType) v = GameObject.CreatePlaceholder(f.Name, c.transform).GetComponent(t);
                    else if (!t.IsAssignableFrom(c.GetType()) && (!Engine.FindObjects(t).Any() ||
                        InPrefabCopy(c.gameObject) && !Engine.FindObjects(t).Any(o => ((Component)o).transform.parent == null)))
                        v = c.gameObject.GetComponent(t);
                }
                else if (engineType && !typeof(ScriptableObject).IsAssignableFrom(t) && t != typeof(TextAsset) && !typeof(RenderTexture).IsAssignableFrom(t))
                {
                    var asset = (Object)Activator.CreateInstance(t, true);
                    asset.name = f.Name;
                    v = asset;
                }
                if (v != null) f.SetValue(c, v);
            }
        }

        /// <summary>True for an object of an instantiated prefab (a prefab can reference only its own parts).</summary>
        internal static bool InPrefabCopy(GameObject go)
        {
            for (Transform t = go.transformRef; t != null; t = t.parent)
                if (t.gameObjectRef.prefabCopy) return true;
            return false;
        }

        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }
    }
}
