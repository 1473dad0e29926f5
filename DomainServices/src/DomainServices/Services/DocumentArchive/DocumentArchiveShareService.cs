/*
 * Decides which department stations may see or edit document archive files and directories, and
 * wraps directory and file operations so that they respect those shares and are passed on through
 * synchronization. Access comes from three sources, checked in order: whether the item is a
 * mission item, the item's main department, and the stored share rows. Share rows set on a
 * directory are copied onto every file and subdirectory below it as rows marked with the source
 * directory in InheritedFrom. After share changes, a master node sends each item to the clients
 * that may see it and sends a delete event to department-scoped clients that may not, while a
 * client node sends its own local changes under its own client name. Most public methods read the
 * caller's department from the security context.
 */
using Common.Enums.EntityEnums;
using Contracts.DocumentArchive;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using MiviZo.Infrastructure.UserSession.Interfaces;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Enums;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Directories;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.DepartmentStations;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Security.Sessions;
using DocumentArchive.Abstractions.Dtos;
using Interfaces.CommonServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DomainServices.Services.DocumentArchive
{
    public class DocumentArchiveShareService : IDocumentArchiveShareService
    {
        private readonly IDocumentArchiveOperationsService _documentArchiveOperationsService;
        private readonly ISecurityContextProvider _securityContextProvider;
        /// <summary>
        /// Share rows are keyed by DocumentArchiveId, which holds either a file id or a directory
        /// id; directory ids are the directory path parsed as a Guid.
        /// </summary>
        private readonly IRepository<DocumentArchiveShare> _shareRepo;
        private readonly IDocumentArchiveFileService _documentArchiveFileService;
        private readonly IDocumentArchiveDirectoryService _documentArchiveDirectoryService;
        private readonly ISynchronizationSettingsService _synchronizationSettingsService;
        private readonly IRepository<DepartmentStation> _departmentStationRepository;
        private readonly IUserSessionManager _userSessionManager;
        private readonly IRepository<SynchronizationMasterClient> _synchronizationMasterClient;
        private readonly IRepository<SynchronizationMasterClientDepartmentStation> _synchronizationMasterClientDepartmentStationRepository;
        private readonly ISynchronizationEventEmitterService _synchronizationEventEmitterService;
        private readonly IDataContextProvider<DataEntitiesContext> _dataContextProvider;
        private readonly ITreeBuilderService<DepartmentStation, DepartmentsContract> _treeBuilderService;
        private readonly IDocumentArchiveClientNotifier _documentArchiveClientNotifier;

        public DocumentArchiveShareService(IDocumentArchiveOperationsService documentArchiveOperationsService,
            ISecurityContextProvider securityContextProvider,
            IRepository<DocumentArchiveShare> shareRepo, 
            IDocumentArchiveFileService documentArchiveFileService, 
            IDocumentArchiveDirectoryService documentArchiveDirectoryService, 
            ISynchronizationSettingsService synchronizationSettingsService, 
            IRepository<DepartmentStation> departmentStationRepository, 
            IUserSessionManager userSessionManager, 
            IRepository<SynchronizationMasterClient> synchronizationMasterClient,
            IRepository<SynchronizationMasterClientDepartmentStation> synchronizationMasterClientDepartmentStationRepository,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ITreeBuilderService<DepartmentStation, DepartmentsContract> treeBuilderService,
            IDocumentArchiveClientNotifier documentArchiveClientNotifier)
        {
            _treeBuilderService = treeBuilderService;   
            _documentArchiveOperationsService = documentArchiveOperationsService;
            _securityContextProvider = securityContextProvider;
            _shareRepo = shareRepo;
            _documentArchiveFileService = documentArchiveFileService;
            _documentArchiveDirectoryService = documentArchiveDirectoryService;
            _synchronizationSettingsService = synchronizationSettingsService;
            _departmentStationRepository = departmentStationRepository;
            _userSessionManager = userSessionManager;
            _synchronizationMasterClient = synchronizationMasterClient;
            _synchronizationMasterClientDepartmentStationRepository = synchronizationMasterClientDepartmentStationRepository;
            _synchronizationEventEmitterService = synchronizationEventEmitterService;
            _dataContextProvider = dataContextProvider;
            _documentArchiveClientNotifier = documentArchiveClientNotifier;
        }

        /// <summary>
        /// Works out one department's access to one item. Mission items give None to everyone,
        /// including the main department. If the item has no main department, or the department is
        /// the main one, the result is Full. Otherwise the first share row for that department
        /// decides. For example, a row with HasFullAccess false gives Read, and no row at all gives
        /// None. This overload never returns null even though its return type allows it.
        /// </summary>
        public async Task<EShareAccessType?> GetAccessLevel(Guid documentArchiveId, Guid departmentStationId, bool isDirectory)
        {
            var isMission = await IsMissionDocumentArchive(documentArchiveId, isDirectory);
            if (isMission) return EShareAccessType.None;

            var mainDepartmentId = await GetMainDepartment(documentArchiveId, isDirectory);
            if (mainDepartmentId == departmentStationId || mainDepartmentId == null) return EShareAccessType.Full;
            // Projecting to bool? lets FirstOrDefaultAsync return null when there is no row, which
            // is different from a row whose flag is false.
            bool? fullAccess = await _shareRepo.GetAll()
                .Where(n => n.DocumentArchiveId == documentArchiveId && n.DepartmentStationId == departmentStationId)
                .Select(n => n.HasFullAccess)
                .FirstOrDefaultAsync();
            return fullAccess switch
            {
                true => EShareAccessType.Full,
                false => EShareAccessType.Read,
                null => EShareAccessType.None
            };
        }

        /// <summary>
        /// Directories are looked up by their Guid written as a DirectoryPath string, and files by
        /// FileId alone. The same convention is used in GetMainDepartment.
        /// </summary>
        private async Task<Boolean> IsMissionDocumentArchive(Guid documentArchiveId, bool isDirectory)
        {
            if (isDirectory)
                return await _documentArchiveDirectoryService.IsMissionDirectory(new DirectoryLocationContract()
                {
                    DirectoryPath = documentArchiveId.ToString(),
                });
            return await _documentArchiveFileService.IsMissionFile(new ChangeDepartmentFileContract()
            {
                FileId = documentArchiveId
            });
        }

        /// <summary>
        /// Works out the access of the current caller. A caller with no department station gets
        /// Full on any item that is not a mission item. A caller with a department goes through the
        /// department overload, which repeats the mission check.
        /// </summary>
        public async Task<EShareAccessType?> GetAccessLevel(Guid documentArchiveId, bool isDirectory)
        {
            ISecurityContext securityContext = _securityContextProvider.Get();
            var isMission = await IsMissionDocumentArchive(documentArchiveId, isDirectory);
            if (isMission) return EShareAccessType.None;

            if (securityContext.DepartmentStationId != null)
            {
                return await GetAccessLevel(documentArchiveId, (Guid)securityContext.DepartmentStationId, isDirectory);
            }
            return EShareAccessType.Full;
        }

        /// <summary>
        /// Lists the names of the synchronization clients that should receive the item. It starts
        /// with every client whose UseDepartmentMissionAccess is false, then adds every client
        /// linked to a department that either has a share row for the item or is its main
        /// department. Duplicates are removed. For example, take client A with no department
        /// restriction, client B linked to department X and client C linked to Y; if the item is
        /// shared only with X, the result is A and B.
        /// </summary>
        public async Task<List<string>> GetClientWithAccess(Guid documentArchiveId, bool isDirectory)
        {
            var result = new List<string>();

            var fullAccessClients = _synchronizationMasterClient.GetMany(x => x.UseDepartmentMissionAccess == false)
                    .Select(x => x.Name)
                    .ToList();

            result.AddRange(fullAccessClients);

            var depId = await GetMainDepartment(documentArchiveId, isDirectory);

            var departmentIds = await _shareRepo.GetAll()
                .Where(n => n.DocumentArchiveId == documentArchiveId)
                .Select(a => a.DepartmentStationId)
                .ToListAsync();

            // The main department takes part even when it has no share row of its own, so its
            // clients always receive the item.
            if (depId != null) departmentIds.Add(depId);

            var res = await _synchronizationMasterClientDepartmentStationRepository.GetMany(c => departmentIds.Contains(c.DepartmentStationId))
                    .Select(s => s.SynchronizationMasterClient.Name)
                    .ToListAsync();

            result.AddRange(res);
            result = result.Distinct().ToList();

            return result;
        }


        /// <summary>
        /// Lists the department-scoped clients (UseDepartmentMissionAccess true) that are not
        /// linked to any shared or main department. In the example above the result is C. Clients
        /// without that flag never appear here, because they always have access.
        /// </summary>
        public async Task<List<string>> GetClientWithNoAccess(Guid documentArchiveId, bool isDirectory)
        {
            var result = new List<string>();

            var departmentAccessClients = _synchronizationMasterClient.GetMany(x => x.UseDepartmentMissionAccess == true)
                    .Select(x => x.Name)
                    .ToList();


            var depId = await GetMainDepartment(documentArchiveId, isDirectory);

            var departmentIds = await _shareRepo.GetAll()
                .Where(n => n.DocumentArchiveId == documentArchiveId)
                .Select(a => a.DepartmentStationId)
                .ToListAsync();

            if (depId != null) departmentIds.Add(depId);

            var res = await _synchronizationMasterClientDepartmentStationRepository.GetMany(c => departmentIds.Contains(c.DepartmentStationId))
                    .Select(s => s.SynchronizationMasterClient.Name)
                    .ToListAsync();

            // List.Remove drops one matching name per linked client. What is left are the clients
            // to send a delete event to.
            foreach (var item in res)
            {
                departmentAccessClients.Remove(item);
            }

            foreach (var item in departmentAccessClients)
            {
                result.Add(item);
            }

            result = result.Distinct().ToList();
            return result;
        }

        /// <summary>
        /// Builds the data for the share editing form of one item. It contains the tree of
        /// departments that are not deleted, ordered by Abbreviation, the current share rows, the
        /// main department, and a read-only flag that is set whenever the caller's access is not
        /// Full. This method can also add a row, as described next.
        /// </summary>
        public async Task<DocumentArchiveShareFormContract> GetShareForm(Guid documentArchiveId, bool isDirectory)
        {
            var accessLevel = await GetAccessLevel(documentArchiveId, isDirectory);
            var departments = await _departmentStationRepository
                .GetMany(e => e.DeleteDate == null)
                .OrderBy(d => d.Abbreviation)
                .ToListAsync();
                
            var shares = await _shareRepo.GetMany(e => e.DocumentArchiveId == documentArchiveId).ToListAsync();
            var mainDepartmentId = await GetMainDepartment(documentArchiveId, isDirectory);

            Guid? currentDepartment = _securityContextProvider.Get().DepartmentStationId;
            // When the caller belongs to the main department and no row exists for it, a
            // full-access row is added through AddAsync and appended to the returned values. This
            // method does not save it; a later SaveChangesAsync on the repository, as in Update,
            // does.
            if (mainDepartmentId != null && currentDepartment != null && currentDepartment == mainDepartmentId)
            {
                // The DocumentArchiveId condition always holds, because shares was already loaded
                // for this id only.
                bool hasMainDepartmentShare = shares.Any(s => s.DocumentArchiveId == documentArchiveId && s.DepartmentStationId == mainDepartmentId);
                if (!hasMainDepartmentShare)
                {
                    var newEntry = new DocumentArchiveShare
                    {
                        DocumentArchiveId = documentArchiveId,
                        DepartmentStationId = mainDepartmentId.Value,
                        IsDirectory = isDirectory,
                        HasFullAccess = true,
                    };

                    await _shareRepo.AddAsync(newEntry);
                    shares.Add(newEntry);
                }
            }



            // Rows without a department are left out of DepartmentValues. Inherited rows are kept,
            // flagged by IsInherited, so the form shows the shares that flowed down from parent
            // directories.
            var departmentsContract = _treeBuilderService.Build(departments); 
            return new DocumentArchiveShareFormContract() {
                MainDepartmentStationId = mainDepartmentId,
                Departments = departmentsContract,
                IsReadOnly = accessLevel != EShareAccessType.Full,
                DepartmentValues = shares.Where(x => x.DepartmentStationId != null).Select(x => new DocumentArchiveDepartmentShareValueContract
                {
                    IsInherited = x.IsInherited,
                    HasFullAccess = x.HasFullAccess,
                    DepartmentStationId = (Guid)x.DepartmentStationId!,
                }).ToList()
            };
        }

        /// <summary>
        /// A null result means the item has no main department, and GetAccessLevel then treats
        /// every department as having Full access.
        /// </summary>
        private async Task<Guid?> GetMainDepartment(Guid documentArchiveId, bool isDirectory)
        {
            if (isDirectory)
                return await _documentArchiveDirectoryService.GetDirectoryMainDepartmentId(new DirectoryLocationContract()
                {
                    DirectoryPath = documentArchiveId.ToString()
                });
            return await _documentArchiveFileService.GetFileMainDepartmentId(new ChangeDepartmentFileContract()
            {
                FileId = documentArchiveId
            });
        }

        /// <summary>
        /// Form for choosing shares before any item exists: it carries only the department tree,
        /// with no values, no main department and no read-only flag.
        /// </summary>
        public async Task<DocumentArchiveShareFormContract> GetShareForm()
        {

            var departments = await _departmentStationRepository.GetMany(e => e.DeleteDate == null).OrderBy(d => d.Abbreviation).ToListAsync();
            var departmentsContract = _treeBuilderService.Build(departments);
            
            return new DocumentArchiveShareFormContract()
            {
                Departments = departmentsContract,
            };
        }

        /// <summary>
        /// Passing a null directory lists the root. This variant looks only at the root's direct
        /// files and directories and does not descend into subdirectories.
        /// </summary>
        public async Task<List<DocumentArchiveShareContract>> GetAllDocumentArchiveIdWithAccessLevelInDepartment(Guid? departmentStationId, DateTime? startDate)
        {
            return await ListAllDocumentArchiveIdInDirectoryWithAccessLevelInDepartment(null, departmentStationId, startDate);
        }

        /// <summary>
        /// Starts at the root. Unlike the access variant, the listing it calls recurses into
        /// subdirectories that the department cannot see.
        /// </summary>
        public async Task<List<DocumentArchiveShareContract>> GetAllDocumentArchiveIdWithNoAccessLevelInDepartment(Guid? departmentStationId)
        {
            return await ListAllDocumentArchiveIdInDirectoryWithNoAccessLevelInDepartment(null, departmentStationId);
        }

        /// <summary>
        /// Returns null, not an empty list, for a caller without a department, which signals that
        /// no share filter applies. Otherwise it returns the ids of every item that has a share row
        /// for the caller's department, inherited rows included. Items where the caller is only the
        /// main department and has no row are not in the list.
        /// </summary>
        public IEnumerable<Guid> GetAllowedIdsByShare()
        {
            ISecurityContext securityContext = _securityContextProvider.Get();
            if (securityContext.DepartmentStationId == null) return null;
            var ids = _shareRepo.GetMany(s => s.DepartmentStationId == securityContext.DepartmentStationId).Select(s => s.DocumentArchiveId).ToList();
            return ids;
        }

        public Guid? GetCurrentDepartmentStationId()
        {
            ISecurityContext securityContext = _securityContextProvider.Get();
            return securityContext.DepartmentStationId;
        }

        /// <summary>
        /// Applies the same department values to every listed item. A null or empty item list
        /// returns failure with an empty message. A non-empty publisher means the change arrived
        /// from a synchronization event. In that case the access check is skipped, the publisher is
        /// left out of the master's recipients, and a client node does not send the change back.
        /// All items are updated inside one transaction before any synchronization happens.
        /// </summary>
        public async Task<OperationResultContract> Update(DocumentArchiveShareFormInputContract shareContract, string publisher)
        { 
            if (shareContract.ObjectIds == null || shareContract.ObjectIds.Count <= 0)
                return new OperationResultContract(false, "");
            using (IDbContextTransaction scope = _dataContextProvider.CreateTransactionScope())
            {
                foreach (var item in shareContract.ObjectIds)
                {
                    // ToList gives each item its own copy of the values, because the inner Update
                    // replaces the list with a version that has duplicates removed.
                    var result = await this.Update(item.Id, shareContract.DepartmentValues.ToList(), item.IsDirectory, !String.IsNullOrEmpty(publisher));
                    // Returning here leaves the transaction uncommitted, so disposing it rolls
                    // back the items already updated in this call.
                    if (!result.Success)
                        return result;
                }

                await scope.CommitAsync();
            }

            // On the master node, each item is first sent to the clients that now have access,
            // minus the publisher. Then a delete event goes to the department-scoped clients that
            // no longer have access.
            if (_synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                foreach (var item in shareContract.ObjectIds)
                {
                    var clients = await GetClientWithAccess(item.Id, item.IsDirectory);
                    if (!string.IsNullOrEmpty(publisher))
                        clients.Remove(publisher);
                    await _documentArchiveOperationsService.SendDocumentArchive(item.Id,item.IsDirectory, DomainModel.Enums.DocumentArchiveSenderReceiverType.General, clients);

                    var headers = await GetClientWithNoAccess(item.Id, item.IsDirectory);

                    if (headers.Count > 0)
                    {
                        var contract = new BaseSynchronizationDeleteContract(DateTime.UtcNow);
                        await PublishDeleteDocumentArchiveEvent(item.Id, item.IsDirectory, headers);
                    };
                }
            }

            // On a client node, only changes made locally (empty publisher) are sent on, addressed
            // with this node's own client name.
            if (_synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Client)
            {
                var clientName = _synchronizationSettingsService.GetSynchronizationClientInfo().ClientName;
                foreach (var item in shareContract.ObjectIds)
                {
                    if (string.IsNullOrEmpty(publisher))
                        await _documentArchiveOperationsService.SendDocumentArchive(item.Id, item.IsDirectory, DomainModel.Enums.DocumentArchiveSenderReceiverType.General, new List<string> { clientName });
                }
            }

            return new OperationResultContract(true, "");
        }

        /// <summary>
        /// Wraps the given contract in a DocumentArchiveOperationContract and emits it as a
        /// document archive synchronization event, stamped with the current session's site id. On
        /// the master node, the headers name the recipients and default to every client. On other
        /// nodes, no headers are set and CustomClientName is empty. The key must not be null,
        /// because key.Value is read; both callers return early on a null id.
        /// </summary>
        private async Task PublishDocumentArchiveEvent(object shareContract, Guid? key, SynchronizationEventType eventType, bool skipSynchronizationHandlerScope, string? clientName = null, List<string>? headers = null)
        {
            var siteId = (await _userSessionManager.GetCurrentUserSession()).SiteId;

            var contract = new DocumentArchiveOperationContract()
            {
                Contract = shareContract,
                SenderReceiverType = DocumentArchiveSenderReceiverType.General
            };

            if (_synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                var header = headers ?? GetAllClients().ToList();

                var shareEvent = new BaseDocumentArchiveSynchronizationEvent(eventType, SynchronizationEventCategory.DocumentArchive, key.Value, contract, key, null, siteId != null ? siteId.Value : null)
                {
                    Headers = header
                };
                await _synchronizationEventEmitterService.EmitEvent(shareEvent, skipSynchronizationHandlerScope);
            }
            else
            {
                var shareEvent = new BaseDocumentArchiveSynchronizationEvent(eventType, SynchronizationEventCategory.DocumentArchive, key.Value, contract, key, null, siteId != null ? siteId.Value : null)
                {
                    CustomClientName = string.Empty
                };
                await _synchronizationEventEmitterService.EmitEvent(shareEvent, skipSynchronizationHandlerScope);
            }
        }

        /// <summary>
        /// Returns every client name, whether or not UseDepartmentMissionAccess is set.
        /// </summary>
        private IEnumerable<string> GetAllClients()
        {
            var fullAccessClients = _synchronizationMasterClient.GetAll()
                    .Select(x => x.Name).ToList();
            return fullAccessClients;
        }

        /// <summary>
        /// Replaces the explicit shares of one item with the given department values. The access
        /// check requires Full unless fromEvent is set. Duplicate departments are reduced to their
        /// first entry. Rows that the item inherited from a parent are not touched here. For
        /// example, with existing explicit rows X (full) and Y (read) and input X read and Z full:
        /// X is updated to read, Y is deleted, and a row for Z is inserted.
        /// </summary>
        private async Task<OperationResultContract> Update(Guid documentArchiveId, List<DocumentArchiveDepartmentShareValueContract> departmentValues, bool isDirectory, bool fromEvent)
        {
            var access = await GetAccessLevel(documentArchiveId, isDirectory);
            if (access != EShareAccessType.Full && !fromEvent) return new OperationResultContract(false, "Access denied");

            ISecurityContext securityContext = _securityContextProvider.Get();
            Guid? departmentStationId = securityContext.DepartmentStationId;

            using (var scope = _dataContextProvider.CreateTransactionScope())
            {
                departmentValues = departmentValues
                    .GroupBy(x => x.DepartmentStationId)
                    .Select(g => g.First())
                    .ToList();

                var departments = departmentValues.ToDictionary(d => d.DepartmentStationId);

                var shares = await _shareRepo.GetMany(e => e.DocumentArchiveId == documentArchiveId).ToListAsync();
                // Rows anywhere below this item whose InheritedFrom points back to it; they are
                // removed once any explicit row of this item is removed.
                var inheritedFromThis = await _shareRepo.GetMany(e => e.InheritedFrom == documentArchiveId).ToListAsync();

                var sharesToUpdate = new List<DocumentArchiveShare>();
                var sharesToDelete = new List<DocumentArchiveShare>();
                var sharesToInsert = new List<DocumentArchiveShare>();

                foreach (DocumentArchiveShare share in shares)
                {
                    if (share.IsInherited)
                        continue;
                    // A listed department is taken out of the dictionary once it is matched, so
                    // whatever remains afterwards are the departments that need new rows.
                    if (share.DepartmentStationId != null && departments.TryGetValue(share.DepartmentStationId.Value, out var department))
                    {
                        share.HasFullAccess = department.HasFullAccess;
                        sharesToUpdate.Add(share);
                        departments.Remove(share.DepartmentStationId.Value);
                    }
                    else
                    {
                        sharesToDelete.Add(share);
                        // The whole inherited set is added once for each deleted row, so
                        // duplicates are expected here.
                        sharesToDelete.AddRange(inheritedFromThis);
                    }
                }
                // Removing duplicates by Id stops the same inherited row being passed to
                // DeleteRange more than once.
                sharesToDelete = sharesToDelete.DistinctBy(s => s.Id).ToList();

                foreach (var kvp in departments)
                {
                    sharesToInsert.Add(new DocumentArchiveShare
                    {
                        DocumentArchiveId = documentArchiveId,
                        DepartmentStationId = kvp.Key,
                        IsDirectory = isDirectory,
                        HasFullAccess = kvp.Value.HasFullAccess,
                    });
                }

                if (sharesToUpdate.Count > 0)
                    _shareRepo.UpdateRange(sharesToUpdate);
                if (sharesToDelete.Count > 0)
                    _shareRepo.DeleteRange(sharesToDelete);
                if (sharesToInsert.Count > 0)
                    _shareRepo.AddRange(sharesToInsert);
                // A directory then pushes the complete list, not just the changes, to all its
                // descendants as inherited rows. Those changes are only staged, and the
                // SaveChangesAsync below writes them together with this item's rows.
                if (isDirectory)
                {
                    await AddToAllSubItems(documentArchiveId, departmentValues, documentArchiveId);
                }
                await _shareRepo.SaveChangesAsync();
                await scope.CommitAsync();
                // Connected clients are told about the change only after the transaction has
                // committed.
                await this._documentArchiveClientNotifier.DocumentArchiveChanged(new DocumentArchiveChangedEvent()
                {
                    ActionType = ActionTypeEnum.Update,
                });
            }
            return new OperationResultContract(true, "");
        }

        /// <summary>
        /// Lists the direct files and directories of one directory (null means the root) that were
        /// created strictly after startDate and that the department can see. A null startDate or a
        /// null department turns off that filter.
        /// </summary>
        private async Task<List<DocumentArchiveShareContract>> ListAllDocumentArchiveIdInDirectoryWithAccessLevelInDepartment(
            Guid? directoryId,
            Guid? departmentId,
            DateTime? startDate)
        {
            var ids = new List<DocumentArchiveShareContract>();

            var directories = await _documentArchiveDirectoryService.ListDirectory(new DirectoryLocationContract { DirectoryPath = directoryId?.ToString() });

            foreach (var file in directories.Files)
            {
                if (startDate != null && file.DateCreated <= startDate)
                    continue;
                if (departmentId != null && await GetAccessLevel(file.FileId, departmentId.Value, false) == EShareAccessType.None)
                    continue;
                ids.Add(new DocumentArchiveShareContract
                {
                    Id = file.FileId,
                    IsDirectory = false,
                });
            }

            foreach (var directory in directories.Directories)
            {
                // new Guid throws a FormatException on a directory path that is not a Guid. Access
                // is checked through the file branch of GetAccessLevel, because false is passed.
                if (departmentId != null && await GetAccessLevel(new Guid(directory.DirectoryPath), departmentId.Value, false) == EShareAccessType.None)
                    continue;
                if (startDate != null && directory.DateCreated <= startDate)
                    continue;
                ids.Add(new DocumentArchiveShareContract
                {
                    Id = new Guid(directory.DirectoryPath),
                    IsDirectory = true,
                });
            }

            return ids;
        }

        /// <summary>
        /// Collects every file and directory below the given directory that the department cannot
        /// see. With a null department, it collects every item. It recurses only into directories
        /// that the department cannot see, so the contents of visible directories are never listed.
        /// </summary>
        private async Task<List<DocumentArchiveShareContract>> ListAllDocumentArchiveIdInDirectoryWithNoAccessLevelInDepartment(
            Guid? directoryId,
            Guid? departmentId)
        {
            var ids = new List<DocumentArchiveShareContract>();

            var directories = await _documentArchiveDirectoryService.ListDirectory(new DirectoryLocationContract { DirectoryPath = directoryId?.ToString() });

            foreach (var file in directories.Files)
            {
                if (departmentId != null && await GetAccessLevel(file.FileId, departmentId.Value, false) != EShareAccessType.None)
                    continue;
                ids.Add(new DocumentArchiveShareContract
                {
                    Id = file.FileId,
                    IsDirectory = false,
                });
            }

            foreach (var directory in directories.Directories)
            {
                // Directories here also go through the file branch of GetAccessLevel, because
                // false is passed.
                if (departmentId != null && await GetAccessLevel(new Guid(directory.DirectoryPath), departmentId.Value, false) != EShareAccessType.None)
                    continue;
                ids.Add(new DocumentArchiveShareContract
                {
                    Id = new Guid(directory.DirectoryPath),
                    IsDirectory = true,
                });
                // The recursion uses the same department, so the results come out depth-first,
                // each directory immediately followed by its own hidden contents.
                var subDirectoryIds = await ListAllDocumentArchiveIdInDirectoryWithNoAccessLevelInDepartment(new Guid(directory.DirectoryPath), departmentId);
                ids.AddRange(subDirectoryIds);
            }

            return ids;
        }

        /// <summary>
        /// Walks the directory tree under documentArchiveId depth-first. It stages inherited share
        /// rows on every file and subdirectory, with InheritedFrom set to the directory being
        /// edited. Nothing is saved here; the caller saves.
        /// </summary>
        private async Task AddToAllSubItems(
    Guid documentArchiveId,
    List<DocumentArchiveDepartmentShareValueContract> departmentValues,
    Guid inheritedFrom)
        {
            departmentValues = departmentValues
                .GroupBy(x => x.DepartmentStationId)
                .Select(g => g.First())
                .ToList();

            // The visited set makes sure each directory is expanded at most once, even if a
            // listing returns a path that has already been seen.
            var visited = new HashSet<Guid>();

            async Task InnerAdd(Guid dirId)
            {
                if (!visited.Add(dirId))
                    return;

                var directories = await _documentArchiveDirectoryService.ListDirectory(new DirectoryLocationContract
                {
                    DirectoryPath = dirId.ToString()
                });

                foreach (var file in directories.Files)
                {
                    await HandleShareAsync(dirId, file.FileId, false, departmentValues, inheritedFrom);
                }

                foreach (var directory in directories.Directories)
                {
                    // Subdirectories whose path is not a Guid are skipped together with everything
                    // beneath them.
                    if (!Guid.TryParse(directory.DirectoryPath, out var subDirId))
                        continue;

                    // The subdirectory's own rows are handled before its contents are walked, so
                    // parents are processed before their children.
                    await HandleShareAsync(dirId, subDirId, true, departmentValues, inheritedFrom);
                    await InnerAdd(subDirId);
                }
            }

            await InnerAdd(documentArchiveId);
        }

        /// <summary>
        /// Stages share changes for one item so that it matches the inherited list. An existing row
        /// for a listed department, whether explicit or inherited, is pointed at inheritedFrom and
        /// given the listed access flag. Rows for unlisted departments are deleted, and new rows
        /// are inserted for listed departments that have none. Nothing is saved here. For example,
        /// rows X (read) and W with list X full and Z read give: X becomes full, W is deleted, and
        /// a row for Z is added.
        /// </summary>
        private async Task HandleShareAsync(
    Guid documentArchiveId,
    Guid fileId,
    bool isDirectory,
    List<DocumentArchiveDepartmentShareValueContract> departmentValues,
    Guid inheritedFrom)
        {
            // merge duplicates by department
            departmentValues = departmentValues
                .GroupBy(x => x.DepartmentStationId)
                .Select(g => g.First())
                .ToList();

            var departments = departmentValues.ToDictionary(d => d.DepartmentStationId);

            var shares = await _shareRepo.GetMany(e => e.DocumentArchiveId == fileId).ToListAsync();
            // This is a subset of shares: the rows of this item that already came from the same
            // source.
            var inheritedSharesForThisItem = await _shareRepo
                .GetMany(e => e.DocumentArchiveId == fileId && e.InheritedFrom == inheritedFrom)
                .ToListAsync();

            var toUpdate = new List<DocumentArchiveShare>();
            var toDelete = new List<DocumentArchiveShare>();
            var toInsert = new List<DocumentArchiveShare>();

            foreach (var share in shares)
            {
                if (share.DepartmentStationId != null &&
                    departments.TryGetValue(share.DepartmentStationId.Value, out var dep))
                {
                    // Matched rows are re-pointed at the current source, so a later removal of
                    // that source's rows will include them.
                    share.InheritedFrom = inheritedFrom;
                    if (share.HasFullAccess != dep.HasFullAccess)
                        share.HasFullAccess = dep.HasFullAccess;

                    toUpdate.Add(share);
                    departments.Remove(share.DepartmentStationId.Value);
                }
                else
                {
                    // Any row for a department not in the list is dropped, along with the rows
                    // this item already inherited from the same source, except those kept for a
                    // listed department.
                    toDelete.Add(share);
                    toDelete.AddRange(inheritedSharesForThisItem);
                }
            }

            // Rows that were also picked for update are removed from the delete list, so that no
            // row is both updated and deleted, and the remainder is reduced to one entry per Id.
            toDelete = toDelete.Except(toUpdate).GroupBy(s => s.Id).Select(g => g.First()).ToList();

            foreach (var kvp in departments)
            {
                toInsert.Add(new DocumentArchiveShare
                {
                    DocumentArchiveId = fileId,
                    InheritedFrom = inheritedFrom,
                    DepartmentStationId = kvp.Key,
                    IsDirectory = isDirectory,
                    HasFullAccess = kvp.Value.HasFullAccess,
                });
            }

            if (toUpdate.Count > 0) _shareRepo.UpdateRange(toUpdate);
            if (toDelete.Count > 0) _shareRepo.DeleteRange(toDelete);
            if (toInsert.Count > 0) _shareRepo.AddRange(toInsert);
        }

        /// <summary>
        /// Given the departments allowed for this node, deletes every file and directory that has
        /// any share row for a department outside that list, even if it is also shared with an
        /// allowed department. A null contract or an empty list does nothing.
        /// </summary>
        public async Task RefreshDocumentArchiveSettings(SynchronizationSetClientMissionAccessContract contract)
        {
            if (contract?.DepartmentStationsIds != null && contract.DepartmentStationsIds.Count > 0)
            {
                var allowedDepartmentIds = contract.DepartmentStationsIds.Distinct().ToList();
                var items = await _shareRepo.GetMany(s => s.DepartmentStationId != null &&
                        !allowedDepartmentIds.Contains(s.DepartmentStationId.Value))
                    .Select(s => new { s.DocumentArchiveId, s.IsDirectory })
                    .Distinct()
                    .ToListAsync();

                // At most four deletions run at a time. The release in finally frees a slot even
                // when a delete throws, and Task.WhenAll then passes the exception on.
                using var semaphore = new SemaphoreSlim(4);

                var tasks = items.Select(async item =>
                {
                    await semaphore.WaitAsync();
                    try
                    {
                        if (!item.IsDirectory)
                        {
                            await _documentArchiveFileService.DeleteFile(new FileLocationContract { FileId = item.DocumentArchiveId });
                        }
                        else
                        {
                            await _documentArchiveDirectoryService.DeleteDirectory(new DirectoryLocationContract
                            {
                                DirectoryPath = item.DocumentArchiveId.ToString(),
                                ShowForMap = false
                            });
                        }
                    }
                    finally
                    {
                        semaphore.Release();
                    }
                });

                await Task.WhenAll(tasks);
            }
        }

        /// <summary>
        /// Creates the directory. It then copies the parent directory's shares onto it as inherited
        /// rows, reads back its share form, and runs Update with those values and an empty
        /// publisher. That Update call checks access, saves the staged rows and sends the new
        /// directory through synchronization. The result of Update is not inspected before the
        /// created directory is returned.
        /// </summary>
        public async Task<DirectoryOperationResultContract> CreateDirectory(CreateDirectoryContract contract)
        {
            var dir = await _documentArchiveDirectoryService.CreateDirectory(contract, false);
            await InheritShareSettings(new Guid(dir.CreatedDirectoryPath), true);
            var shareForm = await GetShareForm(new Guid(dir.CreatedDirectoryPath), true);
            await Update(new DocumentArchiveShareFormInputContract() {
                ObjectIds = new List<DocumentArchiveShareContract>() {
                    new DocumentArchiveShareContract() {
                        Id = new Guid(dir.CreatedDirectoryPath),
                        IsDirectory = true,
                    }
                },
                DepartmentValues = shareForm.DepartmentValues }, string.Empty);
            return dir;
        }

        /// <summary>
        /// Requires Full access on the directory, whose path must be a Guid, and throws
        /// UnauthorizedAccessException otherwise. The rename event is published only after the
        /// rename has succeeded.
        /// </summary>
        public async Task<DirectoryOperationResultContract> RenameDirectory(RenameDirectoryContract contract)
        {
            var access = await GetAccessLevel(new Guid(contract.DirectoryPath), true);
            if (access != EShareAccessType.Full) throw new UnauthorizedAccessException();
            var res = await _documentArchiveDirectoryService.RenameDirectory(contract);
            await PublishRenameDocumentArchiveEvent(new Guid(contract.DirectoryPath), contract.NewName, isDirectory: true);
            return res;
        }

        /// <summary>
        /// A directory that does not exist reports success without an access check. A delete event
        /// is published only when the delete call returns a non-empty list, and the same count
        /// decides Success.
        /// </summary>
        public async Task<OperationResultContract> DeleteDirectory(DirectoryLocationContract contract)
        {
            var exists = await _documentArchiveDirectoryService.IsDirectoryExists(new()
            {
                DirectoryPath = contract.DirectoryPath,
                ShowForMap = false,
            });
            if (!exists)
                return new OperationResultContract { Success = true };
            var access = await GetAccessLevel(new Guid(contract.DirectoryPath), true);
            if (access != EShareAccessType.Full) throw new UnauthorizedAccessException();
            var res = await _documentArchiveDirectoryService.DeleteDirectory(contract);
            if (res.Count > 0)
            {
                await PublishDeleteDocumentArchiveEvent(new Guid(contract.DirectoryPath), isDirectory: true);
            }
            return new OperationResultContract { Success = res.Count > 0 };
        }

        /// <summary>
        /// All directories are checked before any is deleted, so one without Full access aborts the
        /// whole batch. If anything was deleted, a delete event is published for every requested
        /// directory.
        /// </summary>
        public async Task<OperationResultContract> DeleteDirectories(DeleteMultipleDirectoriesContract contract)
        {
            foreach (var location in contract.DirectoryLocations)
            {
                var access = await GetAccessLevel(new Guid(location.DirectoryPath), true);
                if (access != EShareAccessType.Full) throw new UnauthorizedAccessException();
            }
            var res = await _documentArchiveDirectoryService.DeleteDirectories(contract.DirectoryLocations);
            if (res.Count > 0)
            {
                foreach (var location in contract.DirectoryLocations)
                {
                    await PublishDeleteDocumentArchiveEvent(new Guid(location.DirectoryPath), isDirectory: true); 
                }
            }
            return new OperationResultContract { Success = res.Count > 0 };
        }

        /// <summary>
        /// Same sequence as CreateDirectory but for one uploaded file: upload, inherit the
        /// containing directory's shares, then push the form values through Update so that they are
        /// saved and synchronized.
        /// </summary>
        public async Task<SuccessfulFileOperationResultContract> UploadFile(UploadFileContract contract)
        {
            var file = await _documentArchiveFileService.UploadFile(contract, null);
            await InheritShareSettings(file.CreatedFileId,false);
            var shareForm = await GetShareForm(file.CreatedFileId, false);
            await Update(new DocumentArchiveShareFormInputContract()
            {
                ObjectIds = new List<DocumentArchiveShareContract>()
                {
                    new DocumentArchiveShareContract()
                    {
                        Id = file.CreatedFileId,
                        IsDirectory = false,
                    }
                },
                DepartmentValues = shareForm.DepartmentValues
            }, string.Empty);

            return file;
        }

        /// <summary>
        /// Copies the parent directory's share values onto a newly created item, with the parent as
        /// InheritedFrom. Items without a parent path, or whose parent path is not a Guid, get no
        /// inherited rows. Because the parent's form includes the parent's own inherited rows,
        /// shares from higher directories also flow down. The changes are staged for a later save.
        /// </summary>
        private async Task InheritShareSettings(Guid createdId, bool isDirectory)
        {
            if (!isDirectory)
            {
                var fileMeta = await _documentArchiveFileService.GetFileMetadata(new FileLocationDto(createdId));
                if (fileMeta == null || string.IsNullOrWhiteSpace(fileMeta.DirectoryPath))
                    return;

                Guid parentDirectoryId;
                if (!Guid.TryParse(fileMeta.DirectoryPath, out parentDirectoryId))
                    return;

                // Reading the parent's form can itself stage a main-department row for the parent,
                // as described at GetShareForm.
                var parentShareForm = await GetShareForm(parentDirectoryId, true);

                await HandleShareAsync(parentDirectoryId, createdId, false, parentShareForm.DepartmentValues.ToList(), parentDirectoryId);
            }
            else
            {
                var dirMeta = await _documentArchiveDirectoryService.ListDirectory(new DirectoryLocationContract() { DirectoryPath = createdId.ToString() });
                if (dirMeta == null || string.IsNullOrWhiteSpace(dirMeta.ParentDirectoryPath))
                    return;

                Guid parentDirectoryId;
                if (!Guid.TryParse(dirMeta.ParentDirectoryPath, out parentDirectoryId))
                    return;

                var parentShareForm = await GetShareForm(parentDirectoryId, true);

                await HandleShareAsync(parentDirectoryId, createdId, true, parentShareForm.DepartmentValues.ToList(), parentDirectoryId);
            }
        }

        /// <summary>
        /// Only successful uploads go through share inheritance and synchronization. Each one runs
        /// its own Update, with its own transaction and its own events.
        /// </summary>
        public async Task<UploadMultipleFilesResultContract> UploadFiles(UploadMultipleFilesContract contract)
        {
            var res = await _documentArchiveFileService.UploadMultipleFiles(contract);
            foreach (var file in res.SuccessfulUploads)
            {
                await InheritShareSettings(file.CreatedFileId, false);
                var shareForm = await GetShareForm(file.CreatedFileId, false);
                await Update(new DocumentArchiveShareFormInputContract()
                {
                    ObjectIds = new List<DocumentArchiveShareContract>()
                    {
                    new DocumentArchiveShareContract()
                    {
                        Id = file.CreatedFileId,
                        IsDirectory = false,
                    }
                    },
                    DepartmentValues = shareForm.DepartmentValues
                }, string.Empty);
            }
            return res;
        }

        /// <summary>
        /// Requires Full access on the file before renaming, and publishes a rename event
        /// afterwards.
        /// </summary>
        public async Task<SuccessfulFileOperationResultContract> RenameFile(RenameFileContract contract)
        {
            if (contract.FileId != null && await GetAccessLevel((Guid)contract.FileId, false) != EShareAccessType.Full) throw new UnauthorizedAccessException();
            var res = await _documentArchiveFileService.RenameFile(contract);
            await PublishRenameDocumentArchiveEvent(contract.FileId, contract.NewName, false);
            return res;
        }

        /// <summary>
        /// A request without a file id, or for a file with no metadata, returns a default result
        /// without deleting anything. Access is checked only after the file has been found to
        /// exist, and a delete event is published only if the service reports success.
        /// </summary>
        public async Task<OperationResultContract> DeleteFile(FileLocationContract contract)
        {
            if (contract.FileId != null)
            {
                var file = await _documentArchiveFileService.GetFileMetadata(new FileLocationDto((Guid)contract.FileId));
                if (file == null)
                    return new OperationResultContract();
                if (contract.FileId != null && await GetAccessLevel((Guid)contract.FileId, false) != EShareAccessType.Full) throw new UnauthorizedAccessException();
                var res = await _documentArchiveFileService.DeleteFile(contract);
                if (res.Success)
                    await PublishDeleteDocumentArchiveEvent(contract.FileId);

            }
            return new OperationResultContract() { };
        }

        /// <summary>
        /// Every file is checked before any is deleted. If the batch delete fails, its result is
        /// returned and no events are published.
        /// </summary>
        public async Task<OperationResultContract> DeleteFiles(DeleteMultipleFilesContract contract)
        {
            foreach (var location in contract.FileLocations)
            {
                if (location.FileId != null && await GetAccessLevel((Guid)location.FileId, false) != EShareAccessType.Full)
                    throw new UnauthorizedAccessException();
            }
            var res = await _documentArchiveFileService.DeleteFiles(contract.FileLocations);
            if (!res.Success) return res;
            foreach (var location in contract.FileLocations)
            {
                await PublishDeleteDocumentArchiveEvent(location.FileId);
            }
            return res;
        }

        /// <summary>
        /// The rename event goes to every client when this node is the master. On the master,
        /// skipSynchronizationHandlerScope is passed as true.
        /// </summary>
        private async Task PublishRenameDocumentArchiveEvent(Guid? locationFileId, string newName, bool isDirectory)
        {
            if (locationFileId == null) return;
            var contract = new DocumentArchiveOperationContract()
            {
                Contract = new DocumantArchiveBaseSendReceiveContract()
                {
                    IsDirectory = isDirectory,
                    Id = locationFileId.Value,
                    Name = newName,
                },
                SenderReceiverType = DocumentArchiveSenderReceiverType.General
            };

            await PublishDocumentArchiveEvent(contract, locationFileId, SynchronizationEventType.DocumentArchive_Rename, _synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master);
        }

        /// <summary>
        /// Without a header list, a master sends the delete to every client. Update passes only the
        /// clients that lost access.
        /// </summary>
        private async Task PublishDeleteDocumentArchiveEvent(Guid? locationFileId, bool isDirectory = false, List<string>? header = null)
        {
            if (locationFileId == null) return;
            var contract = new DocumentArchiveOperationContract()
            {
                Contract = new DocumantArchiveBaseSendReceiveContract()
                {
                    IsDirectory = isDirectory,
                    Id = locationFileId.Value
                },
                SenderReceiverType = DocumentArchiveSenderReceiverType.General
            };

            await PublishDocumentArchiveEvent(contract, locationFileId, SynchronizationEventType.DocumentArchive_Delete, _synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master, null, header);
        }

        /// <summary>
        /// Moves each listed item to a new main department, checking Full access per item unless
        /// fromEvent is set. The first denied item ends the loop, and items changed before it stay
        /// changed, because there is no transaction here. The new main department gains Full access
        /// through GetAccessLevel.
        /// </summary>
        public async Task<OperationResultContract> ChangeMainDepartment(DocumentArchiveChangeDepartmentContract changeContract, bool fromEvent = false)
        {
            
            foreach (var item in changeContract.Ids)
            {
                var access = await GetAccessLevel(item.Id, item.IsDirectory);
                if (access != EShareAccessType.Full && !fromEvent)
                {
                    return new OperationResultContract(false, "Access denied");
                }
                if (item.IsDirectory)
                    await this._documentArchiveDirectoryService.ChangeDirectoryMainDepartmentId(new ChangeDepartmentDirectoryContract()
                    {
                        DirectoryPath = item.Id.ToString(),
                        MainDepartmentId = changeContract.NewDepartmentStationId,
                    });
                else
                    await this._documentArchiveFileService.ChangeFileMainDepartmentId(new ChangeDepartmentFileContract()
                    {
                        FileId = item.Id,
                        MainDepartmentId = changeContract.NewDepartmentStationId,
                    });
            }
            return new OperationResultContract(true, "");
        }
    }
}
