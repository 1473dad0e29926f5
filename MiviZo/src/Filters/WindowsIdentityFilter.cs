/*
 * Rejects Windows-authenticated users on actions that do not opt in to the Negotiate scheme,
 * throwing an exception flagged as Active Directory authentication.
 */
using Common.Exceptions;
using Common.Extensions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Filters;
using System.Net;
using System.Threading.Tasks;

namespace MiviZo.Filters;

public class WindowsIdentityFilter : IAsyncActionFilter
{
    public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
    {
        var actionDescriptor = context.ActionDescriptor as ControllerActionDescriptor;

        // The scheme string must match exactly, on either the controller or the method; for
        // example, AuthenticationSchemes = "Negotiate,Bearer" does not count as opting in.
        var hasAuthorizeNegotiateAttribute = actionDescriptor.HasControllerAttribute<AuthorizeAttribute>(x => x.AuthenticationSchemes == "Negotiate")
            || actionDescriptor.HasMethodAttribute<AuthorizeAttribute>(x => x.AuthenticationSchemes == "Negotiate");

        if (!hasAuthorizeNegotiateAttribute && context.HttpContext.User.Identity.IsWindowsIdentityAuthenticated())
        {
            throw new UnauthorizedOperationException
            {
                IsActiveDirectoryAuth = true
            };
        }

        var result = await next();
    }
}
