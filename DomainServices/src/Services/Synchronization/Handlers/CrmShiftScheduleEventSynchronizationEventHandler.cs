/*
 * Routes CRM shift and schedule synchronization events to ICrmShiftScheduleService. ResolveEvent
 * and HandleEvent both go through HandleCurrentEvent. HandleCurrentEvent opens a handler scope for
 * the event's session, runs the base handling, then switches on EventType to one private handler.
 * Each handler either deserializes the event's Contract into a DTO and passes it on, or passes the
 * event's Key as a Guid for deletes and role updates. Event types without a case get only the base
 * handling.
 */
using System.Threading.Tasks;
using Common;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Dto.Mission.Crm;
using Newtonsoft.Json.Linq;
using DomainServices.Interfaces.Synchronization.Handlers;
using Interfaces.Mission;
using DomainServices.Services.Synchronization.Handlers;

namespace Services.Synchronization.Handlers;

public class CrmShiftScheduleEventSynchronizationEventHandler : BaseSynchronizationEventHandler, ISynchronizationEventHandler
{
    private readonly ISynchronizationHandlerScopeProvider _synchronizationHandlerScopeProvider;
    private readonly ICrmShiftScheduleService _crmShiftScheduleService;

    public CrmShiftScheduleEventSynchronizationEventHandler(
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider,
        ICrmShiftScheduleService crmShiftScheduleService)
    {
        _synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
        _crmShiftScheduleService = crmShiftScheduleService;
    }

    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.CrmShiftSchedule;

    /// <summary>
    /// Returns true whenever HandleCurrentEvent finishes without throwing; any exception from the
    /// scope, base handling or service propagates to the caller instead of producing false.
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
        // The scope stays open across both the base handling and the type-specific service call,
        // and is disposed when the using block ends, even if either throws.
        using (_synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            // This must call base.HandleEvent, not HandleEvent: the override of HandleEvent calls
            // back into HandleCurrentEvent, so calling it here would recurse without end.
            await base.HandleEvent(currentEvent);

            // Event types not listed fall out of the switch with no service call and no error.
            switch (currentEvent.EventType)
            {
                case SynchronizationEventType.Crm_AddSchedule:
                    await HandleAddSchedule(currentEvent);
                    break;

                case SynchronizationEventType.Crm_AddShift:
                    await HandleAddShift(currentEvent);
                    break;

                case SynchronizationEventType.Crm_EditShift:
                    await HandleEditShift(currentEvent);
                    break;

                case SynchronizationEventType.Crm_DeleteShift:
                    await HandleDeleteShift(currentEvent);
                    break;

                case SynchronizationEventType.Crm_AddShiftScheduleEntry:
                    await HandleAddShiftSchedule(currentEvent);
                    break;

                case SynchronizationEventType.Crm_EditShiftScheduleEntry:
                    await HandleEditShiftSchedule(currentEvent);
                    break;

                case SynchronizationEventType.Crm_DeleteShiftScheduleEntry:
                    await HandleDeleteShiftSchedule(currentEvent);
                    break;

                case SynchronizationEventType.Crm_UpdateRoles:
                    await HandleUpdateRoles(currentEvent);
                    break;

            }
        }
    }

    private async Task HandleAddSchedule(BaseSynchronizationEvent currentEvent)
    {
        // Key only acts as a guard here; AddCRMSchedule receives just the contract. Unlike the
        // shift and entry events, this contract is read as a bare CrmShiftScheduleDto rather than
        // a wrapper.
        if (currentEvent.Key.HasValue)
        {
            var syncContract = JsonHelper.ToSpecifiedType<CrmShiftScheduleDto>(currentEvent.Contract);
            await _crmShiftScheduleService.AddCRMSchedule(syncContract);


        }
    }

    private async Task HandleUpdateRoles(BaseSynchronizationEvent currentEvent)
    {
        if (currentEvent.Key.HasValue)
        {
            // The direct cast requires Contract to already be a JArray; any other runtime type
            // throws InvalidCastException before the service is called.
            var syncContract = ((JArray)currentEvent.Contract).ToObject<List<CrmShiftScheduleRoleDto>>();
            // Key is cast from Guid? to Guid, which the HasValue check above makes safe; the role
            // list replaces roles for that key.
            await _crmShiftScheduleService.UpdateRoles((Guid)currentEvent.Key, syncContract!);
        }
    }

    private async Task HandleDeleteShiftSchedule(BaseSynchronizationEvent currentEvent)
    {
        // Deletes carry only the Key. An event without a Key is skipped silently rather than
        // failing.
        if (currentEvent.Key.HasValue)
            await _crmShiftScheduleService.DeleteShiftScheduleEntry((Guid)currentEvent.Key);
    }

    private async Task HandleEditShiftSchedule(BaseSynchronizationEvent currentEvent)
    {
        // Entry edits and adds do not check Key; the DTO sits in the Contract property of the
        // BaseSynchronizationCreateContract wrapper.
        var syncContract = JsonHelper.ToSpecifiedType<BaseSynchronizationCreateContract<CrmShiftScheduleEntryDto>>(currentEvent.Contract);
        await _crmShiftScheduleService.EditShiftScheduleEntry(syncContract.Contract);
    }

    private async Task HandleAddShiftSchedule(BaseSynchronizationEvent currentEvent)
    {
        var syncContract = JsonHelper.ToSpecifiedType<BaseSynchronizationCreateContract<CrmShiftScheduleEntryDto>>(currentEvent.Contract);
        await _crmShiftScheduleService.AddShiftScheduleEntry(syncContract.Contract);
    }

    private async Task HandleDeleteShift(BaseSynchronizationEvent currentEvent)
    {
        // Same pattern as entry deletion: the shift definition id comes only from Key, and a
        // missing Key means nothing happens.
        if (currentEvent.Key.HasValue)
            await _crmShiftScheduleService.DeleteShiftDefinition((Guid)currentEvent.Key);
    }

    private async Task HandleEditShift(BaseSynchronizationEvent currentEvent)
    {
        // Shift edits and adds read the same wrapped contract shape and differ only in which
        // service method receives it.
        var syncContract = JsonHelper.ToSpecifiedType<BaseSynchronizationCreateContract<CrmShiftDefinitionDto>>(currentEvent.Contract);
        await  _crmShiftScheduleService.EditShiftDefinition(syncContract.Contract);
    }

    private async Task HandleAddShift(BaseSynchronizationEvent currentEvent)
    {
        var syncContract = JsonHelper.ToSpecifiedType<BaseSynchronizationCreateContract<CrmShiftDefinitionDto>>(currentEvent.Contract);
        await _crmShiftScheduleService.AddShiftDefinition(syncContract.Contract);
    }
}
