/*
 * Enforces one active session per user before each controller action, for users who pass
 * IsCx5Authenticated while the security context is an ISiteContext. The filter clears an expired
 * session record and checks that the caller's token matches the stored session. It then rejects
 * the request, takes the session over, or lets the request through, and it records activity before
 * the action runs.
 */
using Common.Attributes.UserSessions;
using Common.Exceptions;
using Common.Extensions;
using MiviZo.Infrastructure.UserSession.Interfaces;
using DomainModel.Security;
using DomainServices.Security.Sessions;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Filters;
using System.Threading.Tasks;

namespace MiviZo.Filters;

public class SingleUserSessionFilter(ISecurityContextProvider securityContextProvider, IUserSessionManager userSessionManager, ICurrentUserSessionDataProvider currentUserSessionDataProvider) : IAsyncActionFilter
{
    private readonly ISecurityContextProvider securityContextProvider = securityContextProvider;
    private readonly IUserSessionManager userSessionManager = userSessionManager;
    private readonly ICurrentUserSessionDataProvider currentUserSessionDataProvider = currentUserSessionDataProvider;

    public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
    {
        var actionDescriptor = context.ActionDescriptor as ControllerActionDescriptor;

        // Only the action method's attribute is checked, so an IgnoreSingleUserSessionFilter
        // attribute on the controller class does not skip this block.
        if (!actionDescriptor.HasMethodAttribute<IgnoreSingleUserSessionFilterAttribute>()
            && context.HttpContext.User.Identity.IsCx5Authenticated())
        {
            if (securityContextProvider.Get() is ISiteContext)
            {
                var session = await currentUserSessionDataProvider.GetCurrentUserSessionData();
                // Expiration is handled first, so the token check runs against the state that this
                // step leaves behind.
                await userSessionManager.CheckAndRemoveUserSessionExpiration(session);

                var tokenResult = await userSessionManager.ValidateCurrentUserTokenConsistency();
                if (!tokenResult.IsValid && !tokenResult.CanOvertakeSession)
                {
                    throw new MultipleUserSessionsNotAllowedException();
                }

                // This branch runs whenever takeover is allowed, even if the token is also valid,
                // and the result's mobile flag is passed on to the takeover.
                if (tokenResult.CanOvertakeSession)
                {
                    await userSessionManager.OvertakeCurrentUserSession(tokenResult.IsMobileSession);
                }

                await userSessionManager.TryUpdateCurrentUserLastActivityDate();
            }
        }

        await next.Invoke();
    }
}
