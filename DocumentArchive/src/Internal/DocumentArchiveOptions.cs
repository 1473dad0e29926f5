/*
 * Collects storage policies through the caller's configuration delegate, which runs during
 * construction against this instance. Later it registers each collected policy as a singleton,
 * along with the provider services that policy declares. Registration requires at least one
 * policy.
 */
using DocumentArchive.Abstractions;
using DocumentArchive.Abstractions.Exceptions;
using DocumentArchive.Abstractions.Policies;
using DocumentArchive.Internal.Extensions;

using Microsoft.Extensions.DependencyInjection;

namespace DocumentArchive.Internal;

internal sealed class DocumentArchiveOptions : IDocumentArchiveOptions
{
    private readonly List<IDocumentStoragePolicy> storagePolicies;

    internal DocumentArchiveOptions(Action<IDocumentArchiveOptions> options)
    {
        ArgumentNullException.ThrowIfNull(options);

        storagePolicies = new List<IDocumentStoragePolicy>();
        // Running the delegate here means every AddStoragePolicy call fills the list before the
        // constructor returns.
        options.Invoke(this);
    }

    public void AddStoragePolicy(IDocumentStoragePolicy storagePolicy)
    {
        ArgumentNullException.ThrowIfNull(storagePolicy);

        storagePolicies.Add(storagePolicy);
    }

    internal void RegisterDocumentStorageProviders(IServiceCollection services)
    {
        if (storagePolicies.Count == 0)
        {
            throw new DocumentArchiveException("At least one document archive storage policy is required.");
        }

        foreach (var policy in storagePolicies)
        {
            // The policy is registered under IDocumentStoragePolicy, which is how the archive
            // factory receives them all as a sequence.
            services.AddSingleton(policy);
            services.AddDocumentStorageProvider(policy);
        }
    }
}
