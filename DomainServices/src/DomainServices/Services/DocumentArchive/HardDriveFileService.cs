/*
 * Supplies the file service for the HardDriveFiles category. BaseFileService holds all of the
 * behaviour, and this type only names the category it serves and passes its dependencies to the
 * base class.
 */
using Common.Enums;
using Common.Logging;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Notifiers;

using Framework.DataAccess.DataContext.Repositories;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Configuration;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.DocumentArchive;

/// <summary>
/// Being internal, the type cannot be named from outside this assembly; other code reaches it
/// through the interfaces it implements.
/// </summary>
internal class HardDriveFileService : BaseFileService, IHardDriveFileService
{
    /// <summary>
    /// Overriding the category is the only change this class makes to inherited behaviour.
    /// </summary>
    public override FileCategoryEnum SupportedFileCategory => FileCategoryEnum.HardDriveFiles;

    /// <summary>
    /// Takes the same nine dependencies as the base constructor and passes them through unchanged
    /// and in the same order, so a change to the base constructor's parameters must be repeated
    /// here.
    /// </summary>
    public HardDriveFileService(IRepository<DocumentArchiveProcessingQueue> processQueueRepo,
                                IRepository<DocumentArchiveShare> shareRepo,
                                IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchive,
                                ISecurityContextProvider securityContextProvider,
                                IUserService userService,
                                IDistributedCache cache,
                                IConfiguration configuration,
                                ILogger logger,
                                IDocumentArchiveClientNotifier documentArchiveClientNotifier) : base(processQueueRepo,
                                                                                                      shareRepo,
                                                                                                      fileCategoryDocumentArchive,
                                                                                                      securityContextProvider,
                                                                                                      userService,
                                                                                                      cache,
                                                                                                      configuration,
                                                                                                      logger,
                                                                                                      documentArchiveClientNotifier)
    {
    }
}
