/*
 * Fetches site-bound claims, which may be null, and refreshes them.
 */
using Common.Security;

namespace DomainServices.Interfaces.HostedService;

public interface IHostedServiceSiteClaimsProvider
{
    Task<IEnumerable<ClaimsWithSiteIdContract>?> Get();
    Task Refresh();
}
