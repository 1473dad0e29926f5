using System;

namespace DomainModel.Security;

/// <summary>
/// The site of the current caller's security context, read when asked, so services built for a
/// request without a signed-in user can still be created.
/// </summary>
public class CurrentSiteContext : ISiteContext
{
    private readonly ISecurityContextProvider securityContextProvider;

    public CurrentSiteContext(ISecurityContextProvider securityContextProvider)
    {
        this.securityContextProvider = securityContextProvider;
    }

    /// <summary>
    /// Throws when there is no security context with a site.
    /// </summary>
    public Guid SiteId => securityContextProvider.Get() is ISiteContext siteContext
        ? siteContext.SiteId
        : throw new InvalidOperationException("There is no security context with a site.");
}
