using MiviZo.RestApi.Contracts.User;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using Common.Roles;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace MiviZo.RestApi.Services;

/// <summary>
/// Read-only role service; each role comes with its rights, functions, station and resource type ids.
/// Deleted roles are left out.
/// </summary>
public class RoleRestApiService : IRoleRestApiService
{
    private readonly IRepository<Role> roleRepository;

    public RoleRestApiService(IRepository<Role> roleRepository)
    {
        this.roleRepository = roleRepository;
    }

    public async Task<List<RoleRestApiContract>> Get()
    {
        return await GetRolesForRestApi();
    }

    public async Task<RoleRestApiContract> Get(Guid id)
    {
        // Returns null when no role has this id.
        return (await GetRolesForRestApi(id: id)).FirstOrDefault();
    }

    public async Task<List<RoleRestApiContract>> Get(RoleFilterModel filterModel)
    {
        return await GetRolesForRestApi(filterModel: filterModel);
    }

    private async Task<List<RoleRestApiContract>> GetRolesForRestApi(Guid? id = null, RoleFilterModel filterModel = null)
    {
        var roles = roleRepository.GetAll()
            .Include(x => x.RoleDepartmentStations)
            .Include(x => x.RoleResourceTypes)
            .Where(x => x.DeleteDate == null);

        if (id.HasValue)
        {
            roles = roles.Where(x => x.Id == id);
        }

        if (filterModel?.RoleFunction is not null)
        {
            var function = filterModel.RoleFunction.Value;
            roles = roles.Where(x => (x.Functions & function) == function);
        }

        if (filterModel?.DepartmentId is not null)
        {
            roles = roles.Where(x => x.RoleDepartmentStations.Any(d => d.DepartmentStationId == filterModel.DepartmentId));
        }

        // Rights and functions are built in memory from the stored numbers.
        return (await roles.ToListAsync()).Select(MapToRestApiContract).ToList();
    }

    private static RoleRestApiContract MapToRestApiContract(Role role)
    {
        return new RoleRestApiContract
        {
            Id = role.Id,
            Name = role.Name,
            ShortDescription = role.ShortDescription,
            Color = role.Color,
            RoleFunctions = new RoleFunctions(role.Functions),
            RoleRights = new RoleRights(role.MissionRights, role.MessageTasksAllowedRecipientsRights,
                role.MissionTemplateRights, role.MessageTasksRights, role.OrganogramRights,
                role.OrganogramTemplateRights, role.ResourceManagementFireRights, role.ResourceManagementUsarRights,
                role.ResourceManagementEmsRights, role.ResourceManagementPoliceRights,
                role.ResourceManagementArmyRights, role.ResourceManagementOtherRights, role.VictimsRights,
                role.StationCockpitRights, role.CockpitRights, role.TacticalMapRights, role.ResourceManagementAllRights, role.SymbolToolboxRights,
                role.MissionElsRights, role.CRMRights, role.SimulatorRights, role.DocumentArchiveRights, role.SevereWeatherRights,
                role.SiteRights, role.LandmarkObjectOverviewRights, role.LandmarkObjectBasicDataRights, role.LandmarkObjectContactsRights,
                role.LandmarkObjectFireDepartmentRights, role.LandmarkObjectPreventiveFpRights, role.LandmarkObjectRescueRights,
                role.LandmarkObjectHazardsRights, role.LandmarkObjectDocumentsRights, role.OverviewFilterRights, role.LogisticsRights, role.ChecklistsRights),
            DepartmentStationIds = role.RoleDepartmentStations?.Select(x => x.DepartmentStationId).ToList() ?? new List<Guid>(),
            ResourceTypeIds = role.RoleResourceTypes?.Select(x => x.ResourceTypeId).ToList() ?? new List<Guid>()
        };
    }
}
