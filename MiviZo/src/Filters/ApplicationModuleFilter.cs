/*
 * Applies per-action module rules for Cx5-authenticated users. It finds the highest-priority
 * ApplicationModuleAttribute in the endpoint metadata, can check that module's CUL quota, and can
 * record the module as the user's last used one in the session. The quota check runs before the
 * session update, so an exceeded quota throws ObjectManagementCulExceededException and leaves the
 * last used module unchanged. Other identities skip both steps and go straight to the action.
 */
using System.Linq;
using System.Threading.Tasks;
using Common.Enums;
using Common.Exceptions;
using Common.Extensions;
using MiviZo.Attributes.Authorization;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Security.Sessions;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Filters;

namespace MiviZo.Filters
{
    public class ApplicationModuleFilter : IAsyncActionFilter
    {
        private readonly IUserSessionManager userSessionManager;
        private readonly ILicenseCulVerificationService licenseCulVerificationService;

        public ApplicationModuleFilter(
            IUserSessionManager userSessionManager,
            ILicenseCulVerificationService licenseCulVerificationService)
        {
            this.userSessionManager = userSessionManager;
            this.licenseCulVerificationService = licenseCulVerificationService;
        }

        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            var descriptor = context.ActionDescriptor as ControllerActionDescriptor;

            if (context.HttpContext.User.Identity.IsCx5Authenticated())
            {
                var applicationModuleAttribute = GetApplicationModuleAttribute(descriptor);

                if (applicationModuleAttribute.VerifyCul)
                {
                    await this.VerifyCul(applicationModuleAttribute.ApplicationModuleEnum);
                }

                if (applicationModuleAttribute.UpdateUserCurrentApplicationModule)
                {
                    await this.userSessionManager.TryUpdateCurrentUserLastUsedModule(applicationModuleAttribute.ApplicationModuleEnum);
                }
            }

            await next();
        }

        /// <summary>
        /// Endpoint metadata can hold attributes from both the controller and the method, so
        /// Priority decides which one applies. OrderByDescending is stable, so ties keep metadata
        /// order. A null descriptor or a missing attribute yields a fallback for
        /// ApplicationModuleEnum.Unknown.
        /// </summary>
        private ApplicationModuleAttribute GetApplicationModuleAttribute(ControllerActionDescriptor controllerActionDescriptor)
        {
            return controllerActionDescriptor?
                       .EndpointMetadata
                       .OfType<ApplicationModuleAttribute>()
                       .OrderByDescending(x => x.Priority)
                       .FirstOrDefault() ?? new ApplicationModuleAttribute(ApplicationModuleEnum.Unknown, false);
        }

        /// <summary>
        /// Only ObjectManagement has a quota check. Any other module, including Unknown, passes
        /// without a call to the license service.
        /// </summary>
        private async Task VerifyCul(ApplicationModuleEnum applicationModule)
        {
            if (applicationModule == ApplicationModuleEnum.ObjectManagement)
            {
                await this.VerifyObjectManagementCul();
            }
        }

        private async Task VerifyObjectManagementCul()
        {
            // Throws when the service reports the object management CUL as entirely used. The
            // middleware maps this exception to a 401 with error code ObjectManagementCulExceeded.
            if ((await this.licenseCulVerificationService.IsLicenseObjectManagementCulEntirelyUsed()).IsLicenseObjectManagementCulEntirelyUsed)
            {
                throw new ObjectManagementCulExceededException();
            }
        }
    }
}
