/*
 * Binds the shared base file service to the map image category and exposes it under its own
 * interface. All constructor dependencies go unchanged to the base, so storing, sharing and
 * notifying for map images behave exactly as for the other base-derived file services.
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

internal class MapImageFileService(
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
    logger, documentArchiveClientNotifier), IMapImageFileService
{
    /// <summary>
    /// The only member this class overrides; the rest is inherited from the base service.
    /// </summary>
    public override FileCategoryEnum SupportedFileCategory => FileCategoryEnum.MapImage;
}
