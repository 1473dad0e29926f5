/*
 * Detaches a department station from the organogram areas of one mission. The areas that point at
 * it are loaded with their DepartmentStation, each link is set to null, and the whole batch goes
 * back through the repository in one UpdateRangeAsync call.
 */
using DomainModel.Entitites;
using DomainServices.Interfaces.Mission.Organogram;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.MissionServices.Organogram;

public class OrganogramDepartmentService : IOrganogramDepartmentService
{
    protected IRepository<OrganogramArea> organogramAreaRepository;
    public OrganogramDepartmentService(IRepository<OrganogramArea> organogramAreaRepository)
    {
        this.organogramAreaRepository = organogramAreaRepository;
    }

    public async Task ClearDepartmentUsage(Guid? departmentId, Guid missionId)
    {
        // A null id means there is nothing to clear, so no query is run.
        if (!departmentId.HasValue) return;

        var organogramAreas = await organogramAreaRepository
            .GetMany(s => s.DepartmentStationId == departmentId && s.MissionId == missionId,
                "DepartmentStation")
            .ToListAsync();


        foreach (var organogramArea in organogramAreas)
        {
            organogramArea.DepartmentStation = null;
        }

        await organogramAreaRepository.UpdateRangeAsync(organogramAreas);
    }
}
