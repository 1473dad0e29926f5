/*
 * Builds one download from a chosen set of files and subdirectories inside a directory. It asks
 * the factory for the document-archive archive, passes it the selection as file ids and directory
 * paths, and copies the returned content, type, name and size into a result contract.
 */
#nullable enable
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Download;
using DomainServices.Interfaces.DocumentArchive;

namespace DomainServices.Services.DocumentArchive
{
    /// <summary>
    /// Download service for document archive. No database connection
    /// </summary>
    internal class DocumentArchiveDownloadService : IDocumentArchiveDownloadService
    {
        private readonly IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchive;

        public DocumentArchiveDownloadService(IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchive)
        {
            this.fileCategoryDocumentArchive = fileCategoryDocumentArchive;
        }

        /// <summary>
        /// FileId!.Value throws InvalidOperationException for a selected file without an id.
        /// DirectoryPath! only silences the compiler, so a null path is passed to the archive as
        /// is. Both projections are lazy and run when the archive enumerates them.
        /// </summary>
        public async Task<DownloadResultContract> DownloadSelected(DownloadSelectedContract contract)
        {
            if (contract == null)
                throw new ArgumentNullException(nameof(contract));

            var documentArchive = await fileCategoryDocumentArchive.Create(FileCategoryEnum.DocumentArchive);

            var data = await documentArchive.GetSelectedFiles(contract.DirectoryPath,
                contract.SelectedFiles.Select(f => f.FileId!.Value), contract.SelectedDirectories.Select(d => d.DirectoryPath!));

            return new DownloadResultContract()
            {
                Content = data.Content,
                MimeType = data.MimeType,
                Name = data.Name,
                SizeBytes = data.SizeBytes
            };
        }
    }
}
