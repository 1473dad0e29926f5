/*
 * Applies a move event by overwriting the stored element's JSON data and modification time, then
 * publishes an update message, not a move-specific one, to the map's clients.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Maps.State.Storage.Persistence.Maps.EventHandlers;

internal class DmpsMapElementMoveEventHandler(ILogger logger, IRepository<MapElement> mapElementRepository, IMapElementSynchronizationSubservice mapElementSynchronizationSubservice) : DmpsEventHandler<MapElementEventDto>(logger)
{
    private readonly IRepository<MapElement> mapElementRepository = mapElementRepository;
    private readonly IMapElementSynchronizationSubservice mapElementSynchronizationSubservice = mapElementSynchronizationSubservice;

    /// <inheritdoc />
    public override MapEventCategory EventCategory => MapEventCategory.MapElement;

    /// <inheritdoc />
    public override MapEventType EventType => MapEventType.Move;

    /// <inheritdoc />
    protected override async Task HandleEvent(MapElementEventDto eventDto)
    {
        // The element is found by its client id within the map, not by its database Id; any
        // exception from this lookup is logged by the base Handle and becomes a false result.
        MapElement mapElement = this.mapElementRepository.GetSingle(e => e.ClientId == eventDto.ClientId && e.MapId == eventDto.MapId);
        mapElement.JsonData = eventDto.JsonData;
        // If the event has no DateModified, the current UTC time is used, and the same value is
        // sent with the message.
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
