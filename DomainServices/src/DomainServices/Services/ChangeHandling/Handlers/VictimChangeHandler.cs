/*
 * Reacts to a change of a Victim entity by sending the victim client notifier an event with the
 * operation type, the mission ID and the single victim ID. If the notifier, the victim ID or the
 * mission ID is missing, handling ends with a log entry and nothing is sent. Any exception is
 * logged and not rethrown.
 */
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Services.ChangeHandling;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DomainServices.Services.ChangeHandling.Handlers;

public class VictimChangeHandler : BaseEntityChangeHandler<Victim>
{
    public VictimChangeHandler(ILogger<VictimChangeHandler> logger)
        : base(logger)
    {
    }

    public override async Task HandleChangeAsync(EntityChangeContext context, IServiceProvider serviceProvider)
    {
        try
        {
            // GetService returns null when the notifier is not registered, and this is handled
            // below instead of throwing.
            var notifier = serviceProvider.GetService<IVictimClientNotifier>();

            if (notifier == null)
            {
                Logger.LogWarning("IVictimClientNotifier service not found");
                return;
            }

            var victimId = context.GetGuid("Id");
            var missionId = context.GetGuid("MissionId");

            if (!victimId.HasValue)
            {
                Logger.LogWarning("Could not extract Victim ID from change event");
                return;
            }

            // The event is keyed by mission, so a victim without a mission produces no
            // notification.
            if (!missionId.HasValue)
            {
                Logger.LogDebug("Victim {VictimId} has no MissionId, skipping notification", victimId);
                return;
            }

            // Each change produces an event for exactly one victim.
            var changedEvent = new VictimChangedEvent
            {
                ActionType = context.OperationType,
                MissionId = missionId.Value,
                VictimIds = new List<Guid> { victimId.Value }
            };

            await notifier.VictimsChanged(changedEvent);

            Logger.LogDebug("Victim change notification sent for VictimId: {VictimId}, MissionId: {MissionId}, Operation: {Operation}",
                victimId, missionId, context.OperationType);
        }
        catch (Exception ex)
        {
            // The error is swallowed, so a failing notification does not reach the caller.
            Logger.LogError(ex, "Error handling victim change for operation: {Operation}", context.OperationType);
        }
    }
}
