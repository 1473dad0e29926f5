/*
 * Builds the claims used when handling a synchronization event. If the event carries a user
 * session, the claims copy that session's user, roles and site. Otherwise GetClaims produces
 * claims for a fixed synchronization user, with the site taken from the event or from a fallback
 * id.
 */
using Common.Security;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Internal;
using Microsoft.Extensions.DependencyInjection;

namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationSiteClaimsProvider : ISynchronizationSiteClaimsProvider
{
    private readonly IServiceProvider serviceProvider;
    public SynchronizationSiteClaimsProvider(IServiceProvider serviceProvider)
    {
        this.serviceProvider = serviceProvider;
    }

    public async Task<ClaimsWithSiteIdContract> GetClaimsForEvent(BaseSynchronizationEvent synchronizationEvent, Guid? alternateSiteId = null)
    {
        // A session on the event takes precedence, and the alternateSiteId argument is ignored on
        // this path.
        if (synchronizationEvent.CurrentSession != null)
        {
            var currentSession = synchronizationEvent.CurrentSession;
            // SiteId.Value and UserType.Value throw InvalidOperationException when the session
            // lacks them, so a session here must carry both.
            var claims = new ClaimsWithSiteIdContract
            {
                CreateDate = DateTime.UtcNow,
                DepartmentStationId = currentSession.DepartmentStationId,
                Roles = currentSession.ActiveRoles.Select(a => a.RoleId).ToList(),
                SiteId = currentSession.SiteId.Value,
                TypeOfUser = (int)currentSession.UserType.Value,
                AdministratorUserSubtype = (int?)currentSession.AdministratorUserSubtype,
                UserId = currentSession.UserId,
                CurrentRoleId = currentSession.CurrentRoleId
            };

            return claims;
        }

        var siteId = Guid.Empty;

        // The event's own site wins when set. For example, with no event site and an
        // alternateSiteId given, the alternate id is used.
        if (synchronizationEvent.SiteId.HasValue && synchronizationEvent.SiteId.Value != Guid.Empty)
            siteId = synchronizationEvent.SiteId.Value;
        else if (alternateSiteId.HasValue && alternateSiteId.Value != Guid.Empty)
        {
            siteId = alternateSiteId.Value;
        }

        return await GetClaims(siteId);
    }

    public async Task<ClaimsWithSiteIdContract> GetClaims(Guid siteId)
    {
        // Every claim from this method carries the same constant user id, parsed from a literal on
        // each call.
        var userId = Guid.Parse("145a617b-ab86-40c3-8c71-62e2b67a4fa3");
        var claims = new ClaimsWithSiteIdContract
        {
            CreateDate = DateTime.Now,
            TypeOfUser = (int)global::Common.Enums.EntityEnums.TypeOfUserEnum.SynchronizationUser,
            SiteId = siteId,
            UserId = userId
        };

        // All values are known synchronously, so the result is wrapped in a completed task.
        return await Task.FromResult(claims);
    }
}
