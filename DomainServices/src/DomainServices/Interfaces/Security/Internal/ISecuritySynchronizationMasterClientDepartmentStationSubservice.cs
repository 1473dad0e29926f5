/*
 * Declares a client-name-keyed department access check and a filter over login department
 * contracts, both asynchronous and without a synchronization mode argument.
 */
using DomainServices.Contracts.Security;

namespace DomainServices.Interfaces.Security.Internal;

public interface ISecuritySynchronizationMasterClientDepartmentStationSubservice
{
    Task<bool> HasAccessToDepartment(string clientName, Guid departmentStationId);

    Task<IEnumerable<LoginDepartmentContract>> FilterByAvailability(
        string clientName,
        IEnumerable<LoginDepartmentContract> loginDepartmentContracts);
}
