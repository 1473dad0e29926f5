/*
 * On any change to a Map row, tells clients of that row's mission that the mission's map list
 * changed. Only MissionId is read from the change. A change without it is skipped with a debug
 * message, not a warning. A missing notifier logs a warning, and exceptions are logged and
 * swallowed.
 */
using DomainModel.Entitites.Maps;
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Interfaces.Notifiers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DomainServices.Services.ChangeHandling.Handlers;

/// <summary>
/// Обработчик изменений Map - отправляет уведомления через IMissionMapClientNotifier
/// </summary>
public class MapChangeHandler : BaseEntityChangeHandler<Map>
{
    public MapChangeHandler(ILogger<MapChangeHandler> logger)
        : base(logger)
    {
    }

    public override async Task HandleChangeAsync(EntityChangeContext context, IServiceProvider serviceProvider)
    {
        try
        {
            var notifier = serviceProvider.GetService<IMissionMapClientNotifier>();
            
            if (notifier == null)
            {
                Logger.LogWarning("IMissionMapClientNotifier service not found");
                return;
            }

            var missionId = context.GetGuid("MissionId");
            
            if (missionId == null)
            {
                Logger.LogDebug("Map change without MissionId, skipping notification");
                return;
            }

            // Only the mission id is supplied; the second argument is null.
            await notifier.SendMapListChanged(missionId.Value, null);

            Logger.LogDebug("Map list change notification sent for MissionId: {MissionId}, Operation: {Operation}",
                missionId, context.OperationType);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error handling Map change for operation: {Operation}", context.OperationType);
        }
    }
}
