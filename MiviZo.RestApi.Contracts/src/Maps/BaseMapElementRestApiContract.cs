/*
 * Common base for map elements; Newtonsoft.Json writes and reads ClientId under the JSON name Id.
 */
using Newtonsoft.Json;

namespace MiviZo.RestApi.Contracts.Maps;

public class BaseMapElementRestApiContract
{
    [JsonProperty(PropertyName = "Id")]
    public Guid ClientId { get; set; }
}
