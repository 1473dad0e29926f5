/*
 * Keeps a directory-and-file archive as metadata nodes: directories are DirectoryNode records
 * linked by ParentDirectoryNodeId, and files are FileNode records holding their bytes in Content.
 * Most public operations first open a shared data scope built from the execution context, so
 * SetExecutionContext has to be called once before them, and then read or change nodes through the
 * two metadata services. Directory paths are turned into nullable ids by the path parser, where a
 * null id means the root. Listings, favourites and searches limit what they return using the
 * current department and the ids the share service allows. Deletions walk an in-memory copy of the
 * directory tree with a stack.
 */
using System.Linq.Expressions;
using Common;
using DocumentArchive.Abstractions;
using DocumentArchive.Abstractions.Dtos;
using DocumentArchive.Abstractions.Exceptions;
using DocumentArchive.Abstractions.Storage;
using DocumentArchive.Internals.Interfaces;
using DocumentArchive.Providers.HardDrive.Interfaces;
using DocumentArchive.Providers.HardDrive.Mappings;
using DocumentArchive.Providers.HardDrive.Models;
using DomainServices.Interfaces.DocumentArchive;

namespace DocumentArchive.Providers.HardDrive
{
    internal class HardDriveDocumentStorageProvider : IDocumentStorageProvider
    {
        /// <summary>
        /// Starts null and is assigned once by SetExecutionContext. Every CreateSharedScope call in
        /// this class passes the current value as it is.
        /// </summary>
        private HardDriveStoragePolicyExecutionContext executionContext;
        private readonly IExecutionContextDataContextScopeFactory executionContextDataContextScopeFactory;
        private readonly IDirectoryPathParser directoryPathParser;
        private readonly IHardDriveProviderDocumentNamingSubservice documentNamingSubservice;
        private readonly IHardDriveFileDownloadSubservice fileDownloadSubservice;
        /// <summary>
        /// Directory and file metadata come from two instances of the same generic service, one for
        /// each node type.
        /// </summary>
        private readonly IMetadataFileService<DirectoryNode> metadataDirectoryService;
        private readonly IMetadataFileService<FileNode> metadataFileService;
        /// <summary>
        /// Supplies the current department id and the set of node ids shared with it; both feed the
        /// visibility filters.
        /// </summary>
        private readonly IDocumentArchiveShareService documentArchiveShareService;
        
        /// <summary>
        /// Has a single slot and is taken only around the one assignment in SetExecutionContext.
        /// </summary>
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Only stores its dependencies. The execution context is set later through
        /// SetExecutionContext, not here.
        /// </summary>
        public HardDriveDocumentStorageProvider(
            IDocumentArchiveShareService documentArchiveShareService,
            IExecutionContextDataContextScopeFactory executionContextDataContextScopeFactory,
            IDirectoryPathParser directoryPathParser,
            IHardDriveProviderDocumentNamingSubservice documentNamingSubservice,
            IHardDriveFileDownloadSubservice fileDownloadSubservice,
            IMetadataFileService<DirectoryNode> metadataDirectoryService,
            IMetadataFileService<FileNode> metadataFileService
        )
        {
            this.documentArchiveShareService = documentArchiveShareService;
            this.executionContextDataContextScopeFactory = executionContextDataContextScopeFactory;
            this.directoryPathParser = directoryPathParser;
            this.documentNamingSubservice = documentNamingSubservice;
            this.fileDownloadSubservice = fileDownloadSubservice;
            this.metadataDirectoryService = metadataDirectoryService;
            this.metadataFileService = metadataFileService;
        }

        /// <summary>
        /// Loads the file by FileId, sets the flag and writes it back with Update, all inside one
        /// scope. An unknown id throws DocumentArchiveFileNotFoundException before anything
        /// changes.
        /// </summary>
        public async Task AddToFavourites(FileLocationDto fileLocation)
        {
            if (fileLocation == null)
            {
                throw new ArgumentNullException(nameof(fileLocation));
            }

            // The scope wraps both the lookup and the update so that both run against the data
            // context built from executionContext.
            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var file = this.metadataFileService.GetSingleById(fileLocation.FileId);
                if (file == null)
                {
                    throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);
                }

                file.IsFavourite = true;

                this.metadataFileService.Update(file);
            }
        }

        /// <summary>
        /// Passing null for newDepartmentId clears the file's department, and the file then counts
        /// as visible to every department in the filters below. DateModified is stamped with local
        /// time.
        /// </summary>
        public async Task ChangeFileMainDepartmentId(Guid? newDepartmentId, FileLocationDto fileLocation)
        {
            if (fileLocation == null)
            {
                throw new ArgumentNullException(nameof(fileLocation));
            }

            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var file = this.metadataFileService.GetSingleById(fileLocation.FileId);
                if (file == null)
                {
                    throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);
                }

                file.MainDepartmentId = newDepartmentId;
                file.DateModified = DateTime.Now;

                this.metadataFileService.Update(file);
            }
        }

        /// <summary>
        /// The path must name a real directory. A path that the parser maps to the root gives a
        /// null id, and calling .Value on it throws InvalidOperationException before any lookup.
        /// </summary>
        public async Task ChangeDirectoryMainDepartmentId(Guid? newDepartmentId, string directoryPath)
        {
            if (string.IsNullOrEmpty(directoryPath))
            {
                throw new ArgumentNullException(nameof(directoryPath));
            }

            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var directoryId = this.directoryPathParser.Parse(directoryPath);

                var directory = this.metadataDirectoryService.GetSingleById(directoryId!.Value);
                if (directory == null)
                {
                    throw new DocumentArchiveDirectoryNotFoundException(directoryPath);
                }

                directory.MainDepartmentId = newDepartmentId;

                this.metadataDirectoryService.Update(directory);
            }
        }

        /// <summary>
        /// Read-only counterpart of ChangeFileMainDepartmentId. It returns null when the file has
        /// no department and throws when the file is missing.
        /// </summary>
        public async Task<Guid?> GetFileMainDepartmentId(FileLocationDto fileLocation)
        {
            if (fileLocation == null)
            {
                throw new ArgumentNullException(nameof(fileLocation));
            }

            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var file = this.metadataFileService.GetSingleById(fileLocation.FileId);
                if (file == null)
                {
                    throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);
                }

                return file.MainDepartmentId;
            }
        }
        
        /// <summary>
        /// Same lookup as ChangeDirectoryMainDepartmentId, and the same root-path rule holds: a
        /// null parsed id makes .Value throw.
        /// </summary>
        public async Task<Guid?> GetDirectoryMainDepartmentId(string directoryPath)
        {
            if (string.IsNullOrEmpty(directoryPath))
            {
                throw new ArgumentNullException(nameof(directoryPath));
            }

            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var directoryId = this.directoryPathParser.Parse(directoryPath);

                var directory = this.metadataDirectoryService.GetSingleById(directoryId!.Value);
                if (directory == null)
                {
                    throw new DocumentArchiveDirectoryNotFoundException(directoryPath);
                }

                return directory.MainDepartmentId;
            }
        }
        
        /// <summary>
        /// Creates a directory under a parent and returns its id, name and parent as strings. If
        /// path already names an existing directory, nothing is created and that id is returned
        /// together with the requested name. A parent that does not exist either throws or, when
        /// ignoreParentIfNotExists is true, is dropped so the new directory lands at the root. The
        /// stored name is sanitized and then made unique among its siblings.
        /// </summary>
        public async Task<DirectoryOperationResultDto> CreateDirectory(
            string parentDirectoryPath,
            string name,
            bool useOnMap,
            string path,
            bool ignoreParentIfNotExists,
            Guid? mainDepartmentId
        )
        {
            var parentDirectoryId = this.directoryPathParser.Parse(parentDirectoryPath);
            // path is an optional id requested for the new directory. It is handed to Add below,
            // and a null value lets Add choose the id.
            var pathId = this.directoryPathParser.Parse(path);

            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                // Makes a repeated create with the same path id return the existing entry. The
                // Name in this result is the requested name, not the stored one.
                if (pathId.HasValue && this.metadataDirectoryService.Exists(pathId.Value))
                {
                    return new DirectoryOperationResultDto
                    {
                        DirectoryPath = pathId.ToString(),
                        Name = name,
                        ParentDirectoryPath = parentDirectoryId.HasValue ? parentDirectoryId.Value.ToString() : null
                    };
                }

                // exists is also false when there is no parent, so the next two checks only apply
                // when a parent id was given.
                var exists = parentDirectoryId.HasValue && this.metadataDirectoryService.Exists(parentDirectoryId.Value);

                // Example: parent path parses to id P, P is not stored and the flag is true.
                // parentDirectoryId becomes null, the directory is created at the root and
                // ParentDirectoryPath in the result is null.
                if (parentDirectoryId.HasValue && !exists && ignoreParentIfNotExists)
                    parentDirectoryId = null;

                if (parentDirectoryId.HasValue && !exists)
                {
                    throw new DocumentArchiveDirectoryNotFoundException(parentDirectoryId.ToString());
                }

                var sanitizedName = PathSanitizer.SanitizePath(name, '_');

                // Null is passed as the directory to exclude because there is no existing node
                // yet. RenameDirectory passes its own id here instead.
                var directoryName = await this.documentNamingSubservice.GetDirectoryNameAfterDuplicateCheck(parentDirectoryId, null, sanitizedName);
                var directory = new DirectoryNode
                {
                    Name = directoryName,
                    ParentDirectoryNodeId = parentDirectoryId,
                    UseOnMap = useOnMap,
                    MainDepartmentId = mainDepartmentId
                };

                // Add returns the id actually stored, which is pathId when one was given.
                var newDirectoryId = await this.metadataDirectoryService.Add(directory, pathId);

                return new DirectoryOperationResultDto
                {
                    DirectoryPath = newDirectoryId.ToString(),
                    Name = directory.Name,
                    ParentDirectoryPath = directory.ParentDirectoryNodeId.HasValue ? directory.ParentDirectoryNodeId.Value.ToString() : null
                };
            }
        }

        /// <summary>
        /// Deletes each given directory subtree, then revisits the distinct surviving parents. Each
        /// such parent, and every directory below it that holds neither files nor a kept
        /// subdirectory, is also deleted and added to the result. Passing the root path throws
        /// before anything is deleted for that entry. Entries earlier in the array have already
        /// been processed by then.
        /// </summary>
        public async Task<List<Guid>> DeleteDirectories(params string[] directoryPaths)
        {
            // Collects the parent id of every directory removed for each entry. Null parents of
            // root-level directories are collected too and filtered out before the cleanup pass.
            List<Guid?>? parents  = [];

            List<Guid>? responseIds = [];

            List<DirectoryNode> allDirectories;
            
            using (await executionContextDataContextScopeFactory.CreateSharedScope(executionContext))
            {
                // All directories are loaded once, with their Subdirectories and
                // ParentDirectoryNode included by name. Both walks below navigate and change these
                // in-memory objects instead of querying again.
                allDirectories = metadataDirectoryService.GetAll([nameof(DirectoryNode.Subdirectories), nameof(DirectoryNode.ParentDirectoryNode)]).ToList();

                foreach (var directoryPath in directoryPaths)
                {
                    var directoryId = directoryPathParser.Parse(directoryPath);

                    if (!directoryId.HasValue)
                    {
                        throw new DocumentArchiveException("Cannot remove root directory.");
                    }

                    // Returns the ids of the removed directories and also the ids of the files
                    // that sat in them.
                    var allDirs = DeleteSingleDirectory(directoryId.Value, allDirectories);
                    
                    // allDirectories still contains the removed nodes, so this picks the parent of
                    // every removed directory, inner ones included. The Where keeps only directory
                    // ids, which drops the file ids in allDirs.
                    parents.AddRange(allDirectories.Where(d => allDirs.Contains(d.Id)).Select(d => d.ParentDirectoryNodeId).ToList());
                    
                    // The response therefore mixes directory ids and file ids.
                    responseIds.AddRange(allDirs);
                }

                // Distinct makes each surviving parent be visited only once, even when several
                // removed directories shared it.
                foreach (var parent in parents.Where(p => p.HasValue).Distinct())
                {
                    // Parents that were themselves removed, for example inner directories or an
                    // earlier entry's subtree, no longer exist and are skipped.
                    if (!metadataDirectoryService.Exists(parent!.Value))
                        continue;
            
                    // The walk seeds the stack with the parent node itself, found by id in the
                    // loaded list.
                    var checkPathStack = new Stack<DirectoryNode>();
                    var directories = allDirectories.Where(d => d.Id == parent!.Value).ToList();
                    foreach (var directory in directories)
                        checkPathStack.Push(allDirectories.Where(d => d.Id == parent!.Value).Single());
                    // Post-order walk: a node is pushed again until its in-memory Subdirectories
                    // is empty, and each handled child is detached below. Example: parent A has
                    // empty child B and child C holding a file. C is popped, detached and kept; B
                    // is popped, detached, reported and deleted. A is then popped but kept,
                    // because C still exists in the store under it.
                    while (checkPathStack.Count > 0)
                    {
                        // Peek instead of Pop leaves the node on the stack, so it is looked at
                        // again after its children are processed.
                        var currentNode = checkPathStack.Peek();
                        if (currentNode.Subdirectories.Any())
                        {
                            foreach (var directory in currentNode.Subdirectories)
                            {
                                checkPathStack.Push(directory);
                            }
                        }
                        else
                        {
                            checkPathStack.Pop();
                            if (currentNode.ParentDirectoryNodeId.HasValue)
                            {
                                // Detaching from the loaded parent empties that parent's list step
                                // by step, which lets the walk end.
                                currentNode.ParentDirectoryNode.Subdirectories.Remove(currentNode);
                            }

                            // A directory that still holds files, or a kept subdirectory, is kept and not
                            // reported. It is still detached from its parent's in-memory Subdirectories
                            // above, so the walk can climb past it.
                            if (metadataFileService.GetMany(f => f.ParentDirectoryNodeId == currentNode.Id).Any()
                                || metadataDirectoryService.GetMany(d => d.ParentDirectoryNodeId == currentNode.Id).Any())
                                continue;

                            // A directory is reported only when the store shows neither files nor
                            // subdirectories under it.
                            responseIds.Add(currentNode.Id);
                        
                            metadataDirectoryService.Delete(currentNode);
                        }
                    }
                }
            }
            
            return responseIds;
        }

        /// <summary>
        /// Deletes one subtree without the parent cleanup done by DeleteDirectories. The root is
        /// rejected before a scope opens, and the result holds the same mix of directory and file
        /// ids as DeleteSingleDirectory returns.
        /// </summary>
        public async Task<List<Guid>> DeleteDirectory(string directoryPath)
        {
            var directoryId = this.directoryPathParser.Parse(directoryPath);
            if (!directoryId.HasValue)
            {
                throw new DocumentArchiveException("Cannot remove root directory.");
            }

            List<Guid> res;
            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var allDirectories = this.metadataDirectoryService
                                         .GetAll([nameof(DirectoryNode.Subdirectories), nameof(DirectoryNode.ParentDirectoryNode)])
                                         .ToList();
                res = this.DeleteSingleDirectory(directoryId.Value, allDirectories);
            }

            return res;
        }

        /// <summary>
        /// Removes a single file node. An unknown id throws instead of being ignored.
        /// </summary>
        public async Task DeleteFile(FileLocationDto fileLocation)
        {
            if (fileLocation == null)
            {
                throw new ArgumentNullException(nameof(fileLocation));
            }

            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var file = this.metadataFileService.GetSingleById(fileLocation.FileId);
                if (file == null)
                {
                    throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);
                }

                this.metadataFileService.Delete(file);
            }
        }

        /// <summary>
        /// Ids with no matching file drop out of the GetMany result, so unknown ids are ignored
        /// silently. An empty array leads to DeleteRange on an empty list.
        /// </summary>
        public async Task DeleteFiles(params FileLocationDto[] fileLocations)
        {
            if (fileLocations == null)
            {
                throw new ArgumentNullException(nameof(fileLocations));
            }

            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var fileIds = fileLocations.Select(f => f.FileId)
                                           .ToList();
                var files = this.metadataFileService.GetMany(f => fileIds.Contains(f.Id))
                                .ToList();

                this.metadataFileService.DeleteRange(files);
            }
        }

        /// <summary>
        /// Returns favourites that have no mission. When showForMap is set, only favourites whose
        /// parent directory has UseOnMap are kept, so root-level files are left out. When the share
        /// service returns null, no department filter is applied. Otherwise a file must belong to
        /// the current department, have no department, or have its id in the shared set.
        /// </summary>
        public async Task<IEnumerable<FileMetadataDto>> GetFavouriteFiles(bool showForMap = false)
        {
            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var favouriteFiles = this.metadataFileService.GetAll()
                                         .Where(f => f.IsFavourite && f.MissionId == null);

                if (showForMap)
                {
                    favouriteFiles = favouriteFiles.Where(f => f.ParentDirectoryNode != null && f.ParentDirectoryNode.UseOnMap);
                }

                var departmentId = this.documentArchiveShareService.GetCurrentDepartmentStationId();
                var ids = this.documentArchiveShareService.GetAllowedIdsByShare()?.ToHashSet();

                if (ids != null)
                {
                    // && binds tighter than ||, so this reads as (own department) || no department
                    // || shared. Example: current D1, file in D2 and not shared → excluded. The
                    // same file with no department → included. Unlike ListDirectory, a null
                    // current department does not lift this filter.
                    favouriteFiles = favouriteFiles.Where(f => f.MainDepartmentId.HasValue && f.MainDepartmentId == departmentId || !f.MainDepartmentId.HasValue || ids.Contains(f.Id));
                }

                // The query runs once here, and the mapping to DTOs then runs over the list in
                // memory.
                var files = favouriteFiles.ToList();

                return files.Select(f => f.ToMetadataDto());
            }
        }

        /// <summary>
        /// Delegates to the download subservice by file id inside the scope. No existence check is
        /// done here.
        /// </summary>
        public async Task<FileDownloadDto> GetFile(FileLocationDto fileLocation)
        {
            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                return await this.fileDownloadSubservice.DownloadFile(fileLocation.FileId);
            }
        }

        /// <summary>
        /// A root path gives a null directoryId, which is passed on to DownloadDirectory unchanged
        /// along with the recursive flag.
        /// </summary>
        public async Task<FileDownloadDto> GetFilesFromDirectory(string directoryPath, bool recursive = true)
        {
            var directoryId = this.directoryPathParser.Parse(directoryPath);

            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                return await this.fileDownloadSubservice.DownloadDirectory(directoryId, recursive);
            }
        }

        public Task<FileDownloadDto> GetFileThumbnailOrNull(FileLocationDto fileLocation)
        {
            throw new ArgumentNullException(nameof(fileLocation));
        }

        /// <summary>
        /// Every selected directory must parse to a real id, because .Value throws
        /// InvalidOperationException for a root entry. The parsing happens before the scope opens,
        /// so a bad entry fails before any download starts.
        /// </summary>
        public async Task<FileDownloadDto> GetSelectedFiles(string directoryPath, IEnumerable<Guid> selectedFileIds, IEnumerable<string> selectedDirectories)
        {
            if (selectedFileIds == null)
            {
                throw new ArgumentNullException(nameof(selectedFileIds));
            }

            if (selectedDirectories == null)
            {
                throw new ArgumentNullException(nameof(selectedDirectories));
            }

            var directoryId = this.directoryPathParser.Parse(directoryPath);
            var selectedDirectoryIds = selectedDirectories.Select(s => this.directoryPathParser.Parse(s)!.Value)
                                                          .ToList();

            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                return await this.fileDownloadSubservice.DownloadSelectedDirectoryItems(directoryId, selectedFileIds, selectedDirectoryIds);
            }
        }

        /// <summary>
        /// Lists one level of a directory: its own metadata, then the subdirectories and files
        /// whose parent id equals directoryId, where null means root level. Both lists go through
        /// the department filters built below. useForMap narrows only the subdirectories, and
        /// mission files are always left out by the file filter.
        /// </summary>
        public async Task<DirectoryMetadataDto> ListDirectory(string directoryPath, bool useForMap)
        {
            var directoryId = this.directoryPathParser.Parse(directoryPath);

            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var departmentId = this.documentArchiveShareService.GetCurrentDepartmentStationId();
                // A null share result becomes an empty set. Here that still applies the department
                // filter, unlike GetFavouriteFiles, where null removes it.
                var ids = this.documentArchiveShareService.GetAllowedIdsByShare()?.ToHashSet() ?? [];

                // Built as expressions so they can be passed to Where on the GetAll queries below.
                Expression<Func<DirectoryNode, bool>> departmentDirectoryRestrictionsCondition = GetDepartmentCondition(departmentId, ids);
                var departmentFileRestrictionsCondition = GetFileCondition(departmentId, ids);

                // The listed directory's own metadata; the root has no node of its own, so it is
                // listed with empty metadata.
                var directoryInfo = directoryId.HasValue ? this.metadataDirectoryService.GetSingleById(directoryId.Value)?.ToMetadataDto() ?? new DirectoryMetadataDto() : new DirectoryMetadataDto();

                // With directoryId null this matches directories whose parent id is null, that is,
                // the root-level ones.
                var subdirectoriesQuery = this.metadataDirectoryService.GetAll()
                                              .Where(s => s.ParentDirectoryNodeId == directoryId)
                                              .Where(departmentDirectoryRestrictionsCondition);

                if (useForMap)
                {
                    subdirectoriesQuery = subdirectoriesQuery.Where(d => d.UseOnMap);
                }

                var subdirectories = subdirectoriesQuery.ToList();

                var filesQuery = this.metadataFileService.GetAll()
                                     .Where(f => f.ParentDirectoryNodeId == directoryId)
                                     .Where(departmentFileRestrictionsCondition);

                var files = filesQuery.ToList();

                // Results are appended to the collections of the DTO built above, so the
                // directory's own fields stay as loaded.
                foreach (var subdirectory in subdirectories)
                {
                    directoryInfo.Directories.Add(subdirectory.ToMetadataDto());
                }

                foreach (var file in files)
                {
                    directoryInfo.Files.Add(file.ToMetadataDto());
                }

                return directoryInfo;
            }
        }

        /// <summary>
        /// With no current department every directory passes. Otherwise a directory passes if it is
        /// in the current department, has no department, or its id is shared. Example: current D1,
        /// directory in D2 and not in allowedIds → filtered out.
        /// </summary>
        private Expression<Func<DirectoryNode, bool>> GetDepartmentCondition(Guid? currentDepartment, HashSet<Guid> allowedIds)
        {
            if (currentDepartment == null)
                return d => true;
            
            return d => d.MainDepartmentId.HasValue && d.MainDepartmentId == currentDepartment
                        || (!d.MainDepartmentId.HasValue || allowedIds.Contains(d.Id));
        }

        /// <summary>
        /// Applies the same department rule as GetDepartmentCondition and also requires MissionId
        /// to be null in both branches. With no current department, only the mission check remains.
        /// </summary>
        private Expression<Func<FileNode, bool>> GetFileCondition(Guid? currentDepartment, HashSet<Guid> allowedIds)
        {
            if (currentDepartment == null)
                return f => f.MissionId == null;
            
            return f => (f.MainDepartmentId.HasValue && f.MainDepartmentId == currentDepartment
                        || (!f.MainDepartmentId.HasValue || allowedIds.Contains(f.Id)))
                        && f.MissionId == null;
        }

        /// <summary>
        /// Passes null as the path, which ListDirectory hands to the parser as the root.
        /// </summary>
        public Task<DirectoryMetadataDto> ListRootDirectory(bool useForMap)
        {
            return this.ListDirectory(null, useForMap);
        }
        
        /// <summary>
        /// Loads the file and clears IsFavourite inside the scope. An unknown id throws
        /// DocumentArchiveFileNotFoundException.
        /// </summary>
        public async Task RemoveFromFavourites(FileLocationDto fileLocation)
        {
            if (fileLocation == null)
            {
                throw new ArgumentNullException(nameof(fileLocation));
            }

            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var file = this.metadataFileService.GetSingleById(fileLocation.FileId);
                if (file == null)
                {
                    throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);
                }

                file.IsFavourite = false;
            }
        }

        /// <summary>
        /// Root is rejected before a scope opens. The duplicate check passes the directory's own
        /// id, so keeping its current name does not count as a clash with itself. UseOnMap is
        /// overwritten together with the name.
        /// </summary>
        public async Task<DirectoryOperationResultDto> RenameDirectory(string newName, string directoryPath, bool useOnMap)
        {
            var directoryId = this.directoryPathParser.Parse(directoryPath);
            if (!directoryId.HasValue)
            {
                throw new DocumentArchiveException("Cannot rename root directory.");
            }

            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var directory = this.metadataDirectoryService.GetSingleById(directoryId.Value);
                if (directory is null)
                {
                    throw new DocumentArchiveDirectoryNotFoundException(directoryId.ToString());
                }

                var sanitizedName = PathSanitizer.SanitizePath(newName, '_');

                directory.Name = await this.documentNamingSubservice.GetDirectoryNameAfterDuplicateCheck(directory.ParentDirectoryNodeId, directory.Id, sanitizedName);
                directory.UseOnMap = useOnMap;

                return new DirectoryOperationResultDto
                {
                    DirectoryPath = directory.Id.ToString(),
                    Name = directory.Name, ParentDirectoryPath = directory.ParentDirectoryNodeId.HasValue ? directory.ParentDirectoryNodeId.Value.ToString() : null
                };
            }
        }

        /// <summary>
        /// The new name is sanitized as a filename and then de-duplicated among its siblings,
        /// excluding the file itself. The whole sanitized name is checked here, while SaveFile
        /// checks the name without its extension. DateModified is stamped in local time.
        /// </summary>
        public async Task<FileOperationResultDto> RenameFile(string newName, FileLocationDto fileLocation)
        {
            if (newName == null)
            {
                throw new ArgumentNullException(nameof(newName));
            }

            if (fileLocation == null)
            {
                throw new ArgumentNullException(nameof(fileLocation));
            }

            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var file = this.metadataFileService.GetSingleById(fileLocation.FileId);
                if (file == null)
                {
                    throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);
                }

                var sanitizedName = PathSanitizer.SanitizeFilename(newName, '_');

                file.Name = await this.documentNamingSubservice.GetFilenameAfterDuplicateCheck(file.ParentDirectoryNodeId, file.Id, sanitizedName);
                file.DateModified = DateTime.Now;

                return new FileOperationResultDto
                {
                    FileId = file.Id,
                    Name = file.Name,
                    ParentDirectoryPath = file.ParentDirectoryNodeId.HasValue ? file.ParentDirectoryNodeId.Value.ToString() : null
                };
            }
        }

        /// <summary>
        /// Validates the input and then stores a complete file node. Name and MIME type must not be
        /// blank. Content must not be null, though an empty array passes. The target directory must
        /// exist unless it is the root. The node gets the DTO's Id, while id is passed separately
        /// to Add, and the id Add returns is the one reported.
        /// </summary>
        public async Task<FileOperationResultDto> SaveFile(SaveFileDto dto, Guid? id = null)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            if (string.IsNullOrWhiteSpace(dto.Name))
            {
                throw new ArgumentException("File name is required.");
            }

            if (string.IsNullOrWhiteSpace(dto.MimeType))
            {
                throw new ArgumentException("File MIME type is required.");
            }

            if (dto.Content == null)
            {
                throw new ArgumentException("File content is required.");
            }

            var directoryId = this.directoryPathParser.Parse(dto.DirectoryPath);

            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                if (directoryId.HasValue && !this.metadataDirectoryService.Exists(directoryId.Value))
                {
                    throw new DocumentArchiveDirectoryNotFoundException(directoryId.ToString());
                }

                var sanitizedName = PathSanitizer.SanitizeFilename(dto.Name, '_');
                // The name is split so that only the base name is de-duplicated. Example:
                // "report.pdf" → "report" is checked and ".pdf" is stored as Extension. A name
                // with no dot gives an empty extension.
                var nameWithoutExtension = Path.GetFileNameWithoutExtension(sanitizedName);

                var finalName = await this.documentNamingSubservice.GetFilenameAfterDuplicateCheck(directoryId, null, nameWithoutExtension);
                var extension = Path.GetExtension(sanitizedName);

                var file = new FileNode()
                {
                    Id = dto.Id,
                    Extension = extension,
                    MimeType = dto.MimeType,
                    Name = finalName,
                    CreatedByUserId = dto.CreatedByUserId,
                    CreatedByUserName = dto.CreatedByUserName,
                    ParentDirectoryNodeId = directoryId,
                    Content = dto.Content,
                    Completed = 100,
                    MainDepartmentId = dto.MainDepartmentId,
                    DateCreated = DateTime.Now,
                    DateModified = DateTime.Now,
                    MissionId = dto.MissionId
                };

                var fileId = await this.metadataFileService.Add(file, id);

                return new FileOperationResultDto
                {
                    FileId = fileId,
                    Name = file.Name,
                    Extension = file.Extension,
                    ParentDirectoryPath = file.ParentDirectoryNodeId.HasValue ? file.ParentDirectoryNodeId.Value.ToString() : null
                };
            }
        }

        /// <summary>
        /// Searches file names, case-insensitively, for the search text. A blank SearchName applies
        /// no filter at all, so every file is returned, including mission files and files of other
        /// departments. When the share service returns null, only the name filter is applied.
        /// </summary>
        public async Task<IEnumerable<FileMetadataDto>> SearchFiles(FileSearchOptionsDto dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var files = this.metadataFileService.GetAll();

                var Ids = this.documentArchiveShareService.GetAllowedIdsByShare();
                var departmentId = this.documentArchiveShareService.GetCurrentDepartmentStationId();

                // The department rule here matches GetFavouriteFiles: own department, no
                // department, or a shared id. Example: SearchName "plan" matches "Site Plan v2"
                // only if that file also passes the rule.
                if (Ids != null && !string.IsNullOrWhiteSpace(dto.SearchName))
                {
                    // The search text matches anywhere in the name, ignoring case.
                    files = files.Where(f => (f.MainDepartmentId.HasValue && f.MainDepartmentId == departmentId || !f.MainDepartmentId.HasValue || Ids.Contains(f.Id)) && f.Name.Contains(dto.SearchName, StringComparison.OrdinalIgnoreCase));
                }
                else if (!string.IsNullOrWhiteSpace(dto.SearchName))
                {
                    files = files.Where(f => f.Name.Contains(dto.SearchName, StringComparison.OrdinalIgnoreCase));
                }

                // The list is materialized first so that ToMetadataDto runs in memory on the
                // loaded nodes.
                var res = files.ToList().Select(f => f.ToMetadataDto());

                return res.ToList();
            }
        }

        /// <summary>
        /// Sets the context once per instance. A second call finds the field already set, skips the
        /// block and throws InvalidOperationException. A context of the wrong type throws
        /// DocumentArchiveException from inside the try, and the finally still releases the
        /// semaphore. A null context also falls into that branch, where effectiveContext.GetType()
        /// throws NullReferenceException.
        /// </summary>
        public async Task SetExecutionContext(IDocumentStorageExecutionContext effectiveContext)
        {
            var successfullySet = false;

            if (this.executionContext == null)
            {
                await this.semaphore.WaitAsync();
                try
                {
                    var hardDriveExecutionContext = effectiveContext as HardDriveStoragePolicyExecutionContext;
                    if (hardDriveExecutionContext == null)
                    {
                        throw new DocumentArchiveException("Invalid document storage execution context type '" + effectiveContext.GetType()
                                                                                                                                 .Name
                                                           + "' provided to document storage provider type '" + this.GetType()
                                                                                                                    .Name + "'");
                    }

                    this.executionContext = hardDriveExecutionContext;
                    successfullySet = true;
                }
                finally
                {
                    this.semaphore.Release();
                }
            }

            if (!successfullySet)
            {
                throw new InvalidOperationException("Document storage policy execution context can be only set once per instance lifetime.");
            }
        }

        /// <summary>
        /// Returns metadata for the files whose ids are listed, sorted by name after mapping. Ids
        /// with no stored file are left out without an error.
        /// </summary>
        public async Task<IEnumerable<FileMetadataDto>> GetFilesMetadata(IEnumerable<Guid> filesIds)
        {
            if (filesIds == null)
            {
                throw new ArgumentNullException(nameof(filesIds));
            }

            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                return this.metadataFileService.GetMany(x => filesIds.Contains(x.Id))
                                        .ToList().Select(x => x.ToMetadataDto())
                                                       .OrderBy(x => x.Name)
                                                       .ToList();
            }
        }

        /// <summary>
        /// A file counts as a mission file exactly when its MissionId is set. A missing file throws
        /// instead of returning false.
        /// </summary>
        public async Task<bool> IsMissionFile(FileLocationDto fileLocation)
        {
            if (fileLocation == null)
            {
                throw new ArgumentNullException(nameof(fileLocation));
            }

            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var file = this.metadataFileService.GetSingleById(fileLocation.FileId);
                if (file == null)
                {
                    throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);
                }

                return file.MissionId.HasValue;
            }
        }
        
        /// <summary>
        /// True only when at least one file directly inside the directory has a MissionId.
        /// Subdirectories and the directory's own MissionId are not consulted. A root path fails on
        /// .Value as in the other directory lookups.
        /// </summary>
        public async Task<bool> IsMissionDirectory(string contractDirectoryPath)
        {
            if (string.IsNullOrEmpty(contractDirectoryPath))
            {
                throw new ArgumentNullException("directoryPath");
            }

            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var directoryId = this.directoryPathParser.Parse(contractDirectoryPath);

                var directory = this.metadataDirectoryService.GetSingleById(directoryId!.Value);
                if (directory == null)
                {
                    throw new DocumentArchiveDirectoryNotFoundException(contractDirectoryPath);
                }
                
                return this.metadataFileService.GetMany(f => f.ParentDirectoryNodeId == directoryId && f.MissionId != null).Any();
            }
        }

        /// <summary>
        /// Creates a placeholder node with empty content and Completed = 1, and only when no file
        /// with that id exists yet; otherwise it does nothing. An unknown target directory falls
        /// back to the root instead of throwing. The extension is passed through Path.GetExtension,
        /// so ".pdf" stays ".pdf" while a bare "pdf" becomes empty. MissionId is not copied.
        /// </summary>
        public async Task CreateFileMetaDate(FileMetadataDto fileLocationDto)
        {
            var directoryId = this.directoryPathParser.Parse(fileLocationDto.DirectoryPath);
            
            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                if (!this.metadataFileService.Exists(fileLocationDto.Id))
                {
                    if (directoryId!.HasValue && !this.metadataDirectoryService.Exists(directoryId.Value))
                    {
                        directoryId = null;
                    }

                    var sanitizedName = PathSanitizer.SanitizeFilename(fileLocationDto.Name, '_');
                    var nameWithoutExtension = Path.GetFileNameWithoutExtension(sanitizedName);

                    var finalName = await this.documentNamingSubservice.GetFilenameAfterDuplicateCheck(directoryId, null, nameWithoutExtension);
                    var extension = Path.GetExtension(fileLocationDto.Extension);

                    var file = new FileNode
                    {
                        Id = fileLocationDto.Id,
                        Extension = extension,
                        MimeType = fileLocationDto.MimeType,
                        Name = finalName,
                        CreatedByUserId = fileLocationDto.CreatedByUserId,
                        CreatedByUserName = fileLocationDto.CreatedByUserName,
                        ParentDirectoryNodeId = directoryId,
                        Content = [],
                        Completed = 1,
                        MainDepartmentId = fileLocationDto.MainDepartmentId,
                        DateCreated = DateTime.Now,
                        DateModified = DateTime.Now
                    };
                    // The DTO id is used both on the node and as the requested id for Add.
                    var fileId = await this.metadataFileService.Add(file, fileLocationDto.Id);
                }
            }
        }

        /// <summary>
        /// Replaces the content of an existing file. It is not marked async, so a missing file
        /// throws directly at the call instead of through the returned task. No execution-context
        /// scope is opened around these calls.
        /// </summary>
        public Task CreateFileContent(Guid contractId, byte[] toArray)
        {
            if (!this.metadataFileService.Exists(contractId))
                throw new DocumentArchiveFileNotFoundException(contractId);
            
            var fileContent = this.metadataFileService.GetSingleById(contractId);
            fileContent.Content = toArray;
            this.metadataFileService.Update(fileContent);

            return Task.CompletedTask;
        }

        /// <summary>
        /// The percentage is stored as given, with no range check, and DateModified is refreshed.
        /// </summary>
        public async Task ChangeFileCompletionPercentage(Guid fileId, int percentage)
        {
            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var file = this.metadataFileService.GetSingleById(fileId);
                if (file == null)
                {
                    throw new DocumentArchiveFileNotFoundException(fileId);
                }

                file.Completed = percentage;
                file.DateModified = DateTime.Now;

                this.metadataFileService.Update(file);
            }
        }

        /// <summary>
        /// Records the GeneratingShareEventsCompleted flag on the file and refreshes DateModified.
        /// A missing file throws.
        /// </summary>
        public async Task SetFileGeneratingEventState(Guid fileId, bool completed)
        {
            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var file = this.metadataFileService.GetSingleById(fileId);
                if (file == null)
                {
                    throw new DocumentArchiveFileNotFoundException(fileId);
                }

                file.GeneratingShareEventsCompleted = completed;
                file.DateModified = DateTime.Now;

                this.metadataFileService.Update(file);
            }
        }
        
        /// <summary>
        /// A path that parses to the root reports false, because the root has no stored node.
        /// </summary>
        public async Task<bool> IsDirectoryExists(string contractDirectoryPath)
        {
            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                var directoryId = this.directoryPathParser.Parse(contractDirectoryPath);
                if (directoryId == null)
                    return false;

                return this.metadataDirectoryService.Exists(directoryId.Value);
            }
        }
        
        /// <summary>
        /// Removes a subtree in post order and returns the ids of its directories, plus the ids of
        /// the files found in each directory before it is deleted. Example: X has child Y holding
        /// file f1. Y is popped first, giving Y and f1, then X, so the result is [Y, f1, X]. An id
        /// missing from the list throws DocumentArchiveDirectoryNotFoundException before anything
        /// is removed.
        /// </summary>
        private List<Guid> DeleteSingleDirectory(Guid directoryId, List<DirectoryNode> allDirectories)
        {
            var resIds = new List<Guid>();

            // recursive deletion
            var current = allDirectories.SingleOrDefault(d => d.Id == directoryId);
            if (current == null)
            {
                throw new DocumentArchiveDirectoryNotFoundException(directoryId.ToString());
            }

            var checkPathStack = new Stack<DirectoryNode>();
            checkPathStack.Push(current);
            while (checkPathStack.Count > 0)
            {
                // Peek leaves the node on the stack until all its children have been detached, so
                // every child is deleted before its parent.
                var currentNode = checkPathStack.Peek();
                if (currentNode.Subdirectories.Any())
                {
                    foreach (var directory in currentNode.Subdirectories)
                    {
                        checkPathStack.Push(directory);
                    }
                }
                else
                {
                    checkPathStack.Pop();
                    if (currentNode.ParentDirectoryNodeId.HasValue)
                    {
                        // Emptying the parent's loaded list is what lets the parent be popped on a
                        // later pass.
                        currentNode.ParentDirectoryNode.Subdirectories.Remove(currentNode);
                    }

                    resIds.Add(currentNode.Id);

                    var filesIds = this.metadataFileService.GetMany(f => f.ParentDirectoryNodeId == currentNode.Id)
                                       .Select(f => f.Id)
                                       .ToList();
                    if (filesIds.Count > 0)
                        resIds.AddRange(filesIds);

                    this.metadataDirectoryService.Delete(currentNode);
                }
            }

            return resIds;
        }
        
        /// <summary>
        /// Lists the content of a mission. In Files mode it returns just a flat list of the
        /// mission's files. Otherwise it lists the first directory carrying the mission id, or,
        /// when there is none but mission files exist, a directory DTO built on the fly. When
        /// neither a directory nor files exist, it throws.
        /// </summary>
        public async Task<DirectoryMetadataDto> ListMissionDirectory(Guid missionId, DocumentArchiveConstantsContentTypes contentTypes)
        {
            using (await this.executionContextDataContextScopeFactory.CreateSharedScope(this.executionContext))
            {
                // FirstOrDefault: if several directories carry the same mission id, only the first
                // one returned is used.
                var parentDirectory = this.metadataDirectoryService.GetAll()
                    .FirstOrDefault(m => m.MissionId == missionId);
                
                var files = this.metadataFileService.GetAll()
                                     .Where(m => m.MissionId == missionId)
                                     .ToList();

                if (contentTypes == DocumentArchiveConstantsContentTypes.Files)
                {
                    var filesOnly = new DirectoryMetadataDto();
                    foreach (var file in files)
                    {
                        filesOnly.Files.Add(file.ToMetadataDto());
                    }

                    return filesOnly;
                }
                
                var passFirstFolder = false;
                Guid parentDirectoryId;
                DirectoryMetadataDto parentDirectoryInfo;
                if (parentDirectory == null)
                {
                    // The DTO built here takes its dates from the first mission file and is named
                    // from a fixed prefix followed by the mission id. It is never stored.
                    var firstFile = files.FirstOrDefault();
                    if (firstFile != null)
                    {
                        // A newly generated id, so no stored directory can name it as parent and
                        // the filtering branch below runs.
                        parentDirectoryId = Guid.NewGuid();
                        parentDirectoryInfo = new DirectoryMetadataDto
                        {
                            DirectoryPath = parentDirectoryId.ToString(),
                            DateCreated = firstFile.DateCreated,
                            DateModified = firstFile.DateModified,
                            DirectoryName = "1_КД" + missionId.ToString()
                        };
                        passFirstFolder = true;
                    }
                    else
                    {
                        throw new DocumentArchiveException("Directory with mission =" + missionId +  "not found here");
                    }
                }
                else
                {
                    parentDirectoryId = parentDirectory.Id;
                    parentDirectoryInfo = parentDirectory.ToMetadataDto();
                }
                
                var subdirectories = this.metadataDirectoryService.GetAll()
                                              .Where(s => s.ParentDirectoryNodeId == parentDirectoryId)
                                              .ToList();

                // Only reached with the generated directory. It is added to an in-memory copy of
                // all directories and kept out of the store.
                if (subdirectories.Count == 0 && passFirstFolder)
                {
                    var currDirectories = this.metadataDirectoryService.GetAll()
                                              .ToList();
                    
                    currDirectories.Add(new DirectoryNode
                    {
                        Id = parentDirectoryId,
                        Name = parentDirectoryInfo.DirectoryName,
                        ParentDirectoryNodeId = null,
                        UseOnMap = parentDirectoryInfo.UseOnMap,
                        MainDepartmentId = parentDirectoryInfo.MainDepartmentId,
                        ParentDirectoryNode = null,
                        Subdirectories = null,
                    });

                    // For each mission file the walk climbs parent links up to the top-level
                    // ancestor. The file is kept only if that ancestor's name equals the generated
                    // name. Each file needs a parent id, because .Value throws on a root-level
                    // file.
                    foreach (var file in files)
                    {
                        var tmpFile = file;
                        var tmpDirectory = currDirectories.SingleOrDefault(s => s.Id == tmpFile.ParentDirectoryNodeId!.Value);
                        // The climb stops at a directory with no parent, or when a parent id is
                        // not found in the list, which yields null.
                        while (tmpDirectory is { ParentDirectoryNodeId: not null })
                        {
                            tmpDirectory = currDirectories.SingleOrDefault(s => s.Id == tmpDirectory.ParentDirectoryNodeId!.Value);
                        }
                        
                        if (tmpDirectory?.Name == parentDirectoryInfo.DirectoryName)
                            parentDirectoryInfo.Files.Add(file.ToMetadataDto());
                    }

                    return parentDirectoryInfo;
                }
                
                // For a stored mission directory, its direct subdirectories and all its direct
                // files are listed, with no mission or department filter.
                var directoryFiles = this.metadataFileService.GetAll()
                                     .Where(f => f.ParentDirectoryNodeId == parentDirectoryId)
                                     .ToList();

                foreach (var subdirectory in subdirectories)
                {
                    parentDirectoryInfo.Directories.Add(subdirectory.ToMetadataDto());
                }

                foreach (var directoryFile in directoryFiles)
                {
                    parentDirectoryInfo.Files.Add(directoryFile.ToMetadataDto());
                }

                return parentDirectoryInfo;
            }
        }
    }
}
