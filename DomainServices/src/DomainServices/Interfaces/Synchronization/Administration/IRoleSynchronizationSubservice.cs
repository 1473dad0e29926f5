using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Roles;

namespace DomainServices.Interfaces.Synchronization.Administration;

public interface IRoleSynchronizationSubservice : IAdministrativeEntitySynchronizationSubservice<Role, RoleFormInputContract, RoleFormInputContract, RoleDeleteContract>
{
}
