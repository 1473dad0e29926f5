/*
 * Address service built from the shared synchronized, add, edit, export, import and uniqueness
 * contracts, all typed with AddressFormInputContract and with ListIdsContract as the
 * synchronization id list. It adds two reads of its own: all addresses, and one address by id.
 */
using Contracts.Administration.Addresses;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.District;

/// <summary>
/// Service for working with Addresses.
/// </summary>
public interface IAddressesService :
    ISynchronizedAdministrativeEntityService<AddressFormInputContract, AddressFormInputContract, ListIdsContract>,
    IAddableEntityService<AddressFormInputContract>,
    IEditableEntityService<AddressFormInputContract>,
    IExportableEntityService<AddressFormInputContract>,
    IImportableEntityService<AddressFormInputContract>,
    IUniqueEntityService
{
    Task<List<AddressesContract>> GetAll();

    Task<AddressesContract> GetById(Guid id);
}
