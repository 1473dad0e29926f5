using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Districts;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Synchronization.Administration;

public interface IDistrictSynchronizationSubservice : IAdministrativeEntitySynchronizationSubservice<District, DistrictFormInputContract, DistrictFormInputContract, ListIdsContract>
{
}
