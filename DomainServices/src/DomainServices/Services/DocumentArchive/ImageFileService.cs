/*
 * Serves image files from the archive on top of the shared base file service, and adds two things:
 * an upload that also emits a synchronization event, and a check for whether a file exists. The
 * upload runs the inherited UploadFile first. It then fetches the authorized site of the current
 * session and has the synchronization subservice publish an event keyed by the created file id and
 * that site.
 */
using DocumentArchive.Abstractions;
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Notifiers;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Configuration;

namespace DomainServices.Services.DocumentArchive;

internal class ImageFileService(
    IRepository<DocumentArchiveProcessingQueue> processQueueRepo,
    IRepository<DocumentArchiveShare> shareRepo,
    IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchive,
    ISecurityContextProvider securityContextProvider,
    IUserService userService,
    IDistributedCache cache,
    IConfiguration configuration,
    ILogger logger,
    IImageFileSynchronizationSubservice baseFileSynchronizationSubservice,
    DomainServices.Security.Sessions.IUserSessionManager userSessionManager,
    IDocumentArchiveClientNotifier documentArchiveClientNotifier) : BaseFileService(
    processQueueRepo,
    shareRepo,
    fileCategoryDocumentArchive,
    securityContextProvider,
    userService,
    cache,
    configuration,
    logger, documentArchiveClientNotifier), IImageFileService
{
    public override FileCategoryEnum SupportedFileCategory => FileCategoryEnum.Image;

    public async Task<SuccessfulFileOperationResultContract> UploadFileAndPublishEvent(UploadFileContract contract)
    {
        var result = await UploadFile(contract);
        // Runs only after the file is stored, so a failure here leaves the upload done but no
        // event published.
        var siteId = await userSessionManager.GetCurrentSiteIdAuthorized();
        await baseFileSynchronizationSubservice.PublishUploadFileEvent(contract, result.CreatedFileId, siteId);

        return result;
    }

    public async Task<bool> CheckFileExists(Guid fileId)
    {
        // The archive is created for the image category alone, so ids of other categories are not
        // found here.
        var documentArchive = await fileCategoryDocumentArchive.Create(SupportedFileCategory);
        var metaData = await documentArchive.GetFilesMetadata([fileId]);

        // An empty metadata result is read as the file being absent.
        return metaData.Any();
    }
}
