using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface IResourceTypeSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<ResourceType, FormResourceTypeInputContract>
{
}
