using DomainModel.Entitites;
using DomainServices.Contracts.Victims;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface IVictimTelemetryDataSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<VictimTelemetryData, VictimTelemetryDataContract>
{
}
