using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Districts;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface IDistrictSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<District, DistrictFormInputContract>
{
}
