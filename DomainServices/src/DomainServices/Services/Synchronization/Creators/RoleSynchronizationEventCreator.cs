/*
 * Configures the generic administrative creator for roles, with the role order, category and edit
 * event type, and with the role form contract as payload. No include paths are passed, so that
 * base parameter keeps its default.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using SynchronizationCreatorOrderEnum = DomainModel.Enums.SynchronizationCreatorOrderEnum;


namespace DomainServices.Services.Synchronization.Creators;

class RoleSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<Role, RoleFormInputContract>, IRoleSynchronizationEventCreator
{
    public RoleSynchronizationEventCreator(IRepository<Role> repository)
        : base(repository, SynchronizationCreatorOrderEnum.Administration_Role, SynchronizationEventCategory.Role, SynchronizationEventType.Role_Edit)
    { }
}
