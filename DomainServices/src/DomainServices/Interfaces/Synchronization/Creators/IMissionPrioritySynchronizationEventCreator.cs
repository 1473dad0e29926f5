using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MissionPriorities;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface IMissionPrioritySynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<MissionPriority, MissionPriorityFormInputContract>
{
}
