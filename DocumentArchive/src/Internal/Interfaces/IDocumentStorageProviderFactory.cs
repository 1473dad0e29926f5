/*
 * Internal contract for turning a storage policy into its registered storage provider.
 */
using DocumentArchive.Abstractions.Policies;
using DocumentArchive.Abstractions.Storage;

namespace DocumentArchive.Internal.Interfaces;

internal interface IDocumentStorageProviderFactory
{
    IDocumentStorageProvider Create(IDocumentStoragePolicy documentStoragePolicy);
}
