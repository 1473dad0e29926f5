/*
 * Serializes TimeSpan values as JSON strings, writing the invariant constant format such as
 * "1.02:03:04" and reading them back with TimeSpan.Parse.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Common.JsonConverters
{
    public class TimeSpanJsonConverter : JsonConverter<TimeSpan>
    {

        public override TimeSpan Read(ref Utf8JsonReader reader, Type typeToConvert,
            JsonSerializerOptions options) =>

            TimeSpan.Parse(reader.GetString()!);

        public override void Write(Utf8JsonWriter writer, TimeSpan value,
            JsonSerializerOptions options) =>
            writer.WriteStringValue(value.ToString());
    }
}
