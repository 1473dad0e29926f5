/*
 * Connects the ResourceView entity to the generic administrative synchronization base. The class
 * adds no members beyond its constructor, so all of its behaviour is inherited. That behaviour is
 * configured by the type arguments and by the constructor values it forwards, and callers reach it
 * through IResourceViewSynchronizationSubservice.
 */
using Common.Enums.EntityEnums;
using Common.Extensions;
using Contracts.Administration.Resources.ResourceView;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization;
using Interfaces.Synchronization.Administration;
using DomainServices.Security.Sessions;
using DomainServices.Services.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Common.Enums;

namespace Services.Synchronization.Administration
{
    /// <summary>
    /// ResourceView is the entity type. AddEditResourceViewFormInputContract fills two consecutive
    /// type-argument slots, so both slots share one form shape, and ListIdsContract fills the last
    /// slot.
    /// </summary>
    public class ResourceViewSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<ResourceView, AddEditResourceViewFormInputContract, AddEditResourceViewFormInputContract, ListIdsContract>,
                                                            IResourceViewSynchronizationSubservice
    {
        /// <summary>
        /// The repository is the third parameter here but is passed second to the base, matching
        /// the base signature. The ResourceView category and its Create, Edit and DeleteMany event
        /// types are the only values specific to this subservice.
        /// </summary>
        public ResourceViewSynchronizationSubservice(IUserSessionManager userSessionManager, 
                                                                     ISynchronizationEventEmitterService synchronizationEventEmitterService, 
                                                                     IRepository<ResourceView> repository, 
                                                                     IEntityPropertiesSetterService entityPropertiesSetterService)
                                                                         : base(userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService,
                                                                             SynchronizationEventCategory.ResourceView, SynchronizationEventType.ResourceView_Create,
                                                                                    SynchronizationEventType.ResourceView_Edit, SynchronizationEventType.ResourceView_DeleteMany)
        {
           
        }
    }
}
