using Common.Enums.EntityEnums;
using Common.Logging;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps.State.Storage.Persistence.Maps;

namespace DomainServices.Services.Maps.State.Storage.Persistence.Maps;

/// <summary>
/// A base class for handling map-related events that encapsulates error handling and validation. Derived classes
/// implement the logic for processing specific event types.
/// </summary>
/// <remarks>This class provides a template for event handling by enforcing type safety of events and standardizing 
/// the handling process. Derived classes must implement the <see
/// cref="HandleEvent(TEventDto)"/> method to define their specific event handling logic. Error handling and
/// logging are managed internally to ensure consistent behavior  across different event types.</remarks>
/// <typeparam name="TEventDto">The type of event contract that this handler processes. Must inherit from <see cref="BaseMapEventDto"/>.</typeparam>
internal abstract class DmpsEventHandler<TEventDto>(ILogger logger) : IDmpsEventHandler where TEventDto : BaseMapEventDto
{
    /// <inheritdoc/>
    public abstract MapEventCategory EventCategory { get; }

    /// <inheritdoc/>
    public abstract MapEventType EventType { get; }

    /// <summary>
    /// Processes the specified map event and performs any necessary updates or actions based on the event data.
    /// </summary>
    /// <remarks>Derived classes override this method to define the business logic that executes when a map
    /// event occurs. The method is called as part of the event handling pipeline and should be used to encapsulate
    /// event-specific processing steps.</remarks>
    /// <param name="contract">The event contract containing information about the map event to be handled. The contract must have a
    /// valid event type and relevant data as defined by its structure.</param>
    /// <returns>A task that represents the asynchronous handling of the event.</returns>
    protected abstract Task HandleEvent(TEventDto contract);

    /// <summary>
    /// Handles the specified map event by invoking the concrete event processing logic.
    /// </summary>
    /// <param name="eventDto">The event contract containing information about the map event to be handled. Cannot be null. The event
    /// type must match the expected contract type for this handler.</param>
    /// <returns>true if the event was successfully handled; otherwise, false.</returns>
    /// <exception cref="ArgumentNullException">Thrown if <paramref name="eventDto"/> is null.</exception>
    /// <exception cref="ArgumentException">Thrown if the event contract type does not match the expected type for this handler.</exception>
    public async Task<bool> Handle(BaseMapEventDto eventDto)
    {
        if (eventDto is null)
        {
            throw new ArgumentNullException(nameof(eventDto));
        }

        // Type mismatch is a wiring error between the factory and the DTO, so it throws instead of
        // returning false.
        if (eventDto is not TEventDto concreteContract)
        {
            throw new ArgumentException($"Provided event contract type {eventDto.GetType().Name} not valid for selected handler.", nameof(eventDto));
        }

        // Any exception from a concrete handler, including a missing entity or a failed publish,
        // is logged and turned into false, which makes the caller skip the in-memory update.
        try
        {
            await this.HandleEvent(concreteContract);
            return true;
        }
        catch (Exception ex)
        {
            logger.Error(ex, $"Error handling database map storage event. Event details: {eventDto}");
            return false;
        }
    }
}
