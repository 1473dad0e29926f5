/*
 * Declares an asynchronous department-station access check and a filter over login department
 * contracts, neither taking a client name.
 */
using DomainServices.Contracts.Security;

namespace DomainServices.Interfaces.Security.Internal;

public interface ISecuritySynchronizationClientAvailableDepartmentStationSubservice
{
    Task<bool> HasAccessToDepartment(Guid departmentStationId);

    Task<IEnumerable<LoginDepartmentContract>> FilterByAvailability(
        IEnumerable<LoginDepartmentContract> loginDepartmentContracts);
}
