/*
 * Async authorization base. For requests that pass IsCx5Authenticated, it awaits the current
 * session and asks the subclass's IsAllowed. On false it writes the forbidden response through
 * AuthorizationHelper and sets ForbidResult. Unauthenticated requests pass through unchanged.
 */
using Common;
using Common.Extensions;
using DomainServices.Security.Sessions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.DependencyInjection;

namespace MiviZo.Attributes.Synchronization;

public abstract class SynchronizationAuthorizationAttributeBase : Attribute, IAsyncAuthorizationFilter
{
    public async Task OnAuthorizationAsync(AuthorizationFilterContext context)
    {
        if (context.HttpContext.User.Identity.IsCx5Authenticated() == false)
        {
            return;
        }

        IUserSessionManager userSessionManager = context.HttpContext.RequestServices.GetService<IUserSessionManager>();
        var userSessionContract = await userSessionManager.GetCurrentUserSession();

        if (IsAllowed(userSessionContract))
        {
            return;
        }

        AuthorizationHelper.ReturnForbiddenResult(context.HttpContext);

        context.Result = new ForbidResult();
    }

    /// <summary>
    /// Reached only for authenticated requests, with the current session as the contract.
    /// </summary>
    protected abstract bool IsAllowed(DomainServices.Contracts.Security.UserSessionContract userSessionContract);
}
