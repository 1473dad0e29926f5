/*
 * Applies synchronization events for a mission's organogram areas and its enforcement areas,
 * contacts and tasks to the local data. HandleEvent and ResolveEvent follow the same path: open a
 * handler scope bound to the event's session, call the base class, then switch on the event type.
 * Each case picks a contract type, one private handler and a flag, and passes them to the base's
 * HandleSingleOperation or ResolveSingleOperation. The handlers copy the event key into the
 * contract as the entity id and call the organogram or enforcement service, passing the contract's
 * creation or modification date. Several handlers first read a repository and skip the service
 * call, returning false, when the referenced row is missing, already present, or, for contact and
 * task updates, newer than the incoming change.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Enforcement;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Enforcement;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Organogram;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers
{
    /// <summary>
    /// The base class gets the OrganogramArea repository. The three repositories held here are only
    /// read, to decide whether a mission resource, enforcement contact or enforcement task exists,
    /// or how recent it is, before a service call.
    /// </summary>
    public class MissionOrganogramSynchronizationEventHandler : BaseMissionSynchronizationEventHandler<OrganogramArea>, IMissionSynchronizationEventHandler
    {
        /// <summary>
        /// Target of every Mission_Enforcement event: enforcement area add, edit and delete, plus
        /// contact and task changes.
        /// </summary>
        private readonly IEnforcementService enforcementService;
        /// <summary>
        /// Target of every Mission_Organogram event: area add, edit and delete, merge, subsector,
        /// substaging, leader sector, leader assignment, resource assignment and description data.
        /// </summary>
        private readonly IOrganogramStandardService organogramService;
        /// <summary>
        /// Opens the scope that wraps all work for one event in both HandleEvent and ResolveEvent.
        /// The using blocks dispose it even when a handler throws.
        /// </summary>
        private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
        /// <summary>
        /// Read only, to confirm that a mission resource exists before it is made an area leader or
        /// assigned to or unassigned from an area.
        /// </summary>
        private readonly IRepository<MissionResource> missionResourceRepository;
        /// <summary>
        /// Read to check whether an enforcement task exists, and to compare its DateModified,
        /// before a task add, update or delete.
        /// </summary>
        private readonly IRepository<EnforcementTask> enforcementTaskRepository;
        /// <summary>
        /// Read to check whether an enforcement contact exists, and to compare its DateModified,
        /// before a contact add, update or removal.
        /// </summary>
        private readonly IRepository<EnforcementContact> enforcementContactRepository;

        /// <summary>
        /// Category this handler reports. Both switches below list only Mission_Organogram and
        /// Mission_Enforcement event types.
        /// </summary>
        public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.Mission_Organogram;

        /// <summary>
        /// organogramAreaRepository is forwarded to the base constructor only and is not kept in a
        /// field here.
        /// </summary>
        public MissionOrganogramSynchronizationEventHandler(IOrganogramStandardService organogramService,
            IEnforcementService enforcementService, IRepository<OrganogramArea> organogramAreaRepository,
            IRepository<MissionResource> missionResourceRepository,
            ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider,
            IRepository<EnforcementTask> enforcementTaskRepository, IRepository<EnforcementContact> enforcementContactRepository) : base(organogramAreaRepository)
        {
            this.organogramService = organogramService;
            this.enforcementService = enforcementService;
            this.missionResourceRepository = missionResourceRepository;
            this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
            this.enforcementTaskRepository = enforcementTaskRepository;
            this.enforcementContactRepository = enforcementContactRepository;
        }

        public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
        {
            // The scope must be open before base.HandleEvent and the dispatch, so that every
            // repository read and service call for this event runs inside it.
            using (this.synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
            {
                // Runs before the switch. Any work the base class does for every event therefore
                // happens ahead of the type-specific handler.
                await base.HandleEvent(currentEvent);
                // An event type with no matching case falls out of the switch, and nothing beyond
                // the base call happens. Unlike ResolveEvent, this switch has no default branch.
                switch (currentEvent.EventType)
                {
                    // Passes shouldCheckExistence false. HandleOrganogramAdd does its own lookup
                    // and edits the area instead of adding it when the area is already present.
                    case SynchronizationEventType.Mission_Organogram_Create:
                        await this.HandleSingleOperation<BaseSynchronizationCreateContract<AddEditOrganogramStandardItemContract>>(currentEvent,
                            contract => this.HandleOrganogramAdd(currentEvent, contract), shouldCheckExistence: false);
                        break;
                    case SynchronizationEventType.Mission_Organogram_Delete:
                        // The lambda ignores the contract, because HandleOrganogramDelete reads
                        // the area id from the event key.
                        await this.HandleSingleOperation<BaseSynchronizationDeleteContract>(currentEvent,
                            _ => this.HandleOrganogramDelete(currentEvent), shouldCheckExistence: true);
                        break;
                    case SynchronizationEventType.Mission_Organogram_Edit:
                        await this.HandleSingleOperation<BaseSynchronizationUpdateContract<AddEditOrganogramStandardItemContract>>(currentEvent,
                            contract => this.HandleOrganogramEdit(currentEvent, contract), shouldCheckExistence: true);
                        break;
                    case SynchronizationEventType.Mission_Organogram_Merge:
                        // Merge, subsector, substaging and leader-sector handlers use only the
                        // contract payload and its date. The event key is never passed to them.
                        await this.HandleSingleOperation<BaseSynchronizationUpdateContract<MergeContract>>(currentEvent,
                            contract => this.HandleMergeSectors(contract), shouldCheckExistence: true);
                        break;
                    case SynchronizationEventType.Mission_Organogram_Subsector:
                        await this.HandleSingleOperation<BaseSynchronizationUpdateContract<AddSubsectorContract>>(currentEvent,
                            contract => this.HandleAddSubsector(contract), shouldCheckExistence: true);
                        break;
                    case SynchronizationEventType.Mission_Organogram_AddLeaderSector:
                        await this.HandleSingleOperation<BaseSynchronizationCreateContract<AddLeaderSectorOrganogramAreaContract>>(currentEvent,
                            contract => this.HandleAddLeaderSector(contract), shouldCheckExistence: false);
                        break;
                    case SynchronizationEventType.Mission_Organogram_Substaging:
                        await this.HandleSingleOperation<BaseSynchronizationUpdateContract<AddSubstagingContract>>(currentEvent,
                            contract => this.HandleAddSubstaging(contract), shouldCheckExistence: true);
                        break;
                    case SynchronizationEventType.Mission_Organogram_AssignAreaLeader:
                        await this.HandleSingleOperation<BaseSynchronizationUpdateContract<LeaderAssignmentSynchronizationContract>>(currentEvent,
                            contract => this.HandleAsssignAreaLeader(currentEvent, contract), shouldCheckExistence: true);
                        break;
                    case SynchronizationEventType.Mission_Organogram_UnassignAreaLeader:
                        // The payload type is object because HandleUnassignAreaLeader reads only
                        // DateModified from the contract and the area id from the event key.
                        await this.HandleSingleOperation<BaseSynchronizationUpdateContract<object>>(currentEvent,
                            contract => this.HandleUnassignAreaLeader(currentEvent, contract), shouldCheckExistence: true);
                        break;
                    case SynchronizationEventType.Mission_Organogram_AssignResource:
                        // Assign and unassign share one contract type. The handlers differ only in
                        // which organogram service method they call after the resource lookup.
                        await this.HandleSingleOperation<BaseSynchronizationUpdateContract<AssignResourceToOrganogramContract>>(currentEvent,
                            contract => this.HandleAsssignResourceToOrganogram(currentEvent, contract), shouldCheckExistence: true);
                        break;
                    case SynchronizationEventType.Mission_Organogram_UnassignResource:
                        await this.HandleSingleOperation<BaseSynchronizationUpdateContract<AssignResourceToOrganogramContract>>(currentEvent,
                            contract => this.HandleUnasssignResourceToOrganogram(currentEvent, contract), shouldCheckExistence: true);
                        break;
                    case SynchronizationEventType.Mission_Organogram_UpdateDescription:
                        await this.HandleSingleOperation<BaseSynchronizationUpdateContract<EditOrganogramDataContract>>(currentEvent,
                            contract => this.HandleUpdateDescription(currentEvent, contract), shouldCheckExistence: true);
                        break;
                    case SynchronizationEventType.Mission_Enforcement_Create:
                        // Creating an enforcement area passes false and adds without any lookup,
                        // unlike the organogram create path.
                        await this.HandleSingleOperation<BaseSynchronizationCreateContract<AddEditEnforcementAreaContract>>(currentEvent,
                            contract => this.HandleAddEnforcementArea(currentEvent, contract), shouldCheckExistence: false);
                        break;
                    case SynchronizationEventType.Mission_Enforcement_Edit:
                        await this.HandleSingleOperation<BaseSynchronizationUpdateContract<AddEditEnforcementAreaContract>>(currentEvent,
                            contract => this.HandleEditEnforcementArea(currentEvent, contract), shouldCheckExistence: true);
                        break;
                    case SynchronizationEventType.Mission_Enforcement_Delete:
                        await this.HandleSingleOperation<BaseSynchronizationDeleteContract>(currentEvent,
                            _ => this.HandleDeleteEnforcementArea(currentEvent), shouldCheckExistence: true);
                        break;
                    case SynchronizationEventType.Mission_Enforcement_AddContact:
                        // All six contact and task cases pass false, including updates and
                        // removals, because their handlers query the contact or task repository
                        // themselves.
                        await this.HandleSingleOperation<BaseSynchronizationCreateContract<AddEnforcementContactContract>>(currentEvent,
                            contract => this.HandleAddEnforcementContact(currentEvent, contract), shouldCheckExistence: false);
                        break;
                    case SynchronizationEventType.Mission_Enforcement_UpdateContact:
                        await this.HandleSingleOperation<BaseSynchronizationUpdateContract<UpdateEnforcementContactContract>>(currentEvent,
                            contract => this.HandleEditEnforcementContact(currentEvent, contract), shouldCheckExistence: false);
                        break;
                    case SynchronizationEventType.Mission_Enforcement_RemoveContact:
                        await this.HandleSingleOperation<BaseSynchronizationDeleteContract>(currentEvent,
                            contract => this.HandleDeleteEnforcementContact(currentEvent, contract), shouldCheckExistence: false);
                        break;
                    case SynchronizationEventType.Mission_Enforcement_AddEnforcementTask:
                        await this.HandleSingleOperation<BaseSynchronizationCreateContract<EnforcementTaskSynchronizationContract>>(currentEvent,
                            contract => this.HandleAddEnforcementTask(currentEvent, contract), shouldCheckExistence: false);
                        break;
                    case SynchronizationEventType.Mission_Enforcement_UpdateEnforcementTask:
                        await this.HandleSingleOperation<BaseSynchronizationUpdateContract<EnforcementTaskSynchronizationContract>>(currentEvent,
                            contract => this.HandleUpdateEnforcementTask(currentEvent, contract), shouldCheckExistence: false);
                        break;
                    case SynchronizationEventType.Mission_Enforcement_RemoveEnforcementTask:
                        // Removal uses an update contract, not BaseSynchronizationDeleteContract,
                        // because HandleDeleteEnforcementTask needs OrganogramAreaId from the
                        // payload.
                        await this.HandleSingleOperation<BaseSynchronizationUpdateContract<EnforcementTaskSynchronizationContract>>(currentEvent,
                            contract => this.HandleDeleteEnforcementTask(currentEvent, contract), shouldCheckExistence: false);
                        break;
                }
            }
        }

        /// <summary>
        /// Forwards only the payload. Neither the event key nor the contract's DateCreated reaches
        /// the organogram service.
        /// </summary>
        private async Task HandleAddLeaderSector(BaseSynchronizationCreateContract<AddLeaderSectorOrganogramAreaContract> contract)
        {
            await this.organogramService.AddLeaderSector(contract.Contract);
        }

        /// <summary>
        /// Returns false for any event type not listed. Otherwise it returns what
        /// ResolveSingleOperation yields. Each case gives a date picker: DateCreated for creates,
        /// DateModified for organogram and enforcement-area updates, and null for deletes and for
        /// every contact and task event. The last argument in each case equals the
        /// shouldCheckExistence value the same case uses in HandleEvent.
        /// </summary>
        public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
        {
            using (this.synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
            {
                // Its result is not used. The value this method returns comes only from the switch
                // below.
                await base.ResolveEvent(currentEvent);
                switch (currentEvent.EventType)
                {
                    case SynchronizationEventType.Mission_Organogram_Create:
                        return await this.ResolveSingleOperation<BaseSynchronizationCreateContract<AddEditOrganogramStandardItemContract>>(currentEvent,
                            contract => contract.DateCreated,
                            contract => this.HandleOrganogramAdd(currentEvent, contract), false);
                    case SynchronizationEventType.Mission_Organogram_Delete:
                        // Deletes carry no modification date, so no picker is given.
                        return await this.ResolveSingleOperation<BaseSynchronizationDeleteContract>(currentEvent,
                            dateModifiedPicker: null,
                            contract => this.HandleOrganogramDelete(currentEvent), true);
                    case SynchronizationEventType.Mission_Organogram_AddLeaderSector:
                        return await this.ResolveSingleOperation<BaseSynchronizationCreateContract<AddLeaderSectorOrganogramAreaContract>>(currentEvent,
                            contract => contract.DateCreated,
                            contract => this.HandleAddLeaderSector(contract), false);
                    case SynchronizationEventType.Mission_Organogram_Edit:
                        return await this.ResolveSingleOperation<BaseSynchronizationUpdateContract<AddEditOrganogramStandardItemContract>>(currentEvent,
                           contract => contract.DateModified,
                           contract => this.HandleOrganogramEdit(currentEvent, contract), true);
                    // Merge, subsector and substaging pick DateModified, the same date their
                    // handlers pass to the organogram service.
                    case SynchronizationEventType.Mission_Organogram_Merge:
                        return await this.ResolveSingleOperation<BaseSynchronizationUpdateContract<MergeContract>>(currentEvent,
                           contract => contract.DateModified,
                           contract => this.HandleMergeSectors(contract), true);
                    case SynchronizationEventType.Mission_Organogram_Subsector:
                        return await this.ResolveSingleOperation<BaseSynchronizationUpdateContract<AddSubsectorContract>>(currentEvent,
                           contract => contract.DateModified,
                           contract => this.HandleAddSubsector(contract), true);
                    case SynchronizationEventType.Mission_Organogram_Substaging:
                        return await this.ResolveSingleOperation<BaseSynchronizationUpdateContract<AddSubstagingContract>>(currentEvent,
                           contract => contract.DateModified,
                           contract => this.HandleAddSubstaging(contract), true);
                    case SynchronizationEventType.Mission_Organogram_AssignAreaLeader:
                        return await this.ResolveSingleOperation<BaseSynchronizationUpdateContract<LeaderAssignmentSynchronizationContract>>(currentEvent,
                            contract => contract.DateModified,
                            contract => this.HandleAsssignAreaLeader(currentEvent, contract), true);
                    case SynchronizationEventType.Mission_Organogram_UnassignAreaLeader:
                        // Same object-typed contract as in HandleEvent. The picker still reads
                        // DateModified from the wrapper.
                        return await this.ResolveSingleOperation<BaseSynchronizationUpdateContract<object>>(currentEvent,
                            contract => contract.DateModified,
                            contract => this.HandleUnassignAreaLeader(currentEvent, contract), true);
                    case SynchronizationEventType.Mission_Organogram_AssignResource:
                        return await this.ResolveSingleOperation<BaseSynchronizationUpdateContract<AssignResourceToOrganogramContract>>(currentEvent,
                           contract => contract.DateModified,
                           contract => this.HandleAsssignResourceToOrganogram(currentEvent, contract), true);
                    case SynchronizationEventType.Mission_Organogram_UnassignResource:
                        return await this.ResolveSingleOperation<BaseSynchronizationUpdateContract<AssignResourceToOrganogramContract>>(currentEvent,
                         contract => contract.DateModified,
                         contract => this.HandleUnasssignResourceToOrganogram(currentEvent, contract), true);
                    case SynchronizationEventType.Mission_Organogram_UpdateDescription:
                        return await this.ResolveSingleOperation<BaseSynchronizationUpdateContract<EditOrganogramDataContract>>(currentEvent,
                          contract => contract.DateModified,
                          contract => this.HandleUpdateDescription(currentEvent, contract), true);
                    case SynchronizationEventType.Mission_Enforcement_Create:
                        return await this.ResolveSingleOperation<BaseSynchronizationCreateContract<AddEditEnforcementAreaContract>>(currentEvent,
                            contract => contract.DateCreated,
                            contract => this.HandleAddEnforcementArea(currentEvent, contract), false);
                    case SynchronizationEventType.Mission_Enforcement_Edit:
                        return await this.ResolveSingleOperation<BaseSynchronizationUpdateContract<AddEditEnforcementAreaContract>>(currentEvent,
                            contract => contract.DateModified,
                            contract => this.HandleEditEnforcementArea(currentEvent, contract), true);
                    case SynchronizationEventType.Mission_Enforcement_Delete:
                        return await this.ResolveSingleOperation<BaseSynchronizationDeleteContract>(currentEvent,
                            dateModifiedPicker: null,
                            contract => this.HandleDeleteEnforcementArea(currentEvent), true);
                    case SynchronizationEventType.Mission_Enforcement_AddContact:
                        // Contact and task events give no date picker. The update handlers instead
                        // compare the stored row's DateModified with the incoming one themselves.
                        return await this.ResolveSingleOperation<BaseSynchronizationCreateContract<AddEnforcementContactContract>>(currentEvent,
                            dateModifiedPicker: null,
                            contract => this.HandleAddEnforcementContact(currentEvent, contract), false);
                    case SynchronizationEventType.Mission_Enforcement_UpdateContact:
                        return await this.ResolveSingleOperation<BaseSynchronizationUpdateContract<UpdateEnforcementContactContract>>(currentEvent,
                            dateModifiedPicker: null,
                            contract => this.HandleEditEnforcementContact(currentEvent, contract),
                            false);
                    case SynchronizationEventType.Mission_Enforcement_RemoveContact:
                        return await this.ResolveSingleOperation<BaseSynchronizationDeleteContract>(currentEvent,
                            dateModifiedPicker: null,
                            contract => this.HandleDeleteEnforcementContact(currentEvent, contract), false);
                    case SynchronizationEventType.Mission_Enforcement_AddEnforcementTask:
                        return await this.ResolveSingleOperation<BaseSynchronizationCreateContract<EnforcementTaskSynchronizationContract>>(currentEvent,
                            dateModifiedPicker: null,
                            contract => this.HandleAddEnforcementTask(currentEvent, contract), false);
                    case SynchronizationEventType.Mission_Enforcement_UpdateEnforcementTask:
                        return await this.ResolveSingleOperation<BaseSynchronizationUpdateContract<EnforcementTaskSynchronizationContract>>(currentEvent,
                            dateModifiedPicker: null,
                            contract => this.HandleUpdateEnforcementTask(currentEvent, contract), false);
                    case SynchronizationEventType.Mission_Enforcement_RemoveEnforcementTask:
                        return await this.ResolveSingleOperation<BaseSynchronizationUpdateContract<EnforcementTaskSynchronizationContract>>(currentEvent,
                            dateModifiedPicker: null,
                            contract => this.HandleDeleteEnforcementTask(currentEvent, contract), false);
                    // Unknown event types are reported as not resolved, and no handler runs.
                    default:
                        return false;
                }
            }            
        }

        /// <summary>
        /// Makes a repeated create idempotent. For example, if key 7 already exists, the call
        /// becomes organogramService.Edit with DateCreated instead of a second Add. Either way the
        /// id and date are the same.
        /// </summary>
        private async Task HandleOrganogramAdd(BaseSynchronizationEvent currentEvent, BaseSynchronizationCreateContract<AddEditOrganogramStandardItemContract> contract)
        {
            // Setting the id first means both branches below write the same area, the one named by
            // the event key.
            contract.Contract.Id = currentEvent.Key;
            // Key.Value throws InvalidOperationException when the event has no key, so create
            // events must carry one.
            if (await this.CheckExistence(currentEvent.Key.Value, true))
            {
                await this.organogramService.Edit(contract.Contract, contract.DateCreated);
            }
            else
            {
                await this.organogramService.Add(contract.Contract, contract.DateCreated);
            }
        }

        private async Task HandleOrganogramEdit(BaseSynchronizationEvent currentEvent, BaseSynchronizationUpdateContract<AddEditOrganogramStandardItemContract> contract)
        {
            // The event key overrides any id in the payload, so the edit always targets the keyed
            // area.
            contract.Contract.Id = currentEvent.Key;
            await this.organogramService.Edit(contract.Contract, contract.DateModified);
        }

        private async Task HandleOrganogramDelete(BaseSynchronizationEvent currentEvent)
        {
            // The area id comes only from the event key. The delete contract has nothing this
            // method reads.
            await this.organogramService.Delete(currentEvent.Key.Value);
        }

        private async Task HandleMergeSectors(BaseSynchronizationUpdateContract<MergeContract> contract)
        {
            // The merge payload fully describes the merge. DateModified is forwarded as the change
            // time.
            await this.organogramService.Merge(contract.Contract, contract.DateModified);
        }

        private async Task HandleAddSubsector(BaseSynchronizationUpdateContract<AddSubsectorContract> contract)
        {
            await this.organogramService.AddSubsector(contract.Contract, contract.DateModified);
        }

        private async Task HandleAddSubstaging(BaseSynchronizationUpdateContract<AddSubstagingContract> contract)
        {
            await this.organogramService.AddSubstaging(contract.Contract, contract.DateModified);
        }

        /// <summary>
        /// Clears the leader by passing null as the resource id for the area named by the event
        /// key.
        /// </summary>
        private async Task HandleUnassignAreaLeader(BaseSynchronizationEvent currentEvent, BaseSynchronizationUpdateContract<object> contract)
        {
            await this.organogramService.UpdateOrganogramAreaLeader(currentEvent.Key.Value, null, contract.DateModified);
        }

        /// <summary>
        /// Returns false, leaving the leader unchanged, when the referenced mission resource does
        /// not exist locally. For example, MissionResourceId 42 with no row 42 makes no service
        /// call. Otherwise it sets resource 42 as leader of the keyed area and returns true.
        /// </summary>
        private async Task<bool> HandleAsssignAreaLeader(BaseSynchronizationEvent currentEvent, BaseSynchronizationUpdateContract<LeaderAssignmentSynchronizationContract> contract)
        {
            var reasource = await this.missionResourceRepository.GetFirstOrDefaultAsync(a => a.Id == contract.Contract.MissionResourceId);

            if (reasource is not null)
            {
                await this.organogramService.UpdateOrganogramAreaLeader(currentEvent.Key.Value, contract.Contract.MissionResourceId,
                contract.DateModified);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same guard as leader assignment: assigns the resource to the keyed area only if a
        /// mission resource row with ResourceId exists, and reports true in that case.
        /// </summary>
        private async Task<bool> HandleAsssignResourceToOrganogram(BaseSynchronizationEvent currentEvent, BaseSynchronizationUpdateContract<AssignResourceToOrganogramContract> contract)
        {
            var reasource = await this.missionResourceRepository.GetFirstOrDefaultAsync(a => a.Id == contract.Contract.ResourceId);

            if (reasource is not null)
            {
                await this.organogramService.AssignResourceToOrganogramItem(currentEvent.Key.Value, contract.Contract.ResourceId, contract.DateModified);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Also requires the mission resource row to exist before unassigning. If it is missing,
        /// the call is skipped and false is returned even when the area still lists the id.
        /// </summary>
        private async Task<bool> HandleUnasssignResourceToOrganogram(BaseSynchronizationEvent currentEvent,
            BaseSynchronizationUpdateContract<AssignResourceToOrganogramContract> contract)
        {
            var reasource = await this.missionResourceRepository.GetFirstOrDefaultAsync(a => a.Id == contract.Contract.ResourceId);

            if (reasource is not null)
            {
                await this.organogramService.UnassignResourceFromOrganogramItem(currentEvent.Key.Value, contract.Contract.ResourceId, contract.DateModified);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the payload's area data to the area named by the event key, stamped with
        /// DateModified.
        /// </summary>
        private async Task HandleUpdateDescription(BaseSynchronizationEvent currentEvent,
            BaseSynchronizationUpdateContract<EditOrganogramDataContract> contract)
        {
            await this.organogramService.EditData(currentEvent.Key.Value, contract.Contract, contract.DateModified);
        }

        /// <summary>
        /// No existence check here. A create for an id already present is passed straight to
        /// enforcementService.Add.
        /// </summary>
        private async Task HandleAddEnforcementArea(BaseSynchronizationEvent currentEvent, BaseSynchronizationCreateContract<AddEditEnforcementAreaContract> contract)
        {
            contract.Contract.Id = currentEvent.Key;
            await this.enforcementService.Add(contract.Contract, contract.DateCreated);
        }

        private async Task HandleEditEnforcementArea(BaseSynchronizationEvent currentEvent, BaseSynchronizationUpdateContract<AddEditEnforcementAreaContract> contract)
        {
            // The event key overrides the payload id so the edit targets the keyed enforcement
            // area.
            contract.Contract.Id = currentEvent.Key;
            await this.enforcementService.Edit(contract.Contract, contract.DateModified);
        }

        private async Task HandleDeleteEnforcementArea(BaseSynchronizationEvent currentEvent)
        {
            // The area id comes only from the event key. The delete contract itself is not read.
            await this.enforcementService.Delete(currentEvent.Key.Value);
        }

        /// <summary>
        /// Adds the contact only when no contact with the event key's id exists, and returns true
        /// in that case. A repeated create returns false and changes nothing.
        /// </summary>
        private async Task<bool> HandleAddEnforcementContact(BaseSynchronizationEvent currentEvent, BaseSynchronizationCreateContract<AddEnforcementContactContract> contract)
        {
            contract.Contract.Id = currentEvent.Key;

            if (await this.enforcementContactRepository.GetFirstOrDefaultAsync(a => a.Id == currentEvent.Key.Value) is null)
            {
                // The service accepts a batch, so the single incoming contact is wrapped as a
                // one-item list.
                var items = new AddEnforcementContactsContract
                {
                    EnforcementContactContracts = [contract.Contract],
                };
                await this.enforcementService.AddEnforcementContacts(items, contract.DateCreated);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies the update only if the contact exists and its stored DateModified is not later
        /// than the incoming one. For example, stored 10:05 against incoming 10:00 is skipped with
        /// false, while an equal timestamp is applied and returns true.
        /// </summary>
        private async Task<bool> HandleEditEnforcementContact(BaseSynchronizationEvent currentEvent, BaseSynchronizationUpdateContract<UpdateEnforcementContactContract> contract)
        {
            // Unlike the other handlers, this one assigns Key.Value, so a missing key throws here
            // before any lookup.
            contract.Contract.Id = currentEvent.Key.Value;
            var enforcementContact = await this.enforcementContactRepository.GetFirstOrDefaultAsync(a => a.Id == currentEvent.Key.Value);

            if (enforcementContact is not null && enforcementContact.DateModified <= contract.DateModified)
            {
                var items = new UpdateEnforcementContactsContract
                {
                    EnforcementContactContracts = [contract.Contract],
                };
                await this.enforcementService.UpdateEnforcementContacts(items, contract.DateModified);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the contact only when it exists. The contract parameter is not read, and no
        /// result is returned, so a skipped removal looks the same to the caller as one that ran.
        /// </summary>
        private async Task HandleDeleteEnforcementContact(BaseSynchronizationEvent currentEvent, BaseSynchronizationDeleteContract contract)
        {
            if (await this.enforcementContactRepository.GetFirstOrDefaultAsync(a => a.Id == currentEvent.Key.Value) is not null)
            {
                // The removal service takes a list of ids. Here it gets the single id from the
                // event key.
                await this.enforcementService.RemoveEnforcementContacts(new DeleteEnforcementContactsContract { Ids = [currentEvent.Key.Value] });
            }
        }

        /// <summary>
        /// Adds the task under the payload's OrganogramAreaId only if no task with the event key's
        /// id exists, and returns true. A repeated create returns false.
        /// </summary>
        private async Task<bool> HandleAddEnforcementTask(BaseSynchronizationEvent currentEvent, BaseSynchronizationCreateContract<EnforcementTaskSynchronizationContract> contract)
        {
            if (await this.enforcementTaskRepository.GetFirstOrDefaultAsync(a => a.Id == currentEvent.Key.Value) is null)
            {
                // The key is copied into the nested task contract only on the add branch, so the
                // stored task keeps the id used by the event.
                contract.Contract.AddEnforcementTaskContract.Id = currentEvent.Key;
                await this.enforcementService.AddEnforcementTask(contract.Contract.OrganogramAreaId, contract.Contract.AddEnforcementTaskContract, contract.DateCreated);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same last-writer rule as contact updates. The task must exist and its stored
        /// DateModified must be at or before the incoming DateModified, otherwise the call returns
        /// false and nothing is written.
        /// </summary>
        private async Task<bool> HandleUpdateEnforcementTask(BaseSynchronizationEvent currentEvent, BaseSynchronizationUpdateContract<EnforcementTaskSynchronizationContract> contract)
        {
            var taskEntity = await this.enforcementTaskRepository.GetFirstOrDefaultAsync(a => a.Id == currentEvent.Key.Value);
            
            if (taskEntity is not null && taskEntity.DateModified <= contract.DateModified)
            {
                // The task id is passed separately from the event key, while the payload supplies
                // the owning area id and the new task data.
                await this.enforcementService.UpdateEnforcementTask(contract.Contract.OrganogramAreaId, currentEvent.Key.Value, contract.Contract.AddEnforcementTaskContract, contract.DateModified);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Deletes only when the task exists, returning true. The payload is read solely for
        /// OrganogramAreaId, and the task id comes from the event key.
        /// </summary>
        private async Task<bool> HandleDeleteEnforcementTask(BaseSynchronizationEvent currentEvent, BaseSynchronizationUpdateContract<EnforcementTaskSynchronizationContract> contract)
        {
            if (await this.enforcementTaskRepository.GetFirstOrDefaultAsync(a => a.Id == currentEvent.Key.Value) is not null)
            {
                await this.enforcementService.DeleteEnforcementTask(contract.Contract.OrganogramAreaId, currentEvent.Key.Value);
                return true;
            }

            return false;
        }
    }
}
