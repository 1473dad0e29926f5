/*
 * Removes the map layer that matches a remove event and notifies the map's clients, using the
 * repository's async lookup and delete.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Maps.State.Storage.Persistence.Maps.EventHandlers;
internal class DmpsMapLayerRemoveEventHandler(ILogger logger, IRepository<MapLayer> mapLayerRepository, IMapElementSynchronizationSubservice mapElementSynchronizationSubservice) : DmpsEventHandler<MapLayerEventDto>(logger)
{
    private readonly IRepository<MapLayer> mapLayerRepository = mapLayerRepository;
    private readonly IMapElementSynchronizationSubservice mapElementSynchronizationSubservice = mapElementSynchronizationSubservice;

    /// <inheritdoc />
    public override MapEventCategory EventCategory => MapEventCategory.MapLayer;

    /// <inheritdoc />
    public override MapEventType EventType => MapEventType.Remove;

    /// <inheritdoc />
    protected override async Task HandleEvent(MapLayerEventDto eventDto)
    {
        // A layer is identified by client id, layer type and map id together, so two layers with
        // the same client id but different types are distinct.
        MapLayer layer = await this.mapLayerRepository.GetSingleAsync(l => l.ClientId == eventDto.ClientId && l.LayerType == eventDto.LayerType && l.MapId == eventDto.MapId);
        // Deletion completes before the message is sent; the message carries the layer's Id, read
        // before deletion, and the current UTC time.
        await this.mapLayerRepository.DeleteAsync(layer);

        // Send events to clients
        await this.mapElementSynchronizationSubservice.PublishMapLayerRemoveEvent(
            eventDto.MapId,
            (MapLayerEventContract)eventDto.ToMapEventContract(),
            true,
            layer.Id,
            DateTime.UtcNow);
    }
}
