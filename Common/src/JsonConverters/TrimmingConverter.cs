/*
 * A Json.NET converter for strings, per CanConvert, that trims whitespace both when writing and
 * when reading; a null value read stays null.
 */
using Newtonsoft.Json;
using System;

namespace Common.JsonConverters;

public class TrimmingConverter : JsonConverter
{
    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        if (value is string s)
        {
            writer.WriteValue(s.Trim());
        }
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        return ((string)reader.Value)?.Trim();
    }

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(string);
    }
}
