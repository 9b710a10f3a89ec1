/* Part of the stand-in for the Unity engine: Instantiate's deep copy of a hierarchy. Serialized fields
   (Unity's rules) are copied onto freshly constructed components; references into the copied
   hierarchy are re-pointed to the copies; assets and outside objects are shared. The stand-in's own
   components copy every field not marked [NonSerialized]. */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Clone
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly s_Engine = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, bool noParent)
        {
            if (ReferenceEquals(original, null) || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
            if (src == null) return original.CloneAsset();

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(src.m_Transform, map);
            copy.m_Name = src.m_Name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);

            Transform s = src.m_Transform, t = copy.m_Transform;
            if (noParent || parent == null)
            {
                copy.m_InScene = true;
                Runtime.s_Roots.Add(copy);
                if (s.m_Parent != null) PlaceInWorld(s, t);
            }
            else
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
                if (worldSpace) PlaceInWorld(s, t);
            }
            Runtime.Refresh(copy);
            return map[original];
        }

        static void PlaceInWorld(Transform s, Transform t)
        {
            Vector3 scale = s.lossyScale, ps = t.m_Parent != null ? t.m_Parent.lossyScale : Vector3.one;
            t.position = s.position;
            t.eulerAngles = s.eulerAngles;
            t.m_LocalScale = new Vector3(ps.x == 0 ? scale.x : scale.x / ps.x, ps.y == 0 ? scale.y : scale.y / ps.y, ps.z == 0 ? scale.z : scale.z / ps.z);
        }

        static GameObject CopyTree(Transform src, Dictionary<Object, Object> map)
        {
            GameObject sg = src.m_GameObject;
            var go = new GameObject(sg.m_Name, src is RectTransform, false) { m_ActiveSelf = sg.m_ActiveSelf, tag = sg.tag, layer = sg.layer };
            map[sg] = go;
            map[src] = go.m_Transform;
            foreach (Component c in sg.m_Components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = go;
                go.m_Components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.m_Children)
            {
                Transform ct = CopyTree(child, map).m_Transform;
                ct.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(ct);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                bool engine = t.Assembly == s_Engine;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
                    if (!engine && !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    if (!engine && !IsSerializable(f.FieldType)) continue;
                    object v = f.GetValue(src);
                    if (v == null && !engine) v = DefaultFor(f.FieldType, depth);
                    else v = CopyValue(v, map, depth);
                    f.SetValue(dst, v);
                }
            }
        }

        // Unity's rule for a serialized field's declared type.
        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) { Type e = t.GetGenericArguments()[0]; return !e.IsArray && !IsList(e) && IsSerializable(e); }
            if (t.IsValueType && t.Assembly == s_Engine) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.Assembly == typeof(object).Assembly) return false;
            return t.IsSerializable;
        }
        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        // What Unity's deserialization leaves in a serialized field that held null.
        static object DefaultFor(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (IsList(t)) return Activator.CreateInstance(t);
            if (!typeof(Object).IsAssignableFrom(t) && !t.IsValueType && depth < 7) return New(t);
            return null;
        }
        static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
            if (v is Array a)
            {
                if (a.Rank != 1) return v;
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return r;
            }
            if (IsList(t))
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) r.Add(CopyValue(e, map, depth));
                return r;
            }
            if (t.IsValueType && t.Assembly == s_Engine) return v;
            // Past ten levels of nesting, a plain object is shared with the original instead of
            // copied, whereas Unity does not serialize beyond its depth limit of ten.
            if (!t.IsSerializable || t.Assembly == typeof(object).Assembly || depth >= 10) return v;
            object copy = New(t);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}
