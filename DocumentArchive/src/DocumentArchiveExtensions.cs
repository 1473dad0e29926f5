/*
 * Sets up the archive in dependency injection. The caller's configuration delegate runs at once to
 * collect storage policies. Each policy and the services its provider needs are added. Then both
 * factories are registered as transient services.
 */
using DocumentArchive.Abstractions;
using DocumentArchive.Abstractions.Policies;
using DocumentArchive.Internal;
using DocumentArchive.Internal.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace DocumentArchive;

public static class DocumentArchiveExtensions
{
    public static void AddDocumentArchive(this IServiceCollection services, Action<IDocumentArchiveOptions> options)
    {
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(options);

        // Building the options runs the delegate right away, and the next call throws if no policy
        // was added.
        var documentArchiveOptions = new DocumentArchiveOptions(options);
        documentArchiveOptions.RegisterDocumentStorageProviders(services);

        RegisterServices(services);
    }

    private static void RegisterServices(IServiceCollection services)
    {
        services.AddTransient<IDocumentArchiveFactory, DocumentArchiveFactory>();
        services.AddTransient<IDocumentStorageProviderFactory, DocumentStorageProviderFactory>();
    }
}
