/*
 * Carries an event about one map element, identified by ClientId, between the contract,
 * buffered-entity and MapEvent forms. Each constructor lets the base class copy the shared fields
 * (id, map, type, JSON, dates) and then reads the element identifier from the source's ClientId or
 * TargetId. ToEntity writes that identifier back to TargetId, so it survives a round trip.
 * GetEventHashCode combines map, category and element id.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.Events;

namespace DomainServices.Dto.Maps.Events;

/// <summary>
/// Represents internal data transfer object (DTO) for map element event.
/// </summary>
public class MapElementEventDto : BaseMapEventDto
{
    #region PUBLIC PROPERTIES
    /// <inheritdoc />
    public override MapEventCategory EventCategory => MapEventCategory.MapElement;

    /// <summary>
    /// Gets or sets client element identifier.
    /// </summary>
    public Guid ClientId { get; set; }
    #endregion
    #region CONSTRUCTORS
    /// <summary>
    /// Initializes a new instance of the <see cref="MapElementEventDto"/> class.
    /// </summary>
    /// <param name="contract">The contract.</param>
    /// <exception cref="ArgumentNullException"><paramref name="contract"/> cannot be null.</exception>
    public MapElementEventDto(MapElementEventContract contract)
        : base(contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // The contract names the element directly through ClientId.
        ClientId = contract.ClientId;
    }

    public MapElementEventDto(MapElementBufferedEvent entity)
        : base(entity)
    {
        if (entity == null)
        {
            throw new ArgumentNullException(nameof(entity));
        }

        // Buffered element entities keep the element identifier in TargetId.
        ClientId = entity.TargetId;
    }

    public MapElementEventDto(MapEvent entity)
        : base(entity)
    {
        if (entity == null)
        {
            throw new ArgumentNullException(nameof(entity));
        }

        // A MapEvent produced by ToEntity below stores ClientId in TargetId, so rebuilding a DTO
        // from it gives back the same ClientId.
        ClientId = entity.TargetId;
    }

    #endregion
    #region PUBLIC METHODS
    /// <inheritdoc />
    public override BaseMapEventContract ToMapEventContract()
    {
        return
            new MapElementEventContract
            {
                Id = Id,
                ClientId = ClientId,
                EventType = EventType,
                JsonData = JsonData,
                MapId = MapId,
                DateCreated = DateCreated,
                DateModified = DateModified,
            };
    }

    /// <inheritdoc />
    public override MapEvent ToEntity()
    {
        // Id and both dates are not assigned here, unlike in ToMapEventContract; the element id
        // goes into TargetId next to the fixed MapElement category.
        return
            new MapEvent
            {
                EventType = EventType,
                JsonData = JsonData,
                MapId = MapId,
                TargetCategory = EventCategory,
                TargetId = ClientId
            };
    }

    /// <inheritdoc />
    public override string ToString()
    {
        return
            $"{nameof(Id)}: {Id}; " +
            $"{nameof(MapId)}: {MapId}; " +
            $"{nameof(EventCategory)}: {EventCategory}; " +
            $"{nameof(EventType)}: {EventType}; " +
            $"{nameof(ClientId)}: {ClientId}" +
            $"{nameof(DateCreated)}: {DateCreated}" +
            $"{nameof(DateModified)}: {DateModified}";
    }

    /// <inheritdoc />
    public override int GetEventHashCode()
    {
        // Unchecked so that the repeated multiplications wrap on overflow instead of throwing in a
        // checked build.
        unchecked
        {
            // Each step multiplies the running value and XORs in the next field's hash, so field
            // order changes the result.
            int hashCode = -2128831035;
            hashCode = (hashCode * 16777619) ^ MapId.GetHashCode();
            hashCode = (hashCode * 16777619) ^ EventCategory.GetHashCode();
            // EventType is not mixed in: two events for the same element on the same map,
            // differing only in EventType, get equal hashes.
            hashCode = (hashCode * 16777619) ^ ClientId.GetHashCode();

            return hashCode;
        }
    }
    #endregion
}
