/*
 * DeserializeObject parses the text into a JsonDocument and walks it with Read, building
 * JsonObject, JsonArray and plain values. SerializeObject walks a value with Write, which calls
 * itself for each dictionary entry, list item, field and property. Write tests the value's kind in
 * a fixed order, and that order decides the JSON produced: strings before enumerables, enums
 * before primitives, dictionaries before other enumerables.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace SimpleJson
{
    /// <summary>
    /// The reader and writer of the project's SimpleJson copy (JsonArray, JsonObject, IJsonSerializerStrategy), on
    /// System.Text.Json: a JSON object reads as a JsonObject, an array as a JsonArray, a number as long or double;
    /// an object of any other class is written by its public fields and its public get-and-set properties.
    /// </summary>
    public static class SimpleJson
    {
        /// <summary>
        /// The writer's using block ends, flushing it, before the stream's bytes are read; reading
        /// inside that block could miss buffered output.
        /// </summary>
        public static string SerializeObject(object json)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new Utf8JsonWriter(stream))
                {
                    Write(writer, json);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Parse throws on invalid JSON; Read copies every value out, so the result outlives the
        /// disposed document.
        /// </summary>
        public static object DeserializeObject(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return Read(document.RootElement);
            }
        }

        static object Read(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JsonObject();
                    // A repeated property name overwrites the earlier value through the indexer,
                    // so the last one wins.
                    foreach (JsonProperty property in element.EnumerateObject())
                        obj[property.Name] = Read(property.Value);
                    return obj;
                case JsonValueKind.Array:
                    var array = new JsonArray();
                    foreach (JsonElement item in element.EnumerateArray())
                        array.Add(Read(item));
                    return array;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long number;
                    // Whole numbers that fit in a long come back as long, so 42 gives 42L while
                    // 1.5 or a number beyond the long range gives a double.
                    if (element.TryGetInt64(out number))
                        return number;
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                // JSON null and any other kind read as null.
                default:
                    return null;
            }
        }

        static void Write(Utf8JsonWriter writer, object value)
        {
            // String is tested before IEnumerable, because a string would otherwise be written as
            // an array of characters; an enum goes out as its number, so GamePlayMode.JACKPOT
            // writes 4.
            if (value == null)
                writer.WriteNullValue();
            else if (value is string || value is char)
                writer.WriteStringValue(value.ToString());
            else if (value is bool)
                writer.WriteBooleanValue((bool)value);
            else if (value is Enum)
                writer.WriteRawValue(Convert.ToDecimal(value).ToString(CultureInfo.InvariantCulture));
            else if (value is float)
                writer.WriteRawValue(((float)value).ToString("R", CultureInfo.InvariantCulture));
            else if (value is double)
                writer.WriteRawValue(((double)value).ToString("R", CultureInfo.InvariantCulture));
            else if (value.GetType().IsPrimitive || value is decimal)
                writer.WriteRawValue(Convert.ToString(value, CultureInfo.InvariantCulture));
            else if (value is IDictionary)
            {
                writer.WriteStartObject();
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    // Keys are written through ToString, so an int key 5 becomes the name "5".
                    writer.WritePropertyName(entry.Key.ToString());
                    Write(writer, entry.Value);
                }
                writer.WriteEndObject();
            }
            else if (value is IEnumerable)
            {
                // Lists, arrays and JsonArray reach here, since dictionaries were caught first.
                writer.WriteStartArray();
                foreach (object item in (IEnumerable)value)
                    Write(writer, item);
                writer.WriteEndArray();
            }
            else
            {
                writer.WriteStartObject();
                // Any other object becomes a JSON object of its public instance fields, then its
                // properties.
                foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    writer.WritePropertyName(field.Name);
                    Write(writer, field.GetValue(value));
                }
                foreach (PropertyInfo property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    // Read-only, write-only and indexer properties are skipped.
                    if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0)
                        continue;
                    writer.WritePropertyName(property.Name);
                    Write(writer, property.GetValue(value, null));
                }
                writer.WriteEndObject();
            }
        }
    }
}
