/*
 * Forwards a change to an organogram area as a mission organogram change event, tagged Update
 * whatever the database operation was. It needs the area's Id and its MissionId from the change
 * context. An area without a mission is skipped at debug level, while a missing Id or a missing
 * notifier is logged as a warning. Exceptions are logged and not rethrown.
 */
using DomainModel.ChangeEvents;
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Interfaces.Notifiers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DomainServices.Services.ChangeHandling.Handlers;

public class OrganogramAreaChangeHandler : BaseEntityChangeHandler<DomainModel.Entitites.OrganogramArea>
{
    public OrganogramAreaChangeHandler(ILogger<OrganogramAreaChangeHandler> logger)
        : base(logger)
    {
    }

    public override async Task HandleChangeAsync(EntityChangeContext context, IServiceProvider serviceProvider)
    {
        try
        {
            var notifier = serviceProvider.GetService<IMissionOrganogramClientNotifier>();
            if (notifier == null)
            {
                Logger.LogWarning("IMissionOrganogramClientNotifier service not found");
                return;
            }

            var organogramAreaId = context.GetGuid("Id");
            var missionId = context.GetGuid("MissionId");

            if (!organogramAreaId.HasValue)
            {
                Logger.LogWarning("Could not extract OrganogramArea ID from change event");
                return;
            }

            // An area with no MissionId cannot be routed to any mission, so this is treated as a
            // normal case and logged only at debug level.
            if (!missionId.HasValue)
            {
                Logger.LogDebug("OrganogramArea {OrganogramAreaId} has no MissionId, skipping notification",
                    organogramAreaId);
                return;
            }

            var changeEvent = new MissionOrganogramChangedEvent
            {
                ActionType = context.OperationType,
                MissionId = missionId.Value,
                OrganogramAreaId = organogramAreaId.Value
            };
            // Replaces the operation copied above, so clients always receive Update; the real
            // operation appears only in the log.
            changeEvent.ActionType = global::Common.Enums.EntityEnums.ActionTypeEnum.Update;
            await notifier.OrganogramChanged(changeEvent);
            
            Logger.LogDebug(
                "Organogram change notification sent for OrganogramAreaId: {OrganogramAreaId}, MissionId: {MissionId}, Operation: {Operation}",
                organogramAreaId, missionId, context.OperationType);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error handling organogram change for operation: {Operation}", context.OperationType);
        }
    }
}
