/*
 * Applies synchronized events for resources: creating, editing and deleting them, editing them
 * from API logic, and changing their FMS status. HandleEvent and ResolveEvent each open a scope
 * for the event's session and run the base handler first. They then dispatch on event type to
 * private helpers, which convert the event's contract to the typed wrapper they need and call the
 * resource or mission resource service. Existence checks keep create from adding a resource twice
 * and keep edits off missing resources, and a date comparison guards FMS status changes.
 */
using Common;
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;
using Action = System.Action;

namespace DomainServices.Services.Synchronization.Handlers
{
    public class ResourceSynchronizationEventHandler : BaseSynchronizationEventHandler
    {
        private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
        private readonly IRepository<Resource> resourceRepository;
        private readonly IResourceService resourceService;
        private readonly ILogger logger;
        /// <summary>
        /// Used only for FMS status changes; every other operation goes through resourceService.
        /// </summary>
        private readonly IMissionResourceService missionResourceService;

        public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.Resource;

        public ResourceSynchronizationEventHandler(IMissionResourceService missionResourceService, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider, IRepository<Resource> resourceRepository, IResourceService resourceService, ILogger logger)
        {
            this.missionResourceService = missionResourceService;
            this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
            this.resourceRepository = resourceRepository;
            this.resourceService = resourceService;
            this.logger = logger;
        }

        /// <summary>
        /// Any exception from the base handler or a helper is logged and then rethrown with its
        /// stack intact, so callers still see the failure.
        /// </summary>
        public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
        {
            using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
            {
                try
                {
                    await base.HandleEvent(currentEvent);

                    switch (currentEvent.EventType)
                    {
                        // A telemetry data edit in the Resource category updates the resource
                        // itself through EditResourceFromAPILogic; ResolveEvent has no case for
                        // this type.
                        case SynchronizationEventType.ResourceTelemetryData_Edit:
                            await HandleEditResourceFromAPILogic(currentEvent);
                            break;

                        case SynchronizationEventType.Resource_ChangeFMSStatus:
                            var changeResourcesFMSContract = currentEvent.Contract.ToSpecifiedType<BaseSynchronizationUpdateContract<ChangeResourcesFMSContract>>();
                            await HandleResourceChangeFmsStatus(currentEvent, changeResourcesFMSContract);
                            break;

                        #region Add Edit Delete Resource

                        case SynchronizationEventType.Resource_Create:
                            await HandleCreate(currentEvent);
                            break;

                        case SynchronizationEventType.Resource_Edit:
                            await HandleEdit(currentEvent);
                            break;

                        case SynchronizationEventType.Resource_DeleteMany:
                            await HandleDelete(currentEvent);
                            break;

                            #endregion

                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Dispatches to the same helpers as HandleEvent, except for the telemetry edit, and has no
        /// logging catch. It returns false for every event type, including the ones it handled.
        /// </summary>
        public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
        {
            using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
            {
                await base.ResolveEvent(currentEvent);

                switch (currentEvent.EventType)
                {
                    case SynchronizationEventType.Resource_ChangeFMSStatus:
                        var changeResourcesFMSContract = currentEvent.Contract.ToSpecifiedType<BaseSynchronizationUpdateContract<ChangeResourcesFMSContract>>();
                        await HandleResourceChangeFmsStatus(currentEvent, changeResourcesFMSContract);
                        break;
                    case SynchronizationEventType.Resource_Create:
                        await HandleCreate(currentEvent);
                        break;
                    case SynchronizationEventType.Resource_Edit:
                        await HandleEdit(currentEvent);
                        break;
                    case SynchronizationEventType.Resource_DeleteMany:
                        await HandleDelete(currentEvent);
                        break;
                }

                return false;
            }
        }

        /// <summary>
        /// Applies the status change only when the event is non-null and a stored resource with the
        /// contract's ResourceId has a DateModified strictly earlier than the contract's. For
        /// example, stored 10:00 with incoming 10:05 applies the change, while incoming 10:00 or
        /// 09:55 skips it, so an older or repeated change cannot overwrite a newer one. A missing
        /// resource also skips it.
        /// </summary>
        private async Task HandleResourceChangeFmsStatus(BaseSynchronizationEvent? baseSynchronizationEvent, BaseSynchronizationUpdateContract<ChangeResourcesFMSContract> changeResourcesFMSContract)
        {
            if (baseSynchronizationEvent != null && await resourceRepository.AnyAsync(a => a.Id == changeResourcesFMSContract.Contract.ResourceId && a.DateModified < changeResourcesFMSContract.Contract.DateModified))
            {
                await missionResourceService.ChangeFMSStatus(changeResourcesFMSContract.Contract, false);
            }
        }

        /// <summary>
        /// Adds the resource only if none exists with the event key, so replaying the same create
        /// event does nothing. The key is copied into the contract's Id and is also passed, with
        /// DateCreated, in the creation params.
        /// </summary>
        private async Task HandleCreate(BaseSynchronizationEvent currentEvent)
        {
            if (!await CheckIfEntityExists(currentEvent.Key!.Value))
            {
                var contract = currentEvent.Contract.ToSpecifiedType<BaseSynchronizationCreateContract<AddEditResourceContract>>();
                contract.Contract.Id = currentEvent.Key!.Value;
                await resourceService.Add(contract.Contract, new SynchronizedEntityCreationParams(currentEvent.Key!.Value, contract.DateCreated));
            }
        }
        /// <summary>
        /// Does nothing when the resource is missing; otherwise it forces the contract's Id to the
        /// event key and edits with the contract's DateModified.
        /// </summary>
        private async Task HandleEdit(BaseSynchronizationEvent currentEvent)
        {
            if (await CheckIfEntityExists(currentEvent.Key!.Value))
            {
                var contract = currentEvent.Contract.ToSpecifiedType<BaseSynchronizationUpdateContract<AddEditResourceContract>>();
                contract.Contract.Id = currentEvent.Key!.Value;
                await resourceService.Edit(contract.Contract, new SynchronizedEntityModificationParams(contract.DateModified));
            }
        }
        /// <summary>
        /// Makes the same existence check and Id overwrite as HandleEdit, but converts the contract
        /// to EditResourceFromAPILogicContract and calls EditResourceFromAPILogic.
        /// </summary>
        private async Task HandleEditResourceFromAPILogic(BaseSynchronizationEvent currentEvent)
        {
            if (await CheckIfEntityExists(currentEvent.Key!.Value))
            {
                var contract = currentEvent.Contract.ToSpecifiedType<BaseSynchronizationUpdateContract<EditResourceFromAPILogicContract>>();
                contract.Contract.Id = currentEvent.Key!.Value;
                await resourceService.EditResourceFromAPILogic(contract.Contract, new SynchronizedEntityModificationParams(contract.DateModified));
            }
        }
        /// <summary>
        /// Has no existence check: the whole id list and DateDeleted go straight to DeleteMany.
        /// </summary>
        private async Task HandleDelete(BaseSynchronizationEvent currentEvent)
        {
            var contract = currentEvent.Contract.ToSpecifiedType<BaseSynchronizationDeleteGenericContract<ListIdsContract>>();
            await resourceService.DeleteMany(contract.Contract, contract.DateDeleted);
        }

        /// <summary>
        /// Returns true if at least one resource row matches the id.
        /// </summary>
        protected async Task<bool> CheckIfEntityExists(Guid id) { return await resourceRepository.GetMany(a => a.Id == id).AnyAsync(); }

        /// <summary>
        /// Drops null ids and duplicates, then compares the number of matching resources with the
        /// number of distinct ids left. For example, [a, a, null, b] becomes [a, b] and gives true
        /// only if both exist. An empty or all-null list gives 0 == 0 and returns true.
        /// </summary>
        protected async Task<bool> CheckIfEntitiesExists(IEnumerable<Guid?> ids)
        {
            ids = ids.Where(x => x != null).Distinct();
            return await resourceRepository.GetMany(a => ids.Contains(a.Id)).CountAsync() == ids.Count();
        }
    }
}
