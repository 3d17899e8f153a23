// Stand-in for Unity's JsonUtility over System.Text.Json, with Unity's serializer rules: public fields and
// [SerializeField] non-public fields (not static, const, readonly or [NonSerialized]) of the object and of
// nested [Serializable] classes and structs, List<T> and arrays of those, enums as ints, engine structs
// (Vector3, Color ...) by their fields. Null strings, lists and nested objects are written as empty ones;
// fields the JSON does not name keep the values the constructor gave them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            using (var stream = new MemoryStream())
            {
                using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = prettyPrint }))
                    WriteObject(writer, obj, 0);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (type == null) throw new ArgumentNullException("type");
            JsonDocument doc;
            try { doc = JsonDocument.Parse(json, AssetFiles.JsonOptions); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                // Engine Object types are not refused here; Unity's FromJson throws an
                // ArgumentException for them.
                var obj = Create(type);
                ReadObject(doc.RootElement, obj);
                return obj;
            }
        }

        // ---- rules ----

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
            foreach (var t in chain)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (Supported(f.FieldType, true)) yield return f;
                }
        }

        static bool Supported(Type type, bool allowList)
        {
            if (type.IsPrimitive || type == typeof(string) || type.IsEnum) return type != typeof(IntPtr) && type != typeof(UIntPtr);
            if (ElementType(type) != null) return allowList && Supported(ElementType(type), false);
            if (typeof(Object).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.IsGenericType) return false;
            if (type.IsValueType && type.Assembly == typeof(Object).Assembly) return true;
            return type.IsDefined(typeof(SerializableAttribute), false);
        }

        static Type ElementType(Type type)
        {
            if (type.IsArray && type.GetArrayRank() == 1) return type.GetElementType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return type.GetGenericArguments()[0];
            return null;
        }

        static object Create(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }

        // ---- writing ----

        static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            w.WriteStartObject();
            if (depth <= MaxDepth)
                foreach (var f in Fields(obj.GetType()))
                {
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.GetValue(obj), f.FieldType, depth + 1);
                }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object value, Type type, int depth)
        {
            if (type == typeof(string)) { w.WriteStringValue((string)value ?? ""); return; }
            if (type == typeof(bool)) { w.WriteBooleanValue((bool)value); return; }
            if (type.IsEnum) { w.WriteNumberValue(System.Convert.ToInt64(value, CultureInfo.InvariantCulture)); return; }
            if (type == typeof(float)) { w.WriteNumberValue((float)value); return; }
            if (type == typeof(double)) { w.WriteNumberValue((double)value); return; }
            if (type == typeof(char)) { w.WriteNumberValue((int)(char)value); return; }
            if (type == typeof(ulong)) { w.WriteNumberValue((ulong)value); return; }
            if (type.IsPrimitive) { w.WriteNumberValue(System.Convert.ToInt64(value, CultureInfo.InvariantCulture)); return; }
            var element = ElementType(type);
            if (element != null)
            {
                w.WriteStartArray();
                if (value != null)
                    foreach (var item in (IEnumerable)value) WriteValue(w, item, element, depth);
                w.WriteEndArray();
                return;
            }
            WriteObject(w, value ?? Create(type), depth);
        }

        // ---- reading ----

        static void ReadObject(JsonElement json, object obj)
        {
            foreach (var f in Fields(obj.GetType()))
            {
                JsonElement v;
                if (!json.TryGetProperty(f.Name, out v)) continue;
                object value;
                if (TryRead(v, f.FieldType, out value)) f.SetValue(obj, value);
            }
        }

        // Values of the wrong kind are skipped, as Unity's reader does.
        static bool TryRead(JsonElement v, Type type, out object value)
        {
            value = null;
            try
            {
                switch (v.ValueKind)
                {
                    case JsonValueKind.String:
                        if (type != typeof(string)) return false;
                        value = v.GetString();
                        return true;
                    case JsonValueKind.True:
                    case JsonValueKind.False:
                        if (type != typeof(bool)) return false;
                        value = v.GetBoolean();
                        return true;
                    case JsonValueKind.Number:
                        if (type.IsEnum) { value = Enum.ToObject(type, v.GetInt64()); return true; }
                        if (type == typeof(float)) { value = v.GetSingle(); return true; }
                        if (type == typeof(double)) { value = v.GetDouble(); return true; }
                        if (type == typeof(char)) { value = (char)v.GetInt32(); return true; }
                        if (!type.IsPrimitive || type == typeof(bool)) return false;
                        long l;
                        value = System.Convert.ChangeType(v.TryGetInt64(out l) ? l : (long)v.GetDouble(), type, CultureInfo.InvariantCulture);
                        return true;
                    case JsonValueKind.Array:
                        var element = ElementType(type);
                        if (element == null) return false;
                        var items = new List<object>();
                        foreach (var e in v.EnumerateArray())
                        {
                            object item;
                            items.Add(TryRead(e, element, out item) ? item : (element.IsValueType ? Activator.CreateInstance(element) : element == typeof(string) ? "" : Create(element)));
                        }
                        if (type.IsArray)
                        {
                            var array = Array.CreateInstance(element, items.Count);
                            for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                            value = array;
                        }
                        else
                        {
                            var list = (IList)Activator.CreateInstance(type);
                            foreach (var item in items) list.Add(item);
                            value = list;
                        }
                        return true;
                    case JsonValueKind.Object:
                        if (type.IsPrimitive || type == typeof(string) || type.IsEnum || ElementType(type) != null) return false;
                        value = Create(type);
                        ReadObject(v, value);
                        return true;
                    default:
                        return false;
                }
            }
            catch (FormatException) { return false; }
            catch (OverflowException) { return false; }
            catch (InvalidOperationException) { return false; }
        }
    }
}
