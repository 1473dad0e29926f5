/*
 * Ties the generic synchronization base to AlarmKeyword entities. FormAlarmKeywordInputContract
 * serves as both the add and the edit contract, and DeleteAlarmKeywordsContract carries deletes.
 * Everything else is inherited; only the category and the create, edit and delete-many event types
 * are fixed here.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.AlarmKeywords;
using Interfaces.CommonServices;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Administration
{
    public class
        AlarmKeywordSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<AlarmKeyword,
            FormAlarmKeywordInputContract, FormAlarmKeywordInputContract, DeleteAlarmKeywordsContract>,
        IAlarmKeywordSynchronizationSubservice
    {
        /// <summary>
        /// The parameters come in a different order from the base constructor's and are passed on
        /// in its sequence, together with the AlarmKeyword category and event types.
        /// </summary>
        public AlarmKeywordSynchronizationSubservice(IUserSessionManager userSessionManager,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            IRepository<AlarmKeyword> repository,
            IEntityPropertiesSetterService entityPropertiesSetterService) : base(
            userSessionManager,
            repository,
            synchronizationEventEmitterService,
            entityPropertiesSetterService,
            SynchronizationEventCategory.AlarmKeyword,
            SynchronizationEventType.AlarmKeyword_Create,
            SynchronizationEventType.AlarmKeyword_Edit,
            SynchronizationEventType.AlarmKeyword_DeleteMany)
        {
        }
    }
}
