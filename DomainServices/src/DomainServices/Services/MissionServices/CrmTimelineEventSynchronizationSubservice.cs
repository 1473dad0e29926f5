/*
 * Turns CRM timeline event creates, edits and deletes into mission-category synchronization events
 * and hands them to the emitter service. Create and edit wrap the DTO in a create contract with a
 * timestamp, and delete sends a delete contract carrying only its timestamp. All three build the
 * event through PrepareEvent, which keys it by the timeline event id and tags it with the mission
 * and site.
 */
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Dto.Mission.Crm;
using DomainServices.Interfaces.Synchronization;
using Interfaces.Mission;

namespace DomainServices.Services.MissionServices;

public class CrmTimelineEventSynchronizationSubservice : ICrmTimelineEventSynchronizationSubservice
{
    private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;

    public CrmTimelineEventSynchronizationSubservice(ISynchronizationEventEmitterService synchronizationEventEmitterService)
    {
        this.synchronizationEventEmitterService = synchronizationEventEmitterService;
    }

    public async Task PublishCreateTimelineEvent(
        AddUpdateCrmTimelineEventDto contract,
        Guid id,
        Guid missionId,
        Guid siteId,
        DateTime dateCreated)
    {
        var syncContract = new BaseSynchronizationCreateContract<AddUpdateCrmTimelineEventDto>(contract, dateCreated);
        // All three publish methods pass false as the second EmitEvent argument.
        await synchronizationEventEmitterService
            .EmitEvent(
                PrepareEvent(SynchronizationEventType.CrmTimelineEvent_Create, missionId, syncContract, id, siteId), false);
    }

    public async Task PublishUpdateTimelineEvent(
        AddUpdateCrmTimelineEventDto contract,
        Guid id,
        Guid missionId,
        Guid siteId,
        DateTime dateModified)
    {
        // Edits reuse the create contract type. Only the event type and the supplied date set them
        // apart from a create.
        var syncContract = new BaseSynchronizationCreateContract<AddUpdateCrmTimelineEventDto>(contract, dateModified);
        await synchronizationEventEmitterService
            .EmitEvent(
                PrepareEvent(SynchronizationEventType.CrmTimelineEvent_Edit, missionId, syncContract, id, siteId), false);
    }

    public async Task PublishDeleteTimelineEvent(
        Guid id,
        Guid missionId,
        Guid siteId,
        DateTime dateDeleted)
    {
        var contract = new BaseSynchronizationDeleteContract(dateDeleted);
        await synchronizationEventEmitterService
            .EmitEvent(
                PrepareEvent(SynchronizationEventType.CrmTimelineEvent_Delete, missionId, contract, id, siteId), false);
    }

    /// <summary>
    /// The contract is typed as object, so one helper serves both the DTO-carrying contracts and
    /// the delete contract. The id becomes the event key.
    /// </summary>
    private static BaseSynchronizationEvent PrepareEvent(
        SynchronizationEventType eventType,
        Guid missionId,
        object contract,
        Guid id,
        Guid siteId)
    {
        return new BaseMissionSynchronizationEvent(
            eventType,
            SynchronizationEventCategory.Mission,
            missionId,
            contract,
            key: id,
            siteId: siteId);
    }
}
