/*
 * Gives map layer files a handler type of their own while keeping every behaviour of the general
 * archive operations handler. Only a constructor is declared here. A change to how map layer files
 * are sent or received therefore belongs in the general handler and reaches every other category
 * derived from it as well.
 */
using Common.Extensions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.DocumentArchive;
using Framework.DataAccess.DataContext.Repositories;
using DocumentArchive.Abstractions.Dtos;

namespace DomainServices.Services.DocumentArchive;

/// <summary>
/// Its files are archive files like any other: sent and received the way the general handler does it.
/// </summary>
public partial class MapLayerFileDocumentArchiveOperationsHandlerService : GeneralDocumentArchiveOperationsHandlerService, IDocumentArchiveOperationsHandlerService
{
    /// <summary>
    /// Passes all six dependencies through to the general handler in order, without holding any of
    /// them in this class.
    /// </summary>
    public MapLayerFileDocumentArchiveOperationsHandlerService(IDocumentArchiveShareService documentArchiveShareService
        , IRepository<ReceivedDocumentArchiveSynchronizationEvent> chunksReposotory
        , IDocumentArchiveFileService documentArchiveFileService
        , IDocumentArchiveDirectoryService documentArchiveDirectoryService
        , DomainServices.Security.Sessions.IUserSessionManager userSessionManager
        , IFileCategoryMappingService fileCategoryMappingService)
        : base(documentArchiveShareService, chunksReposotory, documentArchiveFileService, documentArchiveDirectoryService, userSessionManager, fileCategoryMappingService)
    {
    }
}
