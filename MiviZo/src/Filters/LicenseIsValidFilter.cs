/*
 * Rejects an action with LicenseIsNotValidException when the license activation result is invalid.
 * The check is skipped when the controller or method carries IgnoreLicenseIsValidFilter, or when
 * the identity is not Cx5-authenticated.
 */
using System.Threading.Tasks;
using Common.Exceptions;
using Common.Extensions;
using MiviZo.Attributes.Authorization;
using DomainServices.Interfaces.Security.Licenses;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Filters;

namespace MiviZo.Filters
{
    public class LicenseIsValidFilter : IAsyncActionFilter
    {
        private readonly ILicenseManager licenseManager;

        public LicenseIsValidFilter(ILicenseManager licenseManager)
        {
            this.licenseManager = licenseManager;
        }

        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            var descriptor = context.ActionDescriptor as ControllerActionDescriptor;

            // Comparing with true turns a null descriptor into false, so an action without a
            // controller descriptor is not exempted by attributes. Because the condition
            // short-circuits, the license manager is never queried for exempt requests.
            bool shouldEscapeLicenseCheck = descriptor?.HasControllerAttribute<IgnoreLicenseIsValidFilter>() == true
                                         || descriptor?.HasMethodAttribute<IgnoreLicenseIsValidFilter>() == true
                                         || !context.HttpContext.User.Identity.IsCx5Authenticated();

            if (!shouldEscapeLicenseCheck && !(await this.licenseManager.GetLicenseActivationVerificationResult(false)).IsValid)
            {
                throw new LicenseIsNotValidException();
            }

            await next();
        }
    }
}
