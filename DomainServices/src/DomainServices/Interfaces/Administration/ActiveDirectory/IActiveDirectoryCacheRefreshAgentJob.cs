/*
 * Runs the directory cache refresh job asynchronously for the site given by its id.
 */
namespace DomainServices.Interfaces.Administration.ActiveDirectory
{
    public interface IActiveDirectoryCacheRefreshAgentJob
    {
        Task Run(Guid siteId);
    }
}
