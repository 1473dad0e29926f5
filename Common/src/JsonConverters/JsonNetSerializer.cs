// Stand-in for JsonNetSerializer of RestSharp.Serializers.NewtonsoftJson 106.x (the package is served here
// only at 108, which does not fit RestSharp 106): a RestSharp serializer that reads and writes JSON with Newtonsoft.
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serialization;

namespace Common.JsonConverters;

public class JsonNetSerializer : IRestSerializer
{
    public string[] SupportedContentTypes { get; } = { "application/json", "text/json", "text/x-json", "text/javascript", "*+json" };

    public string ContentType { get; set; } = "application/json";

    public DataFormat DataFormat { get; } = DataFormat.Json;

    public string Serialize(object obj) => JsonConvert.SerializeObject(obj);

    public string Serialize(Parameter parameter) => JsonConvert.SerializeObject(parameter.Value);

    public T Deserialize<T>(IRestResponse response) => JsonConvert.DeserializeObject<T>(response.Content);
}
