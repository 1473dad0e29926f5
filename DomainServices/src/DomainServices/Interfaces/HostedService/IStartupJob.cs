/*
 * A startup job run per site with a service provider.
 */
namespace DomainServices.Interfaces.HostedService;

public interface IStartupJob
{
    public Task ExecuteAsync(IServiceProvider serviceProvider, Guid siteId);
}
