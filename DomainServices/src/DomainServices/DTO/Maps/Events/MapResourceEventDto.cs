using System;

using Common.Enums.EntityEnums;

using DomainModel.Entitites.Maps;

using DomainServices.Contracts.Maps.Events;

namespace DomainServices.Dto.Maps.Events
{
    /// <summary>
    /// DTO for resource map event in the domain service layer.
    /// </summary>
    public class MapResourceEventDto : BaseMapEventDto
    {
        /// <summary>
        /// Gets the category of the map event.
        /// </summary>
        public override MapEventCategory EventCategory => MapEventCategory.MapResource;

        /// <summary>
        /// Gets or sets the resource ID.
        /// </summary>
        public Guid ResourceId { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MapResourceEventDto"/> class from a map resource event contract.
        /// </summary>
        /// <param name="contract">The source presentation layer contract.</param>
        /// <exception cref="ArgumentNullException">Thrown when the provided contract is null.</exception>
        public MapResourceEventDto(MapResourceEventContract contract)
            : base(contract)
        {
            // The base constructor runs before this check, so a null contract may fail there
            // first.
            ArgumentNullException.ThrowIfNull(contract);

            // The resource ID is the only field this subclass adds.
            ResourceId = contract.ResourceId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MapResourceEventDto"/> class from a buffered event entity.
        /// </summary>
        /// <param name="entity">The source buffered event entity.</param>
        /// <exception cref="ArgumentNullException">Thrown when the provided entity is null.</exception>
        public MapResourceEventDto(MapResourceBufferedEvent entity)
            : base(entity)
        {
            // Runs after the base constructor has already read the entity.
            ArgumentNullException.ThrowIfNull(entity);

            // Buffered resource events keep the resource ID in TargetId.
            ResourceId = entity.TargetId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MapResourceEventDto"/> class from a persisted event entity.
        /// </summary>
        /// <param name="entity">The source persisted event entity.</param>
        /// <exception cref="ArgumentNullException">Thrown when the provided entity is null.</exception>
        public MapResourceEventDto(MapEvent entity)
            : base(entity)
        {
            // Runs after the base constructor has already read the entity.
            ArgumentNullException.ThrowIfNull(entity);

            // TargetId holds the resource ID; TargetCategory marks the row as a resource event.
            ResourceId = entity.TargetId;
        }

        /// <summary>
        /// Converts the DTO to a presentation layer contract.
        /// </summary>
        /// <returns>The contract instance.</returns>
        public override BaseMapEventContract ToMapEventContract()
        {
            // Id and dates are copied here but not in ToEntity.
            return new MapResourceEventContract
            {
                Id = Id,
                EventType = EventType,
                ResourceId = ResourceId,
                JsonData = JsonData,
                MapId = MapId,
                DateCreated = DateCreated,
                DateModified = DateModified
            };
        }

        /// <summary>
        /// Converts the DTO to a persistence entity.
        /// </summary>
        /// <returns>The entity instance.</returns>
        public override MapEvent ToEntity()
        {
            // Id and dates are not set; TargetCategory is always Resource so the row maps back to
            // this type.
            return new MapEvent
            {
                EventType = EventType,
                JsonData = JsonData,
                MapId = MapId,
                TargetCategory = EventCategory,
                TargetId = ResourceId
            };
        }

        /// <summary>
        /// Generates a string representation of the DTO for logging/debugging.
        /// </summary>
        /// <returns>Formatted string representation.</returns>
        public override string ToString()
        {
            // No separator after ResourceId and DateCreated, so those fields run together.
            return $"{nameof(Id)}: {Id}; " +
                   $"{nameof(MapId)}: {MapId}; " +
                   $"{nameof(EventCategory)}: {EventCategory}; " +
                   $"{nameof(EventType)}: {EventType}; " +
                   $"{nameof(ResourceId)}: {ResourceId}" +
                   $"{nameof(DateCreated)}: {DateCreated}" +
                   $"{nameof(DateModified)}: {DateModified}";
        }

        /// <summary>
        /// Computes a composite hash code combining MapId, EventCategory, and ResourceId.
        /// Used for identifying and removing redundant events from the event queue.
        /// </summary>
        /// <returns>A hash code representing the resource event's key characteristics.</returns>
        public override int GetEventHashCode()
        {
            // Wrapping overflow is intended; the multiplications regularly exceed int range.
            unchecked
            {
                // Same seed and field order as the other map event types.
                var hash = -2128831035;

                // EventType and JsonData are excluded, so events differing only in those are
                // treated as the same key.
                hash = hash * 16777619 ^ MapId.GetHashCode();
                // The category keeps resource keys apart from area or victim keys with the same
                // GUID.
                hash = hash * 16777619 ^ EventCategory.GetHashCode();
                hash = hash * 16777619 ^ ResourceId.GetHashCode();

                return hash;
            }
        }
    }
}
