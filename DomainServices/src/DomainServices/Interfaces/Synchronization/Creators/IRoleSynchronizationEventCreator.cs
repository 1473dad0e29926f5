using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Roles;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface IRoleSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<Role, RoleFormInputContract>
{
}
