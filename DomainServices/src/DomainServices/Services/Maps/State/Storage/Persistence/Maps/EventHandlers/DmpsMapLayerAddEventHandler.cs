/*
 * Creates a map layer row from a layer add event, copying its type, group, JSON data and the user
 * name, salt and password fields as given. It then publishes a layer-added message with the stored
 * id and creation time.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Maps.State.Storage.Persistence.Maps.EventHandlers;

internal class DmpsMapLayerAddEventHandler(ILogger logger, IRepository<MapLayer> mapLayerRepository, IMapElementSynchronizationSubservice mapElementSynchronizationSubservice) : DmpsEventHandler<MapLayerEventDto>(logger)
{
    private readonly IRepository<MapLayer> mapLayerRepository = mapLayerRepository;
    private readonly IMapElementSynchronizationSubservice mapElementSynchronizationSubservice = mapElementSynchronizationSubservice;

    /// <inheritdoc />
    public override MapEventCategory EventCategory => MapEventCategory.MapLayer;

    /// <inheritdoc />
    public override MapEventType EventType => MapEventType.Add;

    /// <inheritdoc />
    protected override async Task HandleEvent(MapLayerEventDto eventDto)
    {
        // Read once so that DateCreated and DateModified match when the event supplies neither.
        DateTime now = DateTime.UtcNow;

        // Id falls back to a new Guid and both dates to the current UTC time; every other field is
        // taken from the event unchanged.
        MapLayer layer = new()
        {
            Id = eventDto.Id ?? Guid.NewGuid(),
            ClientId = eventDto.ClientId,
            JsonData = eventDto.JsonData,
            MapId = eventDto.MapId,
            LayerType = eventDto.LayerType,
            GroupId = eventDto.GroupId,
            DateCreated = eventDto.DateCreated ?? now,
            DateModified = eventDto.DateModified ?? now,
            UserName = eventDto.UserName,
            PasswordSalt = eventDto.PasswordSalt,
            Password = eventDto.Password,
        };

        // Add comes before publishing; an exception from either step is caught by the base Handle,
        // logged and returned as false.
        this.mapLayerRepository.Add(layer);

        // Send events to clients
        await this.mapElementSynchronizationSubservice.PublishMapLayerAddEvent(
            eventDto.MapId,
            (MapLayerEventContract)eventDto.ToMapEventContract(),
            true,
            layer.Id,
            layer.DateCreated);
    }
}
