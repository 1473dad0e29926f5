/*
 * Prepares the shared file service for one site. It makes a folder named after the site id under
 * the storage root, initializes the service there and returns that same service, so disposing the
 * scope saves that site's metadata.
 */
using DocumentArchive.Providers.HardDrive.Interfaces;

namespace DocumentArchive.Providers.HardDrive.Services;

internal class ExecutionContextDataContextScopeFactory : IExecutionContextDataContextScopeFactory
{
    private readonly IFileService fileService;

    public ExecutionContextDataContextScopeFactory(IFileService fileService)
    {
        this.fileService = fileService;
    }

    public async Task<IDisposable> CreateSharedScope(HardDriveStoragePolicyExecutionContext executionContext)
    {
        if (executionContext is null)
            throw new ArgumentNullException(nameof(executionContext));

        var siteDirectory = Path.Combine(executionContext.StoragePath, executionContext.SiteId.ToString());
        if (!Directory.Exists(siteDirectory))
        {
            Directory.CreateDirectory(siteDirectory);
        }

        await fileService.Initialize(siteDirectory);

        return fileService;
    }
}
