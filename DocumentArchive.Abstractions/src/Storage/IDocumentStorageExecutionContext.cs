/*
 * Values handed to a storage provider: site, site code, file category, mission mode and connection
 * string.
 */
namespace DocumentArchive.Abstractions.Storage;

public interface IDocumentStorageExecutionContext
{
	Guid SiteId { get; }

	string? SiteCode { get; }
	
	Guid FileCategory { get; }
	
	bool IsMissionContext { get; }

	string? ConnectionString { get; }
}
