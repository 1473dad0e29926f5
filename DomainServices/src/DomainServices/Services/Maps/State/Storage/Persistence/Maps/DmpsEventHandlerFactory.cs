using Common.Enums.EntityEnums;
using DomainServices.Exceptions;
using DomainServices.Interfaces.Maps.State.Storage.Persistence.Maps;

namespace DomainServices.Services.Maps.State.Storage.Persistence.Maps;

/// <summary>
/// Provides a factory for creating instances of <see cref="IDmpsEventHandler"/> that handle specific map event types.
/// </summary>
/// <remarks>The factory manages a collection of event handlers and selects the appropriate handler based on the
/// specified event category and type. This allows for extensible event handling within map-related operations without direct
/// coupling between event sources and processors.</remarks>
internal class DmpsEventHandlerFactory(IEnumerable<IDmpsEventHandler> eventHandlers) : IDmpsEventHandlerFactory
{
    /// <summary>
    /// Creates an event handler for database map persistent storage events of the specified category and type.
    /// </summary>
    /// <param name="eventCategory">The category of map event for which to create an event handler.</param>
    /// <param name="eventType">The type of map event for which to create an event handler. This determines which event contracts the returned handler
    /// will process.</param>
    /// <returns>An <see cref="IDmpsEventHandler"/> instance capable of handling the specified map event type.</returns>
    /// <exception cref="MapEventHandlerNotFoundException">Thrown if no event handler is registered for the specified map event category and type.</exception>
    public IDmpsEventHandler Create(MapEventCategory eventCategory, MapEventType eventType)
    {
        // Exactly one handler may match a category and type pair; a duplicate registration makes
        // SingleOrDefault throw InvalidOperationException rather than pick one.
        IDmpsEventHandler? eventHandler = eventHandlers.SingleOrDefault(h => h.EventCategory == eventCategory && h.EventType == eventType);
        if (eventHandler is null)
        {
            // No matching handler is an error, not a false result, so the map storage does not
            // swallow it.
            throw new MapEventHandlerNotFoundException(eventCategory, eventType);
        }

        return eventHandler;
    }
}
