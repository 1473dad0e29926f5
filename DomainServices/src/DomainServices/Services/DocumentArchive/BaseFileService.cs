/*
 * Routes file operations for one file category to a document archive and keeps related state in
 * step. Each public method asks the factory for the archive matching the subclass's
 * SupportedFileCategory, turns the incoming contract into archive DTOs, and calls the archive.
 * Most methods that change anything then send a change event through the client notifier.
 * Deletions also remove share rows and processing-queue rows tied to the file ids, and thumbnail
 * downloads go through a distributed cache keyed by file id.
 */
using Common;
using Common.Constants;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Logging;
using DocumentArchive.Abstractions;
using DocumentArchive.Abstractions.Dtos;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Synchronization;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Notifiers;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Tasks;

namespace DomainServices.Services.DocumentArchive;

/// <summary>
/// Subclasses set only SupportedFileCategory; every operation here relies on that value to choose
/// which archive the factory builds.
/// </summary>
internal abstract class BaseFileService : IFileService
{
    /// <summary>
    /// Factory that builds the archive for a category; methods call Create on every request rather
    /// than keeping an archive instance.
    /// </summary>
    protected readonly IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchive;
    /// <summary>
    /// Supplies the current user and department context, read both for the uploader's identity and
    /// for the main department stamped on saved files.
    /// </summary>
    protected readonly ISecurityContextProvider securityContextProvider;
    protected readonly IUserService userService;

    /// <summary>
    /// Processing-queue rows are matched on DocumentArchiveId and removed here when their file is
    /// deleted.
    /// </summary>
    private readonly IRepository<DocumentArchiveProcessingQueue> _processQueueRepo;
    /// <summary>
    /// Share rows are matched either directly on DocumentArchiveId or through InheritedFrom, and
    /// both kinds are removed on delete.
    /// </summary>
    private readonly IRepository<DocumentArchiveShare> _shareRepo;
    /// <summary>
    /// Holds serialized thumbnail results only, under keys built from the file id.
    /// </summary>
    private readonly IDistributedCache _cache;
    private readonly IConfiguration _configuration;
    private readonly ILogger _logger;
    private readonly IDocumentArchiveClientNotifier _documentArchiveClientNotifier;

    public abstract FileCategoryEnum SupportedFileCategory { get; }

    protected BaseFileService(IRepository<DocumentArchiveProcessingQueue> processQueueRepo, IRepository<DocumentArchiveShare> shareRepo, IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchive, ISecurityContextProvider securityContextProvider, IUserService userService, IDistributedCache cache, IConfiguration configuration, ILogger logger, IDocumentArchiveClientNotifier documentArchiveClientNotifier)
    {
        _processQueueRepo = processQueueRepo;
        _shareRepo = shareRepo;
        _cache = cache;
        _configuration = configuration;
        _logger = logger;
        _documentArchiveClientNotifier = documentArchiveClientNotifier;

        this.fileCategoryDocumentArchive = fileCategoryDocumentArchive;
        this.securityContextProvider = securityContextProvider;
        this.userService = userService;
    }


    /// <summary>
    /// FileId must be set: reading FileId!.Value on a null id throws InvalidOperationException
    /// before the archive is touched.
    /// </summary>
    public async Task<OperationResultContract> AddFileToFavourites(FileLocationContract contract)
    {
        if (contract == null) throw new ArgumentNullException(nameof(contract));

        var documentArchive = await this.fileCategoryDocumentArchive.Create(this.SupportedFileCategory);

        var fileLocation = new FileLocationDto(contract.FileId!.Value, contract.ParentDirectoryPath);

        await documentArchive.AddToFavourites(fileLocation);

        // Favourite changes are reported with ActionType Add, the same action used for other
        // updates in this class.
        await _documentArchiveClientNotifier.DocumentArchiveChanged(new DocumentArchiveChangedEvent { ActionType = ActionTypeEnum.Add });

        return new OperationResultContract(true, string.Empty);
    }

    /// <summary>
    /// Deletes the file in the archive first, notifies clients, and then removes the database rows
    /// that refer to the file id.
    /// </summary>
    public async Task<OperationResultContract> DeleteFile(FileLocationContract contract)
    {
        if (contract == null) throw new ArgumentNullException(nameof(contract));


        var documentArchive = await this.fileCategoryDocumentArchive.Create(this.SupportedFileCategory);

        var fileLocation = new FileLocationDto(contract.FileId!.Value, contract.ParentDirectoryPath);
        await documentArchive.DeleteFile(fileLocation);

        await _documentArchiveClientNotifier.DocumentArchiveChanged(new DocumentArchiveChangedEvent() { ActionType = ActionTypeEnum.Delete });

        var Id = contract.FileId;
        // Catches shares granted on the file itself and shares inherited from it, so no share row
        // is left pointing at the deleted id.
        var shares = await _shareRepo.GetMany(s => s.DocumentArchiveId == Id || s.InheritedFrom == Id).ToListAsync();
        // The Any checks skip the delete call when the queries return nothing.
        if (shares.Any()) await _shareRepo.DeleteRangeAsync(shares);

        var process = await _processQueueRepo.GetMany(s => Id == s.DocumentArchiveId).ToListAsync();
        if (process.Any()) await _processQueueRepo.DeleteRangeAsync(process);

        return new OperationResultContract(true, string.Empty);
    }

    /// <summary>
    /// Batch delete: all files go to the archive in one call, then related rows are cleaned up per
    /// id; an empty input still creates the archive and sends a Delete event.
    /// </summary>
    public async Task<OperationResultContract> DeleteFiles(IEnumerable<FileLocationContract> contract)
    {
        if (contract == null) throw new ArgumentNullException(nameof(contract));


        var documentArchive = await this.fileCategoryDocumentArchive.Create(this.SupportedFileCategory);

        // Every entry needs a FileId; one null id throws during ToArray, before anything is
        // deleted.
        var files = contract.Select(f => new FileLocationDto(f.FileId!.Value, f.ParentDirectoryPath)).ToArray();
        await documentArchive.DeleteFiles(files);

        await _documentArchiveClientNotifier.DocumentArchiveChanged(new DocumentArchiveChangedEvent() { ActionType = ActionTypeEnum.Delete });

        var Ids = files.Select(a => a.FileId).ToList();
        foreach (var Id in Ids)
        {
            // Same direct-or-inherited share match as in DeleteFile, run once for each file id in
            // the batch.
            var shares = await _shareRepo.GetMany(s => s.DocumentArchiveId == Id || s.InheritedFrom == Id).ToListAsync();
            if (shares.Any()) await _shareRepo.DeleteRangeAsync(shares);

            // This query matches queue rows for every id in the batch rather than only the current
            // id.
            var process = await _processQueueRepo.GetMany(s => Ids.Contains(s.DocumentArchiveId)).ToListAsync();
            if (process.Any()) await _processQueueRepo.DeleteRangeAsync(process);
        }

        return new OperationResultContract(true, string.Empty);
    }

    /// <summary>
    /// Reads the full file content from the archive and copies it field by field into the response;
    /// no caching is applied here.
    /// </summary>
    public async Task<DownloadResultContract> DownloadFile(FileLocationContract contract)
    {
        if (contract == null) throw new ArgumentNullException(nameof(contract));

        var documentArchive = await this.fileCategoryDocumentArchive.Create(this.SupportedFileCategory);

        var fileLocation = new FileLocationDto(contract.FileId!.Value, contract.ParentDirectoryPath);

        var data = await documentArchive.GetFile(fileLocation);

        return new DownloadResultContract
        {
            Content = data.Content,
            MimeType = data.MimeType,
            Name = data.Name,
            SizeBytes = data.SizeBytes,
        };
    }

    /// <summary>
    /// Thumbnail lookup with a read-through cache: a hit returns the stored JSON, a miss asks the
    /// archive and stores whatever it returned, including no thumbnail.
    /// </summary>
    public async Task<DownloadResultContract> DownloadFileThumbnail(FileLocationContract contract)
    {
        ArgumentNullException.ThrowIfNull(contract);

        // The key uses only the file id, e.g. FileThumbnail_ followed by the Guid, so the same
        // file id in another directory or category shares one entry.
        string cacheKey = $"FileThumbnail_{contract.FileId}";
        byte[]? cachedThumbnail = await _cache.GetAsync(cacheKey);
        // A cached null result is stored as non-empty JSON bytes, so it still counts as a hit and
        // deserializes back to null.
        if (cachedThumbnail != null)
        {
            return JsonSerializer.Deserialize<DownloadResultContract>(cachedThumbnail);
        }

        var documentArchive = await this.fileCategoryDocumentArchive.Create(this.SupportedFileCategory);

        var fileLocation = new FileLocationDto(contract.FileId!.Value, contract.ParentDirectoryPath);

        // The archive may return null when no thumbnail exists; result then stays null.
        var data = await documentArchive.GetFileThumbnailOrNull(fileLocation);

        DownloadResultContract? result = null;

        if (data is not null)
            result = new DownloadResultContract
            {
                Content = data.Content,
                MimeType = data.MimeType,
                Name = data.Name,
                SizeBytes = data.SizeBytes,
            };

        // Serializing a null result produces the JSON literal null, so later calls return null
        // from the cache without reaching the archive until the entry expires.
        byte[] serializedData = JsonSerializer.SerializeToUtf8Bytes(result);

        // INFO: Save to cache and return thumbnail data.
        int fileThumbnailCacheExpration = _configuration.GetValue<int>("DocumentArchive:FileThumbnailCacheSlidingExpirationInSeconds");

        // Sliding expiration resets on each read, so a thumbnail requested often stays cached;
        // GetValue yields 0 when the setting is absent.
        await _cache.SetAsync(cacheKey, serializedData, new DistributedCacheEntryOptions
        {
            SlidingExpiration = TimeSpan.FromSeconds(fileThumbnailCacheExpration)
        });

        return result;
    }

    /// <summary>
    /// showForMap is passed straight to the archive, which decides how it filters the favourites.
    /// </summary>
    public async Task<GetFilesResultContract> GetFavouriteFiles(bool showForMap = false)
    {
        var documentArchive = await this.fileCategoryDocumentArchive.Create(this.SupportedFileCategory);

        var favouriteFiles = await documentArchive.GetFavouriteFiles(showForMap);

        return new GetFilesResultContract
        {
            Files = favouriteFiles.Select(f => new GetFileMetadataResultContract(f)),
        };
    }

    /// <summary>
    /// Moves a file to another main department and reports the change to clients as an Add action.
    /// </summary>
    public async Task ChangeFileMainDepartmentId(ChangeDepartmentFileContract contract)
    {
        if (contract == null) throw new ArgumentNullException(nameof(contract));

        var documentArchive = await this.fileCategoryDocumentArchive.Create(this.SupportedFileCategory);
        var file = new FileLocationDto(contract.FileId!.Value, contract.ParentDirectoryPath);

        await documentArchive.ChangeFileMainDepartmentId(contract.MainDepartmentId, file);

        await this._documentArchiveClientNotifier.DocumentArchiveChanged(new()
        {
            ActionType = ActionTypeEnum.Add
        });
    }

    /// <summary>
    /// No range check on percentage here; the value goes to the archive as given.
    /// </summary>
    public async Task ChangeFileCompletionPercentage(Guid fileId, int percentage)
    {
        var documentArchive = await this.fileCategoryDocumentArchive.Create(this.SupportedFileCategory);

        await documentArchive.ChangeFileCompletionPercentage(fileId, percentage);

        await this._documentArchiveClientNotifier.DocumentArchiveChanged(new()
        {
            ActionType = ActionTypeEnum.Add
        });
    }

    /// <summary>
    /// Records whether event generation for the file has completed, then notifies clients.
    /// </summary>
    public async Task SetFileGeneratingEventState(Guid fileId, bool completed)
    {
        var documentArchive = await this.fileCategoryDocumentArchive.Create(this.SupportedFileCategory);

        await documentArchive.SetFileGeneratingEventState(fileId, completed);

        await this._documentArchiveClientNotifier.DocumentArchiveChanged(new()
        {
            ActionType = ActionTypeEnum.Add
        });
    }

    /// <summary>
    /// Read-only lookups like this one and IsMissionFile send no change event.
    /// </summary>
    public async Task<Guid?> GetFileMainDepartmentId(FileLocationContract contract)
    {
        if (contract == null) throw new ArgumentNullException(nameof(contract));

        var documentArchive = await this.fileCategoryDocumentArchive.Create(this.SupportedFileCategory);

        var mainDepartmentId = await documentArchive.GetFileMainDepartmentId(new FileLocationDto(contract.FileId!.Value, contract.ParentDirectoryPath));

        return mainDepartmentId;
    }

    public async Task<bool> IsMissionFile(FileLocationContract contract)
    {
        if (contract == null) throw new ArgumentNullException(nameof(contract));

        var documentArchive = await this.fileCategoryDocumentArchive.Create(this.SupportedFileCategory);

        var isMissionFile = await documentArchive.IsMissionFile(new FileLocationDto(contract.FileId!.Value, contract.ParentDirectoryPath));

        return isMissionFile;
    }

    public async Task<OperationResultContract> RemoveFileFromFavourites(FileLocationContract contract)
    {
        if (contract == null) throw new ArgumentNullException(nameof(contract));

        var documentArchive = await this.fileCategoryDocumentArchive.Create(this.SupportedFileCategory);

        var fileLocation = new FileLocationDto(contract.FileId!.Value, contract.ParentDirectoryPath);

        await documentArchive.RemoveFromFavourites(fileLocation);

        await _documentArchiveClientNotifier.DocumentArchiveChanged(new DocumentArchiveChangedEvent { ActionType = ActionTypeEnum.Add });

        return new OperationResultContract(true, string.Empty);
    }

    public async Task<SuccessfulFileOperationResultContract> RenameFile(RenameFileContract contract)
    {
        if (contract == null) throw new ArgumentNullException(nameof(contract));

        var documentArchive = await this.fileCategoryDocumentArchive.Create(this.SupportedFileCategory);

        var fileLocation = new FileLocationDto(contract.FileId!.Value, contract.ParentDirectoryPath);
        var result = await documentArchive.RenameFile(contract.NewName, fileLocation);

        await _documentArchiveClientNotifier.DocumentArchiveChanged(new DocumentArchiveChangedEvent { ActionType = ActionTypeEnum.Add });

        return new SuccessfulFileOperationResultContract
        {
            CreatedFileId = result.FileId,
            Name = result.Name,
            ParentDirectoryPath = result.ParentDirectoryPath,
        };
    }

    /// <summary>
    /// SearchName is the only search option filled in; other FileSearchOptionsDto fields keep their
    /// defaults.
    /// </summary>
    public async Task<GetFilesResultContract> Search(SearchFileContract contract)
    {
        if (contract == null) throw new ArgumentNullException(nameof(contract));

        var documentArchive = await this.fileCategoryDocumentArchive.Create(this.SupportedFileCategory);
        var favouriteFiles = await documentArchive.SearchFiles(new FileSearchOptionsDto
        {
            SearchName = contract.SearchName
        });

        return new GetFilesResultContract
        {
            Files = favouriteFiles.Select(f => new GetFileMetadataResultContract(f)),
        };
    }
    /// <summary>
    /// Saves one file, either from an HTTP form upload or, when File is null, from the
    /// synchronization payload; id is handed to the archive's SaveFile unchanged.
    /// </summary>
    public async Task<SuccessfulFileOperationResultContract> UploadFile(UploadFileContract contract, Guid? id = default)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        var siteContext = this.securityContextProvider.Get();
        // The current user is loaded only for the form-upload branch; the synchronization branch
        // records no creator.
        var saveFileDto = contract.File == null ?
            await this.CreateSaveFileDto(contract.FormFileSynchronizationContract, contract.ParentDirectoryPath, contract.MissionId) :
            await this.CreateSaveFileDto(contract.File, contract.ParentDirectoryPath, await userService.GetByIdAsync(siteContext.UserId), contract.MissionId);

        var documentArchive = await this.fileCategoryDocumentArchive.Create(this.SupportedFileCategory);
        var result = await documentArchive.SaveFile(saveFileDto, id);

        await this._documentArchiveClientNotifier.DocumentArchiveChanged(new()
        {
            ActionType = ActionTypeEnum.Add
        });
        // Unlike the batch upload, this result also carries the saved file's extension.
        return new SuccessfulFileOperationResultContract
        {
            CreatedFileId = result.FileId,
            Name = result.Name,
            ParentDirectoryPath = result.ParentDirectoryPath,
            Extension = result.Extension,
        };
    }

    /// <summary>
    /// Uploads several files under one parent directory; a save failure for one file is logged and
    /// recorded without stopping the others.
    /// </summary>
    public async Task<UploadMultipleFilesResultContract> UploadMultipleFiles(UploadMultipleFilesContract contract)
    {
        if (contract == null) throw new ArgumentNullException(nameof(contract));

        var result = new UploadMultipleFilesResultContract();

        var siteContext = this.securityContextProvider.Get();
        // The user and archive are fetched once and reused for every file in the loop.
        var user = await userService.GetByIdAsync(siteContext.UserId);
        var documentArchive = await this.fileCategoryDocumentArchive.Create(this.SupportedFileCategory);

        foreach (var file in contract.Files)
        {
            // Building the DTO sits outside the try block, so an error reading a file's stream
            // ends the whole call instead of being recorded as a failed upload.
            var saveFileDto = await this.CreateSaveFileDto(file, contract.ParentDirectoryPath, user, contract.MissionId);

            try
            {
                var saveFileResult = await documentArchive.SaveFile(saveFileDto);

                result.SuccessfulUploads.Add(new SuccessfulFileOperationResultContract
                {
                    CreatedFileId = saveFileResult.FileId,
                    Name = saveFileResult.Name,
                    ParentDirectoryPath = saveFileResult.ParentDirectoryPath,
                });
            }
            catch (Exception ex)
            {
                // The log message names the file and target directory so a single failed entry in
                // a batch can be traced.
                _logger.Error(ex, $"Error uploading file '{saveFileDto.Name}', parent directory path: {contract.ParentDirectoryPath}.");

                result.FailedUploads.Add(new FailedFileOperationResultContract
                {
                    Name = saveFileDto.Name,
                });
            }
        }

        // One notification is sent after the loop, even when every upload failed or the list was
        // empty.
        await this._documentArchiveClientNotifier.DocumentArchiveChanged(new()
        {
            ActionType = ActionTypeEnum.Add
        });

        return result;
    }

    /// <summary>
    /// Reads the whole uploaded stream into a byte array in memory and fills a SaveFileDto with the
    /// creator and department context.
    /// </summary>
    private async Task<SaveFileDto> CreateSaveFileDto(IFormFile file, string parentDirectoryPath, UserContract creatorUser, Guid? missionId = default)
    {
        if (file == null) throw new ArgumentNullException(nameof(file));

        if (creatorUser == null) throw new ArgumentNullException(nameof(creatorUser));

        byte[] fileContent;
        // Disposing both streams after the copy releases the upload stream; the byte array
        // survives because ToArray copies the buffer.
        using (MemoryStream memoryStream = new MemoryStream())
        using (Stream fileStream = file.OpenReadStream())
        {
            fileStream.CopyTo(memoryStream);
            fileContent = memoryStream.ToArray();
        }

        // Path.GetFileName keeps only the last path segment, e.g. docs/report.pdf becomes
        // report.pdf.
        var saveFileDto = new SaveFileDto
        {
            Content = fileContent,
            CreatedByUserId = creatorUser.Id,
            CreatedByUserName = creatorUser.Name,
            DirectoryPath = parentDirectoryPath,
            MimeType = file.ContentType,
            Name = Path.GetFileName(file.FileName),
            MissionId = missionId,
            MainDepartmentId = this.securityContextProvider.Get()?.DepartmentStationId
        };

        // The work above is synchronous; Task.FromResult only wraps the finished DTO to match the
        // async signature.
        return await Task.FromResult(saveFileDto);
    }

    /// <summary>
    /// Builds the DTO from synchronization data, which already carries the bytes, so no stream is
    /// read.
    /// </summary>
    private async Task<SaveFileDto> CreateSaveFileDto(FormFileSynchronizationContract file, string parentDirectoryPath, Guid? missionId = default)
    {
        if (file == null) throw new ArgumentNullException(nameof(file));

        // CreatedByUserId is Guid.Empty and CreatedByUserName is empty because no user is looked
        // up on this path.
        var saveFileDto = new SaveFileDto
        {
            Content = file.Data,
            CreatedByUserId = Guid.Empty,
            CreatedByUserName = string.Empty,
            DirectoryPath = parentDirectoryPath,
            MimeType = file.ContentType,
            Name = Path.GetFileName(file.FileName),
            MissionId = missionId,
            MainDepartmentId = this.securityContextProvider.Get()?.DepartmentStationId
        };

        return await Task.FromResult(saveFileDto);
    }

    /// <summary>
    /// Writes raw content for an existing file id to the archive and then notifies clients with an
    /// Add action.
    /// </summary>
    public async Task CreateFileContent(Guid contractId, byte[] toArray)
    {
        var documentArchive = await this.fileCategoryDocumentArchive.Create(this.SupportedFileCategory);

        await documentArchive.CreateFileContent(contractId, toArray);

        await this._documentArchiveClientNotifier.DocumentArchiveChanged(new()
        {
            ActionType = ActionTypeEnum.Add
        });
    }

    /// <summary>
    /// Passes prebuilt metadata to the archive unchanged; only a null argument is rejected here.
    /// </summary>
    public async Task CreateFileMetaDate(FileMetadataDto fileMetadata)
    {
        if (fileMetadata == null) throw new ArgumentNullException(nameof(fileMetadata));

        var documentArchive = await this.fileCategoryDocumentArchive.Create(this.SupportedFileCategory);

        await documentArchive.CreateFileMetaDate(fileMetadata);

        await this._documentArchiveClientNotifier.DocumentArchiveChanged(new()
        {
            ActionType = ActionTypeEnum.Add
        });
    }
}
