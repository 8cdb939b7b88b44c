// Stand-in for the Unity engine (not Unity's code): creating components, default-filling and copying serialized fields (Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Cloner
    {
        const int MaxDepth = 10;
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, bool> serializableCache = new Dictionary<Type, bool>();

        internal static object CreateInstance(Type type)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            object o = ctor != null ? ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, null, null) : RuntimeHelpers.GetUninitializedObject(type);
            if (o is Object uo)
            {
                uo.EnsureId();
                if (ctor == null && uo is Behaviour b) b.m_Enabled = true;
            }
            return o;
        }

        internal static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var cached)) return cached;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (var f in t.GetFields(Declared))
                    if (!f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType, true))
                        list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        static bool IsPlainValue(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string)
            || t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Quaternion) || t == typeof(Color);

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        // A [Serializable] class or struct of the game's own (not the framework's, not a Unity object).
        static bool IsCustom(Type t)
        {
            if (serializableCache.TryGetValue(t, out bool ok)) return ok;
            string asm = t.Assembly.GetName().Name;
            ok = t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters
                 && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t) && !t.IsPrimitive && !t.IsEnum
                 && t.Assembly != typeof(object).Assembly && !asm.StartsWith("System") && !asm.StartsWith("Microsoft");
            return serializableCache[t] = ok;
        }

        static bool IsSerializable(Type t, bool allowCollection)
        {
            if (IsPlainValue(t) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return allowCollection && t.IsSZArray && IsSerializable(t.GetElementType(), false);
            if (IsList(t)) return allowCollection && IsSerializable(t.GetGenericArguments()[0], false);
            return IsCustom(t);
        }

        // Unity's serializer never leaves a serialized string, list, array or [Serializable] class null.
        internal static void InitNulls(object target, Type type, int depth)
        {
            foreach (var f in Fields(type))
            {
                Type ft = f.FieldType;
                object v = f.GetValue(target);
                if (v == null)
                {
                    if (ft == typeof(string)) f.SetValue(target, "");
                    else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (IsList(ft)) f.SetValue(target, Activator.CreateInstance(ft));
                    else if (IsCustom(ft) && depth < MaxDepth)
                    {
                        object inst = CreateInstance(ft);
                        InitNulls(inst, ft, depth + 1);
                        f.SetValue(target, inst);
                    }
                }
                else if (IsCustom(ft) && depth < MaxDepth)
                {
                    InitNulls(v, ft, depth + 1);
                    if (ft.IsValueType) f.SetValue(target, v);
                }
            }
        }

        static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object uo) return map.TryGetValue(uo, out var copy) ? copy : uo;
            if (IsPlainValue(declared)) return v;
            if (declared.IsArray)
            {
                var src = (Array)v;
                Type et = declared.GetElementType();
                var arr = Array.CreateInstance(et, src.Length);
                for (int i = 0; i < src.Length; i++) arr.SetValue(CopyValue(src.GetValue(i), et, map, depth), i);
                return arr;
            }
            if (IsList(declared))
            {
                Type et = declared.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(declared);
                foreach (var e in (IList)v) list.Add(CopyValue(e, et, map, depth));
                return list;
            }
            if (depth >= MaxDepth) return declared.IsValueType ? Activator.CreateInstance(declared) : null;
            object inst = CreateInstance(declared);
            CopyFields(v, inst, declared, map, depth + 1);
            return inst;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in Fields(type))
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, depth));
        }

        static void Collect(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (var child in g.tr.children) Collect(child.go, into);
        }

        internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject root = original as GameObject ?? (original as Component)?.go;
            if (root == null)
            {
                // A copy of an Object that is neither a GameObject nor a Component is a
                // MemberwiseClone here. Its lists, arrays and [Serializable] instances therefore
                // stay shared with the original, unlike Unity's Instantiate, which copies
                // serialized data into the new instance.
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var sources = new List<GameObject>();
            Collect(root, sources);
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            foreach (var src in sources)
            {
                var dst = new GameObject(src == root ? src.name + "(Clone)" : src.name);
                dst.tag = src.tag;
                dst.layer = src.layer;
                dst.selfActive = src.selfActive;
                dst.tr.local = src.tr.local;
                dst.tr.rot = src.tr.rot;
                dst.tr.scale = src.tr.scale;
                if (src != root) dst.tr.Attach((Transform)map[src.tr.parentT]);
                map[src] = dst;
                map[src.tr] = dst.tr;
            }

            var pairs = new List<(Component, Component)>();
            foreach (var src in sources)
            {
                var dst = (GameObject)map[src];
                foreach (var c in src.components.ToArray())
                {
                    if (c is Transform) continue;
                    var nc = dst.AddComponent(c.GetType(), false);
                    map[c] = nc;
                    pairs.Add((c, nc));
                }
            }
            foreach (var (c, nc) in pairs)
            {
                CopyFields(c, nc, c.GetType(), map, 0);
                InitNulls(nc, nc.GetType(), 0);
            }

            var newRoot = (GameObject)map[root];
            if (placed)
            {
                newRoot.tr.position = position;
                newRoot.tr.rot = rotation;
            }
            return map[original];
        }
    }
}
