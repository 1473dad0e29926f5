/*
 * Turns victim changes on a mission into synchronization events and hands each one to the event
 * emitter. Every public method wraps its payload in a create, update or delete synchronization
 * contract stamped with the given date. It then builds a mission event in the victim category that
 * carries the mission id, the wrapped payload, a key and the site id. The methods differ only in
 * event type, wrapper and key.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.Victims;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Synchronization;

namespace DomainServices.Interfaces.Mission.Organogram;

public class VictimSynchronizationSubservice : IVictimSynchronizationSubservice
{
    private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;

    public VictimSynchronizationSubservice(ISynchronizationEventEmitterService synchronizationEventEmitterService)
    {
        this.synchronizationEventEmitterService = synchronizationEventEmitterService;
    }

    /// <summary>
    /// The key is the victim's own id.
    /// </summary>
    public async Task PublishCreateSingleVictimEvent(AddSingleVictimContract addSingleVictimContract, Guid id, Guid missionId, DateTime dateCreated, Guid siteId)
    {
        var contract = new BaseSynchronizationCreateContract<AddSingleVictimContract>(addSingleVictimContract, dateCreated);
        await synchronizationEventEmitterService.EmitEvent(PrepareVictimMissionEvent(SynchronizationEventType.Mission_Victim_Create, missionId, contract, id, siteId));
    }

    /// <summary>
    /// Wrapped as an update contract and keyed by the victim's id.
    /// </summary>
    public async Task PublishEditSingleVictimEvent(EditSingleVictimContract editSingleVictimContract, Guid id, Guid missionId, DateTime dateCreated, Guid siteId)
    {
        var contract = new BaseSynchronizationUpdateContract<EditSingleVictimContract>(editSingleVictimContract, dateCreated);
        await synchronizationEventEmitterService.EmitEvent(PrepareVictimMissionEvent(SynchronizationEventType.Mission_Victim_Edit, missionId, contract, id, siteId));
    }

    /// <summary>
    /// The event type comes from the caller, but the payload is always wrapped as an update
    /// contract, whether the type means add or edit.
    /// </summary>
    public async Task PublishAddEditSingleVictimEvent(AddEditVictimContract addEditSingleVictimContract, Guid id, Guid missionId, DateTime dateCreated, Guid siteId, SynchronizationEventType type)
    {
        var contract = new BaseSynchronizationUpdateContract<AddEditVictimContract>(addEditSingleVictimContract, dateCreated);
        await synchronizationEventEmitterService.EmitEvent(PrepareVictimMissionEvent(type, missionId, contract, id, siteId));
    }

    /// <summary>
    /// The key is the mission id rather than a victim id, because one event carries all of the
    /// added victims.
    /// </summary>
    public async Task PublishAddMultipleVictimEvent(AddMultipleVictimsSynchronizationContract addMultipleVictimsSynchronizationContract, Guid missionId, DateTime dateCreated, Guid siteId)
    {
        var contract = new BaseSynchronizationCreateContract<AddMultipleVictimsSynchronizationContract>(addMultipleVictimsSynchronizationContract, dateCreated);
        await synchronizationEventEmitterService.EmitEvent(PrepareVictimMissionEvent(SynchronizationEventType.Mission_Victim_AddMultiple, missionId, contract, missionId, siteId));
    }

    /// <summary>
    /// Also keyed by the mission id; the deleted ids travel inside the delete contract.
    /// </summary>
    public async Task PublishDeleteVictimEvent(ListIdsContract deleteContract, Guid missionId, DateTime dateDeleted, Guid siteId)
    {
        var contract = new BaseSynchronizationDeleteGenericContract<ListIdsContract>(deleteContract, dateDeleted);
        await synchronizationEventEmitterService.EmitEvent(PrepareVictimMissionEvent(SynchronizationEventType.Mission_Victim_Delete, missionId, contract, missionId, siteId));
    }

    /// <summary>
    /// The key is a fresh random Guid, so no two favourite events share a key. The payload is
    /// wrapped as a create contract.
    /// </summary>
    public async Task PublishIsFavouriteVictimEvent(VictimIsFavouriteContract victimIsFavouriteContract, Guid missionId, DateTime date, Guid siteId)
    {
        var contract = new BaseSynchronizationCreateContract<VictimIsFavouriteContract>(victimIsFavouriteContract, date);
        await synchronizationEventEmitterService.EmitEvent(PrepareVictimMissionEvent(SynchronizationEventType.Mission_Victim_IsFavouriteSet, missionId, contract, Guid.NewGuid(), siteId));
    }

    /// <summary>
    /// Shared builder for every method above; the category is always Mission_Victim.
    /// </summary>
    private BaseSynchronizationEvent PrepareVictimMissionEvent(SynchronizationEventType eventType, Guid missionId, object contract, Guid key, Guid siteId)
    {
        return new BaseMissionSynchronizationEvent(eventType, SynchronizationEventCategory.Mission_Victim, missionId, contract, key, siteId);
    }
}
