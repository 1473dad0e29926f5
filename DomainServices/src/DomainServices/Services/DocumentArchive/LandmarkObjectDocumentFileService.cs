/*
 * Binds the shared base file service to the landmark object document category and exposes it under
 * its own interface. Every constructor dependency is passed straight to the base, so uploads,
 * shares, caching and notifications for these documents all follow the base implementation.
 */
using DocumentArchive.Abstractions;
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Notifiers;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Configuration;

namespace DomainServices.Services.DocumentArchive;

internal class LandmarkObjectDocumentFileService(
    IRepository<DocumentArchiveProcessingQueue> processQueueRepo,
    IRepository<DocumentArchiveShare> shareRepo,
    IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchive,
    ISecurityContextProvider securityContextProvider,
    IUserService userService,
    IDistributedCache cache,
    IConfiguration configuration,
    ILogger logger,
    IDocumentArchiveClientNotifier documentArchiveClientNotifier) : BaseFileService(
    processQueueRepo,
    shareRepo,
    fileCategoryDocumentArchive,
    securityContextProvider,
    userService,
    cache,
    configuration,
    logger, documentArchiveClientNotifier), ILandmarkObjectDocumentFileService
{
    /// <summary>
    /// The only member this class overrides; everything else comes from the base service.
    /// </summary>
    public override FileCategoryEnum SupportedFileCategory => FileCategoryEnum.LandmarkObjectDocument;
}
