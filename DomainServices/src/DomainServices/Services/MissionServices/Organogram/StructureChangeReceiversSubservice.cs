/*
 * Finds the roles that should be told about organogram structure changes and returns each as a
 * receiver contract holding the role's id and name. Each of the three public lookups returns the
 * same list, built by one private async iterator over the role repository.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using Common.Roles;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Interfaces.Mission.Organogram;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.MissionServices.Organogram;

internal class StructureChangeReceiversSubservice : IStructureChangeReceiversSubservice
{
    /// <summary>
    /// Source of roles; the only dependency, supplied through the constructor.
    /// </summary>
    private readonly IRepository<Role> roleRepository;

    public StructureChangeReceiversSubservice(IRepository<Role> roleRepository)
    {
        this.roleRepository = roleRepository;
    }

    public async Task<IEnumerable<StructureChangeMessageReceiverContract>> GetWhenMergeOrSubsector(
        System.Guid sourceId,
        System.Guid? destinationId,
        OrganogramStructureChangeModeEnum mode,
        System.Guid? missionId)
    {
        return await GetStructureChangeReceiver().ToListAsync();
    }

    public async Task<IEnumerable<StructureChangeMessageReceiverContract>> GetWhenAdd(System.Guid id, System.Guid? parentId,
        System.Guid missionId)
    {
        return await GetStructureChangeReceiver().ToListAsync();
    }

    public async Task<IEnumerable<StructureChangeMessageReceiverContract>> GetWhenDelete(System.Guid? parentAreaid,
        System.Guid missionId)
    {
        return await GetStructureChangeReceiver().ToListAsync();
    }

    /// <summary>
    /// Each call runs a new role query, so every result reflects the repository at the time of
    /// enumeration.
    /// </summary>
    private async IAsyncEnumerable<StructureChangeMessageReceiverContract> GetStructureChangeReceiver()
    {
        // HasFlag keeps a role when its Functions include the receive bit among any others. All
        // matches are loaded into a list before the first item is yielded.
        var roles = await roleRepository.GetMany(r => r.Functions.HasFlag(RoleFunctionEnum.ReceiveStructureChangeMessages)).ToListAsync();

        foreach (var role in roles)
        {
            yield return new StructureChangeMessageReceiverContract
            {
                RoleId = role.Id,
                RoleName = role.Name,
            };
        }
    }
}
