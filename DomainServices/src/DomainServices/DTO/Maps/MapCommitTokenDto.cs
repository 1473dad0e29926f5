namespace DomainServices.Dto.Maps;

/// <summary>
/// Represents internal data transfer object (DTO) for map commit token.
/// </summary>
internal class MapCommitTokenDto
{
    #region PUBLIC PROPERTIES
    /// <summary>
    /// Gets the map identifier.
    /// </summary>
    public Guid MapId { get; }

    /// <summary>
    /// Gets the commit date and time.
    /// </summary>
    public DateTime CommitDateTime { get; }
    #endregion
    #region CONSTRUCTORS
    /// <summary>
    /// Initializes a new instance of the <see cref="MapCommitTokenDto"/> class.
    /// </summary>
    /// <param name="mapId">The map identifier.</param>
    public MapCommitTokenDto(Guid mapId)
    {
        MapId = mapId;

        // The time is taken from the clock when the token is built, not from the map. Two tokens
        // for the same map made at different moments differ.
        CommitDateTime = DateTime.UtcNow;
    }
    #endregion
}
