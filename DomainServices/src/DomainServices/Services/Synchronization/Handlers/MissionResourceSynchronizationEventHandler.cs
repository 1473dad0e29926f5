/*
 * Applies incoming mission-resource synchronization events to local data by handing each event
 * type to the mission resource, resource status or resource group service. HandleEvent runs one
 * event at a time through a static semaphore, opens a scope for the event's session, runs the base
 * handling, then switches on the event type. Most cases go through the base class's
 * HandleSingleOperation with the event's contract converted to a typed contract. ResolveEvent uses
 * the same dispatch without the semaphore, adds a date selector for ResolveSingleOperation and
 * returns whether the event was applied. The existence checks are overridden so that rows with a
 * DeleteDate count as absent.
 */
using Common;
using Common.Enums.EntityEnums;
using Contracts.Mission.Resources;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Resources;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DomainServices.Services.Synchronization.Handlers
{
    public class MissionResourceSynchronizationEventHandler : BaseMissionSynchronizationEventHandler<MissionResource>, IMissionSynchronizationEventHandler
    {
        /// <summary>
        /// Static, so the one permit is shared by every instance of this handler in the process:
        /// only one HandleEvent call proceeds at a time, whichever instance receives it.
        /// </summary>
        private static SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        private readonly IMissionResourceService missionResourceService;
        private readonly IResourceStatusService resourceStatusService;
        private readonly IResourceGroupService resourceGroupService;

        /// <summary>
        /// Used for existence checks on the Resource table, keyed either by a contract's ResourceId
        /// or by the event's Key in the GPS handlers.
        /// </summary>
        private readonly IRepository<Resource> resourceRepository;
        private readonly IRepository<MissionResource> missionResourceRepository;
        /// <summary>
        /// Used only to publish a device position after a GPS position has been read.
        /// </summary>
        private readonly IResourceSynchronizationSubservice resourceSynchronizationSubservice;
        private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

        public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.Mission_Resource;

        /// <summary>
        /// The mission resource repository goes both to the base constructor and to a field here;
        /// the other services are only stored.
        /// </summary>
        public MissionResourceSynchronizationEventHandler(IResourceSynchronizationSubservice resourceSynchronizationSubservice,
            ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider,
            IMissionResourceService missionResourceService,
            IResourceStatusService resourceStatusService,
            IResourceGroupService resourceGroupService,
            IRepository<MissionResource> missionResourceRepository,
            IRepository<Resource> resourceRepository) : base(missionResourceRepository)
        {
            this.resourceSynchronizationSubservice = resourceSynchronizationSubservice;
            this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
            this.missionResourceService = missionResourceService;
            this.missionResourceRepository = missionResourceRepository;
            this.resourceStatusService = resourceStatusService;
            this.resourceRepository = resourceRepository;
            this.resourceGroupService = resourceGroupService;
        }

        public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
        {
            try
            {
                // The release in finally runs after any exception from the scope, the base
                // handling or a handler, so a failing event does not leave later events waiting
                // forever.
                await semaphore.WaitAsync();
                // The scope is tied to the event's session and is disposed before the semaphore is
                // released, so the next event cannot start inside this one's scope.
                using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
                {
                    // Base handling runs first, before any type-specific work for the event.
                    await base.HandleEvent(currentEvent);
                    switch (currentEvent.EventType)
                    {
                        case SynchronizationEventType.Mission_Resource_Add:
                            // An add payload arrives in two shapes: a flat
                            // AddMissionResourceSynchronizationContract with a top-level
                            // "Resource" property, or the same contract wrapped in
                            // BaseSynchronizationCreateContract, whose Contract property is
                            // unwrapped before calling HandleResourceAdd.
                            JObject contractObject = currentEvent.Contract as JObject;
                            if (contractObject.ContainsKey("Resource"))
                            {
                                // The last argument is false for the add and group cases and true
                                // for every case that acts on an existing mission resource.
                                await HandleSingleOperation<AddMissionResourceSynchronizationContract>(currentEvent, async contract => await HandleResourceAdd(currentEvent, contract), false);
                            }
                            else
                            {
                                await HandleSingleOperation<BaseSynchronizationCreateContract<AddMissionResourceSynchronizationContract>>(currentEvent, async contract => await HandleResourceAdd(currentEvent, contract.Contract), false);
                            }
                            break;
                        case SynchronizationEventType.Mission_Resource_Edit:
                            await HandleSingleOperation<BaseSynchronizationUpdateContract<EditResourceInputContract>>(currentEvent, async contract => await HandleResourceEdit(currentEvent, contract), true);
                            break;
                        case SynchronizationEventType.Mission_Resource_Delete:
                            await HandleSingleOperation<BaseSynchronizationDeleteContract>(currentEvent, async contract => await HandleResourceDelete(currentEvent, contract), true);
                            break;
                        case SynchronizationEventType.Mission_Resource_ResetMissionTime:
                            await HandleSingleOperation<BaseSynchronizationUpdateContract<object>>(currentEvent, async contract => await HandleResetMissionTime(currentEvent, contract), true);
                            break;
                        case SynchronizationEventType.Mission_Resource_ChangeMissionStatusWithoutSendingDisaptchNote:
                            await HandleSingleOperation<BaseSynchronizationUpdateContract<ChangeResourcesMissionStatusContract>>(currentEvent, async contract => await HandleMissionResourceChangeStatusWithoutSendingDisaptchNote(currentEvent, contract), true);
                            break;
                        case SynchronizationEventType.Mission_Resource_ChangeGPSPosition:
                            // GPS changes skip HandleSingleOperation: the contract is converted
                            // directly and the handler checks the event type and the resource
                            // itself.
                            BaseSynchronizationUpdateContract<ChangeGPSPositionContract> changeResourceGPSContract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<ChangeGPSPositionContract>>(currentEvent.Contract);
                            await HandleResourceChangeGPSPosition(currentEvent, changeResourceGPSContract);
                            break;
                        case SynchronizationEventType.Mission_Resource_Group:
                            await HandleSingleOperation<GroupResourceSynchronizationContract>(currentEvent, async contract => await HandleResourceGroup(currentEvent, contract), false);
                            break;
                        case SynchronizationEventType.Mission_Resource_Expand:
                            await HandleSingleOperation<ExpandResourceSynchronizationContract>(currentEvent, async contract => await HandleExpandGroup(currentEvent, contract), true);
                            break;
                        case SynchronizationEventType.Mission_Resource_UnGroup:
                            await HandleSingleOperation<BaseSynchronizationDeleteContract>(currentEvent, async contract => await HandleResourceUnGroup(currentEvent, contract), true);
                            // Event types with no case here do nothing, including GetGPSPosition,
                            // which only ResolveEvent handles.
                            break;
                    }
                }
            }
            finally
            {
                semaphore.Release();
            }
        }

        /// <summary>
        /// Unlike HandleEvent, this path does not take the semaphore. Each case returns the
        /// resolver's result, and unmatched types return false. The second argument to
        /// ResolveSingleOperation picks the contract date. Adds use DateCreated: from the nested
        /// MissionResource for the flat shape, or from the wrapper for the wrapped shape. Updates
        /// use DateModified. Delete, group, expand and ungroup pass null.
        /// </summary>
        public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
        {
            using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
            {
                await base.ResolveEvent(currentEvent);
                switch (currentEvent.EventType)
                {
                    case SynchronizationEventType.Mission_Resource_Add:
                        JObject contractObject = currentEvent.Contract as JObject;
                        if (contractObject.ContainsKey("Resource"))
                        {
                            return await ResolveSingleOperation<AddMissionResourceSynchronizationContract>(currentEvent, a => a.MissionResource.DateCreated, async (contract) => { await HandleResourceAdd(currentEvent, contract); }, false);
                        }
                        return await ResolveSingleOperation<BaseSynchronizationCreateContract<AddMissionResourceSynchronizationContract>>(currentEvent, a => a.DateCreated, async (contract) => { await HandleResourceAdd(currentEvent, contract.Contract); }, false);
                    case SynchronizationEventType.Mission_Resource_Edit:
                        return await ResolveSingleOperation<BaseSynchronizationUpdateContract<EditResourceInputContract>>(currentEvent, a => a.DateModified, async (contract) => { await HandleResourceEdit(currentEvent, contract); }, true);
                    case SynchronizationEventType.Mission_Resource_Delete:
                        return await ResolveSingleOperation<BaseSynchronizationDeleteContract>(currentEvent, null, async (contract) => { await HandleResourceDelete(currentEvent, contract); }, true);
                    case SynchronizationEventType.Mission_Resource_ResetMissionTime:
                        return await ResolveSingleOperation<BaseSynchronizationUpdateContract<object>>(currentEvent, a => a.DateModified, async (contract) => { await HandleResetMissionTime(currentEvent, contract); }, true);
                    case SynchronizationEventType.Mission_Resource_ChangeMissionStatusWithoutSendingDisaptchNote:
                        return await ResolveSingleOperation<BaseSynchronizationUpdateContract<ChangeResourcesMissionStatusContract>>(currentEvent, a => a.DateModified, async (contract) => { await HandleMissionResourceChangeStatusWithoutSendingDisaptchNote(currentEvent, contract); }, true);
                    case SynchronizationEventType.Mission_Resource_ChangeGPSPosition:
                        BaseSynchronizationUpdateContract<ChangeGPSPositionContract> changeResourceGPSContract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<ChangeGPSPositionContract>>(currentEvent.Contract);
                        return await ResolveResourceChangeGPSPosition(currentEvent, changeResourceGPSContract);
                    case SynchronizationEventType.Mission_Resource_GetGPSPosition:
                        BaseSynchronizationUpdateContract<GetGPSPositionContract> getResourceGPSContract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<GetGPSPositionContract>>(currentEvent.Contract);
                        return await ResolveResourceGetGPSPosition(currentEvent, getResourceGPSContract);
                    case SynchronizationEventType.Mission_Resource_Group:
                        // Group resolution goes through ResolveResourceGroup, which adds member
                        // and date checks that HandleEvent's group path does not make.
                        return await ResolveSingleOperation<GroupResourceSynchronizationContract>(currentEvent, null, async (contract) => await ResolveResourceGroup(currentEvent, contract), false);
                    case SynchronizationEventType.Mission_Resource_Expand:
                        return await ResolveSingleOperation<ExpandResourceSynchronizationContract>(currentEvent, null, async (contract) => { await HandleExpandGroup(currentEvent, contract); }, true);
                    case SynchronizationEventType.Mission_Resource_UnGroup:
                        return await ResolveSingleOperation<BaseSynchronizationDeleteContract>(currentEvent, null, async (contract) => { await HandleResourceUnGroup(currentEvent, contract); }, true);
                    default:
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true for any mission event, whatever HandleMissionResourceChangeGPSPosition
        /// returns, so a missing resource still counts as resolved here. Other event types return
        /// false.
        /// </summary>
        private async Task<bool> ResolveResourceChangeGPSPosition(BaseSynchronizationEvent baseSynchronizationEvent, BaseSynchronizationUpdateContract<ChangeGPSPositionContract> updateResourceGPSContract)
        {
            if (baseSynchronizationEvent is BaseMissionSynchronizationEvent missionEvent)
            {
                await HandleMissionResourceChangeGPSPosition(baseSynchronizationEvent, updateResourceGPSContract);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same pattern as the GPS change: true for any mission event, even when the resource is
        /// missing or no position is found.
        /// </summary>
        private async Task<bool> ResolveResourceGetGPSPosition(BaseSynchronizationEvent baseSynchronizationEvent, BaseSynchronizationUpdateContract<GetGPSPositionContract> getResourceGPSContract)
        {
            if (baseSynchronizationEvent is BaseMissionSynchronizationEvent missionEvent)
            {
                await HandleMissionResourceGetGPSPosition(baseSynchronizationEvent, getResourceGPSContract);
                return true;
            }
            return false;
        }

        private async Task<bool> ResolveResourceChangeFmsStatus(BaseSynchronizationEvent baseSynchronizationEvent, BaseSynchronizationUpdateContract<ChangeResourcesFMSContract> changeResourcesFMSContract)
        {
            if (baseSynchronizationEvent is BaseMissionSynchronizationEvent missionEvent)
            {
                DateTime? resourceDateModified = await resourceRepository.GetMany(a => a.Id == changeResourcesFMSContract.Contract.ResourceId).Select(x => x.DateModified).FirstOrDefaultAsync();
                if (resourceDateModified != null && resourceDateModified.Value <= changeResourcesFMSContract.DateModified)
                {
                    await HandleMissionResourceChangeFMSStatus(baseSynchronizationEvent, changeResourcesFMSContract);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Non-mission events are ignored; the inner call's result is discarded.
        /// </summary>
        private async Task HandleResourceChangeGPSPosition(BaseSynchronizationEvent baseSynchronizationEvent, BaseSynchronizationUpdateContract<ChangeGPSPositionContract> updateResourceGPSContract)
        {
            if (baseSynchronizationEvent is BaseMissionSynchronizationEvent missionEvent)
            {
                await HandleMissionResourceChangeGPSPosition(baseSynchronizationEvent, updateResourceGPSContract);
            }
        }

        private async Task HandleResourceChangeFmsStatus(BaseSynchronizationEvent baseSynchronizationEvent, BaseSynchronizationUpdateContract<ChangeResourcesFMSContract> changeResourcesFMSContract)
        {
            if (baseSynchronizationEvent is BaseMissionSynchronizationEvent missionEvent && await resourceRepository.AnyAsync(a => a.Id == changeResourcesFMSContract.Contract.ResourceId))
            {
                await HandleMissionResourceChangeFMSStatus(baseSynchronizationEvent, changeResourcesFMSContract);
            }
        }

        /// <summary>
        /// Creates a resource group only when every listed member mission resource exists, none of
        /// them changed after the group was created, and neither the group's resource id nor its
        /// mission resource id exists yet. Any failed condition returns false and nothing is
        /// created.
        /// </summary>
        private async Task<bool> ResolveResourceGroup(BaseSynchronizationEvent baseSynchronizationEvent, GroupResourceSynchronizationContract contract)
        {
            if (baseSynchronizationEvent is BaseMissionSynchronizationEvent missionEvent)
            {
                bool doesResourceExist = await resourceRepository.AnyAsync(a => a.Id == contract.ResourceId);
                bool doesMissionResourceExist = await missionResourceRepository.AnyAsync(a => a.Id == contract.MissionResourceId);

                // One DateModified is returned per matching row, so the count shows how many of
                // the requested ids were found.
                var allResourceMembers = await missionResourceRepository.GetMany(a => contract.Contract.ResourceMemberIds.Contains(a.Id)).Select(x => x.DateModified).ToListAsync();
                // Example: members [A, B, C] with only A and B stored gives 2 ≠ 3, so the group is
                // rejected. A repeated id such as [A, A] matches one row, giving 1 ≠ 2, and is
                // rejected too.
                if (allResourceMembers.Count != contract.Contract.ResourceMemberIds.Count)
                {
                    return false;
                }
                // Example: if a member was modified at 10:05 and the group was created at 10:00,
                // the group is stale and is not applied. Equal times pass.
                if (allResourceMembers.Max() > contract.DateCreated)
                {
                    return false;
                }

                // Either id already existing means the group was already created, so a repeated
                // event does not create it twice.
                if (!doesResourceExist && !doesMissionResourceExist)
                {
                    await resourceGroupService.CreateFromEvent(contract);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The mission comes from the event, not from the contract; non-mission events are ignored.
        /// </summary>
        private async Task HandleResourceAdd(BaseSynchronizationEvent baseSynchronizationEvent, AddMissionResourceSynchronizationContract contract)
        {
            if (baseSynchronizationEvent is BaseMissionSynchronizationEvent missionEvent)
            {
                await missionResourceService.AddResourceFromEvent(missionEvent.MissionId, contract);
            }
        }

        private async Task HandleResourceEdit(BaseSynchronizationEvent baseSynchronizationEvent, BaseSynchronizationUpdateContract<EditResourceInputContract> contract)
        {
            if (baseSynchronizationEvent is BaseMissionSynchronizationEvent missionEvent)
            {
                // The contract's DateModified is passed along with the edit, so the service
                // receives the sender's modification time rather than the local time.
                await missionResourceService.Edit(missionEvent.MissionId, contract.Contract, contract.DateModified, true, false);
            }
        }

        private async Task HandleResourceDelete(BaseSynchronizationEvent baseSynchronizationEvent, BaseSynchronizationDeleteContract contract)
        {
            if (baseSynchronizationEvent is BaseMissionSynchronizationEvent missionEvent)
            {
                // The mission resource id comes from the event's Key, and the contract supplies
                // only the deletion date. Key must be set, because .Value on a null Nullable
                // throws InvalidOperationException.
                await missionResourceService.Delete(missionEvent.Key.Value, true, contract.DateDeleted, true);
            }
        }

        private async Task HandleResetMissionTime(BaseSynchronizationEvent baseSynchronizationEvent, BaseSynchronizationUpdateContract<object> contract)
        {
            if (baseSynchronizationEvent is BaseMissionSynchronizationEvent missionEvent)
            {
                // Uses the event's Key as the mission resource id and the contract's DateModified
                // as the timestamp; Key must not be null.
                await missionResourceService.ResetMissionTime(missionEvent.Key.Value, contract.DateModified);
            }
        }

        private async Task HandleMissionResourceChangeStatusWithoutSendingDisaptchNote(BaseSynchronizationEvent baseSynchronizationEvent, BaseSynchronizationUpdateContract<ChangeResourcesMissionStatusContract> contract)
        {
            if (baseSynchronizationEvent is BaseMissionSynchronizationEvent missionEvent)
            {
                // All the status data comes from the contract; the event is only type-checked, and
                // its mission id and key are not used.
                await resourceStatusService.ChangeMissionStatusWithoutSendingDisaptchNote(contract.Contract, contract.DateModified, false);
            }
        }

        /// <summary>
        /// The event's Key is checked against the Resource table, not the mission resource table.
        /// If no such resource exists, nothing changes and the method returns false.
        /// </summary>
        private async Task<bool> HandleMissionResourceChangeGPSPosition(BaseSynchronizationEvent baseSynchronizationEvent, BaseSynchronizationUpdateContract<ChangeGPSPositionContract> contract)
        {
            if (baseSynchronizationEvent is BaseMissionSynchronizationEvent missionEvent && await resourceRepository.AnyAsync(a => a.Id == baseSynchronizationEvent.Key.Value))
            {
                await missionResourceService.ChangeGPSPosition(contract.Contract);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the current position and, only if one is returned, publishes it as a
        /// device-position event tagged with the Telemetry data source. It returns true once the
        /// resource exists, even when no position was found.
        /// </summary>
        private async Task<bool> HandleMissionResourceGetGPSPosition(BaseSynchronizationEvent baseSynchronizationEvent, BaseSynchronizationUpdateContract<GetGPSPositionContract> contract)
        {
            if (baseSynchronizationEvent is BaseMissionSynchronizationEvent missionEvent && await resourceRepository.AnyAsync(a => a.Id == baseSynchronizationEvent.Key.Value))
            {
                var gpsContract = await missionResourceService.GetGPSPosition(contract.Contract);
                if (gpsContract != null)
                {
                    await resourceSynchronizationSubservice.PublishChangeResourceDevicePositionEvent(gpsContract,
                        contract.Contract.MissionId,
                        contract.Contract.ResourceId,
                        contract.Contract.SiteId, 
                        ResourceDataSourceEnum.Telemetry,
                        true);
                }
                return true;
            }
            return false;
        }

        private async Task<bool> HandleMissionResourceChangeFMSStatus(BaseSynchronizationEvent baseSynchronizationEvent, BaseSynchronizationUpdateContract<ChangeResourcesFMSContract> contract)
        {
            if (baseSynchronizationEvent is BaseMissionSynchronizationEvent missionEvent && await resourceRepository.AnyAsync(a => a.Id == baseSynchronizationEvent.Key.Value))
            {
                await missionResourceService.ChangeFMSStatus(contract.Contract, false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same creation rule as ResolveResourceGroup, but without the member-existence and date
        /// checks: the group is created only when neither its resource id nor its mission resource
        /// id exists.
        /// </summary>
        private async Task<bool> HandleResourceGroup(BaseSynchronizationEvent baseSynchronizationEvent, GroupResourceSynchronizationContract contract)
        {
            if (baseSynchronizationEvent is BaseMissionSynchronizationEvent missionEvent)
            {
                bool doesResourceExist = await resourceRepository.AnyAsync(a => a.Id == contract.ResourceId);
                bool doesMissionResourceExist = await missionResourceRepository.AnyAsync(a => a.Id == contract.MissionResourceId);
                if (!doesResourceExist && !doesMissionResourceExist)
                {
                    await resourceGroupService.CreateFromEvent(contract);
                    return true;
                }
            }
            return false;
        }

        private async Task HandleExpandGroup(BaseSynchronizationEvent baseSynchronizationEvent, ExpandResourceSynchronizationContract contract)
        {
            if (baseSynchronizationEvent is BaseMissionSynchronizationEvent missionEvent)
            {
                // The group leader's mission resource id and the contract's DateModified are
                // passed to the service together with the expand data.
                await resourceGroupService.Expand(contract.ExpandGroupContract, contract.GroupLeaderMissionResourceId, contract.DateModified);
            }
        }

        private async Task HandleResourceUnGroup(BaseSynchronizationEvent baseSynchronizationEvent, BaseSynchronizationDeleteContract contract)
        {
            if (baseSynchronizationEvent is BaseMissionSynchronizationEvent missionSynchronizationEvent)
            {
                // The null-forgiving operator only silences the compiler warning; .Value still
                // throws InvalidOperationException if Key is null.
                Guid missionResourceId = missionSynchronizationEvent.Key!.Value;

                await resourceGroupService.Ungroup(missionResourceId, contract.DateDeleted, true);
            }
        }

        /// <summary>
        /// Soft-deleted rows count as missing. With shouldCheckExistence true, the result is true
        /// only if a live row exists. With false, the result is true only if no live row exists, so
        /// an id whose only row is soft-deleted passes the "not exists" check.
        /// </summary>
        protected override async Task<bool> CheckExistence(Guid entityId, bool shouldCheckExistence)
        {
            var entity = await entityRepository.GetFirstOrDefaultAsync(a => a.Id == entityId && a.DeleteDate == null);
            if (shouldCheckExistence)
            {
                return entity != null;
            }
            return entity == null;
        }

        /// <summary>
        /// With shouldCheckExistence false the date is ignored and only absence matters. With true,
        /// the row must be live and its stored DateModified must not be later than the incoming
        /// one. Example: stored 10:00 and incoming 10:05 gives true, while stored 10:10 gives
        /// false, so an older event does not overwrite newer data.
        /// </summary>
        protected override async Task<bool> CheckExistenceAndModifiedDate(Guid entityId, DateTime dateModified, bool shouldCheckExistence)
        {
            var entity = await entityRepository.GetFirstOrDefaultAsync(a => a.Id == entityId && a.DeleteDate == null);
            if (shouldCheckExistence)
            {
                return entity != null && entity.DateModified <= dateModified;
            }
            return entity == null;
        }
    }
}
