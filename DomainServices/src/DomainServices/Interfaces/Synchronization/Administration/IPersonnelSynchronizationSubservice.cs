using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.Personnel;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Synchronization.Administration;

public interface IPersonnelSynchronizationSubservice : IAdministrativeEntitySynchronizationSubservice<Personnel, PersonnelFormInputContract, PersonnelFormInputContract, ListIdsContract>
{
}
