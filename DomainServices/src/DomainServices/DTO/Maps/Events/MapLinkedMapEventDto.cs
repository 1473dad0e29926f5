/*
 * Carries an event about a link from this map to another map, identified by LinkedMapId, between
 * the contract, buffered-entity and MapEvent forms. Constructors let the base class copy the
 * shared fields, then take the linked map's identifier from the contract's LinkedMapId or the
 * entity's TargetId. ToEntity stores it back in TargetId, and GetEventHashCode combines map,
 * category and linked map id.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.Events;

namespace DomainServices.Dto.Maps.Events;

/// <summary>
/// Represents internal data transfer object (DTO) for map linked map event.
/// </summary>
public class MapLinkedMapEventDto : BaseMapEventDto
{
    #region PUBLIC PROPERTIES
    /// <inheritdoc />
    public override MapEventCategory EventCategory => MapEventCategory.MapLinkedMap;

    /// <summary>
    /// Gets or sets the linked map identifier.
    /// </summary>
    public Guid LinkedMapId { get; set; }
    #endregion
    #region CONSTRUCTORS
    /// <summary>
    /// Initializes a new instance of the <see cref="MapLinkedMapEventDto"/> class.
    /// </summary>
    /// <param name="contract">The contract.</param>
    /// <exception cref="ArgumentNullException"><paramref name="contract"/> cannot be null.</exception>
    public MapLinkedMapEventDto(MapLinkedMapEventContract contract)
        : base(contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // The contract names the linked map directly.
        LinkedMapId = contract.LinkedMapId;
    }

    public MapLinkedMapEventDto(MapLinkedMapBufferedEvent entity)
        : base(entity)
    {
        if (entity == null)
        {
            throw new ArgumentNullException(nameof(entity));
        }

        // Buffered linked-map entities keep the linked map's identifier in TargetId.
        LinkedMapId = entity.TargetId;
    }

    public MapLinkedMapEventDto(MapEvent entity)
        : base(entity)
    {
        if (entity == null)
        {
            throw new ArgumentNullException(nameof(entity));
        }

        // Reads TargetId, matching what ToEntity writes, so a stored MapEvent converts back to the
        // same LinkedMapId.
        LinkedMapId = entity.TargetId;
    }
    #endregion
    #region PUBLIC METHODS
    /// <inheritdoc />
    public override BaseMapEventContract ToMapEventContract()
    {
        return
            new MapLinkedMapEventContract
            {
                Id = Id,
                LinkedMapId = LinkedMapId,
                EventType = EventType,
                JsonData = JsonData,
                MapId = MapId,
                DateCreated = DateCreated,
                DateModified = DateModified
            };
    }

    /// <inheritdoc />
    public override MapEvent ToEntity()
    {
        // Id and both dates are not assigned; the linked map's identifier becomes TargetId under
        // the fixed MapLinkedMap category.
        return
            new MapEvent
            {
                EventType = EventType,
                JsonData = JsonData,
                MapId = MapId,
                TargetCategory = EventCategory,
                TargetId = LinkedMapId
            };
    }

    /// <inheritdoc />
    public override string ToString()
    {
        return
            $"{nameof(MapId)}: {MapId}; " +
            $"{nameof(EventCategory)}: {EventCategory}; " +
            $"{nameof(EventType)}: {EventType}; " +
            $"{nameof(LinkedMapId)}: {LinkedMapId}";
    }

    /// <inheritdoc />
    public override int GetEventHashCode()
    {
        // Unchecked so that overflow in the multiplications wraps rather than throws.
        unchecked
        {
            // Each step multiplies the running value and XORs in the next field's hash; the
            // starting value and multiplier match the other event DTOs.
            int hashCode = -2128831035;
            hashCode = (hashCode * 16777619) ^ MapId.GetHashCode();
            hashCode = (hashCode * 16777619) ^ EventCategory.GetHashCode();
            // EventType is not included: for map A linking to map B, events of different types
            // share a hash, while a link from A to map C gives a different input.
            hashCode = (hashCode * 16777619) ^ LinkedMapId.GetHashCode();

            return hashCode;
        }
    }
    #endregion
}
