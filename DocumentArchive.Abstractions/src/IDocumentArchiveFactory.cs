/*
 * Builds an archive for a site and file category, or for mission content.
 */
namespace DocumentArchive.Abstractions;

public interface IDocumentArchiveFactory
{
	Task<IDocumentArchive> Create(Guid siteId, string? siteCode, Guid fileCategory);

	Task<IDocumentArchive> CreateForMission(Guid siteId, string siteCode);
}
