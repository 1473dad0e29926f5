/*
 * Reacts to a changed mission checklist item by asking the mission checklist service to push an
 * update for its parent checklist to clients.
 */
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Interfaces.Mission;
using DomainServices.Services.ChangeHandling;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DomainModel.Entitites;

namespace Services.ChangeHandling.Handlers
{
    public class MissionChecklistItemChangeHandler(ILogger<MissionChecklistItemChangeHandler> logger) : BaseEntityChangeHandler<MissionChecklistItem>(logger)
    {
        public override async Task HandleChangeAsync(EntityChangeContext context, IServiceProvider serviceProvider)
        {
            var service = serviceProvider.GetRequiredService<IMissionCheckListService>();

            // Reads the checklist id rather than the item's own id, so clients are told the whole
            // checklist changed.
            var id = context.GetGuid("CheckListId");


            if (!id.HasValue)
            {
                Logger.LogWarning("Could not extract Id change event");
                return;
            }

            // Passes an empty mission id and always Update, regardless of the context's operation
            // type.
            await service.SendUpdateToClients(id.Value, Guid.Empty, ActionTypeEnum.Update);
        }
    }
}
