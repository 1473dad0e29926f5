/*
 * Declares a department access check and a login-department filter keyed by client name; the check
 * also takes a SynchronizationModeEnum, the type ISynchronizationModeProviderService.Get returns.
 */
using Common.Enums;
using DomainServices.Contracts.Security;

namespace DomainServices.Interfaces.Security.Internal;

public interface ISecuritySynchronizationDepartmentAccessSubservice
{
    Task<bool> HasAccessToDepartment(
        string clientName,
        Guid departmentStationId,
        SynchronizationModeEnum synchronizationMode);

    Task<IEnumerable<LoginDepartmentContract>> FilterByAvailability(
        string clientName,
        IEnumerable<LoginDepartmentContract> departmentStations);
}
