/*
 * Tells equipment listeners that a landmark object's equipment changed whenever a
 * LandmarkObjectEquipment row changes. The id sent is the row's LandmarkObjectId, the parent
 * object, not the equipment row's own Id. A missing notifier or LandmarkObjectId logs a warning
 * and stops. Exceptions are caught and logged.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.ChangeHandling;
using Interfaces.Notifiers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DomainServices.Services.ChangeHandling.Handlers;

/// <summary>
/// Обработчик изменений LandmarkObjectEquipment - отправляет уведомления через IObjectEquipmentClientNotifier
/// </summary>
public class LandmarkObjectEquipmentChangeHandler : BaseEntityChangeHandler<LandmarkObjectEquipment>
{
    public LandmarkObjectEquipmentChangeHandler(ILogger<LandmarkObjectEquipmentChangeHandler> logger)
        : base(logger)
    {
    }

    public override async Task HandleChangeAsync(EntityChangeContext context, IServiceProvider serviceProvider)
    {
        try
        {
            var notifier = serviceProvider.GetService<IObjectEquipmentClientNotifier>();
            
            if (notifier == null)
            {
                Logger.LogWarning("IObjectEquipmentClientNotifier service not found");
                return;
            }

            // Only the LandmarkObjectId column is read; the equipment row's own Id is not used.
            var landmarkObjectId = context.GetGuid("LandmarkObjectId");

            if (landmarkObjectId == null)
            {
                Logger.LogWarning("Could not extract LandmarkObjectId from LandmarkObjectEquipment change event");
                return;
            }

            var changeEvent = new global::ChangeEvents.EquipmentChangedEvent
            {
                // The action is always Update, whatever the operation was. An inserted or deleted
                // equipment row is reported as an update of its landmark object, while the log
                // line below still records the real operation.
                ActionType = global::Common.Enums.EntityEnums.ActionTypeEnum.Update,
                ObjectId = landmarkObjectId.Value
            };

            await notifier.ObjectEquipmentChanged(changeEvent);

            Logger.LogDebug("LandmarkObjectEquipment change notification sent for LandmarkObjectId: {LandmarkObjectId}, Operation: {Operation}",
                landmarkObjectId, context.OperationType);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error handling LandmarkObjectEquipment change for operation: {Operation}", context.OperationType);
        }
    }
}
