/*
 * Applies a layer update event by overwriting the stored layer's JSON data, group id and
 * modification time, then publishes a layer-updated message to the map's clients.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Maps.State.Storage.Persistence.Maps.EventHandlers;

internal class DmpsMapLayerUpdateEventHandler(ILogger logger, IRepository<MapLayer> mapLayerRepository, IMapElementSynchronizationSubservice mapElementSynchronizationSubservice) : DmpsEventHandler<MapLayerEventDto>(logger)
{
    private readonly IRepository<MapLayer> mapLayerRepository = mapLayerRepository;
    private readonly IMapElementSynchronizationSubservice mapElementSynchronizationSubservice = mapElementSynchronizationSubservice;

    /// <inheritdoc />
    public override MapEventCategory EventCategory => MapEventCategory.MapLayer;

    /// <inheritdoc />
    public override MapEventType EventType => MapEventType.Update;

    /// <inheritdoc />
    protected override async Task HandleEvent(MapLayerEventDto eventDto)
    {
        // Uses the same key as layer removal: client id, layer type and map id; an update does not
        // change LayerType.
        MapLayer layer = this.mapLayerRepository.GetSingle(l => l.ClientId == eventDto.ClientId && l.LayerType == eventDto.LayerType && l.MapId == eventDto.MapId);
        layer.JsonData = eventDto.JsonData;
        // GroupId is taken from the event without any check, so whatever value the event carries
        // replaces the stored group.
        layer.GroupId = eventDto.GroupId;
        // A missing DateModified becomes the current UTC time, which is also the time sent in the
        // message.
        layer.DateModified = eventDto.DateModified ?? DateTime.UtcNow;

        this.mapLayerRepository.Update(layer);

        // Send events to clients
        await this.mapElementSynchronizationSubservice.PublishMapLayerUpdateEvent(
            eventDto.MapId,
            (MapLayerEventContract)eventDto.ToMapEventContract(),
            true,
            layer.Id,
            layer.DateModified);
    }
}
