/* Part of the stand-in for the Unity engine: Build, the generic builder with which the player and the
   tests lay out scenes and prefabs (stand-in only). Objects built into the scene get Awake/OnEnable at
   the start of the next Host.Frame, as after a scene load, so their fields can be set first. */
using System;
using System.Reflection;

namespace UnityEngine
{
    public static class Build
    {
        public static GameObject Prefab(string name, params Type[] components)
        {
            var go = new GameObject(name, true, false);
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }

        public static GameObject Node(string name, Transform parent, params Type[] components) =>
            Node(name, parent, Vector2.zero, new Vector2(100, 100), components);

        public static GameObject Node(string name, Transform parent, Vector2 anchoredPos, Vector2 size, params Type[] components)
        {
            var go = new GameObject(name, true, false);
            if (parent == null || parent.m_GameObject.InScene)
            {
                go.m_Loading = true;
                Runtime.s_Loading.Add(go);
            }
            if (parent == null) { go.m_InScene = true; Runtime.s_Roots.Add(go); }
            else { go.m_Transform.m_Parent = parent; parent.m_Children.Add(go.m_Transform); }
            var rt = (RectTransform)go.m_Transform;
            rt.m_AnchoredPosition = anchoredPos;
            rt.m_SizeDelta = size;
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }

        public static T Set<T>(this T target, string member, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(member, flags);
                if (f != null) { f.SetValue(target, Convert(value, f.FieldType)); return target; }
                PropertyInfo p = t.GetProperty(member, flags);
                if (p != null && p.GetSetMethod(true) != null) { p.SetValue(target, Convert(value, p.PropertyType)); return target; }
            }
            throw new MissingMemberException(target.GetType().Name, member);
        }

        static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return Enum.ToObject(type, value);
            if (type == typeof(Vector3) && value is Vector2 v2) return (Vector3)v2;
            if (type == typeof(Vector2) && value is Vector3 v3) return (Vector2)v3;
            if (type == typeof(Vector4) && value is Vector2 v4) return (Vector4)v4;
            if (type.IsArray && value is Array a)
            {
                Array r = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Convert(a.GetValue(i), type.GetElementType()), i);
                return r;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>) && value is System.Collections.IEnumerable e)
            {
                var list = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (object o in e) list.Add(Convert(o, type.GetGenericArguments()[0]));
                return list;
            }
            if (typeof(Component).IsAssignableFrom(type) && value is GameObject go) return go.GetComponent(type);
            if (type == typeof(GameObject) && value is Component c) return c.gameObject;
            if (value is IConvertible) return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
            return value;
        }
    }
}
