using DocumentArchive.Abstractions.Storage;

namespace DocumentArchive.Abstractions.Policies;

/// <summary>
/// Maps site and category constraints to a storage provider type and the services it needs.
/// </summary>
public interface IDocumentStoragePolicy
{
	/// <summary>
	/// Type that implements <see cref="IDocumentStorageProvider"/> for  given policy.
	/// </summary>
	Type DocumentStorageProviderType { get; }
	
	/// <summary>
	/// Registers the services the provider type needs in dependency injection.
	/// </summary>
	IDocumentStorageProviderServiceConfiguration ServiceConfiguration { get; }

	/// <summary>
	/// Add storage provider constrait.
	/// </summary>
	/// <param name="siteIdConstraint">Is True if site id constraint is satisfied.</param>
	IDocumentStoragePolicy AddSiteIdConstraint(Func<Guid, bool> siteIdConstraint);

	/// <summary>
	/// Add storage provider constrait.
	/// </summary>
	/// <param name="fileCategoryConstraint">Is True if file category constraint is satisfied.</param>
	IDocumentStoragePolicy AddFileCategoryConstraint(Func<Guid, bool> fileCategoryConstraint);

	/// <summary>
	/// True when the constraints added for this policy accept the site and file category.
	/// </summary>
	bool IsAppliable(Guid siteId, Guid fileCategory);

	/// <summary>
	/// Builds the context handed to the provider's SetExecutionContext.
	/// </summary>
	IDocumentStorageExecutionContext ToStorageExecutionContext(Guid siteId, string? siteCode, Guid fileCategory);

	/// <summary>
	/// Same as ToStorageExecutionContext, for mission storage, which takes no file category.
	/// </summary>
	IDocumentStorageExecutionContext ToMissionStorageExecutionContext(Guid siteId, string? siteCode);
}
