/*
 * Ties the generic synchronization base to AlarmDetail entities. AlarmDetailFormInputContract
 * serves as both the add and the edit contract, and ListIdsContract carries deletes. All behaviour
 * is inherited; this type only fixes the event category and the create, edit and delete-many event
 * types.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.AlarmDetails;
using DomainServices.Contracts.Common;
using Interfaces.CommonServices;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Administration
{
    public class
        AlarmDetailSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<AlarmDetail,
            AlarmDetailFormInputContract, AlarmDetailFormInputContract, ListIdsContract>,
        IAlarmDetailSynchronizationSubservice
    {
        /// <summary>
        /// The emitter comes before the repository here, and both are reordered into the base
        /// constructor's sequence. The delete type is a delete-many event, which matches a
        /// list-of-ids contract.
        /// </summary>
        public AlarmDetailSynchronizationSubservice(IUserSessionManager userSessionManager,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            IRepository<AlarmDetail> repository,
            IEntityPropertiesSetterService entityPropertiesSetterService) : base(
            userSessionManager,
            repository,
            synchronizationEventEmitterService,
            entityPropertiesSetterService,
            SynchronizationEventCategory.AlarmDetail,
            SynchronizationEventType.AlarmDetail_Create,
            SynchronizationEventType.AlarmDetail_Edit,
            SynchronizationEventType.AlarmDetail_DeleteMany)
        {
        }
    }
}
