using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Resources;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface IResourceTelemetryDataSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<ResourceTelemetryData, ResourceTelemetryDataContract>
{
}
