using System;

using Common.Enums.EntityEnums;

using DomainModel.Entitites.Maps;

using DomainServices.Contracts.Maps.Events;

namespace DomainServices.Dto.Maps.Events
{

    /// <summary>
    /// DTO for organogram area map event in the domain service layer.
    /// </summary>
    public class MapOrganogramAreaEventDto : BaseMapEventDto
    {
        /// <summary>
        /// Gets the category of the map event.
        /// </summary>
        public override MapEventCategory EventCategory => MapEventCategory.MapOrganogramArea;

        /// <summary>
        /// Gets or sets the organogram area ID.
        /// </summary>
        public Guid OrganogramAreaId { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MapOrganogramAreaEventDto"/> class from a map organogram area event contract.
        /// </summary>
        /// <param name="contract">The source presentation layer contract.</param>
        /// <exception cref="ArgumentNullException">Thrown when the provided contract is null.</exception>
        public MapOrganogramAreaEventDto(MapOrganogramAreaEventContract contract)
            : base(contract)
        {
            // The base constructor runs before this check, so a null contract may fail inside the
            // base first; this line guards only the assignment below.
            ArgumentNullException.ThrowIfNull(contract);

            // The target ID is the only category-specific field; everything else comes from the
            // base.
            OrganogramAreaId = contract.OrganogramAreaId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MapOrganogramAreaEventDto"/> class from a buffered event entity.
        /// </summary>
        /// <param name="entity">The source buffered event entity.</param>
        /// <exception cref="ArgumentNullException">Thrown when the provided entity is null.</exception>
        public MapOrganogramAreaEventDto(MapOrganogramAreaBufferedEvent entity)
            : base(entity)
        {
            // Runs after the base constructor has already read the entity.
            ArgumentNullException.ThrowIfNull(entity);

            // Buffered events store the organogram area in the generic TargetId column.
            OrganogramAreaId = entity.TargetId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MapOrganogramAreaEventDto"/> class from a persisted event entity.
        /// </summary>
        /// <param name="entity">The source persisted event entity.</param>
        /// <exception cref="ArgumentNullException">Thrown when the provided entity is null.</exception>
        public MapOrganogramAreaEventDto(MapEvent entity)
            : base(entity)
        {
            // Runs after the base constructor has already read the entity.
            ArgumentNullException.ThrowIfNull(entity);

            // A persisted MapEvent keeps the area ID in TargetId, with TargetCategory telling the
            // categories apart.
            OrganogramAreaId = entity.TargetId;
        }

        /// <summary>
        /// Converts the DTO to a presentation layer contract.
        /// </summary>
        /// <returns>The contract instance.</returns>
        public override BaseMapEventContract ToMapEventContract()
        {
            // Id, DateCreated and DateModified are carried to the contract but not to the entity
            // in ToEntity.
            return new MapOrganogramAreaEventContract
            {
                Id = Id,
                EventType = EventType,
                OrganogramAreaId = OrganogramAreaId,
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
            // Id and the dates are left unset, so the entity gets them when it is stored;
            // TargetCategory is fixed to OrganogramArea so the row can be read back by the
            // MapEvent constructor.
            return new MapEvent
            {
                EventType = EventType,
                JsonData = JsonData,
                MapId = MapId,
                TargetCategory = EventCategory,
                TargetId = OrganogramAreaId
            };
        }

        /// <summary>
        /// Generates a string representation of the DTO for logging/debugging.
        /// </summary>
        /// <returns>Formatted string representation.</returns>
        public override string ToString()
        {
            // The last three parts have no "; " separator, so the ID and dates run together in the
            // output.
            return $"{nameof(Id)}: {Id}; " +
                   $"{nameof(MapId)}: {MapId}; " +
                   $"{nameof(EventCategory)}: {EventCategory}; " +
                   $"{nameof(EventType)}: {EventType}; " +
                   $"{nameof(OrganogramAreaId)}: {OrganogramAreaId}" +
                   $"{nameof(DateCreated)}: {DateCreated}" +
                   $"{nameof(DateModified)}: {DateModified}";
        }

        /// <summary>
        /// Computes a composite hash code combining MapId, EventCategory, and OrganogramAreaId.
        /// Used for identifying and removing redundant events from the event queue.
        /// </summary>
        /// <returns>A hash code representing the organogram area event's key characteristics.</returns>
        public override int GetEventHashCode()
        {
            // Overflow in the multiplications is intended and must wrap rather than throw under
            // checked builds.
            unchecked
            {
                // FNV-style seed and prime; the same seed and order in every category keep keys
                // comparable.
                var hash = -2128831035;

                // EventType and JsonData are left out, so any two events for the same map and area
                // share a key and count as redundant.
                hash = hash * 16777619 ^ MapId.GetHashCode();
                // Including the category keeps an area and a resource with equal GUIDs on one map
                // from colliding.
                hash = hash * 16777619 ^ EventCategory.GetHashCode();
                hash = hash * 16777619 ^ OrganogramAreaId.GetHashCode();

                return hash;
            }
        }
    }
}
