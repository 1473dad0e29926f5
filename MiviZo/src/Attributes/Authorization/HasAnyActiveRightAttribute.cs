/*
 * Authorization filter that lets a request through when the current session has at least one of
 * the listed rights active, tested with HasActiveRight. Otherwise it writes a JSON forbidden body
 * and sets a ForbidResult.
 */
using DomainServices.Contracts.Security;
using Common.Enums.EntityEnums;
using Common.Extensions;
using DomainServices.Security.Sessions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common;
using Common.Security;

namespace MiviZo.Attributes.Authorization;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
public class HasAnyActiveRightAttribute : Attribute, IAuthorizationFilter
{
    /// <summary>
    /// The params array is copied into a List. Called with no arguments, the loop never matches and
    /// every request is forbidden.
    /// </summary>
    public HasAnyActiveRightAttribute(params PermissionRightsEnum[] permissionRights)
    {
        PermissionRights = permissionRights.ToList();
    }

    public List<PermissionRightsEnum> PermissionRights { get; set; }

    public void OnAuthorization(AuthorizationFilterContext context)
    {
        var userSessionManager = context.HttpContext.RequestServices.GetService<IUserSessionManager>();
        var userSessionContract = userSessionManager.GetCurrentUserSession().GetAwaiter().GetResult();

        // The first match returns early and leaves context.Result unset, so the pipeline
        // continues.
        foreach (var permissionRight in PermissionRights)
        {
            if (userSessionContract.HasActiveRight(permissionRight))
            {
                return;
            }
        }

        context.HttpContext.Response.ContentType = "application/json";

        string body = JsonHelper.ToJson(new ForbiddenResponseBody());

        // Swaps the response body for an in-memory stream that holds the serialized
        // ForbiddenResponseBody.
        context.HttpContext.Response.Body = new MemoryStream(Encoding.UTF8.GetBytes(body));
        context.Result = new ForbidResult();
    }
}
