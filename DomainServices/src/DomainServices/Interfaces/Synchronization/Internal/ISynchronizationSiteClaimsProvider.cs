/*
 * Looks up claims together with a site id, either for an event or directly for a site.
 */
using Common.Security;
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface ISynchronizationSiteClaimsProvider
{
    /// <summary>
    /// alternateSiteId is optional and defaults to null.
    /// </summary>
    Task<ClaimsWithSiteIdContract> GetClaimsForEvent(BaseSynchronizationEvent synchronizationEvent, Guid? alternateSiteId = null);
    Task<ClaimsWithSiteIdContract> GetClaims(Guid siteId);
}
