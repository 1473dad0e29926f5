using System;

using Common.Enums.EntityEnums;

using DomainModel.Entitites.Maps;

using DomainServices.Contracts.Maps.Events;

namespace DomainServices.Dto.Maps.Events
{
    /// <summary>
    /// DTO for victim map event in the domain service layer.
    /// </summary>
    public class MapVictimEventDto : BaseMapEventDto
    {
        /// <summary>
        /// Gets the category of the map event.
        /// </summary>
        public override MapEventCategory EventCategory => MapEventCategory.MapVictim;

        /// <summary>
        /// Gets or sets the victim ID.
        /// </summary>
        public Guid VictimId { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MapVictimEventDto"/> class from a map victim event contract.
        /// </summary>
        /// <param name="contract">The source presentation layer contract.</param>
        /// <exception cref="ArgumentNullException">Thrown when the provided contract is null.</exception>
        public MapVictimEventDto(MapVictimEventContract contract)
            : base(contract)
        {
            // The base constructor runs before this check, so a null contract may fail there
            // first.
            ArgumentNullException.ThrowIfNull(contract);

            // The victim ID is the only field this subclass adds.
            VictimId = contract.VictimId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MapVictimEventDto"/> class from a buffered event entity.
        /// </summary>
        /// <param name="entity">The source buffered event entity.</param>
        /// <exception cref="ArgumentNullException">Thrown when the provided entity is null.</exception>
        public MapVictimEventDto(MapVictimBufferedEvent entity)
            : base(entity)
        {
            // Runs after the base constructor has already read the entity.
            ArgumentNullException.ThrowIfNull(entity);

            // Buffered victim events keep the victim ID in TargetId.
            VictimId = entity.TargetId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MapVictimEventDto"/> class from a persisted event entity.
        /// </summary>
        /// <param name="entity">The source persisted event entity.</param>
        /// <exception cref="ArgumentNullException">Thrown when the provided entity is null.</exception>
        public MapVictimEventDto(MapEvent entity)
            : base(entity)
        {
            // Runs after the base constructor has already read the entity.
            ArgumentNullException.ThrowIfNull(entity);

            // TargetId holds the victim ID; TargetCategory marks it as a victim event.
            VictimId = entity.TargetId;
        }

        /// <summary>
        /// Converts the DTO to a presentation layer contract.
        /// </summary>
        /// <returns>The contract instance.</returns>
        public override BaseMapEventContract ToMapEventContract()
        {
            // Id and dates are copied here but not in ToEntity.
            return new MapVictimEventContract
            {
                Id = Id,
                EventType = EventType,
                VictimId = VictimId,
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
            // Id and dates stay unset; TargetCategory is always Victim.
            return new MapEvent
            {
                EventType = EventType,
                JsonData = JsonData,
                MapId = MapId,
                TargetCategory = EventCategory,
                TargetId = VictimId
            };
        }

        /// <summary>
        /// Generates a string representation of the DTO for logging/debugging.
        /// </summary>
        /// <returns>Formatted string representation.</returns>
        public override string ToString()
        {
            // No separator after VictimId and DateCreated, so those fields run together.
            return $"{nameof(Id)}: {Id}; " +
                   $"{nameof(MapId)}: {MapId}; " +
                   $"{nameof(EventCategory)}: {EventCategory}; " +
                   $"{nameof(EventType)}: {EventType}; " +
                   $"{nameof(VictimId)}: {VictimId}" +
                   $"{nameof(DateCreated)}: {DateCreated}" +
                   $"{nameof(DateModified)}: {DateModified}";
        }

        /// <summary>
        /// Computes a composite hash code combining MapId, EventCategory, and VictimId.
        /// Used for identifying and removing redundant events from the event queue.
        /// </summary>
        /// <returns>A hash code representing the victim event's key characteristics.</returns>
        public override int GetEventHashCode()
        {
            // Wrapping overflow is intended in this hash.
            unchecked
            {
                // Same seed and field order as the other map event types.
                var hash = -2128831035;

                // EventType and JsonData are excluded, so only map, category and victim decide
                // redundancy.
                hash = hash * 16777619 ^ MapId.GetHashCode();
                hash = hash * 16777619 ^ EventCategory.GetHashCode();
                hash = hash * 16777619 ^ VictimId.GetHashCode();

                return hash;
            }
        }
    }
}
