namespace DomainServices.Dto.Maps;

/// <summary>
/// Represents internal data transfer object (DTO) for map information.
/// </summary>
public class MapInformationDto
{
    #region CONSTRUCTORS
    /// <summary>
    /// Initializes a new instance of the <see cref="MapInformationDto"/> class.
    /// </summary>
    /// <param name="mapId">The map identifier.</param>
    /// <param name="dateCreated">The date created.</param>
    public MapInformationDto(Guid mapId, DateTime dateCreated)
    {
        // Both values are stored unchanged and cannot be set again after construction.
        MapId = mapId;
        DateCreated = dateCreated;
    }
    #endregion
    #region PUBLIC PROPERTIES
    /// <summary>
    /// Gets the map identifier.
    /// </summary>
    public Guid MapId { get; }

    /// <summary>
    /// Gets the date created.
    /// </summary>
    public DateTime DateCreated { get; }
    #endregion
}
