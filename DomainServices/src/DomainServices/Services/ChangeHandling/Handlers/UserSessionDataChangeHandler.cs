/*
 * Handles a change to a user's session data by invalidating cached session data and pushing a
 * session change event to clients. The event carries the operation type unchanged and the UserId,
 * or Guid.Empty when none is present. Exceptions are logged, not rethrown.
 */
using MiviZo.Infrastructure.UserSession.Interfaces;
using Common.Enums;
using DomainModel.ChangeEvents;
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Interfaces.Notifiers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DomainServices.Services.ChangeHandling.Handlers;

public class UserSessionDataChangeHandler : BaseEntityChangeHandler<DomainModel.Entitites.UserSessionDataEntity>
{
    public UserSessionDataChangeHandler(
        ILogger<UserSessionDataChangeHandler> logger)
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
            var departmentId = context.GetGuid("DepartmentStationId");

            // Only when both SiteId and UserId are known can the single session entry for that
            // user be targeted.
            if (cache != null && siteId.HasValue && userId.HasValue)
            {
                cache.InvalidateSessionEntry(siteId.Value, userId.Value);
                Logger.LogDebug("Session cache entry invalidated for SiteId: {SiteId}, UserId: {UserId}, Operation: {Operation}",
                    siteId, userId, context.OperationType);
            }
            else if (cache != null)
            {
                // Reached when either id is missing. siteId stays nullable here, so a missing
                // SiteId reaches the invalidator as null, which the log labels a full
                // invalidation.
                cache.InvalidateSessionCache(siteId);
                Logger.LogDebug("Session cache invalidated (full) for SiteId: {SiteId}, Operation: {Operation}",
                    siteId, context.OperationType);
            }

            // Cache invalidation has already happened by this point, so a missing notifier only
            // skips the client push.
            var notifier = serviceProvider.GetService<IUserSessionChangeClientNotifier>();
            if (notifier == null)
            {
                Logger.LogWarning("IUserSessionChangeClientNotifier service not found");
                return;
            }

            // Unlike the organogram and mission-resource handlers, this passes
            // context.OperationType through instead of forcing Update.
            var changeEvent = new UserSessionChangeEvent(context.OperationType, userId ?? Guid.Empty);
            await notifier.Notify(changeEvent);

            Logger.LogDebug("UserSession change notification sent for UserId: {UserId}, Operation: {Operation}",
                userId, context.OperationType);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error handling UserSessionData change for operation: {Operation}", context.OperationType);
        }
    }
}
