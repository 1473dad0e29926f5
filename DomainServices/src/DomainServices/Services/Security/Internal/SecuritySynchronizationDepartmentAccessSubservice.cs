/*
 * Routes department-access checks for a synchronization client to one of two subservices,
 * according to the client's synchronization mode. In the local-API-with-department-access mode,
 * the decision comes from the locally stored available stations, which take no client name. In the
 * master-API-with-department-access mode, it comes from the master-client subservice, which
 * receives the client name. Every other mode grants access to all departments and leaves lists
 * unfiltered. HasAccessToDepartment expects the caller to supply the mode, while
 * FilterByAvailability resolves it from the client name.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Enums;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Security.Internal;

namespace DomainServices.Services.Security.Internal;

public class SecuritySynchronizationDepartmentAccessSubservice : ISecuritySynchronizationDepartmentAccessSubservice
{
    private readonly ISecuritySynchronizationClientAvailableDepartmentStationSubservice securitySynchronizationClientAvailableDepartmentStationSubservice;
    private readonly ISecuritySynchronizationMasterClientDepartmentStationSubservice securitySynchronizationMasterClientDepartmentStationSubservice;
    private readonly ISynchronizationModeProviderService synchronizationModeProviderService;

    public SecuritySynchronizationDepartmentAccessSubservice(
        ISecuritySynchronizationClientAvailableDepartmentStationSubservice
            securitySynchronizationClientAvailableDepartmentStationSubservice,
        ISecuritySynchronizationMasterClientDepartmentStationSubservice securitySynchronizationMasterClientDepartmentStationSubservice,
        ISynchronizationModeProviderService synchronizationModeProviderService)
    {
        this.securitySynchronizationMasterClientDepartmentStationSubservice = securitySynchronizationMasterClientDepartmentStationSubservice;
        this.securitySynchronizationClientAvailableDepartmentStationSubservice = securitySynchronizationClientAvailableDepartmentStationSubservice;
        this.synchronizationModeProviderService = synchronizationModeProviderService;
    }

    /// <summary>
    /// The mode is used as passed and is not looked up. A caller passing a mode that differs from
    /// the client's configured one gets the answer for the passed mode. Any mode other than the two
    /// department-access ones falls to the default arm and returns true without calling either
    /// subservice.
    /// </summary>
    public async Task<bool> HasAccessToDepartment(string clientName, Guid departmentStationId, SynchronizationModeEnum synchronizationMode)
    {
        return synchronizationMode switch
        {
            SynchronizationModeEnum.ClientViaLocalApi_WithDepartmentAcess => await securitySynchronizationClientAvailableDepartmentStationSubservice.HasAccessToDepartment(
                departmentStationId),
            SynchronizationModeEnum.ClientViaMasterApi_WithDepartmentAcess => await securitySynchronizationMasterClientDepartmentStationSubservice.HasAccessToDepartment(clientName,
                                                  departmentStationId),
            _ => true
        };
    }

    /// <summary>Return only <paramref name="departmentStations" /> which are synchronized with this Synchronization Client. </summary>
    /// <param name="clientName">The client name to filter departments by synchronization permissions.</param>
    /// <param name="departmentStations">The login departments to filter.</param>
    public async Task<IEnumerable<LoginDepartmentContract>> FilterByAvailability(string clientName, IEnumerable<LoginDepartmentContract> departmentStations)
    {
        // Example: when a client's mode resolves to the master-API department-access value, the
        // master subservice filters its list. When the mode resolves to any other unlisted value,
        // the same sequence comes back unchanged.
        var synchronizationMode = await synchronizationModeProviderService.Get(clientName);
        return synchronizationMode switch
        {
            SynchronizationModeEnum.ClientViaLocalApi_WithDepartmentAcess =>
                await securitySynchronizationClientAvailableDepartmentStationSubservice.FilterByAvailability(departmentStations),
            SynchronizationModeEnum.ClientViaMasterApi_WithDepartmentAcess =>
                await securitySynchronizationMasterClientDepartmentStationSubservice.FilterByAvailability(clientName, departmentStations),
            _ => departmentStations
        };
    }
}
