/*
 * Rebuilds a MapEvent entity from the changed row's column values and pushes it to that map's
 * stream clients as a one-element list of event contracts. Id, MapId, TargetId, EventType and
 * TargetCategory are required, and a missing one logs a warning and stops. Only MapElement events
 * are forwarded. The entity is not read from the database, so its fields come only from the change
 * context. Exceptions are logged here.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Maps;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Interfaces.Notifiers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DomainServices.Services.ChangeHandling.Handlers;

/// <summary>
/// Обработчик изменений MapEvent - отправляет уведомления через IMapStreamClientNotifier
/// </summary>
public class MapEventChangeHandler : BaseEntityChangeHandler<MapEvent>
{
    public MapEventChangeHandler(ILogger<MapEventChangeHandler> logger)
        : base(logger)
    {
    }

    public override async Task HandleChangeAsync(EntityChangeContext context, IServiceProvider serviceProvider)
    {
        try
        {
            var mapStreamNotifier = serviceProvider.GetService<IMapStreamClientNotifier>();
            
            if (mapStreamNotifier == null)
            {
                Logger.LogWarning("IMapStreamClientNotifier service not found");
                return;
            }

            var mapEventId = context.GetGuid("Id");
            var targetId = context.GetGuid("TargetId");
            var mapId = context.GetGuid("MapId");
            var siteId = context.GetGuid("SiteId");
            // EventType and TargetCategory arrive as integers and are cast to their enums further
            // down.
            var eventTypeValue = context.GetInt("EventType");
            var targetCategoryValue = context.GetInt("TargetCategory");
            var jsonData = context.GetString("JsonData");

            if (mapEventId == null)
            {
                Logger.LogWarning("Could not extract MapEvent ID from change event");
                return;
            }

            if (mapId == null)
            {
                Logger.LogWarning("Could not extract Map ID from change event");
                return;
            }

            if (targetId == null)
            {
                Logger.LogWarning("Could not extract Target ID from change event");
                return;
            }

            if (eventTypeValue == null || targetCategoryValue == null)
            {
                Logger.LogWarning("Could not extract EventType or TargetCategory from change event");
                return;
            }

            // The casts do not validate. An integer with no matching enum member still becomes an
            // enum value, and for TargetCategory it is then dropped by the MapElement check.
            var eventType = (MapEventType)eventTypeValue.Value;
            var targetCategory = (MapEventCategory)targetCategoryValue.Value;

            // Any category other than MapElement ends the call with a debug message and nothing is
            // sent.
            if (targetCategory != MapEventCategory.MapElement)
            {
                Logger.LogDebug("Ignoring non-MapElement event: {TargetCategory}", targetCategory);
                return;
            }

            // DateCreated and DateModified are set to the current UTC time at handling, not to the
            // row's stored timestamps. A missing SiteId becomes Guid.Empty, and JsonData may be
            // null.
            var mapEvent = new MapEvent
            {
                Id = mapEventId.Value,
                TargetId = targetId.Value,
                MapId = mapId.Value,
                EventType = eventType,
                TargetCategory = targetCategory,
                JsonData = jsonData,
                SiteId = siteId ?? Guid.Empty,
                DateCreated = DateTime.UtcNow,
                DateModified = DateTime.UtcNow
            };

            // The rebuilt entity goes through MapElementEventDto to get the contract shape that
            // SendMapUpdated takes.
            var dto = new MapElementEventDto(mapEvent);
            var eventContract = dto.ToMapEventContract();
            var events = new List<DomainServices.Contracts.Maps.Events.BaseMapEventContract> { eventContract };

            // Only clients of this one map are notified, with the single-event list.
            await mapStreamNotifier.SendMapUpdated(mapId.Value, events);

            Logger.LogDebug("MapStreamClientNotifier.SendMapUpdated called for MapEvent ID: {MapEventId}, MapId: {MapId}, Operation: {Operation}",
                mapEventId, mapId, context.OperationType);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error handling map event change for operation: {Operation}", context.OperationType);
        }
    }
}
