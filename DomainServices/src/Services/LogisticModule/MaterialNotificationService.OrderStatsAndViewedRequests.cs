/*
 * Works out which roles should hear about logistics material orders and pushes order statistics to
 * channels named "{siteId}-{departmentId}" through logisticsChangeMessenger.
 * GetValidRolesAndMatchingDepartments combines the department hierarchy, the web and mobile
 * session open-role dictionaries and each role's logistics rights bitmask. SendNotification first
 * recounts open orders for the requesting department, then sends the caller's stats to every
 * site-department pair linked to a currently open qualifying role. MarkRequestAsViewed works in
 * the background: it records receipts, stamps the request as viewed, republishes recounted stats
 * and emits an activity event.
 */
using static Common.Roles.RoleRights;
using Contracts.LogisticModule;
using Contracts.LogisticModule.signalR;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using MimeKit;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Interfaces.LogisticModule;
using System.Collections.Concurrent;
using Timer = System.Timers.Timer;
using MiviZo.Infrastructure.UserSession.Models;
using Common.Attributes;
using Common;
using SmsMessage = AgentsApi.Contracts.Whatsapp.BroadcastMessage;
using System.Linq;
using Common.Roles;
using MiviZo.GeoPORTAL;

namespace Services.LogisticModule;

public partial class MaterialNotificationService : IMaterialNotificationService
{
    public async Task<List<(Role Role, List<RoleDepartmentStation> MatchingDepartments)>> GetValidRolesAndMatchingDepartments(
        Guid departmentId, ELogisticsRights requiredRight, Guid missionId, Guid siteId)
    {
        // A role qualifies only through department links that fall inside this returned set, as
        // checked in the role query below.
        var validDepartmentIds = await departmentStationService.GetAllParentDepartments(departmentId);

        var openRolesDic = await userSessionManager.GetUserOpenRolesDic();
        var mobileOpenRolesDic = await userSessionManager.GetMobileUserOpenRolesDic();
        // When the site or department is missing from either session dictionary, the lookup yields
        // null and counts as no open roles rather than throwing.
        var siteOpenRoles = openRolesDic.ContainsKey(siteId) ? openRolesDic[siteId] : null;
        var departmentOpenRoles = siteOpenRoles != null && siteOpenRoles.ContainsKey(departmentId)
            ? siteOpenRoles[departmentId]
            : null;

        var siteMobileOpenRoles = mobileOpenRolesDic.ContainsKey(siteId) ? mobileOpenRolesDic[siteId] : null;
        var departmentMobileOpenRoles = siteMobileOpenRoles != null && siteMobileOpenRoles.ContainsKey(departmentId)
            ? siteMobileOpenRoles[departmentId]
            : null;

        // Web and mobile statuses are merged, only those whose active missions include missionId
        // are kept, and their active role keys are flattened into role IDs. A role open in both
        // places can appear twice, which is harmless because the list is only used with Contains.
        var roles = (departmentOpenRoles?
                    .Values ?? Enumerable.Empty<UserRolesAndMissionsStatus>()).Concat(departmentMobileOpenRoles?
                    .Values ?? Enumerable.Empty<UserRolesAndMissionsStatus>())
                .Where(x => x.ActiveMissionIds.ContainsKey(missionId))
                .SelectMany(x => x.ActiveRoles.Select(a => a.Key))
                    .ToList();
        // The rights check is a bitwise test: a role with LogisticsRights 6 and a requiredRight of
        // 4 shares a bit and passes, while 2 against 4 does not. MatchingDepartments keeps only
        // the role's links that are in validDepartmentIds.
        var rolesWithMatchingDepartments = await roleRepository.GetAll()
            .Include(r => r.RoleDepartmentStations)
            .Where(role => (role.LogisticsRights & (int)requiredRight) != 0 &&
                           role.RoleDepartmentStations.Any(rds => validDepartmentIds.Contains(rds.DepartmentStationId)))
            .Select(role => new
            {
                Role = role,
                MatchingDepartments = role.RoleDepartmentStations
                    .Where(rds => validDepartmentIds.Contains(rds.DepartmentStationId)).ToList()
            })
            .ToListAsync();
        // Narrowing to session roles happens only when at least one non-empty role ID was found.
        // Otherwise every role that passes the rights and department test is returned.
        if (roles != null && roles.Count > 0 && roles.Any(r => r != Guid.Empty))
        {
            rolesWithMatchingDepartments = rolesWithMatchingDepartments.Where(roleToCheckStation => roles.Contains(roleToCheckStation.Role.ID)).ToList();
        }

        return rolesWithMatchingDepartments.Select(r => (r.Role, r.MatchingDepartments)).ToList();
    }

    /// <summary>
    /// The recount publishes only to the requesting department, whereas Notify receives the
    /// caller's original stats, without the database counts added.
    /// </summary>
    public async Task SendNotification(GetMaterialOrderStatsContract stats, Guid departmentId)
    {
                await UpdateMaterialOrderStatsAndNotify(stats, departmentId);

                                var roles =
            await GetValidRolesAndMatchingDepartments(departmentId, ELogisticsRights.GetAndNotify, stats.MissionId, stats.SiteId);

                        await Notify(stats, roles);
    }

    /// <summary>
    /// Returns the IDs of matching open requests. The recounted stats are published only when a
    /// NewLogisticsRequest notification exists for this mission and one of those requests.
    /// </summary>
    private async Task<List<Guid>> UpdateMaterialOrderStatsAndNotify(GetMaterialOrderStatsContract stats, Guid departmentId)
    {
        var materialRequestsMatchingDepartment = await materialRequestRepository.GetAll()
             .Where(x => x.RequestStatus == 0 &&
                    x.DepartmentId == departmentId &&
                    x.ContainerizedJobId == null &&
                    (x.MissionId == default || x.MissionId == stats.MissionId))
                             .Select(x => new
                             {
                                 MaterialRequest = x,
                                 OrderedMaterials = x.OrderedMaterials.ToList(),
                             })
                             .ToQueryable();
        // An order counts when it is open, not containerized and either has no mission or belongs
        // to this mission; every ordered material of such an order counts, so one order with three
        // materials adds 1 to the order total and 3 to the material total.
        var numberOfOrders = await materialRequestsMatchingDepartment
                                            .CountAsync();
        var numberOfMaterials = await materialRequestsMatchingDepartment
                                    .Where(x => x.OrderedMaterials.Any())
                                    .SumAsync(x => x.OrderedMaterials.Count);

                                                // Database counts are added to the caller's values:
                                                // a caller with 2 orders and 5 materials plus 1
                                                // order and 3 materials in the database publishes 3
                                                // and 8. Passing empty stats publishes only the
                                                // database counts.
                                                var stats2 = new GetMaterialOrderStatsContract
        {
            NumberOfMaterials = stats.NumberOfMaterials + numberOfMaterials,
            NumberOfOrders = stats.NumberOfOrders + numberOfOrders,
            MissionId = stats.MissionId,
            SiteId = stats.SiteId,
        };

        var openStatus = AcknowledgementStatuses.Open.ToString();
        // This ID query is wider than the counts above: it also takes open requests whose
        // Description and Comment match the car taxi driver pattern, whatever their mission, with
        // the comment built from the Open status name.
        var materialRequestId = await materialRequestRepository.GetAll()
                                         .Where(x => x.RequestStatus == 0 &&
                                                x.DepartmentId == departmentId &&
                                                x.ContainerizedJobId == null &&
                                                (x.MissionId == default || x.MissionId == stats.MissionId || (x.Description.StartsWith("Material Requested by Car Taxi Driver") &&
                                                x.Comment.Equals("Material Requested for "+openStatus+" Status"))))
                                         .Select(mr => mr.ID)
                                         .ToListAsync();
        var relatedNotifications = notificationGenericRepository
                 .GetAll()
                 .Where(x => x.system_notification_type_ID == ((int)EmailNotificationDetails.EEmailNotificationType.NewLogisticsRequest) &&
                         x.missionId == stats.MissionId && materialRequestId.Contains(x.OriginalJobId));
        if (await relatedNotifications.AnyAsync())
        {
                        // Only this site and department channel receives the recount; other
                        // departments are reached through Notify.
                        await logisticsChangeMessenger.Publish(new(stats2), $"{stats.SiteId}-{departmentId}");
        }
        return materialRequestId;

    }

    public void MarkRequestAsViewed(Guid materialRequestId, List<Guid> rolesId, Guid userId)
    {
        // Fire-and-forget: the caller returns at once and never observes failures inside
        // MarkRequestAsViewedImpl.
        _ = Task.Run(() => MarkRequestAsViewedImpl(materialRequestId, rolesId, userId));
    }

    private async Task MarkRequestAsViewedImpl(Guid materialRequestId, List<Guid> rolesId, Guid userId)
    {
        var user = await userRepository.GetByIdAsync(userId);
        var notifications = await notificationRepository.GetAll()
        .Include(x => x.UsersReceived)
        .Where(notification => notification.originalJobId == materialRequestId &&
                               notification.system_notification_type_ID == ((int)EmailNotificationDetails
                                                                             .EEmailNotificationType
                                                                            .NewLogisticsRequest))
        .ToListAsync();

                        // A receipt is added only when the user is not already among
                        // UsersReceived, so repeated views record no duplicates. This runs before
                        // the request and role checks, so receipts are kept even when the method
                        // returns early.
                        foreach (var notification in notifications)
        {
            if (!notification.UsersReceived.Any(x => x.UserId == userId))
            {
                await notificationSystemService.MarkAsReceived(notification.ID, userId);
                        }
        }

                                var materialRequest = await materialRequestRepository.GetByIdAsync(materialRequestId);
        if (materialRequest is null)
        {
            return;
        }

                                // Any single non-deleted role among rolesId is enough to continue;
                                // an empty list finds none and stops here.
                                var role = await roleRepository.GetAll().FirstOrDefaultAsync(x => rolesId.Contains(x.ID) && x.Deleted == 0);
        if (role is null)
        {
            return;
        }

                // The view stamp, recount and activity event need a stored user; without one, only
                // the receipts above take effect.
                if (user != null)
        {
                        materialRequest.ViewDate = DateTime.UtcNow;
            materialRequest.ViewedBy = user;
            await materialRequestRepository.UpdateAsync(materialRequest);
            // Empty stats make the published totals reflect the database as it stands after this
            // request was marked viewed.
            await UpdateMaterialOrderStatsAndNotify(new(), materialRequest.DepartmentId);

                        await activityEventPublisher.Publish(new MaterialRequestActivityBuilder(NumberPerspective.GetFirstPerspective(inReviewNumberPerspectives))
                .AddMaterialRequestReview(materialRequest,
                    new MaterialRequestReviewGroup([materialRequest.RequestStatus.ToString()], [siteNumber.GetValue()]))
                .Build());
        }
    }

    private async Task Notify(GetMaterialOrderStatsContract stats, List<(Role, List<RoleDepartmentStation>)> roles)
    {
                        // Only roles the session manager reports as open are used. Their
                        // department links are reduced to distinct site and department pairs, so
                        // each channel gets one message even when several roles share it.
                        var notificationNeedToSend = roles.Where(r =>
                userSessionManager.IsRoleOpen(r.Item1.ID))
            .SelectMany(roleToCheckStation => roleToCheckStation.Item2)
            .Select(rds => new
            {
                SiteId = rds.DepartmentStation.SiteID,
                DepartmentId = rds.DepartmentStation.ID
            })
            .GroupBy(x => new { x.SiteId, x.DepartmentId }) // Group by site and department
            .Select(g => g.Key).ToList();
        await notificationNeedToSend
            .ForEachAsync(10, x =>
                logisticsChangeMessenger.Publish(new(stats), $"{x.SiteId}-{x.DepartmentId}"));
    }

                /// <summary>
                /// Passes Guid.Empty as department, mission and site, so the hierarchy and
                /// open-role lookups run with empty IDs and the result depends on how they treat
                /// them.
                /// </summary>
                private async Task NotifyWithInitialMaterialStats(GetMaterialOrderStatsContract stats)
    {
        var roles = await GetValidRolesAndMatchingDepartments(default, ELogisticsRights.GetAndNotify, missionId: default, siteId: default);
        await Notify(stats, roles);
    }
}
