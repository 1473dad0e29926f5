/*
 * Lets a request continue down the pipeline only when the license obtained for an unknown user is
 * internal.
 */
using System.Threading.Tasks;
using DomainServices.Interfaces.Administration;
using DomainServices.Interfaces.HostedService;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using DomainServices.Interfaces.Security.Licenses;

namespace MiviZo.Middlewares
{
    public class InternalLicenseInterceptor
    {
        private readonly RequestDelegate _next;
        private readonly ILicenseManager licenseManager;

        public InternalLicenseInterceptor(RequestDelegate next, ILicenseManager licenseManager)
        {
            _next = next;
            this.licenseManager = licenseManager;
        }

        /// <summary>
        /// When the license is not internal, or reading it throws, next is not called and the
        /// response is left as it stood. Exceptions thrown by later middleware are also caught here
        /// and discarded.
        /// </summary>
        public async Task Invoke(HttpContext httpContext, IAuthorizationService authorizationService)
        {
            try
            {
                var license = await licenseManager.GetLicenseForUnknownUser();
                if (license.IsInternal)
                {
                    await this._next(httpContext);
                }
            }
            catch
            {
            }
        }
    }
}
