/*
 * Builds a ready-to-use archive for a site. It picks the first registered storage policy that
 * accepts the site and file category, resolves that policy's provider from the container, and
 * binds the provider to an execution context derived from the policy. The provider instance itself
 * is returned as the archive, so the order in which policies were registered decides which one
 * wins.
 */
using DocumentArchive.Abstractions;
using DocumentArchive.Abstractions.Exceptions;
using DocumentArchive.Abstractions.Policies;
using DocumentArchive.Internal.Interfaces;

namespace DocumentArchive.Internal;

internal sealed class DocumentArchiveFactory : IDocumentArchiveFactory
{
    /// <summary>
    /// These are the singleton policy registrations made by the options class, enumerated in the
    /// order they were added.
    /// </summary>
    private readonly IEnumerable<IDocumentStoragePolicy> documentStoragePolicies;
    private readonly IDocumentStorageProviderFactory documentStorageProviderFactory;

    public DocumentArchiveFactory(IEnumerable<IDocumentStoragePolicy> documentStoragePolicies, IDocumentStorageProviderFactory documentStorageProviderFactory)
    {
        this.documentStoragePolicies = documentStoragePolicies;
        this.documentStorageProviderFactory = documentStorageProviderFactory;
    }

    /// <inheritdoc/>
    public async Task<IDocumentArchive> Create(Guid siteId, string siteCode, Guid fileCategory)
    {
        // A null or empty site code is rejected before any policy lookup happens.
        if (string.IsNullOrEmpty(siteCode))
            throw new ArgumentException("message", nameof(siteCode));

        // Only the first accepting policy is used, and any later policy that also matches is
        // ignored.
        var documentStoragePolicy = documentStoragePolicies.FirstOrDefault(p => p.IsAppliable(siteId, fileCategory));

        if (documentStoragePolicy is null)
        {
            throw new DocumentArchiveException($"No registered document storage policy found matching Site ID: '{siteId}', File Category: '{fileCategory}'.");
        }

        var documentStorageProvider = documentStorageProviderFactory.Create(documentStoragePolicy);

        var executionContext = documentStoragePolicy.ToStorageExecutionContext(siteId, siteCode, fileCategory);
        // The context is set before the provider is returned, so callers always get an archive
        // already bound to this site and category.
        await documentStorageProvider.SetExecutionContext(executionContext);

        return documentStorageProvider;
    }

    /// <inheritdoc/>
    public async Task<IDocumentArchive> CreateForMission(Guid siteId, string siteCode)
    {
        if (string.IsNullOrEmpty(siteCode))
            throw new ArgumentException("message", nameof(siteCode));

        // Mission archives match policies with Guid.Empty in place of a file category.
        var documentStoragePolicy = documentStoragePolicies.FirstOrDefault(p => p.IsAppliable(siteId, Guid.Empty));

        var documentStorageProvider = documentStorageProviderFactory.Create(documentStoragePolicy);

        var missionExecutionContext = documentStoragePolicy.ToMissionStorageExecutionContext(siteId, siteCode);
        await documentStorageProvider.SetExecutionContext(missionExecutionContext);

        return documentStorageProvider;
    }
}
