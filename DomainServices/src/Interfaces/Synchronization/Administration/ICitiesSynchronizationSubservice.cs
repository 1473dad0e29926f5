using Contracts.Administration.City;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization.Administration;
using Entitites;

namespace Interfaces.Synchronization.Administration;

public interface ICitiesSynchronizationSubservice : IAdministrativeEntitySynchronizationSubservice<City, CityFormInputContract, CityFormInputContract, ListIdsContract>
{
}
