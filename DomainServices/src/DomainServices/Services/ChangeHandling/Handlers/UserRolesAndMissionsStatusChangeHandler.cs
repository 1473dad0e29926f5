/*
 * Reacts to a change in a user's roles-and-missions status row in two steps. It clears the cached
 * roles data, then pushes role-readiness events built from the active roles and open missions.
 * Both lists come from JSON strings in the change context and are parsed by the private helpers,
 * which return empty lists for absent, empty or malformed JSON. The cache step needs only the
 * invalidator, while the events need the security notifier. Without that notifier the handler
 * returns after the cache step. Exceptions are logged and swallowed.
 */
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Models;
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Interfaces.Notifiers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace DomainServices.Services.ChangeHandling.Handlers;

public class UserRolesAndMissionsStatusChangeHandler : BaseEntityChangeHandler<UserRolesAndMissionsStatusEntity>
{
    public UserRolesAndMissionsStatusChangeHandler(
        ILogger<UserRolesAndMissionsStatusChangeHandler> logger)
        : base(logger)
    {
    }

    public override async Task HandleChangeAsync(EntityChangeContext context, IServiceProvider serviceProvider)
    {
        try
        {
            var cache = serviceProvider.GetService<IUserSessionCacheInvalidator>();
            var siteId = context.GetGuid("SiteId");
            var userId = context.GetGuid("UserId");

            // A known SiteId limits invalidation to that site; otherwise null is passed and the
            // log reports all sites. When no invalidator is registered, both branches are skipped
            // and the events are still sent.
            if (cache != null && siteId.HasValue)
            {
                cache.InvalidateRolesCache(siteId.Value);
                Logger.LogDebug("Roles cache invalidated for SiteId: {SiteId}, UserId: {UserId}, Operation: {Operation}",
                    siteId, userId, context.OperationType);
            }
            else if (cache != null)
            {
                cache.InvalidateRolesCache(null);
                Logger.LogDebug("Roles cache invalidated (all sites), Operation: {Operation}", context.OperationType);
            }

            var securityNotifier = serviceProvider.GetService<ISecurityClientNotifier>();
            if (securityNotifier == null)
            {
                Logger.LogWarning("ISecurityClientNotifier service not found");
                return;
            }
            // Neither parser throws, so a bad payload here leads to the empty-roles return below
            // rather than to the catch block.
            var activeRoles = ParseActiveRoles(context);
            var missionIds = ParseOpenMissionIds(context);

            // With no roles there is nothing to report, even when open missions were listed.
            if (activeRoles.Count == 0 )
            {
                Logger.LogDebug("No active roles found in change context, skipping role readiness notifications");
                return;
            }
 

            // Each role yields one event per open mission, or a single event with MissionId
            // Guid.Empty when the list is empty. For example, 3 roles with 2 missions give 6
            // events, and 1 role with none gives 1. Sends are awaited one by one, so an exception
            // stops the rest and is logged by the catch.
            foreach (var role in activeRoles)
            {
                if (missionIds.Count > 0)
                {
                    foreach (var missionId in missionIds)
                    {
                        var changeEvent = new RoleReadinessChangedEvent
                        {
                            ActionType = context.OperationType,
                            UserId = userId ?? Guid.Empty,
                            RoleId = role.RoleId,
                            MissionId = missionId,
                            Readiness = new global::Common.Enums.EnumImageContract<ReadinessTypeEnum>(role.Readiness)
                        };
                        await securityNotifier.UserRoleReadinessChange(changeEvent);
                    }
                }
                else
                {
                    var changeEvent = new RoleReadinessChangedEvent
                    {
                        ActionType = context.OperationType,
                        UserId = userId ?? Guid.Empty,
                        RoleId = role.RoleId,
                        MissionId = Guid.Empty,
                        Readiness = new global::Common.Enums.EnumImageContract<ReadinessTypeEnum>(role.Readiness)
                    };
                    await securityNotifier.UserRoleReadinessChange(changeEvent);
                }
            }

            // Math.Max keeps the count right for the no-mission branch: 3 roles and 0 missions log
            // 3 × 1 = 3.
            Logger.LogDebug(
                "Sent {Count} RoleReadinessChangedEvent(s) for UserId: {UserId}, Operation: {Operation}",
                activeRoles.Count * Math.Max(missionIds.Count, 1), userId, context.OperationType);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error handling UserRolesAndMissionsStatus change for operation: {Operation}", context.OperationType);
        }
    }

    /// <summary>
    /// Reads a JSON object whose values are role entries, ignoring the keys. Only RoleId and
    /// Readiness survive, with the integer cast straight to ReadinessTypeEnum. A JSON null literal
    /// or any parse error yields an empty list.
    /// </summary>
    private static List<ActiveRoleInfo> ParseActiveRoles(EntityChangeContext context)
    {
        var json = context.GetString("ActiveRolesJson");
        if (string.IsNullOrEmpty(json)) return new List<ActiveRoleInfo>();

        try
        {
            var dict = JsonConvert.DeserializeObject<Dictionary<string, ActiveRoleDto>>(json);
            if (dict == null) return new List<ActiveRoleInfo>();

            return dict.Values.Select(d => new ActiveRoleInfo
            {
                RoleId = d.RoleId,
                Readiness = (ReadinessTypeEnum)d.Readiness
            }).ToList();
        }
        catch
        {
            return new List<ActiveRoleInfo>();
        }
    }

    /// <summary>
    /// Reads a JSON array of mission entries and keeps only the MissionId of each. Null or
    /// malformed input gives an empty list.
    /// </summary>
    private static List<Guid> ParseOpenMissionIds(EntityChangeContext context)
    {
        var json = context.GetString("OpenMissionsJson");
        if (string.IsNullOrEmpty(json)) return new List<Guid>();

        try
        {
            var list = JsonConvert.DeserializeObject<List<OpenMissionDto>>(json);
            return list?.Select(m => m.MissionId).ToList() ?? new List<Guid>();
        }
        catch
        {
            return new List<Guid>();
        }
    }

    /// <summary>
    /// Binding shape for one value of ActiveRolesJson; Readiness is the raw integer that parsing
    /// converts to the enum.
    /// </summary>
    private class ActiveRoleDto
    {
        public Guid UserId { get; set; }
        public Guid? DepartmentId { get; set; }
        public Guid RoleId { get; set; }
        public int Readiness { get; set; }
        public bool IsPresent { get; set; }
        public Guid? SubstitutionRoleId { get; set; }
        public DateTime? ExpectedReturnDate { get; set; }
    }

    /// <summary>
    /// Binding shape for one element of OpenMissionsJson.
    /// </summary>
    private class OpenMissionDto
    {
        public Guid MissionId { get; set; }
        public bool IsReadonly { get; set; }
    }

    /// <summary>
    /// Carries the role and its typed readiness from parsing into the event loop.
    /// </summary>
    private struct ActiveRoleInfo
    {
        public Guid RoleId { get; set; }
        public ReadinessTypeEnum Readiness { get; set; }
    }
}
