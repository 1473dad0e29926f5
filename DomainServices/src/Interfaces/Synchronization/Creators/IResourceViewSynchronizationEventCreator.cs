using Contracts.Administration.Resources.ResourceView;
using DomainModel.Entitites;
using DomainServices.Interfaces.Synchronization.Creators;

namespace Interfaces.Synchronization.Creators;

public interface IResourceViewSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<ResourceView, AddEditResourceViewFormInputContract>
{
}
