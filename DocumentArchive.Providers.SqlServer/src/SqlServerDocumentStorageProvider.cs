/*
 * Stores, lists, renames and deletes archive files and directories through entity repositories. An
 * instance is bound once to an execution context by SetExecutionContext, which accepts two context
 * types and creates or updates the matching site row. Every later operation passes that stored
 * context to the scope factory, so SetExecutionContext must run before any other call. Directories
 * form a tree of nodes, and a null parent id places a node at the root. Paths are turned into
 * directory ids by the path parser. Writes with several steps, such as saving a file with its
 * content and thumbnail or deleting a directory tree, run in a shared transaction scope that is
 * committed only after all steps succeed.
 */
using Common;
using DocumentArchive.Abstractions;
using DocumentArchive.Abstractions.Dtos;
using DocumentArchive.Abstractions.Exceptions;
using DocumentArchive.Abstractions.Storage;
using DocumentArchive.Internals.Interfaces;
using DocumentArchive.Internals.Thubmnails;
using DocumentArchive.Providers.SqlServer.DataAccess.Interfaces;
using DocumentArchive.Providers.SqlServer.Entities;
using DocumentArchive.Providers.SqlServer.Interfaces;
using DocumentArchive.Providers.SqlServer.Mappings;
using DomainServices.Interfaces.DocumentArchive;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Query;
using Npgsql.EntityFrameworkCore.PostgreSQL;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace DocumentArchive.Providers.SqlServer
{
    internal class SqlServerDocumentStorageProvider : IDocumentStorageProvider
    {
        /// <summary>
        /// Supplies the share-based visibility data (allowed ids and the current department) that
        /// SearchFiles uses to narrow results.
        /// </summary>
        private readonly IDocumentArchiveShareService documentArchiveShareService;
        /// <summary>
        /// Builds download payloads for single files, selected items and whole directories; the
        /// provider only opens the scope and translates paths into ids before delegating.
        /// </summary>
        private readonly ISqlProviderFileDownloadSubservice fileDownloadSubservice;
        /// <summary>
        /// Opens the data-context scopes every operation runs in: a plain shared scope, a
        /// mission-files scope, or a shared transaction scope that must be committed explicitly.
        /// </summary>
        private readonly IExecutionContextDataContextScopeFactory executionContextDataContextScopeFactory;
        /// <summary>
        /// Turns directory path strings into nullable directory ids; a null result is treated
        /// throughout as the root.
        /// </summary>
        private readonly IDirectoryPathParser directoryPathParser;
        /// <summary>
        /// Resolves name clashes within a parent directory. The file and directory variants both
        /// take the parent id, an optional id of the node being renamed, and the proposed name.
        /// </summary>
        private readonly ISqlProviderDocumentNamingSubservice documentNamingSubservice;
        /// <summary>
        /// Produces thumbnails for content whose MIME type starts with "image". It is used by
        /// SaveFile and CreateFileContent.
        /// </summary>
        private readonly IThumbnailGenerator thumbnailGenerator;

        /// <summary>
        /// File nodes carry metadata only: name, extension, size, department, favourite flag,
        /// completion and mission binding. Their bytes live in FileContent rows.
        /// </summary>
        private readonly IDocumentArchiveEntitiesRepository<FileNode> fileNodeRepository;
        private readonly IDocumentArchiveEntitiesRepository<DirectoryNode> directoryNodeRepository;
        /// <summary>
        /// Holds the raw bytes of each file, linked to its FileNode through the File navigation.
        /// </summary>
        private readonly IDocumentArchiveEntitiesRepository<FileContent> fileContentRepository;
        private readonly IDocumentArchiveEntitiesRepository<FileThumbnail> fileThumbnailRepository;
        /// <summary>
        /// Sites are only written here, during SetExecutionContext, to keep the site row in step
        /// with the context's id and code.
        /// </summary>
        private readonly IDocumentArchiveEntitiesRepository<Site> siteRepository;

        /// <summary>
        /// Null until SetExecutionContext succeeds. Every public operation dereferences it with the
        /// null-forgiving operator, so calling one first hands a null context to the scope factory
        /// or fails in CreateSharedScope.
        /// </summary>
        private IDocumentStorageExecutionContext? executionContext;
        /// <summary>
        /// Allows one caller at a time into the check-and-set block of SetExecutionContext, so two
        /// concurrent callers cannot both bind a context.
        /// </summary>
        private readonly SemaphoreSlim semaphore = new(1, 1);

        /// <summary>
        /// Takes every collaborator by injection. The instance holds no state beyond these and the
        /// once-set execution context.
        /// </summary>
        public SqlServerDocumentStorageProvider(
            IDocumentArchiveShareService documentArchiveShareService,
            ISqlProviderFileDownloadSubservice fileDownloadSubservice,
            IExecutionContextDataContextScopeFactory executionContextDataContextScopeFactory,
            IDirectoryPathParser directoryPathParser,
            ISqlProviderDocumentNamingSubservice documentNamingSubservice,
            IThumbnailGenerator thumbnailGenerator,
            IDocumentArchiveEntitiesRepository<FileNode> fileNodeRepository,
            IDocumentArchiveEntitiesRepository<DirectoryNode> directoryNodeRepository,
            IDocumentArchiveEntitiesRepository<FileContent> fileContentRepository,
            IDocumentArchiveEntitiesRepository<FileThumbnail> fileThumbnailRepository,
            IDocumentArchiveEntitiesRepository<Site> siteRepository)
        {
            this.documentArchiveShareService = documentArchiveShareService;
            this.fileDownloadSubservice = fileDownloadSubservice;
            this.executionContextDataContextScopeFactory = executionContextDataContextScopeFactory;
            this.directoryPathParser = directoryPathParser;
            this.documentNamingSubservice = documentNamingSubservice;
            this.fileNodeRepository = fileNodeRepository;
            this.thumbnailGenerator = thumbnailGenerator;
            this.directoryNodeRepository = directoryNodeRepository;
            this.fileContentRepository = fileContentRepository;
            this.fileThumbnailRepository = fileThumbnailRepository;
            this.siteRepository = siteRepository;
        }

        /// <summary>
        /// Binds the context with a double-checked lock: a cheap null test first, then a second
        /// test under the semaphore. The flag stays false whenever a context was already present,
        /// so any second call, whether concurrent or later, ends in the InvalidOperationException
        /// below.
        /// </summary>
        public async Task SetExecutionContext(IDocumentStorageExecutionContext effectiveContext)
        {
            bool successfullySet = false;

            if (executionContext == null)
            {
                await semaphore.WaitAsync();
                try
                {
                    if (executionContext == null)
                    {
                        // Accepts only the two storage-policy context types. Any other runtime
                        // type throws here, before the context is stored, and the finally block
                        // still releases the semaphore.
                        var sqlServerExecutionContext = effectiveContext as SqlServerStoragePolicyExecutionContext;
                        var postgresExecutionContext = effectiveContext as PostgresSqlServerStoragePolicyExecutionContext;

                        if (sqlServerExecutionContext == null && postgresExecutionContext == null)
                        {
                            throw new DocumentArchiveException($"Invalid document storage execution context type '{effectiveContext.GetType().Name}' provided to document storage provider type '{GetType().Name}'");
                        }

                        // The context is stored before the site upsert because CreateSharedScope
                        // reads this field. If the upsert then throws, the field stays set and the
                        // flag stays false, so a retry reaches the "only once" error.
                        executionContext = effectiveContext;

                        using (CreateSharedScope())
                        {
                            // Upserts the site: it adds a new row when the id is unknown, and
                            // updates the row only when the stored code differs. For example, a
                            // site with code "A" and a context code of "B" is rewritten to "B",
                            // while an equal code causes no write.
                            Site? site = await siteRepository.GetFirstOrDefaultAsync(s => s.Id == effectiveContext.SiteId);
                            if (site == null)
                            {
                                site = new Site
                                {
                                    Id = effectiveContext.SiteId,
                                    Code = effectiveContext.SiteCode,
                                };
                                await siteRepository.AddAsync(site);
                            }
                            else if (site.Code != effectiveContext.SiteCode)
                            {
                                site.Code = effectiveContext.SiteCode;
                                await siteRepository.UpdateAsync(site);
                            }
                        }

                        successfullySet = true;
                    }
                }
                finally
                {
                    semaphore.Release();
                }
            }

            // Reached both after a successful set and after losing the race or calling twice. Only
            // the flag tells these apart.
            if (!successfullySet)
            {
                throw new InvalidOperationException("Document storage policy execution context can be only set once per instance lifetime.");
            }
        }

        /// <summary>
        /// Chooses the mission-files scope when the context is a mission context and the ordinary
        /// shared scope otherwise. Within this class it is called only from SetExecutionContext;
        /// the other operations call the factory directly.
        /// </summary>
        IDisposable CreateSharedScope()
        {
            if (executionContext!.IsMissionContext)
            {
                return executionContextDataContextScopeFactory.CreateSharedScopeForMissionFiles(executionContext);
            }

            return executionContextDataContextScopeFactory.CreateSharedScope(executionContext!);
        }

        public async Task<FileDownloadDto> GetFile(FileLocationDto fileLocation)
        {
            // Always opens the ordinary shared scope, even for a mission context, and forwards
            // only the file id from the location.
            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                return await fileDownloadSubservice.DownloadFile(fileLocation.FileId);
            }
        }

        /// <summary>
        /// Both collections are checked before any parsing or scope work, so a null argument fails
        /// without touching the database.
        /// </summary>
        public async Task<FileDownloadDto> GetSelectedFiles(string directoryPath, IEnumerable<Guid> selectedFileIds, IEnumerable<string> selectedDirectories)
        {
            if (selectedFileIds == null) throw new ArgumentNullException(nameof(selectedFileIds));
            if (selectedDirectories == null) throw new ArgumentNullException(nameof(selectedDirectories));

            Guid? directoryId = directoryPathParser.Parse(directoryPath);
            // Each selected path must parse to a real directory id. A path that parses to null,
            // meaning the root, makes the Value access throw.
            List<Guid> selectedDirectoryIds = selectedDirectories.Select(s => directoryPathParser.Parse(s)!.Value).ToList();

            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                return await fileDownloadSubservice.DownloadSelectedDirectoryItems(directoryId, selectedFileIds, selectedDirectoryIds);
            }
        }

        public async Task<FileDownloadDto> GetFilesFromDirectory(string directoryPath, bool recursive = true)
        {
            // A null id, from a path meaning the root, is passed on as is, and the download
            // subservice decides how to treat it together with the recursive flag.
            Guid? directoryId = directoryPathParser.Parse(directoryPath);
            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                return await fileDownloadSubservice.DownloadDirectory(directoryId, recursive);
            }
        }

        /// <summary>
        /// Filters files by name with a SQL LIKE pattern and, when share data is available, by
        /// department visibility. A blank SearchName applies no filter at all, so every file in the
        /// scope is returned, department rules included.
        /// </summary>
        public async Task<IEnumerable<FileMetadataDto>> SearchFiles(FileSearchOptionsDto dto)
        {
            if (dto == null) throw new ArgumentNullException(nameof(dto));

            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                // A null result means no share restriction applies. In that case only the name
                // filter below is used.
                var Ids = documentArchiveShareService.GetAllowedIdsByShare();

                IQueryable<FileNode> query = fileNodeRepository.GetAll();

                var currentDepartment = documentArchiveShareService.GetCurrentDepartmentStationId();

                if (Ids != null && !string.IsNullOrWhiteSpace(dto.SearchName))
                {
                    // A file passes when its main department equals the current one, when it has
                    // no main department, or when its id is in the share-allowed set; it must also
                    // match the name. For example, a SearchName of "rep" becomes the pattern
                    // "%rep%" and matches "Q1 report".
                    query = query.Where(f => (f.MainDepartmentId.HasValue && f.MainDepartmentId == currentDepartment || !f.MainDepartmentId.HasValue || Ids.Contains(f.Id)) && EF.Functions.Like(f.Name, string.Format("%{0}%", dto.SearchName)) );
                }
                else if (!string.IsNullOrWhiteSpace(dto.SearchName))
                {
                    query = query.Where(f => EF.Functions.Like(f.Name, string.Format("%{0}%", dto.SearchName)));
                }

                // The query is materialised before mapping so the DTO conversion runs in memory
                // rather than inside the SQL translation.
                var queryedFile = await query.ToListAsync();

                return queryedFile
                    .Select(f => f.ToMetadataDto())
                    .ToList();
            }
        }

        /// <summary>
        /// Writes a complete file: a node with Completed set to 100, its content row, and a
        /// thumbnail for images. An explicit id argument takes precedence over dto.Id.
        /// </summary>
        public async Task<FileOperationResultDto> SaveFile(SaveFileDto dto, Guid? id = null)
        {
            if (dto == null) throw new ArgumentNullException(nameof(dto));
            if (string.IsNullOrWhiteSpace(dto.Name)) throw new ArgumentException("File name is required.");
            if (string.IsNullOrWhiteSpace(dto.MimeType)) throw new ArgumentException("File MIME type is required.");
            if (dto.Content == null) throw new ArgumentException("File content is required.");

            // A null id stores the file at the root. A non-null id must name an existing
            // directory, which is checked in its own short scope before the transaction opens.
            Guid? directoryId = directoryPathParser.Parse(dto.DirectoryPath);

            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                if (directoryId.HasValue)
                {
                    if (!directoryNodeRepository.Any(d => d.Id == directoryId))
                    {
                        throw new DocumentArchiveDirectoryNotFoundException(directoryId.ToString()!);
                    }
                }
            }

            // The name is sanitised and split. For example, "Report.pdf" gives the base name
            // "Report", which goes to the duplicate check, and the extension ".pdf", which is
            // stored in its own column.
            string sanitizedName = PathSanitizer.SanitizeFilename(dto.Name);
            string nameWithoutExtension = Path.GetFileNameWithoutExtension(sanitizedName);

            ThumbnailResult thumbnail = ThumbnailResult.NoThumbnail;

            // The thumbnail is generated before the transaction opens, so image processing does
            // not run inside it. Non-image MIME types keep the NoThumbnail value, and no thumbnail
            // row is written.
            if (dto.MimeType.StartsWith("image"))
                thumbnail = await thumbnailGenerator.GenerateThumbnail(dto.Content, DocumentArchiveConstants.FileThumbnailWidth, DocumentArchiveConstants.FileThumbnailHeight);

            // The duplicate check and all three inserts share this transaction. Nothing is
            // committed unless every step reaches CommitAsync.
            using var transaction = executionContextDataContextScopeFactory.CreateSharedTransactionScope(executionContext!);

            // Null is passed as the id of the node being named, because the file does not exist
            // yet. The returned name may differ from the requested base name.
            var finalName = await documentNamingSubservice.GetFilenameAfterDuplicateCheck(directoryId, null, nameWithoutExtension);
            var extension = Path.GetExtension(sanitizedName);

            var file = new FileNode
            {
                Id = id.HasValue ? id.Value : dto.Id,
                SizeBytes = dto.Content.Length,
                Extension = extension,
                MimeType = dto.MimeType,
                Name = finalName,
                Completed = 100,
                GeneratingShareEventsCompleted = true,
                MainDepartmentId = dto.MainDepartmentId,
                CreatedByUserId = dto.CreatedByUserId,
                CreatedByUserName = dto.CreatedByUserName,
                ParentDirectoryNodeId = directoryId,
                MissionId = dto.MissionId
            };

            // The returned id, rather than file.Id, is reported back to the caller.
            Guid fileId = await fileNodeRepository.AddAsync(file);

            // Content and thumbnail link to the node through the File navigation rather than by
            // copying the id.
            var fileContent = new FileContent
            {
                File = file,
                Content = dto.Content
            };

            await fileContentRepository.AddAsync(fileContent);

            if (thumbnail.HasThumbnail)
            {
                var fileThumbnail = new FileThumbnail()
                {
                    File = file,
                    Content = thumbnail.Content,
                    ImageHeight = thumbnail.Height,
                    ImageWidth = thumbnail.Width,
                    MimeType = thumbnail.MimeType,
                    SizeBytes = thumbnail.Content.Length,
                    Name = $"thumbnail_{finalName}"
                };

                await fileThumbnailRepository.AddAsync(fileThumbnail);
            }

            await transaction.CommitAsync();

            return new FileOperationResultDto()
            {
                FileId = fileId,
                Name = file.Name,
                Extension = file.Extension,
                ParentDirectoryPath = file.ParentDirectoryNodeId?.ToString(),
            };
        }

        /// <summary>
        /// Renames a file within its current directory. The whole sanitised name, extension
        /// included, goes to the duplicate check, together with the file's own id, where SaveFile
        /// passes null.
        /// </summary>
        public async Task<FileOperationResultDto> RenameFile(string newName, FileLocationDto fileLocation)
        {
            if (newName == null) throw new ArgumentNullException(nameof(newName));
            if (fileLocation == null) throw new ArgumentNullException(nameof(fileLocation));

            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                // The lookup runs synchronously. A missing id throws, unlike DeleteFile, which
                // returns quietly.
                FileNode? file = fileNodeRepository
                    .GetAll()
                    .SingleOrDefault(f => f.Id == fileLocation.FileId);
                if (file == null)
                {
                    throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);
                }

                string sanitizedName = PathSanitizer.SanitizeFilename(newName);

                file.Name = await documentNamingSubservice.GetFilenameAfterDuplicateCheck(file.ParentDirectoryNodeId, file.Id, sanitizedName);
                await fileNodeRepository.UpdateAsync(file);
                return new FileOperationResultDto()
                {
                    FileId = file.Id,
                    Name = file.Name,
                    ParentDirectoryPath = file.ParentDirectoryNodeId?.ToString(),
                };
            }
        }

        /// <summary>
        /// Deleting an unknown file is a no-op rather than an error, so repeated deletes are
        /// harmless.
        /// </summary>
        public async Task DeleteFile(FileLocationDto fileLocation)
        {
            if (fileLocation == null) throw new ArgumentNullException(nameof(fileLocation));

            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                FileNode? file = fileNodeRepository
                    .GetAll()
                    .SingleOrDefault(f => f.Id == fileLocation.FileId);
                if (file == null) return;

                await fileNodeRepository.DeleteAsync(file);
            }
        }

        /// <summary>
        /// Ids with no matching node are simply absent from the fetched list and are ignored. An
        /// empty array deletes nothing.
        /// </summary>
        public async Task DeleteFiles(params FileLocationDto[] fileLocations)
        {
            if (fileLocations == null)
                throw new ArgumentNullException(nameof(fileLocations));

            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                var fileIds = fileLocations.Select(f => f.FileId).ToList();

                // The ids are fetched in one query and deleted as one range rather than one by
                // one.
                var files = await fileNodeRepository
                    .GetMany(f => fileIds.Contains(f.Id))
                    .ToListAsync();

                await fileNodeRepository.DeleteRangeAsync(files);
            }
        }

        /// <summary>
        /// Returns null when no thumbnail exists, for example for non-image files. The thumbnail
        /// row is looked up by comparing its own Id with the requested file id.
        /// </summary>
        public async Task<FileDownloadDto?> GetFileThumbnailOrNull(FileLocationDto fileLocation)
        {
            if (fileLocation == null) throw new ArgumentNullException(nameof(fileLocation));

            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                var thumbnail = await fileThumbnailRepository
                    .GetAll()
                    .SingleOrDefaultAsync(t => t.Id == fileLocation.FileId);

                if (thumbnail == null)
                {
                    return null;
                }

                return new FileDownloadDto
                {
                    Content = thumbnail.Content,
                    MimeType = thumbnail.MimeType,
                    Name = thumbnail.Name,
                    SizeBytes = thumbnail.Content.Length,
                };
            }
        }

        /// <summary>
        /// Sets the favourite flag and saves the node. An unknown file id throws.
        /// </summary>
        public async Task AddToFavourites(FileLocationDto fileLocation)
        {
            if (fileLocation == null) throw new ArgumentNullException(nameof(fileLocation));

            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                FileNode? file = fileNodeRepository
                    .GetAll()
                    .SingleOrDefault(f => f.Id == fileLocation.FileId);
                if (file == null)
                {
                    throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);
                }

                file.IsFavourite = true;
                await fileNodeRepository.UpdateAsync(file);
            }
        }

        /// <summary>
        /// Overwrites the file's main department. A null value clears it, which makes the file
        /// visible under the "no main department" rule in SearchFiles.
        /// </summary>
        public async Task ChangeFileMainDepartmentId(Guid? newDepartmentId, FileLocationDto fileLocation)
        {
            if (fileLocation == null) throw new ArgumentNullException(nameof(fileLocation));

            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                FileNode? file = await fileNodeRepository
                    .GetAll()
                    .FirstOrDefaultAsync(f => f.Id == fileLocation.FileId);
                if (file == null)
                {
                    throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);
                }

                file.MainDepartmentId = newDepartmentId;
                await fileNodeRepository.UpdateAsync(file);
            }
        }

        /// <summary>
        /// Sets or clears a directory's main department. A path for which no directory node is
        /// found throws the directory-not-found exception.
        /// </summary>
        public async Task ChangeDirectoryMainDepartmentId(Guid? newDepartmentId, string directoryPath)
        {
            Guid? directoryId = directoryPathParser.Parse(directoryPath);

            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                DirectoryNode? directory = await directoryNodeRepository.GetAll().FirstOrDefaultAsync(d => d.Id == directoryId);
                if (directory == null)
                {
                    throw new DocumentArchiveDirectoryNotFoundException(directoryId.ToString()!);
                }

                directory.MainDepartmentId = newDepartmentId;

                await directoryNodeRepository.UpdateAsync(directory);
            }
        }

        /// <summary>
        /// Returns null both when the file is missing and when it has no main department, so
        /// callers cannot tell these cases apart from the result.
        /// </summary>
        public async Task<Guid?> GetFileMainDepartmentId(FileLocationDto fileLocation)
        {
            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                // This null check runs after the scope is opened, unlike the other methods, which
                // check their arguments first.
                if (fileLocation == null) throw new ArgumentNullException(nameof(fileLocation));

                return (await fileNodeRepository
                    .GetAll()
                    .FirstOrDefaultAsync(f => f.Id == fileLocation.FileId))
                    ?.MainDepartmentId;
            }
        }

        /// <summary>
        /// Like GetFileMainDepartmentId, a missing directory and a directory without a department
        /// both give null.
        /// </summary>
        public async Task<Guid?> GetDirectoryMainDepartmentId(string directoryPath)
        {
            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                Guid? directoryId = directoryPathParser.Parse(directoryPath);

                return (await directoryNodeRepository.GetAll().FirstOrDefaultAsync(d => d.Id == directoryId))?.MainDepartmentId;
            }
        }

        /// <summary>
        /// Clears the favourite flag. An unknown file id throws, just as in AddToFavourites.
        /// </summary>
        public async Task RemoveFromFavourites(FileLocationDto fileLocation)
        {
            if (fileLocation == null) throw new ArgumentNullException(nameof(fileLocation));

            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                FileNode? file = fileNodeRepository
                    .GetAll()
                    .SingleOrDefault(f => f.Id == fileLocation.FileId);
                if (file == null)
                {
                    throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);
                }

                file.IsFavourite = false;
                await fileNodeRepository.UpdateAsync(file);
            }
        }

        /// <summary>
        /// Favourites of every file type are returned, and mission files are always
        /// excluded. A false showForMap applies no map filter at all; it does not select files
        /// hidden from the map.
        /// </summary>
        public async Task<IEnumerable<FileMetadataDto>> GetFavouriteFiles(bool showForMap = false)
        {
            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                IQueryable<FileNode> query = fileNodeRepository
                    .GetAll()
                    .Where(f => f.IsFavourite == true);

                if (showForMap)
                {
                    // Inside this branch showForMap is true, so only files with ShowToUserOnMap
                    // set are kept.
                    query = query.Where(f => f.ShowToUserOnMap == showForMap);
                }

                // Mission files are excluded on every path, whatever the map flag.
                query = query.Where(f => f.MissionId == null);

                return await query
                    .Select(f => f.ToMetadataDto())
                    .ToListAsync();
            }
        }

        /// <summary>
        /// Lists the directory with a null path, which ListDirectory parses into the id that
        /// selects top-level nodes.
        /// </summary>
        public Task<DirectoryMetadataDto> ListRootDirectory(bool showForMap)
        {
            return ListDirectory(null, showForMap);
        }

        /// <summary>
        /// Builds one level of the tree: the directory's own metadata, its direct subdirectories
        /// and its non-mission files. When the id parses but no node is found, no error is raised
        /// and the listing proceeds with empty own metadata.
        /// </summary>
        public async Task<DirectoryMetadataDto> ListDirectory(string? directoryPath, bool showForMap)
        {
            Guid? directoryId = directoryPathParser.Parse(directoryPath);

            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                // The root has no node, so it is listed with empty metadata of its own.
                DirectoryNode? directoryNode = null;
                if (directoryId != null)
                {
                    directoryNode = await directoryNodeRepository.GetFirstOrDefaultAsync(dn => dn.Id == directoryId);
                }

                DirectoryMetadataDto directoryMetadata = directoryNode?.ToShortMetadataDto() ?? new DirectoryMetadataDto();

                // The parent filter is applied in GetMany and again in the branch below; both test
                // the same id, so the result is the direct children of the listed directory.
                IQueryable<DirectoryNode> subdirectoriesQuery = directoryNodeRepository.GetMany(d => d.ParentDirectoryNodeId == directoryId);
                if (directoryId == null)
                    subdirectoriesQuery = subdirectoriesQuery.Where(d => d.ParentDirectoryNodeId == null);
                else
                    subdirectoriesQuery = subdirectoriesQuery.Where(d => d.ParentDirectoryNodeId == directoryId);

                List<DirectoryNode> subdirectories = await subdirectoriesQuery.ToListAsync();

                // The map filter runs in memory after loading. With showForMap false every
                // subdirectory is kept; with true only those with UseOnMap set are kept.
                foreach (var subdirectory in subdirectories.Where(u => !showForMap || u.UseOnMap == showForMap))
                {
                    directoryMetadata.Directories.Add(subdirectory.ToShortMetadataDto());
                }

                // Mission-bound files never appear in ordinary directory listings;
                // ListMissionDirectory lists them instead.
                IQueryable<FileNode> filesQuery = fileNodeRepository.GetMany(f => f.MissionId == null);

                if (directoryId == null)
                    filesQuery = filesQuery.Where(d => d.ParentDirectoryNodeId == null);
                else
                    filesQuery = filesQuery.Where(d => d.ParentDirectoryNodeId == directoryId);

                List<FileNode> files = await filesQuery.ToListAsync();

                // Applies the same map rule as for subdirectories, using ShowToUserOnMap instead
                // of UseOnMap.
                foreach (var file in files.Where(u => !showForMap || u.ShowToUserOnMap == showForMap))
                {
                    directoryMetadata.Files.Add(file.ToMetadataDto());
                }

                return directoryMetadata;
            }
        }

        /// <summary>
        /// Builds a department visibility filter for directories. A null current department lets
        /// every node through; otherwise a node passes when its main department matches, when it
        /// has none, or when its id is share-allowed.
        /// </summary>
        private Expression<Func<DirectoryNode, bool>> GetDepartmentCondition(Guid? currentDepartment, HashSet<Guid> allowedIds)
        {
            if (currentDepartment == null) return d => true;
            return d =>
            (d.MainDepartmentId.HasValue && d.MainDepartmentId == currentDepartment) ||
            (!d.MainDepartmentId.HasValue) ||
            (allowedIds.Contains(d.Id));
        }
        /// <summary>
        /// The file counterpart of the directory condition. It also always excludes mission files,
        /// even when no current department is known.
        /// </summary>
        private Expression<Func<FileNode, bool>> GetFileCondition(Guid? currentDepartment, HashSet<Guid> allowedIds)
        {
            if (currentDepartment == null)
                return f => f.MissionId == null;
            return f =>
            ((f.MainDepartmentId.HasValue && f.MainDepartmentId == currentDepartment) ||
            (!f.MainDepartmentId.HasValue) ||
            (allowedIds.Contains(f.Id))) && f.MissionId == null;
        }

        /// <summary>
        /// Creates a directory, optionally with a caller-chosen id taken from path. If a node with
        /// that id already exists, nothing is written, and the result echoes the requested name and
        /// parent, not the stored ones.
        /// </summary>
        public async Task<DirectoryOperationResultDto> CreateDirectory(string parentDirectoryPath, string name, bool useOnMap, string path, bool ignoreParentIfNotExists, Guid? mainDepartmentId = null)
        {

            Guid? parentDirectoryId = directoryPathParser.Parse(parentDirectoryPath);
            Guid? pathId = directoryPathParser.Parse(path);
            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                if (pathId != null && directoryNodeRepository.Any(d => d.Id == pathId.Value))
                {
                    return new DirectoryOperationResultDto()
                    {
                        DirectoryPath = pathId.ToString()!,
                        ParentDirectoryPath = parentDirectoryId?.ToString(),
                        Name = name,
                    };
                }

                // The parent existence is checked only when a parent id was given.
                bool exists = parentDirectoryId != null && directoryNodeRepository.Any(d => d.Id == parentDirectoryId);
                // With ignoreParentIfNotExists, a missing parent sends the new directory to the
                // root instead of failing. For example, an unknown parent id becomes null and the
                // directory is created at top level.
                if (parentDirectoryId != null && !exists && ignoreParentIfNotExists)
                    parentDirectoryId = null;

                if (parentDirectoryId != null && !exists)
                {
                    throw new DocumentArchiveDirectoryNotFoundException(parentDirectoryId.ToString()!);
                }

                // Directory names go through SanitizePath, while file names use SanitizeFilename.
                string sanitizedName = PathSanitizer.SanitizePath(name);

                // The name is de-duplicated among the siblings under the chosen parent. That
                // parent may be the root after the fallback above.
                string directoryName = await documentNamingSubservice.GetDirectoryNameAfterDuplicateCheck(parentDirectoryId, null, sanitizedName);

                var directory = new DirectoryNode
                {
                    Name = directoryName,
                    ParentDirectoryNodeId = parentDirectoryId,
                    UseOnMap = useOnMap,
                    MainDepartmentId = mainDepartmentId
                };

                // The id is set only when the caller supplied one. Otherwise the id comes back
                // from AddAsync.
                if (pathId != null) directory.Id = pathId.Value;
                Guid newDirectoryId = await directoryNodeRepository.AddAsync(directory);
                return new DirectoryOperationResultDto()
                {
                    DirectoryPath = newDirectoryId.ToString(),
                    Name = directory.Name,
                    ParentDirectoryPath = directory.ParentDirectoryNodeId?.ToString(),
                };
            }
        }

        /// <summary>
        /// Renames a directory and overwrites its UseOnMap flag in the same update. The root cannot
        /// be renamed because it has no node.
        /// </summary>
        public async Task<DirectoryOperationResultDto> RenameDirectory(string newName, string directoryPath, bool useOnMap)
        {
            Guid? directoryId = directoryPathParser.Parse(directoryPath);
            if (directoryId == null)
            {
                throw new DocumentArchiveException("Cannot rename root directory.");
            }

            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                DirectoryNode? directory = await directoryNodeRepository.GetAll().SingleOrDefaultAsync(d => d.Id == directoryId);
                if (directory == null)
                {
                    throw new DocumentArchiveDirectoryNotFoundException(directoryId.ToString()!);
                }

                string sanitizedName = PathSanitizer.SanitizePath(newName);

                // The directory's own id is passed so the duplicate check covers its current
                // siblings under the same parent.
                directory.Name = await documentNamingSubservice.GetDirectoryNameAfterDuplicateCheck(
                    directory.ParentDirectoryNodeId,
                    directory.Id,
                    sanitizedName);
                directory.UseOnMap = useOnMap;

                await directoryNodeRepository.UpdateAsync(directory);
                return new DirectoryOperationResultDto()
                {
                    DirectoryPath = directory.Id.ToString(),
                    Name = directory.Name,
                    ParentDirectoryPath = directory.ParentDirectoryNodeId?.ToString(),
                };
            }
        }
        /// <summary>
        /// Deletes a directory and its whole subtree in one transaction. It returns the ids of the
        /// deleted directories together with the ids of the files found in them.
        /// </summary>
        public async Task<List<Guid>> DeleteDirectory(string directoryPath)
        {
            Guid? directoryId = directoryPathParser.Parse(directoryPath);
            if (directoryId == null)
            {
                throw new DocumentArchiveException("Cannot remove root directory.");
            }

            using var transaction = executionContextDataContextScopeFactory.CreateSharedTransactionScope(executionContext!);

            // Every directory is loaded with its subdirectories, so the walk in
            // DeleteSingleDirectory can run over the in-memory tree instead of querying level by
            // level.
            List<DirectoryNode> allDirectories = await directoryNodeRepository
                .GetAll()
                .Include(d => d.Subdirectories)
                .ToListAsync();
            List<Guid> res = await DeleteSingleDirectory(directoryId.Value, allDirectories);


            await transaction.CommitAsync();

            return res;
        }

        /// <summary>
        /// All paths are parsed before the transaction opens, so a single root path rejects the
        /// whole request before anything is deleted.
        /// </summary>
        public async Task<List<Guid>> DeleteDirectories(params string[] directoryPaths)
        {
            if (directoryPaths == null)
            {
                throw new DocumentArchiveException("One or more directories required to delete");
            }
            List<Guid?> directoriesToDelete = new();
            foreach (string path in directoryPaths)
            {
                Guid? directoryId = directoryPathParser.Parse(path);
                if (directoryId == null)
                {
                    throw new DocumentArchiveException("Cannot remove root directory.");
                }
                directoriesToDelete.Add(directoryId);
            }

            using var transaction = executionContextDataContextScopeFactory.CreateSharedTransactionScope(executionContext!);

            // One in-memory tree is shared by all deletions in this call. Removals made by one
            // DeleteSingleDirectory call are visible to the next.
            List<DirectoryNode> restAllDirectories = await directoryNodeRepository
                .GetAll()
                .Include(d => d.Subdirectories)
                .ToListAsync();

            List<Guid> deletedIds = new();
            foreach (Guid? directoryDelete in directoriesToDelete)
            {
                if (directoryDelete == null) continue;
                // A missing directory throws from inside the loop, so the transaction is never
                // committed and deletions made earlier in the loop are not committed either.
                List<Guid> deleted = await DeleteSingleDirectory(directoryDelete.Value, restAllDirectories);

                if (deleted.Count > 0)
                    deletedIds.AddRange(deleted);
            }

            await transaction.CommitAsync();

            return deletedIds;
        }

        /// <summary>
        /// Deletes a subtree bottom-up with an explicit stack. A node is deleted only once its
        /// Subdirectories collection is empty, and each deleted node removes itself from its
        /// parent's collection, so the parent empties as its children go.
        /// </summary>
        private async Task<List<Guid>> DeleteSingleDirectory(
            Guid directoryId,
            List<DirectoryNode> allDirectories)
        {
            // A directory id that is not in the loaded list throws the not-found exception.
            DirectoryNode? directory = allDirectories.SingleOrDefault(d => d.Id == directoryId);
            if (directory == null)
            {
                throw new DocumentArchiveDirectoryNotFoundException(directoryId.ToString());
            }

            List<Guid> deletedIds = new();
            Stack<DirectoryNode> nodeStack = new();

            nodeStack.Push(directory);

            while (nodeStack.Count > 0)
            {
                DirectoryNode currentNode = nodeStack.Peek();

                // A node that still has children pushes all of them and stays on the stack. It is
                // peeked again only after every pushed child has been popped.
                if (currentNode.Subdirectories.Any())
                {
                    foreach (DirectoryNode subdirectory in currentNode.Subdirectories)
                    {
                        nodeStack.Push(subdirectory);
                    }
                }
                else
                {
                    nodeStack.Pop();

                    // Top-level nodes have no parent collection to update. Every other node relies
                    // on its ParentDirectoryNode navigation being populated from the loaded tree.
                    if (currentNode.ParentDirectoryNodeId != null)
                    {
                        currentNode.ParentDirectoryNode.Subdirectories.Remove(currentNode);
                    }

                    deletedIds.Add(currentNode.Id);

                    // The file ids under this directory are collected for the result. Only the
                    // directory node itself is deleted through the repository here.
                    List<Guid> files = await fileNodeRepository
                        .GetMany(f => f.ParentDirectoryNodeId == currentNode.Id)
                        .Select(f => f.Id)
                        .ToListAsync();
                    if (files.Count > 0) deletedIds.AddRange(files);

                    await directoryNodeRepository.DeleteAsync(currentNode);
                }
            }

            return deletedIds;
        }

        /// <summary>
        /// Unknown ids are skipped. The results are sorted by name in memory after mapping, so the
        /// order does not depend on the database.
        /// </summary>
        public async Task<IEnumerable<FileMetadataDto>> GetFilesMetadata(IEnumerable<Guid> filesIds)
        {
            if (filesIds == null) throw new ArgumentNullException(nameof(filesIds));

            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                return (await fileNodeRepository.GetMany(x => filesIds.Contains(x.Id))
                    .ToListAsync())!.Select(x => x.ToMetadataDto())
                    .OrderBy(x => x.Name)
                    .ToList();
            }
        }

        /// <summary>
        /// Runs in the mission-files scope so that mission-bound files are visible to the check. It
        /// is true only when the file exists and has a mission id.
        /// </summary>
        public async Task<bool> IsMissionFile(FileLocationDto fileLocation)
        {
            if (fileLocation == null) throw new ArgumentNullException(nameof(fileLocation));

            using (executionContextDataContextScopeFactory.CreateSharedScopeForMissionFiles(executionContext!))
            {
                return await fileNodeRepository.AnyAsync(f => f.Id == fileLocation.FileId && f.MissionId != null);
            }
        }

        /// <summary>
        /// True when at least one mission-bound file sits directly in the directory. A null id
        /// checks files at the root.
        /// </summary>
        public async Task<bool> IsMissionDirectory(string contractDirectoryPath)
        {
            using (executionContextDataContextScopeFactory.CreateSharedScopeForMissionFiles(executionContext!))
            {
                Guid? directoryId = directoryPathParser.Parse(contractDirectoryPath);
                return await fileNodeRepository.AnyAsync(f => f.ParentDirectoryNodeId == directoryId && f.MissionId != null);
            }
        }

        /// <summary>
        /// Registers a placeholder file without content: the node gets Completed set to 1 and an
        /// empty content row. CreateFileContent later fills in the bytes.
        /// </summary>
        public async Task CreateFileMetaDate(FileMetadataDto fileLocationDto)
        {
            Guid? directoryId = directoryPathParser.Parse(fileLocationDto.DirectoryPath);

            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                // An unknown directory id falls back to the root instead of throwing, unlike
                // SaveFile.
                if (directoryId.HasValue)
                {
                    bool dirExists = directoryNodeRepository.Any(d => d.Id == directoryId);
                    if (!dirExists)
                        directoryId = null;
                }

                // An existing id makes the call a no-op, so repeated registrations do not
                // duplicate the node.
                bool fileExists = fileNodeRepository.Any(d => d.Id == fileLocationDto.Id);
                if (fileExists)
                    return;

                string sanitizedName = PathSanitizer.SanitizeFilename(fileLocationDto.Name);
                string nameWithoutExtension = Path.GetFileNameWithoutExtension(sanitizedName);

                // The transaction is opened inside the shared scope and covers the duplicate check
                // and both inserts.
                using var transaction = executionContextDataContextScopeFactory.CreateSharedTransactionScope(executionContext!);
                var finalName = await documentNamingSubservice.GetFilenameAfterDuplicateCheck(directoryId, null, nameWithoutExtension);
                var extension = Path.GetExtension(fileLocationDto.Extension);

                var file = new FileNode
                {
                    Id = fileLocationDto.Id,
                    SizeBytes = fileLocationDto.SizeBytes,
                    Extension = extension,
                    MimeType = fileLocationDto.MimeType,
                    Name = finalName,
                    Completed = 1,
                    GeneratingShareEventsCompleted = true,
                    MainDepartmentId = fileLocationDto.MainDepartmentId,
                    CreatedByUserId = fileLocationDto.CreatedByUserId,
                    CreatedByUserName = fileLocationDto.CreatedByUserName,
                    ParentDirectoryNodeId = directoryId,
                };

                Guid fileId = await fileNodeRepository.AddAsync(file);

                var fileContent = new FileContent
                {
                    File = file,
                    Content = Array.Empty<byte>()
                };

                await fileContentRepository.AddAsync(fileContent);
                await transaction.CommitAsync();
            }
        }
        /// <summary>
        /// Fills in the bytes of a node created earlier, for example by CreateFileMetaDate. It
        /// marks the node complete at 100 and adds a thumbnail for image types.
        /// </summary>
        public async Task CreateFileContent(Guid contractId, byte[] toArray)
        {
            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                // The existence check runs before the transaction opens, so an unknown id throws
                // without opening it.
                var whereQuery = fileNodeRepository.Any(d => d.Id == contractId);

                if (!whereQuery) 
                    throw new DocumentArchiveFileNotFoundException(contractId);

                using var transaction = executionContextDataContextScopeFactory.CreateSharedTransactionScope(executionContext!);

                // The content row is loaded with the node so its bytes can be replaced in place
                // rather than by inserting a new row.
                var node = await fileNodeRepository.GetMany(f => f.Id == contractId).Include(n=>n.FileContent).FirstOrDefaultAsync();

                node.FileContent.Content = toArray;
                node.Completed = 100;
                node.GeneratingShareEventsCompleted = true;
                await fileNodeRepository.UpdateAsync(node);

                ThumbnailResult thumbnail = ThumbnailResult.NoThumbnail;

                // Unlike SaveFile, the thumbnail is generated inside the open transaction, after
                // the node update has been issued.
                if (node.MimeType.StartsWith("image"))
                    thumbnail = await thumbnailGenerator.GenerateThumbnail(node.FileContent!.Content, DocumentArchiveConstants.FileThumbnailWidth, DocumentArchiveConstants.FileThumbnailHeight);

                if (thumbnail.HasThumbnail)
                {
                    var fileThumbnail = new FileThumbnail()
                    {
                        File = node,
                        Content = thumbnail.Content,
                        ImageHeight = thumbnail.Height,
                        ImageWidth = thumbnail.Width,
                        MimeType = thumbnail.MimeType,
                        SizeBytes = thumbnail.Content.Length,
                        Name = $"thumbnail_{node.Name}"
                    };

                    await fileThumbnailRepository.AddAsync(fileThumbnail);
                }

                await transaction.CommitAsync();
            }
        }

        /// <summary>
        /// Stores the percentage as given, with no range check. CreateFileMetaDate starts a file at
        /// 1, and SaveFile and CreateFileContent set it to 100.
        /// </summary>
        public async Task ChangeFileCompletionPercentage(Guid fileId, int percentage)
        {
            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                FileNode? file = await fileNodeRepository
                                    .GetAll()
                                    .FirstOrDefaultAsync(f => f.Id == fileId);
                if (file == null)
                {
                    throw new DocumentArchiveFileNotFoundException(fileId);
                }

                file.Completed = percentage;
                await fileNodeRepository.UpdateAsync(file);
            }
        }

        /// <summary>
        /// Sets the flag that SaveFile, CreateFileMetaDate and CreateFileContent set to true. An
        /// unknown file id throws.
        /// </summary>
        public async Task SetFileGeneratingEventState(Guid fileId, bool completed)
        {
            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                FileNode? file = await fileNodeRepository
                                    .GetAll()
                                    .FirstOrDefaultAsync(f => f.Id == fileId);
                if (file == null)
                {
                    throw new DocumentArchiveFileNotFoundException(fileId);
                }

                file.GeneratingShareEventsCompleted = completed;
                await fileNodeRepository.UpdateAsync(file);
            }
        }

        /// <summary>
        /// A path that parses to null, meaning the root, reports false because the root has no
        /// node.
        /// </summary>
        public async Task<bool> IsDirectoryExists(string contractDirectoryPath)
        {
            using (executionContextDataContextScopeFactory.CreateSharedScope(executionContext!))
            {
                Guid? directoryId = directoryPathParser.Parse(contractDirectoryPath);

                if (directoryId == null) return false;

                return directoryNodeRepository.Any(d => d.Id == directoryId.Value);
            }
        }

        /// <summary>
        /// Lists the files bound to one mission as a flat listing with no subdirectories. Files with
        /// the ".shared" extension are always left out.
        /// </summary>
        public async Task<DirectoryMetadataDto> ListMissionDirectory(Guid missionId, DocumentArchiveConstantsContentTypes contentTypes)
        {
            // Runs in the mission-files scope, since ordinary listings exclude files with a
            // mission id.
            using (executionContextDataContextScopeFactory.CreateSharedScopeForMissionFiles(executionContext!))
            {
                // Only the mission id selects files. Their parent directory is ignored, which is
                // what makes the listing flat.
                IQueryable<FileNode> files = fileNodeRepository.GetMany(d => d.MissionId == missionId);

                DirectoryMetadataDto metadata = new DirectoryMetadataDto();

                List<FileNode> filesList = await files
                    .Where(d => d.Extension != ".shared")
                    .ToListAsync();

                foreach (var file in filesList)
                {
                    metadata.Files.Add(file.ToMetadataDto()!);
                }

                return metadata;
            }
        }
    }
}
