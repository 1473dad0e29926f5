/*
 * Deletes the map element named by a remove event, then notifies the map's clients with the
 * removed element's database id and the current UTC time.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Maps.State.Storage.Persistence.Maps.EventHandlers;

internal class DmpsMapElementRemoveEventHandler(ILogger logger, IRepository<MapElement> mapElementRepository, IMapElementSynchronizationSubservice mapElementSynchronizationSubservice) : DmpsEventHandler<MapElementEventDto>(logger)
{
    private readonly IRepository<MapElement> mapElementRepository = mapElementRepository;
    private readonly IMapElementSynchronizationSubservice mapElementSynchronizationSubservice = mapElementSynchronizationSubservice;

    /// <inheritdoc />
    public override MapEventCategory EventCategory => MapEventCategory.MapElement;

    /// <inheritdoc />
    public override MapEventType EventType => MapEventType.Remove;

    /// <inheritdoc />
    protected override async Task HandleEvent(MapElementEventDto eventDto)
    {
        // Looked up by client id and map id; the loaded entity supplies the Id that the message
        // needs after deletion.
        MapElement mapElement = this.mapElementRepository.GetSingle(e => e.ClientId == eventDto.ClientId && e.MapId == eventDto.MapId);
        // Delete comes before publishing, so if publishing fails, the base Handle logs it and
        // returns false after Delete was already called.
        this.mapElementRepository.Delete(mapElement);
        // Send events to clients
        await this.mapElementSynchronizationSubservice.PublishMapElementRemoveEvent(
            eventDto.MapId,
            (MapElementEventContract)eventDto.ToMapEventContract(),
            true,
            mapElement.Id,
            DateTime.UtcNow);
    }
}
