/*
 * Applies synchronized CRM timeline event changes to the local store through the timeline event
 * service. ResolveEvent and HandleEvent both delegate to HandleCurrentEvent. HandleCurrentEvent
 * opens a scope bound to the event's session, runs the base handling, and then switches on the
 * event type to create, edit or delete. Create and edit first query the repository for the event
 * key: create adds only when no row exists, and edit updates only when one does. Event types other
 * than these three pass through without action.
 */
using Common.Enums.EntityEnums;
using Common;
using DomainModel.Entitites.Crm;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Mission;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Dto.Mission.Crm;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Services.Synchronization.Handlers;

namespace Services.Synchronization.Handlers;

public class CrmTimelineEventSynchronizationEventHandler : BaseSynchronizationEventHandler, ISynchronizationEventHandler
{
    private readonly IRepository<CrmTimelineEvent> crmTimelineEventRepository;
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
    private readonly ICrmTimelineEventService crmTimelineEventService;

    public CrmTimelineEventSynchronizationEventHandler(IRepository<CrmTimelineEvent> crmTimelineEventRepository,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider,
        ICrmTimelineEventService crmTimelineEventService)
    {
        this.crmTimelineEventRepository = crmTimelineEventRepository;
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
        this.crmTimelineEventService = crmTimelineEventService;
    }

    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.CrmTimelineEvent;

    /// <summary>
    /// Returns true whenever handling completes, with no timestamp comparison; an exception from
    /// handling propagates instead of producing false.
    /// </summary>
    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        await HandleCurrentEvent(currentEvent);
        return true;
    }

    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        await HandleCurrentEvent(currentEvent);
    }

    public async Task HandleCurrentEvent(BaseSynchronizationEvent currentEvent)
    {
        // The using block disposes the session scope after the switch finishes, including when a
        // handler throws.
        using (this.synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            // Base processing runs inside the scope and before any create, edit or delete work.
            await base.HandleEvent(currentEvent);
            switch (currentEvent.EventType)
            {
                case SynchronizationEventType.CrmTimelineEvent_Create:
                    await HandleCrmTimelineEventCreate(currentEvent);
                    break;
                case SynchronizationEventType.CrmTimelineEvent_Edit:
                    await HandleCrmTimelineEventEdit(currentEvent);
                    break;
                case SynchronizationEventType.CrmTimelineEvent_Delete:
                    await HandleCrmTimelineEventDelete(currentEvent);
                    break;
            }
        }
    }

    private async Task HandleCrmTimelineEventCreate(BaseSynchronizationEvent currentEvent)
    {
        // Key is nullable, so Key.Value throws if a create event arrives without a key. The
        // existence check makes a replayed create a no-op instead of a second add.
        bool crmTimelineEventExist = await this.CheckIfTCrmimelineEventExist(currentEvent.Key.Value);
        if (crmTimelineEventExist is false)
        {
            var contract = currentEvent.Contract.ToSpecifiedType<BaseSynchronizationCreateContract<AddUpdateCrmTimelineEventDto>>();
            // Overwrites the payload's id with the event key, so the service receives the key the
            // event was published under.
            contract.Contract.Id = currentEvent.Key;

            await this.crmTimelineEventService.Add(contract.Contract.MissionId, contract.Contract);
        }
    }

    private async Task HandleCrmTimelineEventEdit(BaseSynchronizationEvent currentEvent)
    {
        bool crmTimelineEventExist = await this.CheckIfTCrmimelineEventExist(currentEvent.Key.Value);
        if (crmTimelineEventExist)
        {
            // Edit payloads are read as the create contract type, so edit and create share one
            // payload shape.
            var contract = currentEvent.Contract.ToSpecifiedType<BaseSynchronizationCreateContract<AddUpdateCrmTimelineEventDto>>();
            contract.Contract.Id = currentEvent.Key;
            // Contract.Id.Value cannot be null here because it was just set from a key whose Value
            // already succeeded.
            await this.crmTimelineEventService.Update(contract.Contract.MissionId, contract.Contract.Id.Value, contract.Contract);
        }
    }

    private async Task HandleCrmTimelineEventDelete(BaseSynchronizationEvent currentEvent)
    {
        // Delete skips the existence check and only requires that a key is present; a null key
        // makes the event a no-op.
        if (currentEvent.Key != null)
        {
            await this.crmTimelineEventService.Delete(currentEvent.Key.Value);
        }

    }

    /// <summary>
    /// Runs an AnyAsync query on the id, so it returns a yes/no answer without loading the entity.
    /// </summary>
    private async Task<bool> CheckIfTCrmimelineEventExist(Guid id)
    {
        return await crmTimelineEventRepository.AnyAsync(a => a.Id == id);
    }
}
