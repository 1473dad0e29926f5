using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface IResourceSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<Resource, AddEditResourceContract>
{
}
