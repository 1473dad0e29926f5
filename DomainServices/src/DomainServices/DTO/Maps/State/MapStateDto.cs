using DomainModel.Entitites.Maps;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Maps.State;

namespace DomainServices.Dto.Maps.State;

/// <summary>
/// Represents internal data transfer object (DTO) for the map state.
/// </summary>
internal class MapStateDto
{
    #region CONSTRUCTORS
    /// <summary>
    /// Initializes a new instance of the <see cref="MapStateDto"/> class.
    /// </summary>
    public MapStateDto()
    {
        // Empty lists let ToContract and DeepCopy enumerate without null checks on a state built
        // without a map.
        LinkedMaps = new List<MapLinkedMapStateDto>();
        MapElements = new List<MapElementStateDto>();
        MapLayers = new List<MapLayerStateDto>();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MapStateDto"/> class.
    /// </summary>
    /// <param name="map">The map.</param>
    /// <exception cref="ArgumentNullException"><paramref name="map"/> is null.</exception>
    public MapStateDto(Map map)
    {
        if (map is null)
        {
            throw new ArgumentNullException(nameof(map));
        }

        Id = map.Id;
        Name = map.Name;
        ViewportPropertiesJson = map.ViewportPropertiesJson;
        WeatherInfoJson = map.WeatherInfoJson;
        MissionId = map.MissionId;
        MapType = map.MapType;
        IsMapSupportingGeolocation = map.IsMapSupportingGeolocation;
        // These navigation collections are read here. A null collection throws
        // ArgumentNullException from Select. Each child constructor throws on a null item.
        LinkedMaps = map.LinksToMaps.Select(m => new MapLinkedMapStateDto(m)).ToList();
        MapElements = map.MapElements.Select(e => new MapElementStateDto(e)).ToList();
        MapLayers = map.MapLayers.Select(l => new MapLayerStateDto(l)).ToList();
    }
    #endregion
    #region PUBLIC PROPERTIES
    /// <summary>
    /// Gets or sets the map identifier.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Gets or sets the type of the map.
    /// </summary>
    public MapType MapType { get; set; }

    /// <summary>
    /// Gets or sets the map name.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the viewport properties json.
    /// </summary>
    public string ViewportPropertiesJson { get; set; }

    /// <summary>
    /// Gets or sets the weather info json.
    /// </summary>
    public string WeatherInfoJson { get; set; }

    /// <summary>
    /// Gets or sets the mission identifier.
    /// </summary>
    public Guid MissionId { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether map supports geolocation.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is map supporting geolocation; otherwise, <c>false</c>.
    /// </value>
    public bool IsMapSupportingGeolocation { get; set; }

    /// <summary>
    /// Gets or sets the linked map elements.
    /// </summary>
    /// <value>
    /// The linked map elements.
    /// </value>
    public ICollection<MapLinkedMapStateDto> LinkedMaps { get; set; }

    /// <summary>
    /// Gets or sets the map elements.
    /// </summary>
    /// <value>
    /// The map elements.
    /// </value>
    public ICollection<MapElementStateDto> MapElements { get; set; }

    /// <summary>
    /// Gets or sets the map layers.
    /// </summary>
    public ICollection<MapLayerStateDto> MapLayers { get; set; }
    #endregion
    #region PUBLIC METHODS
    /// <summary>
    /// Converts instance to <see cref="GetMapStateContract"/>.
    /// </summary>
    /// <param name="linkedMapElements">The linked map elements.</param>
    /// <returns>
    /// The converted object.
    /// </returns>
    /// <exception cref="ArgumentNullException"><paramref name="linkedMapElements"/> is null.</exception>
    public GetMapStateContract ToContract(ICollection<GetMapElementsContract> linkedMapElements)
    {
        // The caller's collection is required even when there are no linked maps. Pass an empty
        // one instead of null.
        if (linkedMapElements == null)
        {
            throw new ArgumentNullException(nameof(linkedMapElements));
        }

        var mapStateContract =
            new GetMapStateContract
            {
                Id = Id,
                Name = Name,
                MapType = MapType,
                ViewportPropertiesJson = ViewportPropertiesJson,
                WeatherInfoJson = WeatherInfoJson,
                MissionId = MissionId,
                IsMapSupportingGeolocation = IsMapSupportingGeolocation,
                LinkedMaps = LinkedMaps.Select(m => m.ToContract()).ToList(),
                MapLayers = MapLayers.Select(e => e.ToContract()).ToList()
            };

        // ToList copies the caller's collection, so the Add below never changes the caller's list.
        mapStateContract.MapElementSources = linkedMapElements.ToList();

        // This map's own elements go last, after the linked maps' element sources. With two linked
        // sources, this map is at index 2.
        mapStateContract.MapElementSources.Add(new GetMapElementsContract
        {
            MapId = Id,
            MapElements = MapElements.Select(e => e.ToContract()).ToList()
        });

        return mapStateContract;
    }

    /// <summary>
    /// Creates a copy of the current instance with copied linked maps, elements and layers.
    /// </summary>
    /// <returns>The copy.</returns>
    public virtual MapStateDto DeepCopy()
    {
        // The clone shares the scalars. The three lists are then replaced so that adding to or
        // removing from the copy leaves the original untouched.
        var result = (MapStateDto)MemberwiseClone();

        result.LinkedMaps = LinkedMaps.Select(m => m.DeepCopy()).ToList();
        result.MapElements = MapElements.Select(e => e.DeepCopy()).ToList();
        result.MapLayers = MapLayers.Select(e => e.DeepCopy()).ToList();

        return result;
    }
    #endregion
}
