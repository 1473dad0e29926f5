/*
 * Applies an element update event by replacing the stored element's JSON data and modification
 * time, then publishes an update message with the element's id and new modification time.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Maps.State.Storage.Persistence.Maps.EventHandlers;

internal class DmpsMapElementUpdateEventHandler(ILogger logger, IRepository<MapElement> mapElementRepository, IMapElementSynchronizationSubservice mapElementSynchronizationSubservice) : DmpsEventHandler<MapElementEventDto>(logger)
{
    private readonly IRepository<MapElement> mapElementRepository = mapElementRepository;
    private readonly IMapElementSynchronizationSubservice mapElementSynchronizationSubservice = mapElementSynchronizationSubservice;

    /// <inheritdoc />
    public override MapEventCategory EventCategory => MapEventCategory.MapElement;

    /// <inheritdoc />
    public override MapEventType EventType => MapEventType.Update;

    /// <inheritdoc />
    protected override async Task HandleEvent(MapElementEventDto eventDto)
    {
        // Matches on client id plus map id, so an element with the same client id in another map
        // is not touched; an exception from the lookup becomes a false result through the base
        // Handle's catch.
        MapElement mapElement = this.mapElementRepository.GetSingle(e => e.ClientId == eventDto.ClientId && e.MapId == eventDto.MapId);
        mapElement.JsonData = eventDto.JsonData;
        // Falls back to the current UTC time when the event has no DateModified; a null value
        // yields the current time in both the row and the message.
        mapElement.DateModified = eventDto.DateModified ?? DateTime.UtcNow;

        this.mapElementRepository.Update(mapElement);

        // Send events to clients
        await this.mapElementSynchronizationSubservice.PublishMapElementUpdateEvent(
            eventDto.MapId,
            (MapElementEventContract)eventDto.ToMapEventContract(),
            true,
            mapElement.Id,
            mapElement.DateModified);
    }
}
