/*
 * Startup job that resolves the license management client from the service provider and reports
 * the running application version to the license server.
 */
using DomainServices.Interfaces.Administration.Licenses;
using DomainServices.Interfaces.HostedService;

namespace DomainServices.Services.Administration.Licenses;

internal class SendApplicationVersionStartupJob : IStartupJob
{
    public async Task ExecuteAsync(IServiceProvider serviceProvider, Guid siteId)
    {
        var licenseManagementClientService = (ILicenseManagementClientService)serviceProvider.GetService(typeof(ILicenseManagementClientService));
        
        await licenseManagementClientService.SendApplicationVersion();
    }
}
