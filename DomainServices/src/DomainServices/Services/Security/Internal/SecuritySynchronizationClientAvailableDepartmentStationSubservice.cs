/*
 * Decides which department stations a synchronization client may use, based on the department
 * station ids stored in the available-department-station repository. Both public methods reload
 * the full id list through GetAvailableDepartmentsIds on every call, with no caching. One method
 * then tests a single id against that list, and the other filters a sequence of login departments
 * by it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainModel.Entitites;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Security.Internal;
using DomainServices.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Security.Internal;

public class SecuritySynchronizationClientAvailableDepartmentStationSubservice : ISecuritySynchronizationClientAvailableDepartmentStationSubservice
{
    private readonly ISecurityEntitiesRepository<SynchronizationClient> synchronizationClientRepository;
    private readonly ISecurityEntitiesRepository<SynchronizationClientAvailableDepartmentStation> synchronizationClientAvailableDepartmentStationRepository;

    public SecuritySynchronizationClientAvailableDepartmentStationSubservice(
        ISecurityEntitiesRepository<SynchronizationClient> synchronizationClientRepository,
        ISecurityEntitiesRepository<SynchronizationClientAvailableDepartmentStation> synchronizationClientAvailableDepartmentStationRepository)
    {
        this.synchronizationClientRepository = synchronizationClientRepository;
        this.synchronizationClientAvailableDepartmentStationRepository = synchronizationClientAvailableDepartmentStationRepository;
    }

    /// <summary>
    /// Example: if the repository holds stations A and B, asking for B returns true and asking for
    /// C returns false. An empty repository denies every station.
    /// </summary>
    public async Task<bool> HasAccessToDepartment(Guid departmentStationId)
    {
        var availableDepartments = await GetAvailableDepartmentsIds();
        return availableDepartments.Contains(departmentStationId);
    }

    /// <summary>Return only <paramref name="loginDepartmentContracts" /> which are synchronized with this Synchronization Client. </summary>
    /// <param name="loginDepartmentContracts">The login departments to filter.</param>
    public async Task<IEnumerable<LoginDepartmentContract>> FilterByAvailability(IEnumerable<LoginDepartmentContract> loginDepartmentContracts)
    {
        var availableDepartmentStationsIds = await GetAvailableDepartmentsIds();
        var departmentStationsIds = availableDepartmentStationsIds.ToList();
        // Where is deferred, so the filter runs only when the caller enumerates the result, with
        // one list lookup per contract. Contracts whose Id is not in the list are dropped, and
        // input order is kept.
        loginDepartmentContracts = loginDepartmentContracts.Where(x => departmentStationsIds.Contains(x.Id));
        return loginDepartmentContracts;
    }

    /// <summary>
    /// Projects every row that the repository's GetAll returns to its DepartmentStationId and runs
    /// the query once. A station appears as often as its rows do, and no client name takes part in
    /// the query.
    /// </summary>
    private async Task<IEnumerable<Guid>> GetAvailableDepartmentsIds()
    {
        return await synchronizationClientAvailableDepartmentStationRepository.GetAll()
                                                                              .Select(x => x.DepartmentStationId)
                                                                              .ToListAsync();
    }
}
