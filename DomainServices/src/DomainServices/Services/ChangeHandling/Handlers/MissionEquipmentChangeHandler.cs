/*
 * Forwards MissionEquipment row changes to equipment clients as an EquipmentChangedEvent. The
 * event carries the mission id, the equipment id and the actual operation type. MissionId is
 * required, and a missing notifier or MissionId logs a warning and stops. Exceptions are logged
 * and swallowed.
 */
using DomainServices.Interfaces.ChangeHandling;
using Interfaces.Notifiers;
using Entitites;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DomainServices.Services.ChangeHandling.Handlers;

/// <summary>
/// Обработчик изменений MissionEquipment - отправляет уведомления через IMissionEquipmentClientNotifier
/// </summary>
public class MissionEquipmentChangeHandler : BaseEntityChangeHandler<MissionEquipment>
{
    public MissionEquipmentChangeHandler(ILogger<MissionEquipmentChangeHandler> logger)
        : base(logger)
    {
    }

    public override async Task HandleChangeAsync(EntityChangeContext context, IServiceProvider serviceProvider)
    {
        try
        {
            var notifier = serviceProvider.GetService<IMissionEquipmentClientNotifier>();
            
            if (notifier == null)
            {
                Logger.LogWarning("IMissionEquipmentClientNotifier service not found");
                return;
            }

            var missionId = context.GetGuid("MissionId");
            // Uses the EquipmentId column when present and falls back to the row's own Id. If both
            // are missing, ObjectId is sent as Guid.Empty instead of the notification being
            // skipped.
            var equipmentId = context.GetGuid("EquipmentId") ?? context.GetGuid("Id");

            if (missionId == null)
            {
                Logger.LogWarning("Could not extract MissionId from MissionEquipment change event");
                return;
            }

            var changeEvent = new global::ChangeEvents.EquipmentChangedEvent
            {
                // Unlike LandmarkObjectEquipmentChangeHandler, this passes the real operation type
                // through and also sets MissionId.
                ActionType = context.OperationType,
                MissionId = missionId.Value,
                ObjectId = equipmentId ?? Guid.Empty
            };

            await notifier.MissionEquipmentChanged(changeEvent);

            Logger.LogDebug("MissionEquipment change notification sent for MissionId: {MissionId}, EquipmentId: {EquipmentId}, Operation: {Operation}",
                missionId, equipmentId, context.OperationType);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error handling MissionEquipment change for operation: {Operation}", context.OperationType);
        }
    }
}
