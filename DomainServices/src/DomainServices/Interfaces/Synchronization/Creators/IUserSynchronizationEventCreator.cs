using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Users.Form;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface IUserSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<User, UserFormInputContract>
{
}
