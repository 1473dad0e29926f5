/*
 * Group of map elements whose ClientId Newtonsoft.Json names Id.
 */
using Newtonsoft.Json;

namespace MiviZo.RestApi.Contracts.Maps;

public class MapGroupRestApiContract
{
    [JsonProperty(PropertyName = "Id")]
    public Guid ClientId { get; set; }

    public IEnumerable<BaseMapElementRestApiContract >? Items { get; set; }
}
