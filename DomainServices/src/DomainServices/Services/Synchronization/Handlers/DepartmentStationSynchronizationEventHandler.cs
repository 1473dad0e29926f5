/*
 * Applies synchronization events for department stations. The generic base class receives this
 * entity's category and its create, edit and delete-many event types, and this class adds handling
 * for order changes, parent changes and bulk deletes. HandleEvent runs the base handling first,
 * then opens a handler scope for the event's session and dispatches on the event type to one
 * private method. Each of those methods deserializes the event's JSON contract into a typed
 * wrapper and calls the department station service. Any exception is logged and rethrown, so the
 * caller still sees the failure.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;
using System;
using System.Threading.Tasks;
using EntityEnum = Common.Enums.EntityEnums;

namespace DomainServices.Services.Synchronization.Handlers
{
    public class DepartmentStationSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler<DepartmentStationFormInputContract, DepartmentStationFormInputContract, DepartmentsListIdsContract, DepartmentStation>, ISynchronizationEventHandler
    {
        /// <summary>
        /// Kept as the concrete department station service because ChangeOrder, ChangeParent and
        /// DeleteMany are called on it here; the same instance is also handed to the base
        /// constructor.
        /// </summary>
        private readonly IDepartmentStationService synchronizationEntityService;
        public DepartmentStationSynchronizationEventHandler(IDepartmentStationService synchronizationEntityService, IRepository<DomainModel.Entitites.DepartmentStation> repository, global::Common.Logging.ILogger logger, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
            : base(logger, synchronizationEntityService, repository, EntityEnum.SynchronizationEventCategory.DepartmentStation, EntityEnum.SynchronizationEventType.DepartmentStation_Create,
                  EntityEnum.SynchronizationEventType.DepartmentStation_Edit,
                  EntityEnum.SynchronizationEventType.DepartmentStation_DeleteMany,
                  synchronizationHandlerScopeProvider
                  )
        {
            this.synchronizationEntityService = synchronizationEntityService;
        }
        public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
        {
            try
            {
                await base.HandleEvent(currentEvent);
                // The scope is opened only after the base handling has completed, and it is
                // disposed when the switch finishes or throws.
                using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
                {
                    // Event types with no case here, such as create and edit, get no extra work
                    // beyond the base handling.
                    switch (currentEvent.EventType)
                    {
                        case EntityEnum.SynchronizationEventType.DepartmentStation_ChangeOrder:
                            await HandleChangeOrder(currentEvent);
                            break;
                        case EntityEnum.SynchronizationEventType.DepartmentStation_ChangeParent:
                            await HandleChangeParent(currentEvent);
                            break;
                        case EntityEnum.SynchronizationEventType.DepartmentStation_DeleteMany:
                            await HandleDeleteMany(currentEvent);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // A bare throw keeps the original stack trace after the error is logged.
                throw;
            }

        }
        private async Task HandleDeleteMany(BaseSynchronizationEvent currentEvent)
        {
            // The delete contract wraps a list of ids, and the whole list goes to DeleteMany in
            // one call.
            var contract = global::Common.JsonHelper.ToSpecifiedType<BaseSynchronizationDeleteGenericContract<DepartmentsListIdsContract>>(currentEvent.Contract);
            await synchronizationEntityService.DeleteMany(contract.Contract);

        }
        private async Task HandleChangeOrder(BaseSynchronizationEvent currentEvent)
        {
            var contract = global::Common.JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<TreeNodeOrderChangeContract>>(currentEvent.Contract);
            // Both the moved node and its parent id are checked. If CheckIfEntitiesExists reports
            // false, the event is dropped without an error.
            var ids = new Guid?[] { contract.Contract.NodeId, contract.Contract.ParentId };
            if (await CheckIfEntitiesExists(ids))
            {
                await synchronizationEntityService.ChangeOrder(contract.Contract, contract.DateModified);
            }

        }
        private async Task HandleChangeParent(BaseSynchronizationEvent currentEvent)
        {
            var contract = global::Common.JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<DepartmentStationParentChangeContract>>(currentEvent.Contract);
            var ids = new Guid?[] { contract.Contract.DepartmentStationId, contract.Contract.NewParentDepartmentStationId };
            // This uses the same existence gate as HandleChangeOrder, applied to the station and
            // its new parent.
            if (await CheckIfEntitiesExists(ids))
            {
                // The event's DateModified is forwarded, and the second argument is always 0 on
                // this path.
                await synchronizationEntityService.ChangeParent(contract.Contract, 0, contract.DateModified);
            }

        }

    }
}
