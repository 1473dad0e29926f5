/*
 * Authorization filter that forbids authenticated requests unless the current license enables the
 * named feature. The name "Internal" is also satisfied by a license whose IsInternal is true.
 * Unauthenticated requests pass through unchanged.
 */
using Common;
using Common.Extensions;
using DomainServices.Interfaces.Security.Licenses;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.DependencyInjection;

namespace MiviZo.Attributes.Authorization;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
public class HasLicenseFeatureAttribute : Attribute, IAuthorizationFilter
{
    public string LicenseFeatureName { get; private set; }

    public HasLicenseFeatureAttribute(string licenseFeatureName)
    {
        this.LicenseFeatureName = licenseFeatureName;
    }
    public void OnAuthorization(AuthorizationFilterContext context)
    {
        if (context.HttpContext.User.Identity.IsCx5Authenticated() == false)
        {
            return;
        }

        var licenseManager = context.HttpContext.RequestServices.GetService<ILicenseManager>();
        var license = licenseManager.GetLicense().GetAwaiter().GetResult();

        // This comparison is case-sensitive. A license that is not internal still falls through to
        // the ordinary feature lookup below.
        if (this.LicenseFeatureName.Equals("Internal"))
        {
            if (license != null && license.IsInternal)
            {
                return;
            }
        }

        // A null license forbids every feature, including "Internal".
        if (license == null || license.Features.GetValue(this.LicenseFeatureName) == false)
        {
            AuthorizationHelper.ReturnForbiddenResult(context.HttpContext);

            context.Result = new ForbidResult();
        }
    }
}
