/*
 * Downloads a selection from the document archive and returns a nullable result.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Download;

namespace DomainServices.Interfaces.DocumentArchive;

public interface IDocumentArchiveDownloadService
{
    Task<DownloadResultContract?> DownloadSelected(DownloadSelectedContract contract);
}
