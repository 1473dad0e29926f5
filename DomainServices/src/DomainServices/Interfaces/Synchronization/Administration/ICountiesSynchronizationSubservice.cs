using Contracts.Administration.Counties;
using DomainServices.Contracts.Common;
using Entitites;

namespace DomainServices.Interfaces.Synchronization.Administration;

public interface ICountiesSynchronizationSubservice : IAdministrativeEntitySynchronizationSubservice<County, CountyFormInputContract, CountyFormInputContract, ListIdsContract>
{
}
