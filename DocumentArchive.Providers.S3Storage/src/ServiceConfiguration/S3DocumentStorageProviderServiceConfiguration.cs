using DocumentArchive.Abstractions.Storage;
using DocumentArchive.Internals.ServiceConfiguration;
using DocumentArchive.Providers.S3Storage.Services;
using Microsoft.Extensions.DependencyInjection;

namespace DocumentArchive.Providers.S3Storage.ServiceConfiguration;

/// <summary>
/// Service configuration for S3-compatible document storage provider.
/// Registers S3 storage services along with all internal DocumentArchive services.
/// </summary>
internal class S3DocumentStorageProviderServiceConfiguration : IDocumentStorageProviderServiceConfiguration
{
    /// <summary>
    /// Registers the shared archive internals first, then a transient S3DocumentStorageProvider, so
    /// each resolution gets its own provider instance.
    /// </summary>
    public void AddServices(IServiceCollection services)
    {
        // Add all internal DocumentArchive services
        services.AddDocumentArchiveInternals();

        // Register S3 document storage provider as a transient service
        services.AddTransient<S3DocumentStorageProvider>();
    }
}
