/*
 * Binds the shared base file service to the report logo category and exposes it under its own
 * interface. Each constructor dependency is forwarded untouched to the base, so logo uploads,
 * shares, caching and notifications run entirely through the base implementation.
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

internal class ReportLogoFileService(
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
    logger, documentArchiveClientNotifier), IReportLogoFileService
{
    /// <summary>
    /// The only member overridden here; all other behaviour is inherited from the base service.
    /// </summary>
    public override FileCategoryEnum SupportedFileCategory => FileCategoryEnum.ReportLogo;
}
