// Stand-in for the rest of the engine that src uses: JsonUtility (real work, handed to
// System.Text.Json), UnityEngine.XR device info, the UnityEngine.SceneManagement scene loader,
// UnityEngine.Assertions and UnityEngine.Serialization. Own code, written from the project's
// callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    /// <summary>
    /// JSON with Unity's serialization rules: the public and [SerializeField] fields of plain
    /// [Serializable] classes and structs (base class fields first), nested [Serializable] objects,
    /// arrays and lists of them, enums as numbers, the engine's structs (Vector3, Quaternion,
    /// Color...) as their fields, engine objects as {"instanceID":n}. FromJson starts from a new
    /// object, so absent fields keep their defaults.
    /// </summary>
    public static class JsonUtility
    {
        /// <summary>Nested serialized objects deeper than this are left out, as Unity does.</summary>
        private const int MaxDepth = 10;

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return string.Empty;
            }
            var options = new JsonWriterOptions
            {
                Indented = prettyPrint,
                IndentSize = 4,
                NewLine = "\n",
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            };
            using (var stream = new MemoryStream())
            {
                using (var writer = new Utf8JsonWriter(stream, options))
                {
                    WriteObject(writer, obj, 0);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>Null gives the default; an empty text is a parse error, as any other non-JSON.</summary>
        public static T FromJson<T>(string json)
        {
            if (json == null)
            {
                return default(T);
            }
            var type = typeof(T);
            if (typeof(Object).IsAssignableFrom(type))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + "'.");
            }
            JsonNode node;
            try
            {
                node = JsonNode.Parse(json, null, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            }
            catch (JsonException exception)
            {
                throw new ArgumentException("JSON parse error: " + exception.Message, exception);
            }
            if (!(node is JsonObject jsonObject))
            {
                throw new ArgumentException("JSON must represent an object type.");
            }
            var result = CreateInstance(type);
            ReadObject(jsonObject, result, 0);
            return (T)result;
        }

        private static void WriteObject(Utf8JsonWriter writer, object obj, int depth)
        {
            (obj as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            writer.WriteStartObject();
            foreach (var field in FieldsOf(obj.GetType()))
            {
                if (!IsSupported(field.FieldType, true) || (HoldsNested(field.FieldType) && depth + 1 > MaxDepth))
                {
                    continue;
                }
                writer.WritePropertyName(FieldName(field));
                WriteValue(writer, field.FieldType, field.GetValue(obj), depth + 1);
            }
            writer.WriteEndObject();
        }

        private static void WriteValue(Utf8JsonWriter writer, Type type, object value, int depth)
        {
            if (type == typeof(string))
            {
                writer.WriteStringValue((string)value ?? string.Empty);
            }
            else if (type == typeof(bool))
            {
                writer.WriteBooleanValue((bool)value);
            }
            else if (type == typeof(float) || type == typeof(double))
            {
                var number = Convert.ToDouble(value);
                if (double.IsNaN(number) || double.IsInfinity(number))
                {
                    writer.WriteStringValue(number.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                else if (type == typeof(float))
                {
                    writer.WriteNumberValue((float)value);
                }
                else
                {
                    writer.WriteNumberValue(number);
                }
            }
            else if (type == typeof(ulong))
            {
                writer.WriteNumberValue((ulong)value);
            }
            else if (type == typeof(char))
            {
                writer.WriteNumberValue((char)value);
            }
            else if (type.IsPrimitive || type.IsEnum)
            {
                writer.WriteNumberValue(Convert.ToInt64(value));
            }
            else if (typeof(Object).IsAssignableFrom(type))
            {
                var unityObject = value as Object;
                writer.WriteStartObject();
                writer.WriteNumber("instanceID", unityObject == null ? 0 : unityObject.GetInstanceID());
                writer.WriteEndObject();
            }
            else if (ElementType(type) != null)
            {
                writer.WriteStartArray();
                if (value != null)
                {
                    foreach (var item in (IEnumerable)value)
                    {
                        WriteValue(writer, ElementType(type), item, depth);
                    }
                }
                writer.WriteEndArray();
            }
            else
            {
                WriteObject(writer, value ?? CreateInstance(type), depth);
            }
        }

        private static void ReadObject(JsonObject json, object target, int depth)
        {
            foreach (var field in FieldsOf(target.GetType()))
            {
                if (!IsSupported(field.FieldType, true) || (HoldsNested(field.FieldType) && depth + 1 > MaxDepth))
                {
                    continue;
                }
                if (json.TryGetPropertyValue(FieldName(field), out var node)
                    && TryRead(node, field.FieldType, field.GetValue(target), depth + 1, out var value))
                {
                    field.SetValue(target, value);
                }
            }
            (target as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }

        /// <summary>Converts a JSON value to the field's type; false leaves the field as it was.</summary>
        private static bool TryRead(JsonNode node, Type type, object current, int depth, out object value)
        {
            value = null;
            if (node == null || typeof(Object).IsAssignableFrom(type))
            {
                return false;
            }
            if (ElementType(type) != null)
            {
                if (!(node is JsonArray array))
                {
                    return false;
                }
                var elementType = ElementType(type);
                var items = Array.CreateInstance(elementType, array.Count);
                for (int i = 0; i < array.Count; ++i)
                {
                    if (TryRead(array[i], elementType, null, depth, out var item))
                    {
                        items.SetValue(item, i);
                    }
                    else if (!elementType.IsValueType && elementType != typeof(string))
                    {
                        items.SetValue(CreateInstance(elementType), i);
                    }
                }
                if (type.IsArray)
                {
                    value = items;
                }
                else
                {
                    var list = (IList)Activator.CreateInstance(type);
                    foreach (var item in items)
                    {
                        list.Add(item);
                    }
                    value = list;
                }
                return true;
            }
            if (IsNested(type))
            {
                if (!(node is JsonObject jsonObject))
                {
                    return false;
                }
                var target = current ?? CreateInstance(type);
                ReadObject(jsonObject, target, depth);
                value = target;
                return true;
            }
            if (!(node is JsonValue scalar))
            {
                return false;
            }
            var kind = scalar.GetValueKind();
            if (type == typeof(string))
            {
                value = kind == JsonValueKind.String ? scalar.GetValue<string>() : scalar.ToJsonString();
                return true;
            }
            if (type == typeof(bool))
            {
                if (kind == JsonValueKind.True || kind == JsonValueKind.False)
                {
                    value = kind == JsonValueKind.True;
                    return true;
                }
                if (kind == JsonValueKind.Number)
                {
                    value = scalar.GetValue<double>() != 0d;
                    return true;
                }
                return false;
            }
            if (type.IsEnum)
            {
                if (kind == JsonValueKind.String)
                {
                    if (Enum.TryParse(type, scalar.GetValue<string>(), false, out var parsed))
                    {
                        value = parsed;
                        return true;
                    }
                    return false;
                }
                if (kind == JsonValueKind.Number && TryNumber(scalar, out var enumNumber))
                {
                    value = Enum.ToObject(type, (long)enumNumber);
                    return true;
                }
                return false;
            }
            if (type == typeof(char) && kind == JsonValueKind.String)
            {
                var text = scalar.GetValue<string>();
                if (text.Length == 1)
                {
                    value = text[0];
                    return true;
                }
                return false;
            }
            if (!type.IsPrimitive || !TryNumber(scalar, out var number))
            {
                return false;
            }
            try
            {
                if (type == typeof(float))
                {
                    value = (float)number;
                }
                else if (type == typeof(double))
                {
                    value = number;
                }
                else if (type == typeof(ulong) && scalar.TryGetValue<ulong>(out var big))
                {
                    value = big;
                }
                else if (type == typeof(char))
                {
                    value = checked((char)Math.Truncate(number));
                }
                else if (scalar.TryGetValue<long>(out var whole))
                {
                    value = Convert.ChangeType(whole, type);
                }
                else
                {
                    value = Convert.ChangeType(Math.Truncate(number), type);
                }
                return true;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        /// <summary>A JSON number, or one of the strings that non-finite floats are written as.</summary>
        private static bool TryNumber(JsonValue scalar, out double number)
        {
            switch (scalar.GetValueKind())
            {
                case JsonValueKind.Number:
                    number = scalar.GetValue<double>();
                    return true;
                case JsonValueKind.String:
                    return double.TryParse(scalar.GetValue<string>(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number);
                default:
                    number = 0d;
                    return false;
            }
        }

        /// <summary>The engine's own structs (Vector3, Quaternion, Color, Rect...).</summary>
        private static bool IsEngineStruct(Type type)
        {
            return type.IsValueType && !type.IsEnum && !type.IsPrimitive && type.Namespace == "UnityEngine";
        }

        /// <summary>A type written as a JSON object of its fields.</summary>
        private static bool IsNested(Type type)
        {
            if (IsEngineStruct(type))
            {
                return true;
            }
            return !type.IsPrimitive && !type.IsEnum && type != typeof(string)
                && !type.IsAbstract && !type.IsInterface && !type.ContainsGenericParameters
                && !typeof(Object).IsAssignableFrom(type)
                && ElementType(type) == null
                && type.IsDefined(typeof(SerializableAttribute), false)
                && type.Assembly != typeof(object).Assembly
                && !(type.Namespace ?? string.Empty).StartsWith("System", StringComparison.Ordinal);
        }

        /// <summary>A nested object, or a collection of them: these count towards the depth limit.</summary>
        private static bool HoldsNested(Type type)
        {
            return IsNested(type) || (ElementType(type) != null && IsNested(ElementType(type)));
        }

        /// <summary>The element type of T[] or List&lt;T&gt;, else null.</summary>
        private static Type ElementType(Type type)
        {
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                return type.GetElementType();
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return type.GetGenericArguments()[0];
            }
            return null;
        }

        /// <summary>Unity serializes these field types; a collection may not hold a collection.</summary>
        private static bool IsSupported(Type type, bool allowCollection)
        {
            if ((type.IsPrimitive && type != typeof(IntPtr) && type != typeof(UIntPtr)) || type.IsEnum || type == typeof(string))
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            var elementType = ElementType(type);
            if (elementType != null)
            {
                return allowCollection && IsSupported(elementType, false);
            }
            return IsNested(type);
        }

        /// <summary>The serialized fields, base class first; an engine struct's fields all count.</summary>
        private static IEnumerable<FieldInfo> FieldsOf(Type type)
        {
            if (IsEngineStruct(type))
            {
                return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return SerializationRules.SerializedFields(type)
                .GroupBy(f => f.DeclaringType)
                .Reverse()
                .SelectMany(g => g);
        }

        /// <summary>The field's name; an engine struct's m_Width is written as width.</summary>
        private static string FieldName(FieldInfo field)
        {
            var name = field.Name;
            if (IsEngineStruct(field.DeclaringType) && name.StartsWith("m_", StringComparison.Ordinal) && name.Length > 2)
            {
                name = char.ToLowerInvariant(name[2]) + name.Substring(3);
            }
            return name;
        }

        /// <summary>A new object with its field initialisers, or an empty one without a parameterless constructor.</summary>
        private static object CreateInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}

namespace UnityEngine.XR
{
    /// <summary>The headset: none unless a test or the player says otherwise.</summary>
    public static class XRDevice
    {
        public static bool isPresent { get; set; }

        public static string model { get; set; } = string.Empty;
    }

    /// <summary>The loaded XR device: none ("") unless a test or the player says otherwise.</summary>
    public static class XRSettings
    {
        public static string loadedDeviceName { get; set; } = string.Empty;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    /// <summary>
    /// The scene loader. Scenes aren't files here: a scene is a builder registered under its name
    /// (the player registers them), which creates the scene's objects.
    /// </summary>
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders_ = new Dictionary<string, Action>();

        /// <summary>Registers (or replaces) the builder of the scene of that name.</summary>
        public static void Register(string sceneName, Action build)
        {
            builders_[sceneName] = build;
        }

        /// <summary>
        /// Loads at once: Single (the default) first empties the world (PlayerLoop.Reset, keeping
        /// nothing), then the builder creates the objects, then they get Awake and OnEnable. A
        /// name without a builder logs an error and changes nothing.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (sceneName == null || !builders_.TryGetValue(sceneName, out var build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered with SceneManager.Register.");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                PlayerLoop.Reset();
            }
            PlayerLoop.Loading = true;
            SceneFiller.Clear();
            try
            {
                build();
                SceneFiller.Fill();
            }
            catch
            {
                PlayerLoop.Loading = false;
                throw;
            }
            PlayerLoop.AwakenScene();
        }
    }
}

namespace UnityEngine.Assertions
{
    /// <summary>src only imports this namespace; its Assert calls are gone.</summary>
    public class AssertionException : Exception
    {
    }
}

namespace UnityEngine.Serialization
{
    /// <summary>src only imports this namespace; no field carries the attribute any more.</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
    }
}
