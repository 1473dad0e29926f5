/*
 * Authorization filter that admits only the Administrator user type, with no subtype given. It
 * passes that single entry to the shared IsSpecificUserTypeAttribute check, which sets
 * UnauthorizedResult on mismatch.
 */
using Common.Enums.EntityEnums;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace MiviZo.Attributes.Authorization
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class IsAdministratorAttribute : IsSpecificUserTypeAttribute
    {
        public override void OnAuthorization(AuthorizationFilterContext context)
        {
            this.OnAuthorization(context, new List<UserTypeAttributeDto>
            {
                new(TypeOfUserEnum.Administrator),
            });
        }
    }
}
