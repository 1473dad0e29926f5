/*
 * Models a set of named job processors and reads and writes them as one flat JSON object whose
 * property names are the job keys, rather than nesting them under a JobProcessors property. Each
 * value becomes a JobProcessorDto, and any field other than the interval is kept in Extra so it
 * survives a read and write round trip.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiviZo.SettingsProcessor.Dto;

/// <summary>
/// The converter makes JobsDto read and write as the dictionary itself, e.g. {"A": {...}} rather
/// than {"JobProcessors": {"A": {...}}}.
/// </summary>
[JsonConverter(typeof(JobProcessorConverter))]
public class JobsDto
{
    public Dictionary<string, JobProcessorDto> JobProcessors { get; set; } = new Dictionary<string, JobProcessorDto>();
}

public class JobProcessorDto
{
    /// <summary>
    /// Defaults to 10000 ms when a job's JSON omits the field.
    /// </summary>
    public int ExecutionIntervalInMilliseconds { get; set; } = 10000;

    /// <summary>
    /// JsonExtensionData collects unmatched properties on read and writes them back out on write.
    /// </summary>
    [JsonExtensionData] public Dictionary<string, JToken> Extra { get; set; } = new Dictionary<string, JToken>();
};

public class JobProcessorConverter : JsonConverter
{
    public override bool CanConvert(Type objectType) => objectType == typeof(JobsDto);

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        // Any token other than an object, including a JSON null, returns the existing value
        // unchanged.
        if (reader.TokenType != JsonToken.StartObject)
            return existingValue;

        var jsonObject = JObject.Load(reader);
        var result = new JobsDto();

        foreach (var property in jsonObject.Properties())
        {
            // ToObject with the same serializer keeps the interval default and the extension-data
            // handling of JobProcessorDto.
            var jobProcessor = property.Value.ToObject<JobProcessorDto>(serializer);
            result.JobProcessors.Add(property.Name, jobProcessor);
        }

        return result;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        // A null value, or one that is not a JobsDto, still writes an empty object {}.
        var jobProcessors = (value as JobsDto)?.JobProcessors;

        writer.WriteStartObject();

        if (jobProcessors != null)
        {
            foreach (var kvp in jobProcessors)
            {
                writer.WritePropertyName(kvp.Key);
                serializer.Serialize(writer, kvp.Value);
            }
        }

        writer.WriteEndObject();
    }
}
