/*
 * Carries an event about the map as a whole, which has no separate target, between the contract,
 * buffered-entity and MapEvent forms. All three constructors leave the copying of shared fields to
 * the base class. Lacking a target identifier, ToEntity uses MapId as TargetId, and the hash
 * combines map, category and event type instead.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.Events;

namespace DomainServices.Dto.Maps.Events;

/// <summary>
/// Represents internal data transfer object (DTO) for map event.
/// </summary>
public class MapEventDto : BaseMapEventDto
{
    #region PUBLIC PROPERTIES
    /// <inheritdoc />
    public override MapEventCategory EventCategory => MapEventCategory.Map;
    #endregion
    #region CONSTRUCTORS
    /// <summary>
    /// Initializes a new instance of the <see cref="MapEventDto"/> class.
    /// </summary>
    /// <param name="contract">The contract.</param>
    /// <exception cref="ArgumentNullException"><paramref name="contract"/> cannot be null.</exception>
    public MapEventDto(MapEventContract contract)
        : base(contract)
    {
    }

    /// <summary>
    /// A buffered map event has no target-specific field to read; the base constructor copies
    /// everything needed.
    /// </summary>
    public MapEventDto(MapBufferedEvent entity)
        : base(entity)
    {
    }

    public MapEventDto(MapEvent entity)
        : base(entity)
    {
    }
    #endregion
    #region PUBLIC METHODS
    /// <inheritdoc />
    public override BaseMapEventContract ToMapEventContract()
    {
        return
            new MapEventContract
            {
                Id = Id,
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
        // The map is its own target, so TargetId repeats MapId; Id and the dates are not assigned.
        var mapEvent =
            new MapEvent
            {
                EventType = EventType,
                JsonData = JsonData,
                MapId = MapId,
                TargetCategory = EventCategory,
                TargetId = MapId
            };

        return mapEvent;
    }

    /// <inheritdoc />
    public override string ToString()
    {
        return
            $"{nameof(MapId)}: {MapId}; " +
            $"{nameof(EventCategory)}: {EventCategory}; " +
            $"{nameof(EventType)}: {EventType}";
    }

    /// <inheritdoc />
    public override int GetEventHashCode()
    {
        unchecked
        {
            // Same seed and multiplier as the other event DTOs; the fixed Map category keeps these
            // hashes apart from element or layer events with equal inputs.
            int hashCode = -2128831035;
            hashCode = (hashCode * 16777619) ^ MapId.GetHashCode();
            hashCode = (hashCode * 16777619) ^ EventCategory.GetHashCode();
            // EventType takes the place of a target id: two events of the same type on one map
            // hash equal, while different types on that map give different inputs.
            hashCode = (hashCode * 16777619) ^ EventType.GetHashCode();

            return hashCode;
        }
    }
    #endregion
}
