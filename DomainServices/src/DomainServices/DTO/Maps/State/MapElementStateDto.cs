using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.State;

namespace DomainServices.Dto.Maps.State;

/// <summary>
/// Represents internal data transfer object (DTO) for the map element state.
/// </summary>
internal class MapElementStateDto
{
    #region CONSTRUCTORS
    /// <summary>
    /// Initializes a new instance of the <see cref="MapElementStateDto"/> class.
    /// </summary>
    public MapElementStateDto()
    {

    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MapElementStateDto"/> class.
    /// </summary>
    /// <param name="mapElement">The map element.</param>
    /// <exception cref="ArgumentNullException"><paramref name="mapElement"/> is null.</exception>
    public MapElementStateDto(MapElement mapElement)
    {
        if (mapElement is null)
        {
            throw new ArgumentNullException(nameof(mapElement));
        }

        // Only the client identifier, JSON data and map identifier are copied. Any other entity
        // fields stay out of the snapshot.
        ClientId = mapElement.ClientId;
        JsonData = mapElement.JsonData;
        MapId = mapElement.MapId;
    }
    #endregion
    #region PUBLIC PROPERTIES
    /// <summary>
    /// Gets or sets the map element clientId.
    /// </summary>
    public Guid ClientId { get; set; }

    /// <summary>
    /// Gets or sets the map element JSON data.
    /// </summary>
    public string JsonData { get; set; }

    /// <summary>
    /// Gets or sets the mapId for which the element is.
    /// </summary>
    public Guid MapId { get; set; }
    #endregion
    #region PUBLIC METHODS
    /// <summary>
    /// Creates a shallow copy of the current instance.
    /// </summary>
    /// <returns>The shallow copy.</returns>
    public MapElementStateDto DeepCopy()
    {
        // The name says deep, but MemberwiseClone copies fields. That is enough here because every
        // field is a Guid or an immutable string.
        return (MapElementStateDto)MemberwiseClone();
    }

    /// <summary>
    /// Builds a new contract on each call, so later changes to this DTO do not reach contracts made
    /// earlier.
    /// </summary>
    internal GetMapElementStateContract ToContract()
    {
        return
            new GetMapElementStateContract
            {
                ClientId = ClientId,
                JsonData = JsonData,
                MapId = MapId
            };
    }
    #endregion
}
