using DomainModel.Entitites.Maps;

namespace DomainServices.Dto.Maps.Events;

/// <summary>
/// Represents data transfer object (DTO) for buffered event with date when it was received.
/// </summary>
internal class BufferedEventDto
{
    #region PUBLIC PROPERTIES
    /// <summary>
    /// Gets event DTO.
    /// </summary>
    public BaseMapEventDto Event { get; private set; }

    /// <summary>
    /// Gets date created.
    /// </summary>
    public DateTime DateCreated { get; private set; }
    #endregion
    #region CONSTRUCTORS
    /// <summary>
    /// Initializes a new instance of the <see cref="BufferedEventDto"/> class.
    /// </summary>
    /// <param name="eventDto">The event DTO.</param>
    /// <param name="dateCreated">Date created.</param>
    /// <exception cref="ArgumentNullException"><paramref name="eventDto"/> cannot be null.</exception>
    public BufferedEventDto(BaseMapEventDto eventDto, DateTime dateCreated)
    {
        if (eventDto == null)
        {
            throw new ArgumentNullException(nameof(eventDto));
        }

        Event = eventDto;
        DateCreated = dateCreated;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BufferedEventDto"/> class.
    /// </summary>
    /// <param name="entity">The entity.</param>
    /// <exception cref="NotSupportedException">Unsupported buffered event entity type.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="entity"/> cannot be null.</exception>
    public BufferedEventDto(MapBufferedEventBase entity)
    {
        if (entity == null)
        {
            throw new ArgumentNullException(nameof(entity));
        }

        // The check order matters only if one buffered type derives from another. Any type not
        // listed throws instead of being dropped.
        Event = entity switch
        {
            MapBufferedEvent targetEvent =>
                new MapEventDto(targetEvent),
            MapLayerBufferedEvent targetEvent =>
                new MapLayerEventDto(targetEvent),
            MapElementBufferedEvent targetEvent =>
                new MapElementEventDto(targetEvent),
            MapLinkedMapBufferedEvent targetEvent =>
                new MapLinkedMapEventDto(targetEvent),
            _ =>
                throw new NotSupportedException("Unsupported buffered event entity type.")
        };
        // This time comes from the entity, not the clock, so reloading a buffered event keeps its
        // original receipt time.
        DateCreated = entity.DateCreated;
    }
    #endregion
    #region PUBLIC METHODS
    /// <summary>
    /// Creates a shallow copy of the current instance.
    /// </summary>
    /// <returns>The shallow copy.</returns>
    public BufferedEventDto DeepCopy()
    {
        var result = (BufferedEventDto)MemberwiseClone();
        // The event is copied too, so two buffered copies never share one event instance.
        result.Event = Event.DeepCopy();

        return result;
    }

    /// <summary>
    /// Converts this instance to the <see cref="MapBufferedEventBase"/>.
    /// </summary>
    /// <returns></returns>
    public MapBufferedEventBase ToEntity()
    {
        // The event's DTO type picks the stored row type and which identifier becomes TargetId. A
        // plain map event gets no TargetId here.
        MapBufferedEventBase entity = Event switch
        {
            MapEventDto _ =>
                new MapBufferedEvent(),
            MapElementEventDto targetEvent =>
                new MapElementBufferedEvent
                {
                    TargetId = targetEvent.ClientId
                },
            MapLayerEventDto targetEvent =>
                new MapLayerBufferedEvent
                {
                    TargetId = targetEvent.ClientId,
                    LayerType = targetEvent.LayerType
                },
            MapLinkedMapEventDto targetEvent =>
                new MapLinkedMapBufferedEvent
                {
                    TargetId = targetEvent.LinkedMapId
                },
            _ =>
                throw new NotSupportedException("Unsupported event contract type.")
        };
        // Event.Id is not copied, so the entity's key is left to whatever sets it later.
        entity.JsonData = Event.JsonData;
        entity.EventType = Event.EventType;
        entity.MapId = Event.MapId;
        entity.TargetCategory = Event.EventCategory;
        entity.DateCreated = DateCreated;
        // Modified is set equal to created, both from the buffer time. The event's own dates are
        // ignored.
        entity.DateModified = DateCreated;

        return entity;
    }

    /// <summary>
    /// Delegates to the event. Equal hashes mark events that share one target, not events that are
    /// equal.
    /// </summary>
    public int GetEventHashCode()
    {
        return Event.GetEventHashCode();
    }
    #endregion
}
