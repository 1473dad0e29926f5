/*
 * Map layer data contracts: Resources is serialized as "jsonData" and holds a raw string, and the
 * resource contract names a resource whose points, lines and polygons all start out enabled.
 */
using Newtonsoft.Json;

namespace DomainServices.Services.Maps;

public class DjiLayerJsonDataContract
{
  [JsonProperty("jsonData")]
  public string Resources { get; set; }
}

public class DjiLayerResourceContract
{
  public bool Points { get; set; } = true;

  public bool Lines { get; set; } = true;

  public bool Polygons { get; set; } = true;

  public string Name { get; set; }

  public Guid ResourceId { get; set; }
}
