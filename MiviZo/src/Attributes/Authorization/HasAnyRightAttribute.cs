/*
 * Authorization filter that admits administrators and any user holding one of the listed rights
 * through HasRight. Anyone else gets the forbidden response from AuthorizationHelper and a
 * ForbidResult. Requests failing IsCx5Authenticated pass through this filter unchanged.
 */
using Common;
using Common.Enums.EntityEnums;
using Common.Extensions;
using DomainServices.Contracts.Security;
using DomainServices.Security.Sessions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.DependencyInjection;

namespace MiviZo.Attributes.Authorization;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
public class HasAnyRightAttribute : Attribute, IAuthorizationFilter
{
    public HasAnyRightAttribute(params PermissionRightsEnum[] permissionRights)
    {
        this.PermissionRights = permissionRights.ToList();
    }

    public List<PermissionRightsEnum> PermissionRights { get; set; }

    public void OnAuthorization(AuthorizationFilterContext context)
    {
        // Unauthenticated requests return before the session lookup, so this filter never forbids
        // them.
        if (context.HttpContext.User.Identity.IsCx5Authenticated() == false)
        {
            return;
        }

        var userSessionManager = context.HttpContext.RequestServices.GetService<IUserSessionManager>();
        var userSessionContract = userSessionManager.GetCurrentUserSession().GetAwaiter().GetResult();

        // Administrators skip the rights list, so an empty list still admits them.
        if (userSessionContract.UserType.Is(TypeOfUserEnum.Administrator))
        {
            return;
        }

        // With no rights given, every non-administrator reaches the forbid branch.
        foreach (var permissionRight in this.PermissionRights)
        {
            if (userSessionContract.HasRight(permissionRight))
            {
                return;
            }
        }

        AuthorizationHelper.ReturnForbiddenResult(context.HttpContext);

        context.Result = new ForbidResult();
    }
}
