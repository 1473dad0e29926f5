/*
 * Stores a new map element built from an add event, then publishes an element-added message to the
 * map's clients with the element's final id and creation time.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Maps.State.Storage.Persistence.Maps.EventHandlers;

internal class DmpsMapElementAddEventHandler(ILogger logger, IRepository<MapElement> mapElementRepository, IMapElementSynchronizationSubservice mapElementSynchronizationSubservice) : DmpsEventHandler<MapElementEventDto>(logger)
{
    private readonly IRepository<MapElement> mapElementRepository = mapElementRepository;
    private readonly IMapElementSynchronizationSubservice mapElementSynchronizationSubservice = mapElementSynchronizationSubservice;

    /// <inheritdoc />
    public override MapEventCategory EventCategory => MapEventCategory.MapElement;

    /// <inheritdoc />
    public override MapEventType EventType => MapEventType.Add;

    /// <inheritdoc />
    protected override async Task HandleEvent(MapElementEventDto eventDto)
    {
        // One timestamp serves both dates, so an event that carries neither gets equal DateCreated
        // and DateModified.
        DateTime now = DateTime.UtcNow;

        // Missing values on the event are filled in here: a new Guid for Id and the current UTC
        // time for each date.
        MapElement element = new()
        {
            Id = eventDto.Id ?? Guid.NewGuid(),
            ClientId = eventDto.ClientId,
            JsonData = eventDto.JsonData,
            MapId = eventDto.MapId,
            DateCreated = eventDto.DateCreated ?? now,
            DateModified = eventDto.DateModified ?? now,
        };

        // Added before publishing so that the message carries the id that was stored; if
        // publishing throws, the base Handle logs it and returns false after Add has already been
        // called.
        this.mapElementRepository.Add(element);

        // Send events to clients
        await this.mapElementSynchronizationSubservice.PublishMapElementAddEvent(
            eventDto.MapId,
            eventDto.ToMapEventContract() as MapElementEventContract,
            true,
            element.Id,
            element.DateCreated);
    }
}
