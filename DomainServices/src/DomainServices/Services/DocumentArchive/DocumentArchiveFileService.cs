/*
 * Serves single-file metadata and content reads for the document-archive category. Construction
 * forwards every dependency to the base file service. Each read asks the factory for an archive of
 * SupportedFileCategory and delegates to it. The metadata read wraps one id in an array and
 * returns the first match, or null when the archive returns null or nothing. The content read
 * passes the location straight through.
 */
#nullable enable
using Common.Enums.EntityEnums;
using Common.Logging;
using DocumentArchive.Abstractions;
using DocumentArchive.Abstractions.Dtos;
using DomainModel.Entitites;
using DomainModel.Security;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Notifiers;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Configuration;

namespace DomainServices.Services.DocumentArchive
{
    internal class DocumentArchiveFileService : BaseFileService, IDocumentArchiveFileService
    {
        /// <summary>
        /// Fixes the category this service requests from the factory in both read methods.
        /// </summary>
        public override FileCategoryEnum SupportedFileCategory => FileCategoryEnum.DocumentArchive;

        public DocumentArchiveFileService(IRepository<DocumentArchiveProcessingQueue> processQueueRepo,
            IRepository<DocumentArchiveShare> shareRepo, IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchive,
            ISecurityContextProvider securityContextProvider, IUserService userService, IDistributedCache cache,
            IConfiguration configuration, ILogger logger, IDocumentArchiveClientNotifier documentArchiveClientNotifier)
            : base(
                processQueueRepo, shareRepo, fileCategoryDocumentArchive, securityContextProvider, userService, cache,
                configuration, logger, documentArchiveClientNotifier)
        {
        }

        /// <summary>
        /// Returns null rather than throwing when the id matches no file, because FirstOrDefault
        /// yields null on an empty result and the null-conditional covers a null one.
        /// </summary>
        public async Task<FileMetadataDto?> GetFileMetadata(FileLocationDto fileLocationDto)
        {
            if (fileLocationDto == null)
                throw new ArgumentNullException(nameof(fileLocationDto));

            var documentArchive = await fileCategoryDocumentArchive.Create(SupportedFileCategory);

            var data = await documentArchive.GetFilesMetadata(new[] { fileLocationDto.FileId });

            return data?.FirstOrDefault();
        }

        /// <summary>
        /// No existence check is done here; the outcome for an unknown file is whatever the
        /// archive's GetFile returns or throws.
        /// </summary>
        public async Task<FileDownloadDto> GetFileContent(FileLocationDto fileLocationDto)
        {
            if (fileLocationDto == null)
                throw new ArgumentNullException(nameof(fileLocationDto));

            var documentArchive = await fileCategoryDocumentArchive.Create(SupportedFileCategory);
            
            return await documentArchive.GetFile(fileLocationDto);
        }
    }
}
