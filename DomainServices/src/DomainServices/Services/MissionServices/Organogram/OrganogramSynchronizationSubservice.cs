/*
 * Turns organogram and enforcement changes on a mission into synchronization events, and for some
 * changes also publishes MediatR notifications. Each public method wraps its payload in a create,
 * update or delete envelope stamped with a date. PrepareOrganogramMissionEvent turns that envelope
 * into a mission event under the Mission_Organogram category, and the emitter service sends it.
 * Structural changes (create, delete, merge, subsector, substaging, sort) then publish a
 * structure-change notification. Create and delete of an area also publish an area-data
 * notification first. In every method the emit is awaited before any notification, so a failing
 * emit stops the notifications from being published.
 */
using System;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DocumentFormat.OpenXml.Spreadsheet;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Mission.Enforcement;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Messages;
using DomainServices.Contracts.Synchronization.Organogram;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Interfaces.Mission.Organogram;
using DomainModel.Common.Entities.Abstractions;
using DomainServices.Notifications.Grpc;
using MediatR;

namespace DomainServices.Services.MissionServices.Organogram;

public class OrganogramSynchronizationSubservice : IOrganogramSynchronizationSubservice
{
    /// <summary>
    /// Receives every event this class builds; each public method makes exactly one EmitEvent call.
    /// </summary>
    private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;
    /// <summary>
    /// Publishes the structure-change and area-data notifications; it is used only by the two
    /// private helpers below.
    /// </summary>
    private readonly IMediator mediator;
    /// <summary>
    /// Used only to look up the mission's external id, which goes into each notification next to
    /// the internal mission id.
    /// </summary>
    private readonly IRepository<DomainModel.Entitites.Mission> missionRepository;

    public OrganogramSynchronizationSubservice(ISynchronizationEventEmitterService synchronizationEventEmitterService, IMediator mediator, IRepository<DomainModel.Entitites.Mission> missionRepository)
    {
        this.synchronizationEventEmitterService = synchronizationEventEmitterService;
        this.mediator = mediator;
        this.missionRepository = missionRepository;
    }

    /// <summary>
    /// Tells subscribers that the mission's organogram structure changed, carrying both the
    /// internal id and the external id looked up from the repository. The lookup runs before the
    /// publish, so the notification is never sent without first querying the repository.
    /// </summary>
    private async Task PublishGrpcChangeNotification(Guid missionId)
    {
        var missionExternalId = missionRepository.GetMissionExternalId(missionId);

        await mediator.Publish(new OrganogramStructureChangeNotification(missionId, missionExternalId));
    }

    /// <summary>
    /// Publishes the area itself together with its mission's external id. The mission is taken from
    /// area.MissionId rather than from a separate argument, so the area must already carry its
    /// mission.
    /// </summary>
    private async Task PublishGrpcAreaModificationNotification(OrganogramArea area)
    {
        var missionExternalId = missionRepository.GetMissionExternalId(area.MissionId);

        await mediator.Publish(new OrganogramAreaDataChangeNotification(area, missionExternalId));
    }

    /// <summary>
    /// Emits the create event, then publishes notifications for an entity built from the incoming
    /// contract through ToEntity(). That entity is not the stored one, so the notification has only
    /// what the contract held. The create envelope is typed over AddEditOrganogramItemContract
    /// while the argument is the standard item contract.
    /// </summary>
    public async Task PublishCreateOrganogramAreaEvent(AddEditOrganogramStandardItemContract addEditOrganogramItemContract, Guid id, Guid missionId, DateTime dateCreated, Guid siteId)
    {
        BaseSynchronizationCreateContract<AddEditOrganogramItemContract> contract = new(addEditOrganogramItemContract, dateCreated);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Organogram_Create, missionId, contract, id, siteId));

        await PublishCreateOrganogramAreaGrpcEvent(addEditOrganogramItemContract.ToEntity(), missionId);
    }

    /// <summary>
    /// Public so that callers can send the two notifications on their own. The area-data
    /// notification goes before the structure notification, the same order the delete methods use.
    /// </summary>
    public async Task PublishCreateOrganogramAreaGrpcEvent(OrganogramArea organogramArea, Guid missionId)
    {
        await PublishGrpcAreaModificationNotification(organogramArea);

        await PublishGrpcChangeNotification(missionId);
    }

    /// <summary>
    /// Emits only; no notification is published for a leader-sector addition. The key argument
    /// becomes the event key, as id does in the other methods.
    /// </summary>
    public async Task PublishAddLeaderSectorOrganogramAreaEvent(AddLeaderSectorOrganogramAreaContract addContract, Guid missionId, Guid key, DateTime dateAdded, Guid siteId)
    {
        BaseSynchronizationCreateContract<AddLeaderSectorOrganogramAreaContract> contract = new(addContract, dateAdded);

        await synchronizationEventEmitterService.EmitEvent(
            PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Organogram_AddLeaderSector, missionId, contract, key, siteId));
    }

    /// <summary>
    /// A null MissionId becomes Guid.Empty, and that value goes to the event, to the structure
    /// notification and to its external-id lookup. The area-data notification still reads the
    /// entity's own MissionId.
    /// </summary>
    public async Task PublishDeleteOrganogramAreaEvent(Guid id, OrganogramArea entity)
    {
        var missionId = entity.MissionId ?? Guid.Empty;
        // Delete envelopes carry only a timestamp, here the entity's DateModified rather than a
        // separate deletion date passed in.
        BaseSynchronizationDeleteContract contract = new(entity.DateModified);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Organogram_Delete, missionId, contract, id, entity.SiteId));

        await PublishGrpcAreaModificationNotification(entity);

        await PublishGrpcChangeNotification(missionId);
    }

    /// <summary>
    /// Editing an area emits the update event only; unlike create and delete it publishes neither
    /// notification.
    /// </summary>
    public async Task PublishEditOrganogramAreaEvent(AddEditOrganogramStandardItemContract addEditOrganogramStandardItemContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId)
    {
        BaseSynchronizationUpdateContract<AddEditOrganogramStandardItemContract> contract = new(addEditOrganogramStandardItemContract, dateModified);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Organogram_Edit, missionId, contract, id, siteId));
    }

    /// <summary>
    /// Creating an enforcement area emits the event and then the structure notification, but no
    /// area-data notification, because no entity is available here.
    /// </summary>
    public async Task PublishCreateEnforcementEvent(AddEditEnforcementAreaContract addEditOrganogramItemContract, Guid id, Guid missionId, DateTime dateCreated, Guid siteId)
    {
        BaseSynchronizationCreateContract<AddEditEnforcementAreaContract> contract = new(addEditOrganogramItemContract, dateCreated);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Enforcement_Create, missionId, contract, id, siteId));

        await PublishGrpcChangeNotification(missionId);
    }

    /// <summary>
    /// Same flow as PublishDeleteOrganogramAreaEvent, differing only in the event type
    /// Mission_Enforcement_Delete. The same Guid.Empty fallback applies when MissionId is null.
    /// </summary>
    public async Task PublishDeleteEnforcementEvent(Guid id, OrganogramArea entity)
    {
        var missionId = entity.MissionId ?? Guid.Empty;
        BaseSynchronizationDeleteContract contract = new(entity.DateModified);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Enforcement_Delete, missionId, contract, id, entity.SiteId));

        await PublishGrpcAreaModificationNotification(entity);

        await PublishGrpcChangeNotification(missionId);
    }

    /// <summary>
    /// Emits only. Edits to an enforcement area, like edits to an organogram area, do not publish a
    /// structure notification.
    /// </summary>
    public async Task PublishEditEnforcementEvent(AddEditEnforcementAreaContract addEditEnforcementAreaContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId)
    {
        BaseSynchronizationUpdateContract<AddEditEnforcementAreaContract> contract = new(addEditEnforcementAreaContract, dateModified);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Enforcement_Edit, missionId, contract, id, siteId));
    }

    /// <summary>
    /// Merging changes the tree shape, so a structure notification follows the update event.
    /// </summary>
    public async Task PublishMergeOrganogramAreaEvent(MergeContract mergeSectorsContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId)
    {
        BaseSynchronizationUpdateContract<MergeContract> contract = new(mergeSectorsContract, dateModified);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Organogram_Merge, missionId, contract, id, siteId));

        await PublishGrpcChangeNotification(missionId);
    }

    /// <summary>
    /// Adding a subsector is treated as structural: the update event is followed by a structure
    /// notification for the mission.
    /// </summary>
    public async Task PublishSubsectorOrganogramAreaEvent(AddSubsectorContract addSubsectorContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId)
    {
        BaseSynchronizationUpdateContract<AddSubsectorContract> contract = new(addSubsectorContract, dateModified);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Organogram_Subsector, missionId, contract, id, siteId));

        await PublishGrpcChangeNotification(missionId);
    }

    /// <summary>
    /// Same pattern as the subsector method, with the Mission_Organogram_Substaging event type.
    /// </summary>
    public async Task PublishSubstagingOrganogramAreaEvent(AddSubstagingContract addSubstagingContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId)
    {
        BaseSynchronizationUpdateContract<AddSubstagingContract> contract = new(addSubstagingContract, dateModified);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Organogram_Substaging, missionId, contract, id, siteId));

        await PublishGrpcChangeNotification(missionId);
    }

    /// <summary>
    /// Resource assignment emits only, and it uses the same contract type as unassignment; the two
    /// differ only by event type.
    /// </summary>
    public async Task PublishAssignResourceEvent(AssignResourceToOrganogramContract assignResourceToOrganogramContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId)
    {
        BaseSynchronizationUpdateContract<AssignResourceToOrganogramContract> contract = new(assignResourceToOrganogramContract, dateModified);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Organogram_AssignResource, missionId, contract, id, siteId));
    }

    /// <summary>
    /// Mirrors PublishAssignResourceEvent with Mission_Organogram_UnassignResource. Consumers can
    /// tell the two apart only by that event type.
    /// </summary>
    public async Task PublishUnassignResourceEvent(AssignResourceToOrganogramContract assignResourceToOrganogramContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId)
    {
        BaseSynchronizationUpdateContract<AssignResourceToOrganogramContract> contract = new(assignResourceToOrganogramContract, dateModified);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Organogram_UnassignResource, missionId, contract, id, siteId));
    }

    /// <summary>
    /// The leader is identified only by missionResourceId, wrapped in a
    /// LeaderAssignmentSynchronizationContract before it goes into the update envelope.
    /// </summary>
    public async Task PublishAssignLeaderOrganogramAreaEvent(Guid missionResourceId, Guid id, Guid missionId, DateTime dateModified, Guid siteId)
    {
        LeaderAssignmentSynchronizationContract leaderContract = new(missionResourceId);
        BaseSynchronizationUpdateContract<LeaderAssignmentSynchronizationContract> contract = new(leaderContract, dateModified);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Organogram_AssignAreaLeader, missionId, contract, id, siteId));
    }

    public async Task PublishUnassignLeaderOrganogramAreaEvent(Guid id, Guid missionId, DateTime dateModified, Guid siteId)
    {
        // Unassignment needs no payload, so the envelope carries null data and only the
        // modification date.
        BaseSynchronizationUpdateContract<object?> contract = new(null, dateModified);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Organogram_UnassignAreaLeader, missionId, contract, id, siteId));
    }

    /// <summary>
    /// Shared by every public method: it fixes the category to Mission_Organogram, even for
    /// enforcement event types. The key becomes the event's key, and the contract is passed as a
    /// plain object, so the envelope type is chosen by the caller.
    /// </summary>
    private BaseSynchronizationEvent PrepareOrganogramMissionEvent(SynchronizationEventType eventType, Guid missionId,
        object contract, Guid key, Guid siteId)
    {
        return new BaseMissionSynchronizationEvent(eventType, SynchronizationEventCategory.Mission_Organogram,
            missionId, contract, key, siteId);
    }

    /// <summary>
    /// Contact changes emit events only; none of the three contact methods publishes a
    /// notification.
    /// </summary>
    public async Task PublishAddEnforcementContact(AddEnforcementContactContract addEnforcementContactContract, Guid id, Guid missionId, DateTime dateAdded, Guid siteId)
    {
        BaseSynchronizationCreateContract<AddEnforcementContactContract> contract = new(addEnforcementContactContract, dateAdded);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Enforcement_AddContact, missionId, contract, id, siteId));
    }

    /// <summary>
    /// The incoming UpdateEnforcementContactContract is placed in an envelope typed over
    /// AddEnforcementContactContract.
    /// </summary>
    public async Task PublishEditEnforcementContact(UpdateEnforcementContactContract addEnforcementContactContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId)
    {
        BaseSynchronizationUpdateContract<AddEnforcementContactContract> contract = new(addEnforcementContactContract, dateModified);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Enforcement_UpdateContact, missionId, contract, id, siteId));
    }

    /// <summary>
    /// The deletion date is passed in by the caller here, unlike the area deletes, which read it
    /// from the entity.
    /// </summary>
    public async Task PublishDeleteEnforcementContact(Guid id, Guid missionId, DateTime dateDeleted, Guid siteId)
    {
        BaseSynchronizationDeleteContract contract = new(dateDeleted);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Enforcement_RemoveContact, missionId, contract, id, siteId));
    }

    /// <summary>
    /// The task contract is paired with the owning organogramAreaId, so consumers learn which area
    /// the task belongs to as well as the task's own id in the key.
    /// </summary>
    public async Task PublishAddEnfrocementTask(Guid organogramAreaId, AddEnforcementTaskContract addEnforcementTaskContract, Guid id, Guid missionId, DateTime dateAdded, Guid siteId)
    {
        DomainServices.Contracts.Synchronization.Enforcement.EnforcementTaskSynchronizationContract synchronizationContract = new(organogramAreaId, addEnforcementTaskContract);
        BaseSynchronizationCreateContract<DomainServices.Contracts.Synchronization.Enforcement.EnforcementTaskSynchronizationContract> contract = new(synchronizationContract, dateAdded);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Enforcement_AddEnforcementTask, missionId, contract, id, siteId));
    }

    /// <summary>
    /// Builds the same area-plus-task payload as the add method, but in an update envelope stamped
    /// with dateModified.
    /// </summary>
    public async Task PublishUpdateEnforcementTask(Guid organogramAreaId, AddEnforcementTaskContract addEnforcementTaskContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId)
    {
        DomainServices.Contracts.Synchronization.Enforcement.EnforcementTaskSynchronizationContract synchronizationContract = new(organogramAreaId, addEnforcementTaskContract);
        BaseSynchronizationUpdateContract<DomainServices.Contracts.Synchronization.Enforcement.EnforcementTaskSynchronizationContract> contract = new(synchronizationContract, dateModified);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Enforcement_UpdateEnforcementTask, missionId, contract, id, siteId));
    }

    /// <summary>
    /// The removal event carries the area id with a null task, inside an update envelope dated with
    /// dateDeleted rather than a delete envelope.
    /// </summary>
    public async Task PublishDeleteEnforcementTask(Guid organogramAreaId, Guid id, Guid missionId, DateTime dateDeleted, Guid siteId)
    {
        DomainServices.Contracts.Synchronization.Enforcement.EnforcementTaskSynchronizationContract synchronizationContract = new(organogramAreaId, null);
        BaseSynchronizationUpdateContract<DomainServices.Contracts.Synchronization.Enforcement.EnforcementTaskSynchronizationContract> contract = new(synchronizationContract, dateDeleted);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Enforcement_RemoveEnforcementTask, missionId, contract, id, siteId));
    }

    /// <summary>
    /// The event type is Mission_Organogram_UpdateDescription, although the payload is the general
    /// EditOrganogramDataContract. No notification follows.
    /// </summary>
    public async Task PublishUpdateDataEvent(EditOrganogramDataContract editOrganogramDataContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId)
    {
        BaseSynchronizationUpdateContract<EditOrganogramDataContract> contract = new(editOrganogramDataContract, dateModified);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Organogram_UpdateDescription, missionId, contract, id, siteId));
    }

    /// <summary>
    /// Reordering counts as a structural change, so the structure notification is published after
    /// the sort event is emitted.
    /// </summary>
    public async Task PublishSortOrganogramAreaEvent(SortContract sortContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId)
    {
        BaseSynchronizationUpdateContract<SortContract> contract = new(sortContract, dateModified);

        await synchronizationEventEmitterService.EmitEvent(PrepareOrganogramMissionEvent(SynchronizationEventType.Mission_Organogram_Sort, missionId, contract, id, siteId));

        await PublishGrpcChangeNotification(missionId);
    }
}
