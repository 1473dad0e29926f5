using Contracts.Administration.Addresses;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization.Administration;
using Entitites;

namespace Interfaces.Synchronization.Administration;

public interface IAddressSynchronizationSubservice : IAdministrativeEntitySynchronizationSubservice<Address, AddressFormInputContract, AddressFormInputContract, ListIdsContract>
{
}
