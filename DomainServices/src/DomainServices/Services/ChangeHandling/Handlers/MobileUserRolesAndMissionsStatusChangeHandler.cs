/*
 * Reacts to a change in a mobile user's roles-and-missions status row in three steps. It clears
 * cached mobile role data, tells session clients to refresh everything, and then sends
 * role-readiness events built from the active roles and open missions. Both lists arrive as JSON
 * strings in the change context and are turned into small lists by the two private parsers, which
 * give an empty list instead of failing on absent, empty or malformed JSON. The cache step runs
 * whenever an invalidator is registered. The client pushes stop at the first missing notifier, and
 * exceptions are logged and swallowed.
 */
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Models;
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Interfaces.Notifiers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace DomainServices.Services.ChangeHandling.Handlers;

public class MobileUserRolesAndMissionsStatusChangeHandler : BaseEntityChangeHandler<DomainModel.Entitites.MobileUserRolesAndMissionsStatusEntity>
{
    public MobileUserRolesAndMissionsStatusChangeHandler(
        ILogger<MobileUserRolesAndMissionsStatusChangeHandler> logger)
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

            // A known SiteId clears only that site's mobile role cache; otherwise null is passed,
            // which the log reports as all sites. If no invalidator is registered, neither branch
            // runs and the notifications still go ahead.
            if (cache != null && siteId.HasValue)
            {
                cache.InvalidateMobileRolesCache(siteId.Value);
                Logger.LogDebug("Mobile roles cache invalidated for SiteId: {SiteId}, UserId: {UserId}, Operation: {Operation}",
                    siteId, userId, context.OperationType);
            }
            else if (cache != null)
            {
                cache.InvalidateMobileRolesCache(null);
                Logger.LogDebug("Mobile roles cache invalidated (all sites), Operation: {Operation}", context.OperationType);
            }

            // Both notifiers are resolved before anything is sent, so if either is missing no
            // client message goes out at all.
            var securityNotifier = serviceProvider.GetService<ISecurityClientNotifier>();
            if (securityNotifier == null)
            {
                Logger.LogWarning("ISecurityClientNotifier service not found");
                return;
            }

            var userSessionChangeClientNotifier = serviceProvider.GetService<IUserSessionChangeClientNotifier>();
            if (userSessionChangeClientNotifier == null)
            {
                Logger.LogWarning("IUserSessionChangeClientNotifier service not found");
                return;
            }

            // The refresh-all event is sent before the roles are parsed, so it goes out even when
            // no readiness events follow.
            await userSessionChangeClientNotifier.Notify(new UserSessionChangeEvent(ActionTypeEnum.RefreshAll, Guid.Empty));

            var activeRoles = ParseActiveRoles(context);
            var missionIds = ParseOpenMissionIds(context);

            // Missing, empty and unparseable ActiveRolesJson all end here, even if open missions
            // were listed.
            if (activeRoles.Count == 0 )
            {
                Logger.LogDebug("No active roles found in change context, skipping role readiness notifications");
                return;
            }
 

            // Sends one event per role and open mission pair, or one per role with MissionId
            // Guid.Empty when no missions are listed. For example, 2 roles with 3 missions send 6
            // events, and 2 roles with no missions send 2. Each send is awaited in turn, so an
            // exception stops the remaining sends and goes to the catch below.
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

            // The logged count mirrors the loop. Math.Max with 1 covers the no-mission branch: for
            // 2 roles and 0 missions it gives 2 × 1 = 2.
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
    /// Expects a JSON object whose values are role entries; the keys are discarded and only RoleId
    /// and Readiness are kept. The integer Readiness is cast directly, so a number outside the
    /// enum's named values passes through as is. Any deserialization error returns an empty list.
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
    /// Expects a JSON array of mission entries and keeps only each MissionId. A JSON null literal
    /// gives null, which the ?? turns into an empty list, as does any parse error.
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
    /// Binds one value of the ActiveRolesJson object. Readiness stays a raw integer here and is
    /// cast to ReadinessTypeEnum during parsing.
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
    /// Binds one element of the OpenMissionsJson array.
    /// </summary>
    private class OpenMissionDto
    {
        public Guid MissionId { get; set; }
        public bool IsReadonly { get; set; }
    }

    /// <summary>
    /// Holds only what each readiness event needs: the role and its readiness already typed as the
    /// enum.
    /// </summary>
    private struct ActiveRoleInfo
    {
        public Guid RoleId { get; set; }
        public ReadinessTypeEnum Readiness { get; set; }
    }
}
