/*
 * Full state of one map: identity, type, viewport, weather, mission link and one list per element
 * kind. The constructor creates all nine element lists empty, so code can iterate them without
 * null checks. MapLayers is the exception: it is not created anywhere here and stays null until it
 * is assigned.
 */
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Maps;

public class MapStateRestApiContract
{
    /// <summary>
    /// Each element list starts as a new empty list, so a state built here with no elements yields
    /// empty lists rather than nulls.
    /// </summary>
    public MapStateRestApiContract()
    {
        MapArrows = new List<MapArrowRestApiContract>();
        MapDispersions = new List<MapDispersionRestApiContract>();
        MapGroups = new List<MapGroupRestApiContract>();
        MapHighlights = new List<MapHighlightRestApiContract>();
        MapImages = new List<MapImageRestApiContract>();
        MapLines = new List<MapLineRestApiContract>();
        MapShapes = new List<MapShapeRestApiContract>();
        MapSymbols = new List<MapSymbolRestApiContract>();
        MapTexts = new List<MapTextRetApiContract>();
    }

    public Guid Id { get; set; }

    /// <summary>
    /// The type of the map; it can be set when the state is built or deserialized.
    /// </summary>
    public MapType MapType { get; set; }

    public string? Name { get; set; }

    /// <summary>
    /// Viewport settings kept as a raw JSON string rather than a typed object.
    /// </summary>
    public string? ViewportPropertiesJson { get; set; }

    public WeatherInfoRestApiContract? WeatherInfo { get; set; }

    /// <summary>
    /// Non-nullable, so an unset mission id reads as Guid.Empty.
    /// </summary>
    public Guid MissionId { get; set; }

    public bool IsMapSupportingGeolocation { get; set; }

    public List<MapArrowRestApiContract> MapArrows { get; set; }

    public List<MapDispersionRestApiContract> MapDispersions { get; set; }

    public List<MapGroupRestApiContract> MapGroups { get; set; }

    public List<MapHighlightRestApiContract> MapHighlights { get; set; }

    public List<MapImageRestApiContract> MapImages { get; set; }

    public List<MapLineRestApiContract> MapLines { get; set; }

    public List<MapShapeRestApiContract> MapShapes { get; set; }

    public List<MapSymbolRestApiContract> MapSymbols { get; set; }

    public List<MapTextRetApiContract> MapTexts { get; set; }

    /// <summary>
    /// The null! initializer only silences nullable warnings; the value really is null until it is
    /// assigned.
    /// </summary>
    public ICollection<GetMapLayerStateRestApiContract> MapLayers { get; set; } = null!;
}
