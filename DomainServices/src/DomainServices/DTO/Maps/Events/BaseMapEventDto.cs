using Common.Enums.EntityEnums;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.Events;

namespace DomainServices.Dto.Maps.Events;

/// <summary>
/// Represents internal data transfer object (DTO) for base map event.
/// </summary>
public abstract class BaseMapEventDto
{
    #region PUBLIC PROPERTIES
    /// <summary>
    /// Gets map event identifier.
    /// </summary>
    public Guid? Id { get; set; }

    /// <summary>
    /// Gets map identifier that belongs to this event.
    /// </summary>
    public Guid MapId { get; }

    /// <summary>
    /// Gets event category.
    /// </summary>
    public abstract MapEventCategory EventCategory { get; }

    /// <summary>
    /// Gets event type.
    /// </summary>
    public MapEventType EventType { get; }

    /// <summary>
    /// Gets JSON data that was received within event.
    /// </summary>
    public string JsonData { get; }

    /// <summary>
    /// Gets or sets the date created.
    /// </summary>
    public DateTime? DateCreated { get; set; }

    /// <summary>
    /// Gets or sets the date modified.
    /// </summary>
    public DateTime? DateModified { get; set; }
    #endregion
    #region PUBLIC METHODS
    /// <summary>
    /// Shallow copy. All base fields are values or strings, so this is enough unless a subclass
    /// adds a mutable reference.
    /// </summary>
    public virtual BaseMapEventDto DeepCopy()
    {
        return (BaseMapEventDto)MemberwiseClone();
    }

    /// <summary>
    /// Converts this instance to the <see cref="BaseMapEventContract"/>.
    /// </summary>
    /// <returns></returns>
    public abstract BaseMapEventContract ToMapEventContract();

    /// <summary>
    /// Converts this instance to the <see cref="MapEvent"/>.
    /// </summary>
    /// <returns></returns>
    public abstract MapEvent ToEntity();

    /// <summary>
    /// Gets the event hash code.
    /// </summary>
    /// <returns>Event hash code.</returns>
    public abstract int GetEventHashCode();
    #endregion
    #region PROTECTED CONSTRUCTORS
    /// <summary>
    /// Initializes a new instance of the <see cref="BaseMapEventDto"/> class.
    /// </summary>
    /// <param name="contract">The contract.</param>
    /// <exception cref="ArgumentNullException"><paramref name="contract"/> cannot be null.</exception>
    protected BaseMapEventDto(BaseMapEventContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // All three constructors copy the same six fields. The category is never copied from the
        // source; each subclass fixes it.
        Id = contract.Id;
        // MapId, EventType and JsonData have getters only, so they can be set only in these
        // constructors.
        MapId = contract.MapId;
        EventType = contract.EventType;
        JsonData = contract.JsonData;
        DateCreated = contract.DateCreated;
        DateModified = contract.DateModified;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseMapEventDto"/> class.
    /// </summary>
    /// <param name="entity">The entity.</param>
    /// <exception cref="ArgumentNullException"><paramref name="entity"/> cannot be null.</exception>
    protected BaseMapEventDto(MapBufferedEventBase entity)
    {
        if (entity == null)
        {
            throw new ArgumentNullException(nameof(entity));
        }

        // A buffered entity keeps its own Id and dates, so a DTO rebuilt from the buffer keeps
        // them too.
        Id = entity.Id;
        MapId = entity.MapId;
        EventType = entity.EventType;
        JsonData = entity.JsonData;
        DateCreated = entity.DateCreated;
        DateModified = entity.DateModified;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseMapEventDto"/> class.
    /// </summary>
    /// <param name="entity">The entity.</param>
    /// <exception cref="ArgumentNullException"><paramref name="entity"/> cannot be null.</exception>
    protected BaseMapEventDto(MapEvent entity)
    {
        if (entity == null)
        {
            throw new ArgumentNullException(nameof(entity));
        }

        Id = entity.Id;
        MapId = entity.MapId;
        EventType = entity.EventType;
        JsonData = entity.JsonData;
        DateCreated = entity.DateCreated;
        DateModified = entity.DateModified;
    }
    #endregion
}
