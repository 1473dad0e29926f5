/*
 * Reacts to a changed mission checklist state by sending its id, mission id and operation type to
 * the mission checklist service, which updates clients.
 */
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Interfaces.Mission;
using DomainServices.Services.ChangeHandling;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DomainModel.Entitites;

namespace Services.ChangeHandling.Handlers
{
    public class MissionChecklistStateChangeHandler(ILogger<MissionChecklistStateChangeHandler> logger) : BaseEntityChangeHandler<MissionCheckListState>(logger)
    {
        public override async Task HandleChangeAsync(EntityChangeContext context, IServiceProvider serviceProvider)
        {
            var service = serviceProvider.GetRequiredService<IMissionCheckListService>();

            var id = context.GetGuid("Id");
            var missionId = context.GetGuid("MissionId");

            // Both ids are required. If either cannot be read from the change context, the change
            // is logged as a warning and dropped without notifying clients.
            if (!id.HasValue || !missionId.HasValue)
            {
                Logger.LogWarning("Could not extract Id or MissionId from change event");
                return;
            }

            // Passes on the context's own operation type, so clients learn which kind of change
            // happened.
            await service.SendUpdateToClients(id.Value, missionId.Value, context.OperationType);
        }
    }
}
