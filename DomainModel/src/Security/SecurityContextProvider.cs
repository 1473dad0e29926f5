using System;
using System.Linq;
using Common.Security;
using DomainServices.Security.Helpers;
using Microsoft.AspNetCore.Http;
using MiviZo.Infrastructure.UserSession.Interfaces;

namespace DomainModel.Security;

/// <summary>
/// Gives the security context of the current caller: the impersonated one while an impersonation
/// is open in this async flow, otherwise the one read from the claims of the request's user.
/// </summary>
public class SecurityContextProvider : ISecurityContextProvider
{
    /// <summary>
    /// AsyncLocal keeps an impersonation visible only to the flow that opened it and its children.
    /// </summary>
    private static readonly AsyncLocal<ISecurityContext> ImpersonatedContext = new();

    private readonly IHttpContextAccessor httpContextAccessor;

    public SecurityContextProvider(IHttpContextAccessor httpContextAccessor)
    {
        this.httpContextAccessor = httpContextAccessor;
    }

    /// <summary>
    /// Null when there is neither an impersonation nor a signed-in user with a site.
    /// </summary>
    public ISecurityContext Get()
    {
        if (ImpersonatedContext.Value != null)
        {
            return ImpersonatedContext.Value;
        }

        var user = httpContextAccessor.HttpContext?.User;
        if (user?.Identity?.IsAuthenticated != true || !user.HasClaim(c => c.Type == ClaimsHelper.CLAIM_SiteId))
        {
            return null;
        }

        var claims = user.Claims
            .GroupBy(c => c.Type)
            .ToDictionary(c => c.Key, c => c.First().Value);

        return new SiteSecurityContext(claims);
    }

    public IDisposable Impersonate(ClaimsWithSiteIdContract claims)
    {
        return Impersonate(claims, null);
    }

    public IDisposable Impersonate(ClaimsWithSiteIdContract claims, IDisposable instanceForDisposalWhenImpersonationEnds)
    {
        if (claims == null)
        {
            throw new ArgumentNullException(nameof(claims));
        }

        var previousContext = ImpersonatedContext.Value;
        ImpersonatedContext.Value = new SiteSecurityContext(ClaimsHelper.GetClaimsList(claims)
            .GroupBy(c => c.Type)
            .ToDictionary(c => c.Key, c => c.First().Value));

        return new Impersonation(previousContext, instanceForDisposalWhenImpersonationEnds);
    }

    /// <summary>
    /// Ends the impersonation by restoring the context that was in force before it.
    /// </summary>
    private sealed class Impersonation(ISecurityContext previousContext, IDisposable instanceForDisposal) : IDisposable
    {
        private bool disposed;

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
            ImpersonatedContext.Value = previousContext;
            instanceForDisposal?.Dispose();
        }
    }
}
