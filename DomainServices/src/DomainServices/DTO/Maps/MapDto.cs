using Common.Enums.EntityEnums;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps;

namespace DomainServices.Dto.Maps;

/// <summary>
/// Represents internal data transfer object (DTO) for map.
/// </summary>
public class MapDto
{
    #region PUBLIC PROPERTIES
    /// <summary>
    /// Gets or sets the map name.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the mission identifier.
    /// </summary>
    public Guid MissionId { get; set; }

    /// <summary>
    /// Gets or sets the type of the map.
    /// </summary>
    public MapType MapType { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether map is streaming enabled or not.
    /// </summary>
    public bool IsStreamingEnabled { get; set; }
    #endregion
    #region CONSTRUCTORS
    /// <summary>
    /// Initializes a new instance of the <see cref="MapDto"/> class.
    /// </summary>
    /// <param name="contract">The contract.</param>
    /// <exception cref="ArgumentNullException"><paramref name="contract"/> cannot be null.</exception>
    public MapDto(CreateMapContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        Name = contract.Name;
        // A null mission identifier on the contract throws InvalidOperationException here. The
        // null-forgiving operator only silences the compiler warning.
        MissionId = contract.MissionId!.Value;
        IsStreamingEnabled = contract.IsStreamingEnabled;
        MapType = contract.MapType;
    }
    #endregion
    #region PUBLIC METHODS
    /// <summary>
    /// Converts this instance to the <see cref="Map"/>.
    /// </summary>
    /// <returns>The <see cref="Map"/> instance.</returns>
    public Map ToEntity()
    {
        // The boolean flag maps onto the two-value streaming mode. The name is copied as given,
        // with no null or empty check.
        var map =
            new Map
            {
                MissionId = MissionId,
                Name = Name,
                StreamingMode = IsStreamingEnabled ? MapStreamingMode.LiveStreaming : MapStreamingMode.Disabled,
                MapType = MapType,
            };

        return map;
    }
    #endregion
}
