/*
 * Sends a HospitalChangedEvent whenever a LandmarkObject row changes. The event carries the row's
 * Id and the change's operation type. A missing notifier or Id logs a warning and sends nothing.
 * Exceptions are caught and logged here, not passed to the dispatcher.
 */
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Interfaces.Notifiers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DomainServices.Services.ChangeHandling.Handlers;

/// <summary>
/// Обработчик изменений LandmarkObject - отправляет уведомления через IHospitalClientNotifier
/// </summary>
public class LandmarkObjectChangeHandler : BaseEntityChangeHandler<LandmarkObject>
{
    public LandmarkObjectChangeHandler(ILogger<LandmarkObjectChangeHandler> logger)
        : base(logger)
    {
    }

    public override async Task HandleChangeAsync(EntityChangeContext context, IServiceProvider serviceProvider)
    {
        try
        {
            // The notifier is resolved on every call from the provider the dispatcher passes in,
            // and is null when it is not registered.
            var notifier = serviceProvider.GetService<IHospitalClientNotifier>();
            
            if (notifier == null)
            {
                Logger.LogWarning("IHospitalClientNotifier service not found");
                return;
            }

            var landmarkObjectId = context.GetGuid("Id");

            if (landmarkObjectId == null)
            {
                Logger.LogWarning("Could not extract LandmarkObject ID from change event");
                return;
            }

            // The list holds exactly one id, the one read from this change.
            var changeEvent = new HospitalChangedEvent
            {
                ActionType = context.OperationType,
                LandmarkObjectId = new List<Guid> { landmarkObjectId.Value }
            };

            await notifier.HospitalChanged(changeEvent);

            Logger.LogDebug("LandmarkObject change notification sent for LandmarkObjectId: {LandmarkObjectId}, Operation: {Operation}",
                landmarkObjectId, context.OperationType);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error handling LandmarkObject change for operation: {Operation}", context.OperationType);
        }
    }
}
