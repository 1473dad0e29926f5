/*
 * Turns CRM shift and shift-schedule changes into synchronization events and hands each one to the
 * injected emitter. Each public method picks a SynchronizationEventType and either wraps its
 * payload in a create or delete contract stamped with the given date or passes it unwrapped.
 * PrepareEvent then tags the payload with the CrmShiftSchedule category, the entity id and the
 * site id. The class holds no state besides the emitter, so its methods can be called in any
 * order.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Dto.Mission.Crm;
using DomainServices.Interfaces.Synchronization;
using Interfaces.Mission;

namespace DomainServices.Services.MissionServices;

public class CrmShiftScheduleSynchronizationService : ICrmShiftScheduleSynchronizationService
{
    /// <summary>
    /// Only dependency; every Publish method awaits EmitEvent on it, so any emitter failure reaches
    /// the caller.
    /// </summary>
    private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;

    public CrmShiftScheduleSynchronizationService(
        ISynchronizationEventEmitterService synchronizationEventEmitterService)
    {
        this.synchronizationEventEmitterService = synchronizationEventEmitterService;
    }

    public async Task PublishAddShiftEvent(
        CrmShiftDefinitionDto contract,
        Guid id,
        Guid siteId,
        DateTime dateCreated)
    {
        // Add and edit both use BaseSynchronizationCreateContract, and only the event type tells
        // them apart; the date passed in becomes the contract's timestamp.
        BaseSynchronizationCreateContract<CrmShiftDefinitionDto> syncContract = new(contract, dateCreated);
        await this.synchronizationEventEmitterService.EmitEvent(
            PrepareEvent(SynchronizationEventType.Crm_AddShift, syncContract, id, siteId));
    }

    public async Task PublishEditShiftEvent(
        CrmShiftDefinitionDto contract,
        Guid id,
        Guid siteId,
        DateTime dateUpdated)
    {
        BaseSynchronizationCreateContract<CrmShiftDefinitionDto> syncContract = new(contract, dateUpdated);
        await this.synchronizationEventEmitterService.EmitEvent(
            PrepareEvent(SynchronizationEventType.Crm_EditShift, syncContract, id, siteId));
    }

    public async Task PublishDeleteShiftEvent(
        Guid id,
        Guid siteId,
        DateTime dateDeleted)
    {
        // Deletes carry no DTO, only the deletion date, because the id and site id travel on the
        // event itself.
        BaseSynchronizationDeleteContract contract = new(dateDeleted);
        await this.synchronizationEventEmitterService.EmitEvent(
            PrepareEvent(SynchronizationEventType.Crm_DeleteShift, contract, id, siteId));
    }

    public async Task PublishAddShiftScheduleEntryEvent(
        CrmShiftScheduleEntryDto contract,
        Guid id,
        Guid siteId,
        DateTime dateCreated)
    {
        BaseSynchronizationCreateContract<CrmShiftScheduleEntryDto> syncContract = new(contract, dateCreated);
        await this.synchronizationEventEmitterService.EmitEvent(
            PrepareEvent(SynchronizationEventType.Crm_AddShiftScheduleEntry, syncContract, id, siteId));
    }

    public async Task PublishEditShiftScheduleEntryEvent(
        CrmShiftScheduleEntryDto contract,
        Guid id,
        Guid siteId,
        DateTime dateUpdated)
    {
        BaseSynchronizationCreateContract<CrmShiftScheduleEntryDto> syncContract = new(contract, dateUpdated);
        await this.synchronizationEventEmitterService.EmitEvent(
            PrepareEvent(SynchronizationEventType.Crm_EditShiftScheduleEntry, syncContract, id, siteId));
    }

    public async Task PublishDeleteShiftScheduleEntry(
        Guid id,
        Guid siteId,
        DateTime dateDeleted)
    {
        BaseSynchronizationDeleteContract contract = new(dateDeleted);
        await this.synchronizationEventEmitterService.EmitEvent(
            PrepareEvent(SynchronizationEventType.Crm_DeleteShiftScheduleEntry, contract, id, siteId));
    }

    public async Task PublishUpdateRolesEvent(
        List<CrmShiftScheduleRoleDto> contract,
        Guid id,
        Guid siteId,
        DateTime dateUpdated)
    {
        // The role list is sent as the payload itself, with no contract around it, under the
        // edit-schedule-entry event type.
        await this.synchronizationEventEmitterService.EmitEvent(
            PrepareEvent(SynchronizationEventType.Crm_EditShiftScheduleEntry, contract, id, siteId));
    }

    public async Task PublishAddCrmShiftScheduleEvent(
        CrmShiftScheduleDto schedule,
        Guid scheduleId,
        Guid scheduleSiteId,
        DateTime scheduleDateCreated)
    {
        await this.synchronizationEventEmitterService.EmitEvent(
            PrepareEvent(SynchronizationEventType.Crm_AddShiftScheduleEntry, schedule, scheduleId, scheduleSiteId));
    }

    /// <summary>
    /// Every event built here gets the CrmShiftSchedule category. The contract is typed object
    /// because callers pass both wrapped contracts and raw DTOs or lists.
    /// </summary>
    private static BaseSynchronizationEvent PrepareEvent(
        SynchronizationEventType eventType,
        object contract,
        Guid id,
        Guid siteId)
    {
        return new BaseSynchronizationEvent(
            eventType,
            SynchronizationEventCategory.CrmShiftSchedule,
            contract,
            id,
            siteId);
    }
}
