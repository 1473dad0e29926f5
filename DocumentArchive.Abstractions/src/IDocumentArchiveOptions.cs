/*
 * Configuration hook through which storage policies are registered with the archive.
 */
using DocumentArchive.Abstractions.Policies;

namespace DocumentArchive.Abstractions;

public interface IDocumentArchiveOptions
{
	void AddStoragePolicy(IDocumentStoragePolicy storagePolicy);
}
