/*
 * Wraps document-archive directory operations for callers that work with contracts. Each method
 * checks its input, gets an archive object from the injected factory, calls the matching archive
 * method, and maps the result back to a contract. Creating, deleting, renaming and changing the
 * department of a directory each send a DocumentArchiveChanged event after the archive call
 * succeeds. The delete paths also remove share and processing-queue rows that point at the
 * returned ids. The root listing adds entries for active missions that have no directory yet.
 */
#nullable enable
using Common.Enums.EntityEnums;
using DocumentArchive.Abstractions.Dtos;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainModel.Security;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Directories;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Notifiers;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.DocumentArchive
{
    internal class DocumentArchiveDirectoryService : IDocumentArchiveDirectoryService
    {
        /// <summary>
        /// Source of the archive object; each public method asks it for a fresh instance instead of
        /// keeping one in a field.
        /// </summary>
        private readonly IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchive;
        /// <summary>
        /// Cleaned up after deletes: rows whose DocumentArchiveId is among the ids returned by the
        /// archive are removed.
        /// </summary>
        private readonly IRepository<DocumentArchiveShare> shareRepo;
        /// <summary>
        /// Cleaned up the same way as shares, so queued processing does not outlive the deleted
        /// entries.
        /// </summary>
        private readonly IRepository<DocumentArchiveProcessingQueue> processQueueRepo;
        private readonly IDocumentArchiveClientNotifier documentArchiveClientNotifier;
        /// <summary>
        /// Used only by CreateDirectory, to supply the department when the contract carries none.
        /// </summary>
        private readonly ISecurityContextProvider securityContextProvider;
        /// <summary>
        /// Read when listing the root, to add mission entries, and when naming the top entry of a
        /// mission directory.
        /// </summary>
        private readonly IRepository<Mission> missionRepository;

        public DocumentArchiveDirectoryService(
            IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchive,
            IRepository<DocumentArchiveShare> shareRepo,
            IRepository<DocumentArchiveProcessingQueue> processQueueRepo,
            IDocumentArchiveClientNotifier documentArchiveClientNotifier,
            ISecurityContextProvider securityContextProvider,
            IRepository<Mission> missionRepository)
        {
            this.fileCategoryDocumentArchive = fileCategoryDocumentArchive;
            this.shareRepo = shareRepo;
            this.processQueueRepo = processQueueRepo;
            this.documentArchiveClientNotifier = documentArchiveClientNotifier;
            this.securityContextProvider = securityContextProvider;
            this.missionRepository = missionRepository;
        }

        /// <summary>
        /// ignoreParentIfNotExists is passed through unchanged; the archive decides what a missing
        /// parent means.
        /// </summary>
        public async Task<DirectoryOperationResultContract> CreateDirectory(CreateDirectoryContract contract, bool ignoreParentIfNotExists)
        {
            if (contract == null)
                throw new ArgumentNullException(nameof(contract));

            // UseOnMap is only accepted on top-level folders, so a contract with UseOnMap true and
            // any parent path fails before the archive is touched.
            if (contract.UseOnMap && contract.ParentDirectoryPath != null)
                throw new InvalidOperationException("Cannot mark folder as UseOnMap when ParentDirectoryPath exists");

            // An explicit MainDepartmentId wins; otherwise the caller's DepartmentStationId from
            // the security context is used.
            var depid = contract.MainDepartmentId ?? securityContextProvider.Get().DepartmentStationId;

            var documentArchive = await fileCategoryDocumentArchive.Create(FileCategoryEnum.DocumentArchive);

            var result = await documentArchive.CreateDirectory(contract.ParentDirectoryPath, contract.DirectoryName,
                contract.UseOnMap, contract.DirectoryPath, ignoreParentIfNotExists, depid);

            // Sent only after the archive call returns; if creation throws, clients are not
            // notified.
            await documentArchiveClientNotifier.DocumentArchiveChanged(new DocumentArchiveChangedEvent { ActionType = ActionTypeEnum.Add });

            return new DirectoryOperationResultContract()
            {
                CreatedDirectoryPath = result.DirectoryPath,
                Name = result.Name,
                ParentDirectoryPath = result.ParentDirectoryPath
            };
        }

        /// <summary>
        /// Returns the ids the archive reports as removed; a null DirectoryPath returns an empty
        /// list without calling the archive or notifying.
        /// </summary>
        public async Task<List<Guid>> DeleteDirectory(DirectoryLocationContract contract)
        {
            if (contract == null)
                throw new ArgumentNullException(nameof(contract));

            if (contract.DirectoryPath == null)
                return new List<Guid>();

            var documentArchive = await fileCategoryDocumentArchive.Create(FileCategoryEnum.DocumentArchive);

            var result = await documentArchive.DeleteDirectory(contract.DirectoryPath);

            // Clients are notified before the share and queue rows are removed, so a failure in
            // that cleanup still leaves the event sent.
            await documentArchiveClientNotifier.DocumentArchiveChanged(new DocumentArchiveChangedEvent { ActionType = ActionTypeEnum.Delete });

            // The Contains filter matches no rows when result is empty, and DeleteRangeAsync is
            // then skipped.
            var shares = await this.shareRepo.GetMany(s => result.Contains(s.DocumentArchiveId)).ToListAsync();
            if (shares.Any())
                await this.shareRepo.DeleteRangeAsync(shares);

            var process = await this.processQueueRepo.GetMany(s => result.Contains(s.DocumentArchiveId)).ToListAsync();
            if (process.Any())
                await this.processQueueRepo.DeleteRangeAsync(process);

            return result;
        }

        /// <summary>
        /// A single null DirectoryPath anywhere in the batch makes the whole call a no-op returning
        /// an empty list. An empty batch passes that check and is sent on as an empty array.
        /// </summary>
        public async Task<List<Guid>> DeleteDirectories(IEnumerable<DirectoryLocationContract> contract)
        {
            if (contract == null)
                throw new ArgumentNullException(nameof(contract));

            if (contract.Any(d => d.DirectoryPath == null))
                return new List<Guid>();

            // Materialised once so the paths are evaluated a single time before the archive call.
            var directories = contract.Select(f => f.DirectoryPath).ToArray();

            var documentArchive = await fileCategoryDocumentArchive.Create(FileCategoryEnum.DocumentArchive);

            var result = await documentArchive.DeleteDirectories(directories);

            await documentArchiveClientNotifier.DocumentArchiveChanged(new DocumentArchiveChangedEvent { ActionType = ActionTypeEnum.Delete });

            var shares = await this.shareRepo.GetMany(s => result.Contains(s.DocumentArchiveId)).ToListAsync();
            if (shares.Any())
                await this.shareRepo.DeleteRangeAsync(shares);

            var process = await this.processQueueRepo.GetMany(s => result.Contains(s.DocumentArchiveId)).ToListAsync();
            if (process.Any())
                await this.processQueueRepo.DeleteRangeAsync(process);

            return result;
        }

        /// <summary>
        /// Read-only, so no change event is sent; the true argument is passed to the archive as
        /// given.
        /// </summary>
        public async Task<DownloadResultContract> DownloadDirectory(DirectoryLocationContract contract)
        {
            if (contract == null)
                throw new ArgumentNullException(nameof(contract));

            var documentArchive = await fileCategoryDocumentArchive.Create(FileCategoryEnum.DocumentArchive);

            var data = await documentArchive.GetFilesFromDirectory(contract.DirectoryPath, true);

            return new DownloadResultContract()
            {
                Content = data.Content,
                MimeType = data.MimeType,
                Name = data.Name,
                SizeBytes = data.SizeBytes
            };
        }

        /// <summary>
        /// Sends an Update event after the archive applies the new department.
        /// </summary>
        public async Task ChangeDirectoryMainDepartmentId(ChangeDepartmentDirectoryContract contract)
        {
            if (contract == null)
                throw new ArgumentNullException(nameof(contract));

            var documentArchive = await fileCategoryDocumentArchive.Create(FileCategoryEnum.DocumentArchive);

            await documentArchive.ChangeDirectoryMainDepartmentId(contract.MainDepartmentId, contract.DirectoryPath);

            await documentArchiveClientNotifier.DocumentArchiveChanged(new DocumentArchiveChangedEvent { ActionType = ActionTypeEnum.Update });
        }

        /// <summary>
        /// Returns whatever the archive reports for the path; null is a possible result.
        /// </summary>
        public async Task<Guid?> GetDirectoryMainDepartmentId(DirectoryLocationContract contract)
        {
            if (contract == null)
                throw new ArgumentNullException(nameof(contract));

            var documentArchive = await fileCategoryDocumentArchive.Create(FileCategoryEnum.DocumentArchive);

            return await documentArchive.GetDirectoryMainDepartmentId(contract.DirectoryPath);
        }

        public async Task<bool> IsMissionDirectory(DirectoryLocationContract contract)
        {
            if (contract == null)
                throw new ArgumentNullException(nameof(contract));

            var documentArchive = await fileCategoryDocumentArchive.Create(FileCategoryEnum.DocumentArchive);

            return await documentArchive.IsMissionDirectory(contract.DirectoryPath);
        }

        /// <summary>
        /// Unlike its sibling methods, a null contract returns false here instead of throwing.
        /// </summary>
        public async Task<bool> IsDirectoryExists(DirectoryLocationContract contract)
        {
            if (contract == null)
                return false;

            var documentArchive = await fileCategoryDocumentArchive.Create(FileCategoryEnum.DocumentArchive);

            return await documentArchive.IsDirectoryExists(contract.DirectoryPath);
        }

        /// <summary>
        /// A null DirectoryPath lists the root and merges in mission entries; any other path lists
        /// only what the archive holds there.
        /// </summary>
        public async Task<GetDirectoryResultContract> ListDirectory(DirectoryLocationContract contract)
        {
            if (contract == null)
                throw new ArgumentNullException(nameof(contract));

            var documentArchive = await fileCategoryDocumentArchive.Create(FileCategoryEnum.DocumentArchive);

            DirectoryMetadataDto directory;
            List<GetDirectoryMetadataResultContract> directories;

            if (contract.DirectoryPath == null)
            {
                directory = await documentArchive.ListRootDirectory(contract.ShowForMap);

                directories = directory.Directories.Select(d => new GetDirectoryMetadataResultContract(d)).ToList();

                // add missions
                var missions = await missionRepository.GetMany(m =>
                        m.DeleteDate == null &&
                        m.IsElsBeingDeleted == false &&
                        MissionStateEnumHelper.ActiveMissionStates.Contains(m.MissionState) &&
                        m.MissionType != MissionTypeEnum.Training &&
                        m.MissionType != MissionTypeEnum.Import)
                    .ToListAsync();

                // A mission is added only if no listed root directory has a DirectoryPath equal to
                // its Id's default ToString. For example, if mission A already has a directory at
                // that path, only the others get synthetic entries. The comparison is plain string
                // equality.
                missions.ForEach(mission =>
                {
                    // Scans every root directory for each mission, so cost grows with missions
                    // times directories.
                    var directoryExist = directory.Directories.Any(d => d.DirectoryPath == mission.Id.ToString());
                    
                    if (!directoryExist)
                    { 
                        var missionDirectory = GetDirectoryContractForMission(mission);
                        directories.Add(missionDirectory);
                    }
                });
            }
            else
            {
                // No mission entries are added below the root.
                directory = await documentArchive.ListDirectory(contract.DirectoryPath, contract.ShowForMap);

                directories = directory.Directories.Select(d => new GetDirectoryMetadataResultContract(d)).ToList();
            }

            // Files is a deferred Select, so the file contracts are built when the caller
            // enumerates them.
            return new GetDirectoryResultContract()
            {
                DirectoryName = directory.DirectoryName,
                ParentDirectoryPath = directory.ParentDirectoryPath,
                MainDepartmentId = directory.MainDepartmentId,
                DirectoryPath = directory.DirectoryPath,
                UseOnMap = directory.UseOnMap,
                DateCreated = directory.DateCreated,
                DateModified = directory.DateModified,
                Files = directory.Files.Select(f => new GetFileMetadataResultContract(f)),
                Directories = directories
            };
        }

        /// <summary>
        /// Unlike CreateDirectory, the UseOnMap flag is passed on without checking the directory's
        /// parent.
        /// </summary>
        public async Task<DirectoryOperationResultContract> RenameDirectory(RenameDirectoryContract contract)
        {
            if (contract == null)
                throw new ArgumentNullException(nameof(contract));

            var documentArchive = await fileCategoryDocumentArchive.Create(FileCategoryEnum.DocumentArchive);

            var result = await documentArchive.RenameDirectory(contract.NewName, contract.DirectoryPath, contract.UseOnMap);

            await documentArchiveClientNotifier.DocumentArchiveChanged(new DocumentArchiveChangedEvent { ActionType = ActionTypeEnum.Update });

            return new DirectoryOperationResultContract()
            {
                CreatedDirectoryPath = result.DirectoryPath,
                Name = result.Name,
                ParentDirectoryPath = result.ParentDirectoryPath
            };
        }

        /// <summary>
        /// Uses the factory's mission-specific archive. There is no null check, so a null contract
        /// throws when MissionId is read.
        /// </summary>
        public async Task<GetDirectoryResultContract> ListMissionDirectory(MissionDirectoryContract contract)
        {
            var documentArchive = await fileCategoryDocumentArchive.CreateForMission();

            var directory = await documentArchive.ListMissionDirectory(contract.MissionId, contract.MapContentType);

            GetDirectoryMetadataResultContract missionDirectory;
            if (contract.DirectoryPath == null)
            {
                // For the mission root, the top entry is built from the mission row, with the
                // archive's directory name used when it is not empty.
                var mission = await missionRepository.GetSingleAsync(m => m.Id == contract.MissionId);
                missionDirectory = GetDirectoryContractForMission(mission, directory.DirectoryName);
            }
            else
                missionDirectory = new GetDirectoryMetadataResultContract(directory);

            var directories = new List<GetDirectoryMetadataResultContract>();

            // In the root branch the name is never null: it is either the non-empty archive name
            // or an interpolated string. So this check only drops entries in the sub-path branch,
            // where the archive directory has no name.
            if (missionDirectory.DirectoryName != null)
                directories.Add(missionDirectory);

            return new GetDirectoryResultContract()
            {
                DirectoryName = directory.DirectoryName,
                DirectoryPath = directory.DirectoryPath,
                UseOnMap = directory.UseOnMap,
                Files = directory.Files.Select(f => new GetFileMetadataResultContract(f)),
                Directories = directories,
            };
        }

        /// <summary>
        /// Builds a listing entry for a mission without asking the archive. The path is the mission
        /// Id string and IsMissionDirectory is set; dates, files and department stay at their
        /// defaults.
        /// </summary>
        private GetDirectoryMetadataResultContract GetDirectoryContractForMission(Mission mission, string? directoryName = null, bool useOnMap = false)
        {
            var name = String.IsNullOrEmpty(directoryName) ? GetMissionDirectoryName(mission) : directoryName;

            var directory = new GetDirectoryMetadataResultContract()
            {
                DirectoryName = name,
                DirectoryPath = mission.Id.ToString(),
                IsMissionDirectory = true,
                UseOnMap = useOnMap
            };

            return directory;
        }

        /// <summary>
        /// Uses DispatchNumber if present, otherwise start year and YearId. For example, a null
        /// DispatchNumber, YearId 17, AlarmKeyword "FIRE" and empty AlarmDetail give "&lt;start
        /// year&gt;-17 - FIRE". A non-empty AlarmDetail is appended after one space.
        /// </summary>
        private string GetMissionDirectoryName(Mission mission)
        {
            return $"{mission.DispatchNumber ?? $"{mission.StartDate.Year}-{mission.YearId}"}" +
                   $" - {mission.AlarmKeyword}{(String.IsNullOrEmpty(mission.AlarmDetail) ? String.Empty : " " + mission.AlarmDetail)}";
        }
    }
}
