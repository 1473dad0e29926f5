/*
 * Wires district synchronization into the shared administrative handler. The base class receives
 * the district service, the repository, the district event category and the create, edit and
 * delete-many event types, and it does all of the event handling.
 */
using Common.Enums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Districts;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.District;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;
using EntityEnums = Common.Enums.EntityEnums;

namespace DomainServices.Services.Synchronization.Handlers
{
    public class DistrictSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler<DistrictFormInputContract, DistrictFormInputContract, ListIdsContract, District>, ISynchronizationEventHandler
    {
        /// <summary>
        /// The constructor body is empty. Handling another district event type would mean
        /// overriding HandleEvent here, as the department station handler does.
        /// </summary>
        public DistrictSynchronizationEventHandler(IDistrictService synchronizationEntityService, IRepository<DomainModel.Entitites.District> repository, global::Common.Logging.ILogger logger, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) : base(logger, synchronizationEntityService, repository, EntityEnums.SynchronizationEventCategory.District, EntityEnums.SynchronizationEventType.District_Create, EntityEnums.SynchronizationEventType.District_Edit, EntityEnums.SynchronizationEventType.District_DeleteMany, synchronizationHandlerScopeProvider)
        {
        }

    }
}
