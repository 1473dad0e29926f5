using Common.Enums.EntityEnums;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.State;

namespace DomainServices.Dto.Maps.State;

/// <summary>
/// Represents internal data transfer object (DTO) for the map layer state.
/// </summary>
internal class MapLayerStateDto
{
    #region CONSTRUCTORS
    /// <summary>
    /// Initializes a new instance of the <see cref="MapLayerStateDto"/> class.
    /// </summary>
    public MapLayerStateDto()
    {

    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MapLayerStateDto"/> class.
    /// </summary>
    /// <param name="mapLayer">The map element.</param>
    /// <exception cref="ArgumentNullException"><paramref name="mapLayer"/> is null.</exception>
    public MapLayerStateDto(MapLayer mapLayer)
    {
        if (mapLayer is null)
        {
            throw new ArgumentNullException(nameof(mapLayer));
        }

        // GroupId stays null unless the layer belongs to a group.
        ClientId = mapLayer.ClientId;
        LayerType = mapLayer.LayerType;
        JsonData = mapLayer.JsonData;
        GroupId = mapLayer.GroupId;
        MapId = mapLayer.MapId;
    }
    #endregion
    #region PUBLIC PROPERTIES
    /// <summary>
    /// Gets or sets the map element clientId.
    /// </summary>
    public Guid ClientId { get; set; }

    /// <summary>
    /// Gets or sets the type of the map layer.
    /// </summary>
    public MapLayerType LayerType { get; set; }

    /// <summary>
    /// Gets or sets the map element JSON data.
    /// </summary>
    public string JsonData { get; set; }

    /// <summary>
    /// Gets or sets the mapId for which the element is.
    /// </summary>
    public Guid MapId { get; set; }

    /// <summary>
    /// Gets or sets the group identifier for the groupLayer type.
    /// </summary>
    public Guid? GroupId { get; set; }
    #endregion
    #region PUBLIC METHODS
    /// <summary>
    /// Creates a shallow copy of the current instance.
    /// </summary>
    /// <returns>The shallow copy.</returns>
    public MapLayerStateDto DeepCopy()
    {
        // A field copy is enough here: Guid, enum, nullable Guid and string values cannot be
        // changed through the copy.
        return (MapLayerStateDto)MemberwiseClone();
    }

    /// <summary>
    /// The same fields as the entity constructor are carried through, so a round trip loses nothing
    /// held here.
    /// </summary>
    internal GetMapLayerStateContract ToContract()
    {
        return
            new GetMapLayerStateContract
            {
                ClientId = ClientId,
                JsonData = JsonData,
                LayerType = LayerType,
                GroupId = GroupId,
                MapId = MapId
            };
    }
    #endregion
}
