/*
 * Answers department-station access questions for a synchronization master client, looked up by
 * name. Both public methods first load the IDs from that client's allowed-department links, then
 * test one ID or filter a list of login departments against them. An unknown client name yields no
 * allowed IDs.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Security.Internal;
using DomainServices.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Security.Internal;

public class SecuritySynchronizationMasterClientDepartmentStationSubservice : ISecuritySynchronizationMasterClientDepartmentStationSubservice
{
    private readonly ISecurityEntitiesRepository<SynchronizationMasterClient> synchronizationMasterClientRepository;

    public SecuritySynchronizationMasterClientDepartmentStationSubservice(ISecurityEntitiesRepository<SynchronizationMasterClient> synchronizationMasterClientRepository)
    {
        this.synchronizationMasterClientRepository = synchronizationMasterClientRepository;
    }

    /// <summary>
    /// True only when the ID is among the client's allowed department stations, so an unknown
    /// client is always denied.
    /// </summary>
    public async Task<bool> HasAccessToDepartment(string clientName, Guid departmentStationId)
    {
        IEnumerable<Guid> departmentStationsIds = await GetAvailableDepartmentsIds(clientName);
        return departmentStationsIds.Contains(departmentStationId);
    }

    public async Task<IEnumerable<LoginDepartmentContract>> FilterByAvailability(string clientName, IEnumerable<LoginDepartmentContract> loginDepartmentContracts)
    {
        IEnumerable<Guid> departmentStationsIds = await GetAvailableDepartmentsIds(clientName);
        // The Where is deferred, so the filter runs when the caller enumerates the result, and
        // input order is kept.
        loginDepartmentContracts = loginDepartmentContracts.Where(x => departmentStationsIds.Contains(x.Id));
        return loginDepartmentContracts;
    }

    /// <summary>
    /// Takes the first master client whose Name matches exactly and eagerly loads its
    /// AllowedDepartments, then projects each link to its DepartmentStationId.
    /// </summary>
    private async Task<IEnumerable<Guid>> GetAvailableDepartmentsIds(string clientName)
    {
        SynchronizationMasterClient client = await synchronizationMasterClientRepository
            .GetMany(x => x.Name == clientName, nameof(SynchronizationMasterClient.AllowedDepartments))
            .FirstOrDefaultAsync();

        if (client != null)
        {
            List<Guid> departmentStationsIds = client.AllowedDepartments?.Select(x => x.DepartmentStationId).ToList();
            IEnumerable<Guid> enumerable = departmentStationsIds;
            return enumerable;
        }
        return Enumerable.Empty<Guid>();
    }
}
