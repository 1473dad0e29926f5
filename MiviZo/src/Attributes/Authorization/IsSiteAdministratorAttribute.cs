/*
 * Authorization filter that admits only the SiteAdministrator type, with no subtype given. It
 * passes that single entry to the protected helper in IsSpecificUserTypeAttribute, which sets
 * UnauthorizedResult when the session's type does not match.
 */
using Common.Enums.EntityEnums;

namespace MiviZo.Attributes.Authorization
{
    using Microsoft.AspNetCore.Mvc.Filters;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class IsSiteAdministratorAttribute : IsSpecificUserTypeAttribute
    {
        public override void OnAuthorization(AuthorizationFilterContext context)
        {
            this.OnAuthorization(context, new List<UserTypeAttributeDto>
            {
                new (TypeOfUserEnum.SiteAdministrator),
            });
        }
    }
}
