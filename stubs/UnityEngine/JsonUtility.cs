/* Part of the stand-in for the Unity engine: JsonUtility over serializable fields (Unity's rules:
   public or [SerializeField], not static/readonly/[NonSerialized], serializable field types). Bad
   input, "" included, throws ArgumentException. */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            Type t = obj.GetType();
            // An array or list passed at the top level throws ArgumentException in this stub,
            // unlike Unity, whose ToJson gives "{}" for it.
            if (t.IsPrimitive || t == typeof(string) || t.IsArray || obj is IList) throw new ArgumentException("JsonUtility.ToJson does not support engine types or arrays at the top level.");
            var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                WriteObject(w, obj, 0);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (type.IsPrimitive || type == typeof(string) || type.IsArray || type.IsAbstract || typeof(Object).IsAssignableFrom(type))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            object obj = New(type);
            FromJsonOverwrite(json, obj);
            return obj;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrWhiteSpace(json)) throw new ArgumentException("JSON parse error: The document is empty.");
            JsonDocument doc;
            try { doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true }); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                Fill(objectToOverwrite, doc.RootElement, 0);
            }
        }

        static object New(Type t) => t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && t != typeof(Object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) chain.Insert(0, t);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Clone.IsSerializable(f.FieldType))
                        yield return f;
        }

        // ---- reading
        static void Fill(object obj, JsonElement e, int depth)
        {
            Type type = obj.GetType();
            IEnumerable<FieldInfo> fields = type.IsValueType && type.Assembly == typeof(Object).Assembly
                ? type.GetFields(BindingFlags.Instance | BindingFlags.Public) : SerializedFields(type);
            foreach (FieldInfo f in fields)
                if (e.TryGetProperty(f.Name, out JsonElement v)) f.SetValue(obj, Read(v, f.FieldType, f.GetValue(obj), depth));
        }
        static float Num(JsonElement e, string name) => e.TryGetProperty(name, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : 0;

        static object Read(JsonElement v, Type t, object existing, int depth)
        {
            try
            {
                if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : existing;
                if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True ? true : v.ValueKind == JsonValueKind.False ? false : existing;
                if (t.IsEnum)
                {
                    if (v.ValueKind == JsonValueKind.Number) return Enum.ToObject(t, v.GetInt64());
                    if (v.ValueKind == JsonValueKind.String && Enum.TryParse(t, v.GetString(), out object ev)) return ev;
                    return existing;
                }
                if (t.IsPrimitive) return v.ValueKind == JsonValueKind.Number ? Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture) : existing;
                if (typeof(Object).IsAssignableFrom(t)) return existing;
                if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    if (v.ValueKind != JsonValueKind.Array) return existing;
                    Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    var items = new List<object>();
                    foreach (JsonElement item in v.EnumerateArray()) items.Add(Read(item, et, et.IsValueType ? Activator.CreateInstance(et) : null, depth));
                    if (t.IsArray)
                    {
                        Array a = Array.CreateInstance(et, items.Count);
                        for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                        return a;
                    }
                    var list = (IList)Activator.CreateInstance(t);
                    foreach (object o in items) list.Add(o);
                    return list;
                }
                if (v.ValueKind != JsonValueKind.Object || depth > 10) return existing;
                if (t == typeof(Rect)) return new Rect(Num(v, "x"), Num(v, "y"), Num(v, "width"), Num(v, "height"));
                object obj = New(t);
                Fill(obj, v, depth + 1);
                return obj;
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is InvalidOperationException)
            {
                return existing;
            }
        }

        // ---- writing
        static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            w.WriteStartObject();
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                w.WritePropertyName(f.Name);
                WriteValue(w, f.GetValue(obj), f.FieldType, depth);
            }
            w.WriteEndObject();
        }
        static void WriteValue(Utf8JsonWriter w, object v, Type t, int depth)
        {
            if (t == typeof(string)) { w.WriteStringValue((string)v ?? ""); return; }
            if (t == typeof(bool)) { w.WriteBooleanValue((bool)v); return; }
            if (t.IsEnum) { w.WriteNumberValue(Convert.ToInt64(v)); return; }
            if (t == typeof(float)) { w.WriteRawValue(((float)v).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (t == typeof(double)) { w.WriteRawValue(((double)v).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (t.IsPrimitive) { w.WriteRawValue(Convert.ToString(v, CultureInfo.InvariantCulture)); return; }
            if (typeof(Object).IsAssignableFrom(t))
            {
                w.WriteStartObject();
                w.WriteNumber("instanceID", v is Object o && o ? o.GetInstanceID() : 0);
                w.WriteEndObject();
                return;
            }
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                w.WriteStartArray();
                if (v != null) foreach (object item in (IEnumerable)v) WriteValue(w, item, et, depth);
                w.WriteEndArray();
                return;
            }
            if (t == typeof(Rect))
            {
                var r = (Rect)v;
                w.WriteStartObject();
                w.WriteNumber("x", r.x); w.WriteNumber("y", r.y); w.WriteNumber("width", r.width); w.WriteNumber("height", r.height);
                w.WriteEndObject();
                return;
            }
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly)
            {
                w.WriteStartObject();
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public)) { w.WritePropertyName(f.Name); WriteValue(w, f.GetValue(v), f.FieldType, depth); }
                w.WriteEndObject();
                return;
            }
            if (depth > 10) { w.WriteStartObject(); w.WriteEndObject(); return; }
            WriteObject(w, v ?? New(t), depth + 1);
        }
    }
}
