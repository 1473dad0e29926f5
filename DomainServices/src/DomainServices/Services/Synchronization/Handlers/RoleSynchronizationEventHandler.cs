/*
 * Passes role synchronization events to the shared administrative base handler, along with the
 * role service, the role repository, the Role category and the create, edit and delete-many event
 * types. Unlike the other handlers here, its third type argument is RoleDeleteContract, not a
 * plain id list; RoleFormInputContract fills the first two.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Interfaces.Administration.Roles;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers
{
    public class RoleSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler<RoleFormInputContract, RoleFormInputContract, RoleDeleteContract, Role>, ISynchronizationEventHandler
    {
        public RoleSynchronizationEventHandler(IRoleService synchronizationEntityService,
            IRepository<Role> repository,
            ILogger logger,
            ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
            : base(
                logger,
                synchronizationEntityService,
                repository,
                SynchronizationEventCategory.Role,
                SynchronizationEventType.Role_Create,
                SynchronizationEventType.Role_Edit,
                SynchronizationEventType.Role_DeleteMany,
                synchronizationHandlerScopeProvider)
        {
        }
    }
}
