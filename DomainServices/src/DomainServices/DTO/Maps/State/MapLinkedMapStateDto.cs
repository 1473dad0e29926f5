using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.State;

namespace DomainServices.Dto.Maps.State;

/// <summary>
/// Represents internal data transfer object (DTO) for the map linked map state.
/// </summary>
public class MapLinkedMapStateDto
{
    #region CONSTRUCTORS
    /// <summary>
    /// Initializes a new instance of the <see cref="MapLinkedMapStateDto"/> class.
    /// </summary>
    public MapLinkedMapStateDto()
    {

    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MapLinkedMapStateDto"/> class.
    /// </summary>
    /// <param name="linkedMap">The map element.</param>
    /// <exception cref="ArgumentNullException"><paramref name="linkedMap"/> is null.</exception>
    public MapLinkedMapStateDto(MapLinkedMap linkedMap)
    {
        if (linkedMap is null)
        {
            throw new ArgumentNullException(nameof(linkedMap));
        }

        // Id takes the identifier of the map being linked to, not the link row's own key.
        Id = linkedMap.ElementsMapId;
        JsonData = linkedMap.JsonData;
    }
    #endregion
    #region PUBLIC PROPERTIES
    /// <summary>
    /// Gets or sets the linked map identifier.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Gets or sets the map element JSON data.
    /// </summary>
    public string JsonData { get; set; }
    #endregion
    #region PUBLIC METHODS
    /// <summary>
    /// Creates a shallow copy of the current instance.
    /// </summary>
    /// <returns>The shallow copy.</returns>
    public MapLinkedMapStateDto DeepCopy()
    {
        // A field copy is enough because both fields are values or immutable strings.
        return (MapLinkedMapStateDto)MemberwiseClone();
    }

    /// <summary>
    /// The contract has no map identifier of its own. The owning map is implied by the parent
    /// state.
    /// </summary>
    internal GetMapLinkedMapStateContract ToContract()
    {
        return
            new GetMapLinkedMapStateContract
            {
                JsonData = JsonData,
                Id = Id
            };
    }
    #endregion
}
