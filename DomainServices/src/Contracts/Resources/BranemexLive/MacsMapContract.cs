/*
 * Macs map shapes: a per-resource map with an active flag, a source-keyed map with a frozen flag,
 * list responses with a shared base url, per-sensor tone mapping and an error body.
 */
namespace Contracts.Resources.BranemexLive;

public class MacsMapContract
{
    public Guid ResourceId { get; set; }
    public string Url { get; set; }
    public bool IsActive { get; set; }
    public List<MacsMapTonemappingContract> Tonemappinglist { get; set; }
}

public class MacsBranemexMapContract
{
    public string Source { get; set; }
    public string Url { get; set; }
    public List<MacsMapTonemappingContract> Tonemappinglist { get; set; }
    public bool Frozen { get; set; } // whether "Bild anfrieren" is turned on
}

public class MacsBranemexMapsResponseContract
{
    public List<MacsBranemexMapContract> Maps { get; set; }
    public string MapBaseUrl { get; set; }
}

/// <summary>
/// Display settings for one named sensor: a color coding flag, a gamma value and a Min to Max value
/// range.
/// </summary>
public class MacsMapTonemappingContract
{
    public string Sensor { get; set; }
    public bool Colorcoding { get; set; }
    public double Gamma { get; set; }
    public double Max { get; set; }
    public double Min { get; set; }
}

public class MacsMapsErrorResponse
{
    public string Error { get; set; }
}
