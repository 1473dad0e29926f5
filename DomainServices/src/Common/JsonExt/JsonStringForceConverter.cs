/*
 * Keeps string properties that hold JSON text as real JSON on the wire. Writing emits the parsed
 * JSON, and reading turns any token that is not a string back into compact text.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Common.JsonExt
{
    /// <summary>
    /// Konvertor agresívne formatuje rovnaký json string na rovnaký výstup
    /// </summary>
    public class JsonStringForceConverter : JsonConverter<string>
    {
        public override string ReadJson(JsonReader reader, Type objectType, string existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A JSON null is read as an empty string, not as null.
            if (reader.TokenType == JsonToken.Null)
            {
                return string.Empty;
            }
            if (reader.TokenType == JsonToken.String)
            {
                return (string)reader.Value;
            }
            // Objects, arrays, numbers and booleans are loaded and rendered without whitespace, so
            // {"a": 1} is read as {"a":1}.
            var token = JToken.Load(reader);
            return token.ToString(Formatting.None);
        }

        public override void WriteJson(JsonWriter writer, string value, JsonSerializer serializer)
        {
            try
            {
                // Text that parses is written as a JSON token, so the string "42" goes out as the
                // number 42. Text that fails to parse is written as an ordinary quoted string.
                var token = JToken.Parse(value);
                serializer.Serialize(writer, token);
            }
            catch (JsonReaderException)
            {
                writer.WriteValue(value);
            }
        }
    }
}
