// Stand-in for Unity's UnityEngine.JsonUtility (engine): called members only.
using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    // Unity's rules: public and [SerializeField] instance fields (never properties), nested
    // [Serializable] classes and structs (a null one is written as a default instance), arrays and
    // List<T>, enums as numbers, null strings as "". Dictionaries, nullables, BCL structs and
    // references to engine objects are not serialized.
    public static class JsonUtility
    {
        private const int MaxDepth = 10;

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var buffer = new ArrayBufferWriter<byte>();
            var options = new JsonWriterOptions { Indented = prettyPrint, IndentSize = 4, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (var writer = new Utf8JsonWriter(buffer, options))
            {
                // Engine objects are written field by field here. Unity instead throws
                // ArgumentException when obj derives from Object but is neither a MonoBehaviour
                // nor a ScriptableObject.
                WriteObject(writer, obj, obj.GetType(), 0);
            }
            return Encoding.UTF8.GetString(buffer.WrittenSpan);
        }

        public static T FromJson<T>(string json) => FromJson(json, typeof(T)) is T result ? result : default;

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            JsonDocument document;
            try
            {
                document = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            }
            catch (JsonException exception)
            {
                throw new ArgumentException("JSON parse error: " + exception.Message, exception);
            }
            using (document)
            {
                JsonElement root = document.RootElement;
                if (root.ValueKind == JsonValueKind.Null) return null;
                if (root.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                // The target type is not checked here. Unity throws ArgumentException before
                // parsing when the type is abstract or derives from Object. This stub parses first
                // and then goes on to NewInstance.
                return Read(root, type, null);
            }
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new Stack<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) chain.Push(t);
            foreach (Type t in chain)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsDefined(typeof(NonSerializedAttribute)) && !field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                        && IsSerializable(field.FieldType))
                    {
                        yield return field;
                    }
                }
            }
        }

        private static Type ElementType(Type type)
        {
            if (type.IsArray) return type.GetArrayRank() == 1 ? type.GetElementType() : null;
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
        }

        private static bool IsSerializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string)) return true;
            Type element = ElementType(type);
            if (element != null) return ElementType(element) == null && IsSerializable(element);
            return type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly
                && !type.IsAbstract && !type.ContainsGenericParameters && !typeof(Object).IsAssignableFrom(type);
        }

        private static object NewInstance(Type type)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            return constructor != null ? constructor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        private static void WriteObject(Utf8JsonWriter writer, object obj, Type type, int depth)
        {
            writer.WriteStartObject();
            if (depth <= MaxDepth)
            {
                foreach (FieldInfo field in Fields(type))
                {
                    writer.WritePropertyName(field.Name);
                    WriteValue(writer, field.GetValue(obj), field.FieldType, depth + 1);
                }
            }
            writer.WriteEndObject();
        }

        private static void WriteValue(Utf8JsonWriter writer, object value, Type type, int depth)
        {
            Type element = ElementType(type);
            if (type == typeof(string)) writer.WriteStringValue((string)value ?? "");
            else if (type == typeof(bool)) writer.WriteBooleanValue((bool)value);
            else if (type == typeof(float) || type == typeof(double)) writer.WriteRawValue(Real(value), true);
            else if (type.IsEnum || type == typeof(char)) writer.WriteNumberValue(Convert.ToInt64(value));
            else if (type.IsPrimitive) writer.WriteRawValue(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
            else if (element != null)
            {
                writer.WriteStartArray();
                foreach (object item in (IEnumerable)value ?? Array.Empty<object>()) WriteValue(writer, item, element, depth);
                writer.WriteEndArray();
            }
            else WriteObject(writer, value ?? (depth <= MaxDepth ? NewInstance(type) : null), type, depth);
        }

        // Whole numbers keep a ".0" as Unity writes them.
        private static string Real(object value)
        {
            string text = value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : ((double)value).ToString("R", CultureInfo.InvariantCulture);
            return text.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0 ? text + ".0" : text;
        }

        // A value of the wrong JSON kind leaves the field as it was.
        private static object Read(JsonElement json, Type type, object current)
        {
            Type element = ElementType(type);
            switch (json.ValueKind)
            {
                case JsonValueKind.String when type == typeof(string):
                    return json.GetString();
                case JsonValueKind.True or JsonValueKind.False when type == typeof(bool):
                    return json.GetBoolean();
                case JsonValueKind.Number when type == typeof(float) || type == typeof(double):
                    return Convert.ChangeType(json.GetDouble(), type, CultureInfo.InvariantCulture);
                case JsonValueKind.Number when type.IsEnum || type.IsPrimitive:
                    long number = json.TryGetInt64(out long whole) ? whole : (long)json.GetDouble();
                    return type.IsEnum ? Enum.ToObject(type, number) : Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
                case JsonValueKind.Array when element != null:
                    var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                    object empty = element.IsValueType ? Activator.CreateInstance(element) : null;
                    foreach (JsonElement item in json.EnumerateArray()) list.Add(Read(item, element, empty));
                    if (!type.IsArray) return list;
                    Array array = Array.CreateInstance(element, list.Count);
                    list.CopyTo(array, 0);
                    return array;
                case JsonValueKind.Object when element == null && !type.IsPrimitive && !type.IsEnum && type != typeof(string):
                    object target = current ?? NewInstance(type);
                    foreach (FieldInfo field in Fields(type))
                    {
                        if (json.TryGetProperty(field.Name, out JsonElement value)) field.SetValue(target, Read(value, field.FieldType, field.GetValue(target)));
                    }
                    return target;
                default:
                    return current;
            }
        }
    }
}
