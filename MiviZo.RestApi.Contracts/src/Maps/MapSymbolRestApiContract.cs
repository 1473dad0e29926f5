using System.ComponentModel.DataAnnotations;
using DomainModel.Enums;

namespace MiviZo.RestApi.Contracts.Maps;

/// <summary>
/// Symbol placed on a map.
/// </summary>
public class MapSymbolRestApiContract : BaseMapElementRestApiContract
{
    [Required]
    public SymbolRendererEnum SymbolRendererEnum { get; set; }

    /// <summary>
    /// Declared as object, so its JSON type depends on the renderer and the deserializer.
    /// </summary>
    [Required]
    public object SymbolId { get; set; } = null!;

    public double Angle { get; set; }

    public string? Name { get; set; }

    public MapActiveSymbolAdditionalDataRestApiContract? Label { get; set; }

    [Required]
    public double[] Vertices { get; set; } = null!;

    public double[]? Coordinates { get; set; }

    /// <summary>
    /// Container to bind information about the symbol is "symbol from branemex live" for multi-map server logic.
    /// </summary>
    public bool IsSymbolFromBraneMexLive { get; set; }
}
