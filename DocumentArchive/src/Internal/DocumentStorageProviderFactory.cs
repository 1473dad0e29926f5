/*
 * Resolves the storage provider that a policy names. It looks the provider up in the service
 * container by the type the policy reports, and throws DocumentArchiveException when nothing is
 * registered for that type.
 */
using DocumentArchive.Abstractions.Exceptions;
using DocumentArchive.Abstractions.Policies;
using DocumentArchive.Abstractions.Storage;
using DocumentArchive.Internal.Interfaces;

namespace DocumentArchive.Internal;

internal sealed class DocumentStorageProviderFactory : IDocumentStorageProviderFactory
{
    private readonly IServiceProvider serviceProvider;

    public DocumentStorageProviderFactory(IServiceProvider serviceProvider)
    {
        this.serviceProvider = serviceProvider;
    }

    public IDocumentStorageProvider Create(IDocumentStoragePolicy documentStoragePolicy)
    {
        ArgumentNullException.ThrowIfNull(documentStoragePolicy);

        // GetService returns null for an unregistered type, and casting null succeeds, so the null
        // check below is what reports the failure.
        var documentStorageProvider = (IDocumentStorageProvider)serviceProvider.GetService(documentStoragePolicy.DocumentStorageProviderType);

        return documentStorageProvider ?? throw new DocumentArchiveException($"No registered document storage provider of type '{documentStoragePolicy.DocumentStorageProviderType.Name}' found.");
    }
}
