/*
 * Builds map markers for the departments taking part in a mission and publishes marker
 * notifications through MediatR. The mission's departments are its main department plus those
 * named in its share configurations, and deleted departments are left out. A department counts as
 * available when any active role in the mission belongs to it. The update method republishes
 * departments with that flag, and the delete method publishes one deletion per given id.
 */
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Dto.Missions;
using DomainServices.Interfaces.Missions;
using DomainServices.Notifications;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Departments;

internal class DepartmentMarkerSubservice(
    IRepository<DepartmentStation> departmentRepository,
    IMediator mediator,
    IRepository<Mission> missionRepository,
    IUserSessionManager userSessionManager) : IDepartmentMarkerSubservice
{
    public async Task<IEnumerable<DepartmentMarkerDto>> GetCurrentMarkersAsync()
    {
        var userSession = await userSessionManager.GetCurrentUserSession();

        // A missing session and a session without a current mission both give an empty list rather
        // than an error.
        if (userSession?.CurrentMissionId == null)
        {
            return [];
        }

        var mission = await missionRepository.GetMany(x => x.Id == userSession.CurrentMissionId, [nameof(Mission.MissionShareConfigurations)])
            .FirstOrDefaultAsync();

        if (mission == null)
        {
            return [];
        }

        // Fetched once and reused for every station; with active roles in departments A and B,
        // only the A and B markers come out available.
        var allActiveRoles = await userSessionManager.GetAnyDepartmentActiveRolesInMission(mission.Id, false);

        // Falls back to an empty sequence so that, without share configurations, the query below
        // matches only the main department.
        var sharedDepartments = mission.MissionShareConfigurations?.Select(x => x.DepartmentStationId) ?? [];

        // Markers for the main department and the shared departments, unless marked as deleted
        var stations = await departmentRepository.GetMany(x => 
                x.DeleteDate == null && 
                (mission.MainDepartmentStationId == x.Id
                 || sharedDepartments.Any(xx => xx == x.Id)))
            .AsNoTracking()
            .ToListAsync();

        return stations.Select(x => new DepartmentMarkerDto
        {
            MissionId = mission.Id,
            DepartmentId = x.Id,
            Available = allActiveRoles.Any(n => n.DepartmentId == x.Id),
            Name = x.Name,
            MapAddress = x.MapAddress,
            MapLatitude = x.MapLatitude,
            MapLongitude = x.MapLongitude,
            Street = x.Street,
            StreetNumber = x.StreetNumber,
            PostCode = x.PostCode,
            City = x.City,
        });
    }

    public async Task SendMarkerUpdatedNotificationAsync(IEnumerable<Guid?> departmentIds, Guid missionId)
    {
        var allActiveRoles = await userSessionManager.GetAnyDepartmentActiveRolesInMission(missionId, false);

        // Deduplicated so that a department with several active roles produces a single update.
        var departmentsActiveIds = allActiveRoles.Select(x => x.DepartmentId)
            .Distinct()
            .ToList();

        var departmentsActive = await departmentRepository.GetMany(x => departmentsActiveIds.Any(xx => xx == x.Id))
            .AsNoTracking()
            .ToListAsync();

        var mission = await missionRepository.GetMany(x => x.Id == missionId, [nameof(Mission.MissionShareConfigurations)])
            .FirstOrDefaultAsync();

        if (mission is null)
        {
            return;
        }

        var sharedDepartments = mission.MissionShareConfigurations?.Select(x => x.DepartmentStationId);

        // Inactive departments are the non-deleted main or shared departments with no active role;
        // they are published with false before the active ones are published with true.
        var departmentsInactive = await departmentRepository
            .GetMany(x =>
                x.DeleteDate == null
                && departmentsActiveIds.All(xx => xx != x.Id)
                && (mission.MainDepartmentStationId == x.Id || sharedDepartments.Any(xx => xx == x.Id)))
            .AsNoTracking()
            .ToListAsync();

        foreach (var department in departmentsInactive)
        {
            await mediator.Publish(new DepartmentMarkerUpdated(department, missionId, false));
        }

        foreach (var department in departmentsActive)
        {
            await mediator.Publish(new DepartmentMarkerUpdated(department, missionId, true));
        }
    }

    public async Task SendMarkerDeletedNotificationAsync(IEnumerable<Guid?> departmentIds, Guid missionId, Guid siteId)
    {
        foreach (var department in departmentIds)
        {
            // Null ids are skipped; each remaining id gets its own deletion notification.
            if (!department.HasValue) continue;
            await mediator.Publish(new DepartmentMarkerDeleted(department.Value, missionId, siteId));
        }
    }
}
