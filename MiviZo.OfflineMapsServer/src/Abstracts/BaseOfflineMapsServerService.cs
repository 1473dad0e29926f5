/*
 * Generic base for the offline map and map-layer services: it checks site codes and file names,
 * stores files uploaded in numbered parts, lists and deletes files, and serves sub-file content
 * from cached repository items. Each file format maps to one provider, chosen either from an
 * explicit format or from the file name through the file service. Reading a sub-file goes through
 * GetOrCreateRepositoryItemAsync, which checks the repository and, on a miss, builds the item
 * under a per-key semaphore from the file service's processing result. Uploading requires
 * UploadPartFileAsync for every part, then CompleteUploadFileAsync, which clears the processed
 * output and the cached item before merging the parts into the final file.
 */
using System.Security.Cryptography;
using Common.Logging;
using MiviZo.OfflineMapsServer.Common;
using MiviZo.OfflineMapsServer.Contracts.Requests;
using MiviZo.OfflineMapsServer.Contracts.Responses;
using MiviZo.OfflineMapsServer.Dto;
using MiviZo.OfflineMapsServer.Enums;
using MiviZo.OfflineMapsServer.Exceptions;
using MiviZo.OfflineMapsServer.Interfaces.Services.Repositories;
using Common.Enums;
using MiviZo.OfflineMapsServer.Infrastructure;
using Microsoft.AspNetCore.Http;

namespace MiviZo.OfflineMapsServer.Abstracts;

/// <summary>
/// TFileFormatEnum's values are the keys of the provider dictionary, and each provider reports its
/// own value through FileType.
/// </summary>
public abstract class BaseOfflineMapsServerService<TFileFormatEnum, TOfflineMapsServerProvider> 
    where TFileFormatEnum : Enum
    where TOfflineMapsServerProvider : BaseOfflineMapsServerProvider<TFileFormatEnum>
{
    private const string itemLockKeyTemplate = "BaseOfflineMapsServerService.{0}.GetOrCreateRepositoryItemAsync.Sc:{1}.File:{2}.";

    private readonly ILogger logger;
    private readonly IOfflineMapsServerRepository offlineMapsServerRepository;
    private readonly BaseOfflineMapsServerFileService<TFileFormatEnum> fileService;
    /// <summary>
    /// Holds one provider per format value; it is filled in the constructor and afterwards only
    /// read.
    /// </summary>
    private readonly IDictionary<TFileFormatEnum, TOfflineMapsServerProvider> fileProvidersDict;

    /// <summary>
    /// Per-item semaphores for item creation in progress, keyed by format type name, site code and
    /// file name. Every access happens under a lock on this dictionary, and an entry exists only
    /// while some caller holds or waits on its semaphore.
    /// </summary>
    private readonly IDictionary<string, SemaphoreSlimCounted> repositoryItemsLocks;
    
    private readonly IDictionary<string, string> filePathFilters = new Dictionary<string, string>
    {
        { "@2x.png", ".png" },
        { "@2x.json", ".json" }
    };

    public BaseOfflineMapsServerService(ILogger logger, IOfflineMapsServerRepository offlineMapsServerRepository, BaseOfflineMapsServerFileService<TFileFormatEnum> fileService, IEnumerable<TOfflineMapsServerProvider> fileProviders)
    {
        this.logger = logger;
        this.offlineMapsServerRepository = offlineMapsServerRepository;
        this.fileService = fileService;
        
        this.fileProvidersDict = new Dictionary<TFileFormatEnum, TOfflineMapsServerProvider>();
        // Dictionary.Add throws ArgumentException when two providers report the same FileType, so
        // construction fails instead of one provider replacing another.
        foreach (TOfflineMapsServerProvider provider in fileProviders)
        {
            this.fileProvidersDict.Add(provider.FileType, provider);
        }

        this.repositoryItemsLocks = new Dictionary<string, SemaphoreSlimCounted>();
    }

    /// <summary>
    /// Method only creates item instance
    /// </summary>
    private async Task<OfflineMapsServerRepositoryItemDto> CreateItemInstanceAsync(string siteCode, string itemFileNameWithExtension, TOfflineMapsServerProvider provider, OfflineMapsServerProcessingResultDto processingResultDto)
    {
        // Resolves the directory the provider should read from, then asks the provider to build
        // the item. The item is not added to the repository here; GetOrCreateRepositoryItemAsync
        // does that.
        try
        {
            string baseDirectoryAbsolutePath = string.Empty;
            
            // A processable format must already be processed successfully. Any other state,
            // including NotProcessed and both failure states, is reported to the client as an
            // error.
            if (processingResultDto.IsProcessable)
            {
                if (processingResultDto.OfflineMapsServerProcessingState != OfflineMapsServerProcessingStateEnum.ProcessedSuccess)
                {
                    string msg = $"It's not possible to load file, it's not processed yet. itemFileNameWithExtension: {itemFileNameWithExtension}.";
                    throw new OfflineMapsServerClientException(msg, siteCode);
                }

                string baseDirectoryRelativePath = processingResultDto.BaseDirectoryRelativePath;

                if (!string.IsNullOrEmpty(baseDirectoryRelativePath))
                {
                    baseDirectoryAbsolutePath = fileService.GetAbsolutePathForBaseDirectory(siteCode, itemFileNameWithExtension, baseDirectoryRelativePath);
                }
            }

            // Falls back to the uploaded file's own path when the format is not processable or the
            // processing result gave no relative base directory.
            if (string.IsNullOrEmpty(baseDirectoryAbsolutePath))
            {
                baseDirectoryAbsolutePath = fileService.GetFilePath(siteCode, itemFileNameWithExtension);
            }

            return await provider.CreateItemInstanceAsync(siteCode, itemFileNameWithExtension, baseDirectoryAbsolutePath, processingResultDto);
        }
        catch (Exception ex)
        {
            this.logger.Error(ex, "Error during creating offlineMap item instance.");
            
            // Only a successful processing result has output to remove. When the exception is the
            // not-processed error thrown above, the state is not ProcessedSuccess, so nothing is
            // deleted. Removal errors are logged and swallowed, so the original exception still
            // reaches the caller through throw; with its stack trace.
            if (processingResultDto.IsProcessable && processingResultDto.OfflineMapsServerProcessingState == OfflineMapsServerProcessingStateEnum.ProcessedSuccess)
            {
                string directoryToRemove = fileService.GetFileProcessedDestinationDirectory(siteCode, itemFileNameWithExtension, createIfNotExists: false);
                try { if (Directory.Exists(directoryToRemove)) { Directory.Delete(directoryToRemove, recursive: true); } }
                catch (Exception ex2) { this.logger.Error(ex2, "Error during removing processed directory."); }
            }

            throw;
        }
    }
    
    /// <summary>
    /// Checks every string-valued entry for null or empty. Entries whose value is null or not a
    /// string are skipped, because 'is string' is false for null.
    /// </summary>
    protected void ValidateApiParameters(IDictionary<string, object> parameters, string siteCode)
    {
        foreach (var parameter in parameters)
        {
            if (parameter.Value is string)
            {
                ValidateApiStringParameter(parameter.Key, parameter.Value.ToString(), siteCode);
            }
        }
    }

    /// <summary>
    /// Rejects null and empty strings with a null-parameter exception. siteCode is only passed on
    /// to the exception.
    /// </summary>
    protected void ValidateApiStringParameter(string paramName, string value, string siteCode = null)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new OfflineMapsServerNullParameterException(paramName, siteCode);
        }
    }

    /// <summary>
    /// Accepts null and leaves null checks to ValidateApiStringParameter. A value with a directory
    /// part fails because Path.GetFileName keeps only the last segment: 'a/b.tpk' gives 'b.tpk',
    /// which differs from the input. '.' and '..' equal their own file names, so they are rejected
    /// explicitly. An empty string passes here.
    /// </summary>
    private void ValidatePathNameParameter(string paramName, string value, string siteCode)
    {
        if (value is null)
        {
            return;
        }

        if (value != Path.GetFileName(value) || value == "." || value == "..")
        {
            string msg = $"Parameter must be a plain name without directory parts. {paramName}: {value}.";
            throw new OfflineMapsServerClientException(msg, siteCode);
        }
    }

    /// <summary>
    /// Only null is rejected; an empty array passes.
    /// </summary>
    protected void ValidateApiArrayParameter(string paramName, object[] value, string siteCode)
    {
        if (value == null)
        {
            throw new OfflineMapsServerNullParameterException(paramName, siteCode);
        }
    }


    /// <summary>
    /// An unknown format is reported as a client error, not as a KeyNotFoundException.
    /// </summary>
    protected TOfflineMapsServerProvider GetFileProvider(string siteCode, TFileFormatEnum fileFormat)
    {
        if (!this.fileProvidersDict.TryGetValue(fileFormat, out TOfflineMapsServerProvider? fileProvider))
        {
            string msg = $"File provider doesn't exist for selected file format. fileFormat: {fileFormat}.";
            throw new OfflineMapsServerClientException(msg, siteCode);
        }

        return fileProvider;
    }

    /// <summary>
    /// The file service works out the format from the file name, and the provider is then looked up
    /// the same way as in GetFileProvider.
    /// </summary>
    protected TOfflineMapsServerProvider GetFileProviderFromFileName(string siteCode, string fileNameWithExtension)
    {
        TFileFormatEnum fileFormat = this.fileService.GetFileFormatFromFileName(siteCode, fileNameWithExtension);
        return this.GetFileProvider(siteCode, fileFormat);
    }
    
    /// <summary>
    /// Returns the cached item, or builds and caches it. The first lookup needs no lock, which
    /// keeps a cache hit cheap. On a miss, callers for the same key share one semaphore, and the
    /// lookup is repeated after waiting because another caller may have added the item in the
    /// meantime. If building throws, nothing is added and a later call tries again.
    /// </summary>
    protected async Task<OfflineMapsServerRepositoryItemDto> GetOrCreateRepositoryItemAsync(string siteCode, string fileNameWithExtension, TOfflineMapsServerProvider provider)
    {
        OfflineMapsServerRepositoryItemDto? repositoryItemObject = this.offlineMapsServerRepository.GetItem(siteCode, fileNameWithExtension);

        if (repositoryItemObject is null)
        {
            string itemLockKey = $"BaseOfflineMapsServerService.{typeof(TFileFormatEnum).Name}.GetOrCreateRepositoryItemAsync.Sc:{siteCode}.File:{fileNameWithExtension}.";

            SemaphoreSlimCounted semaphoreCounted;

            lock (this.repositoryItemsLocks)
            {
                if (!this.repositoryItemsLocks.TryGetValue(itemLockKey, out semaphoreCounted))
                {
                    semaphoreCounted = new SemaphoreSlimCounted();
                    this.repositoryItemsLocks.Add(itemLockKey, semaphoreCounted);
                }

                // The counter is raised inside the dictionary lock and before waiting. This stops
                // a releasing caller from removing the entry between this caller's lookup and its
                // wait.
                semaphoreCounted.IncrementCounter();
            }

            await semaphoreCounted.Semaphore.WaitAsync();

            try
            {
                repositoryItemObject = this.offlineMapsServerRepository.GetItem(siteCode, fileNameWithExtension);
                
                if (repositoryItemObject is null)
                {
                    OfflineMapsServerProcessingResultDto processingResultDto = await fileService.GetProcessingResultAsync(siteCode, fileNameWithExtension, provider);
                    repositoryItemObject = await CreateItemInstanceAsync(siteCode, fileNameWithExtension, provider, processingResultDto);
                    offlineMapsServerRepository.AddItem(siteCode, repositoryItemObject);
                }
            }
            finally
            {
                // Decrementing, removing at zero and releasing all happen under the dictionary
                // lock. A count of zero means no other caller holds or waits on this semaphore, so
                // the entry is dropped and the next miss creates a new one.
                lock (this.repositoryItemsLocks)
                {
                    semaphoreCounted.DecrementCounter();

                    if (semaphoreCounted.Counter == 0)
                    {
                        this.repositoryItemsLocks.Remove(itemLockKey);
                    }

                    semaphoreCounted.Semaphore.Release();
                }
            }
        }

        return repositoryItemObject;
    }

    /// <summary>
    /// The site code is checked for presence and for being a plain name before it is used in file
    /// paths. Files grouped by provider are flattened first, then unrecognized zip files are
    /// appended, all into one contract list.
    /// </summary>
    public async Task<OfflineMapsServerFilesInfoContract> GetFilesListAsync(string siteCode, 
        bool filterFiles, 
        StaticMapFileFilterTypeEnum staticMapFilesFilter = StaticMapFileFilterTypeEnum.WithStaticMapFiles)
    {
        ValidateApiStringParameter(nameof(siteCode), siteCode, siteCode: null);
        ValidatePathNameParameter(nameof(siteCode), siteCode, siteCode: null);
        
        OfflineMapsServerFilesInfoContract response = new OfflineMapsServerFilesInfoContract();
        OfflineMapsServerFilesInfoDto<BaseOfflineMapsServerProvider<TFileFormatEnum>> filesInfo = await this.fileService.GetFilesInfoAsync(siteCode, filterFiles, staticMapFilesFilter);

        foreach (OfflineMapsServerFileInfoDto file in filesInfo.FilesByProvider.SelectMany(x => x.Value))
        {
            var fileInfoContract = new OfflineMapsServerFileInfoContract(file);
            response.FilesList.Add(fileInfoContract);
        }

        foreach(OfflineMapsServerFileInfoDto unrecognizedZipFile in filesInfo.UnrecognizedZipFiles)
        {
            var fileInfoContract = new OfflineMapsServerFileInfoContract(unrecognizedZipFile);
            response.FilesList.Add(fileInfoContract);
        }
        
        return response;
    }
    
    public async Task<OfflineMapsServerFileInfoContract> GetFileInfoAsync(string siteCode, string fileNameWithExtension)
    {
        // The null or empty checks run first, so a missing value raises the null-parameter
        // exception instead of a path error.
        ValidateApiStringParameter(nameof(siteCode), siteCode, siteCode: null);
        ValidateApiStringParameter(nameof(fileNameWithExtension), fileNameWithExtension, siteCode);
        ValidatePathNameParameter(nameof(siteCode), siteCode, siteCode: null);
        ValidatePathNameParameter(nameof(fileNameWithExtension), fileNameWithExtension, siteCode);
        
        OfflineMapsServerFileInfoDto fileDto = this.fileService.GetFileInfo(siteCode, fileNameWithExtension);

        // The provider is chosen from the file name and then adds format-specific properties to
        // the DTO.
        TOfflineMapsServerProvider provider = this.GetFileProviderFromFileName(siteCode, fileNameWithExtension);        
        
        await this.fileService.FillFileDtoAdditionalPropertiesAsync(siteCode, fileDto, provider);
        
        return new OfflineMapsServerFileInfoContract(fileDto);
    }

    
    public async Task<OfflineMapsServerSimpleResponseContract> UploadPartFileAsync(UploadPartFileRequestContract request, IFormFileCollection requestFiles)
    {
        // Request fields get the generic validation first. Site code and file name are then
        // checked as plain names, because both are used to build the part path.
        ValidateApiParameters(request.GetParametersForValidation(), request.SiteCode);
        ValidatePathNameParameter(nameof(request.SiteCode), request.SiteCode, siteCode: null);
        ValidatePathNameParameter(nameof(request.FileNameWithExtension), request.FileNameWithExtension, request.SiteCode);

        if (requestFiles is null)
        {
            string msg = $"Request doesn't contain file bytes. FileNameWithExtension: {request.FileNameWithExtension}.";
            throw new OfflineMapsServerClientException(msg, request.SiteCode);
        }

        OfflineMapsServerSimpleResponseContract response = new OfflineMapsServerSimpleResponseContract(isSuccess: true, null);
        // File.Create overwrites an existing file, so sending the same part number again replaces
        // that part.
        string pathForPartFile = this.fileService.GetPartFilePath(request.SiteCode, request.FileNameWithExtension, request.PartNumber);

        using (var fs = File.Create(pathForPartFile))
        {
            // Single throws if the collection holds no file or more than one, so each call carries
            // exactly one part.
            IFormFile file = requestFiles.Single();
            if (file is not null)
            {
                await file.CopyToAsync(fs);
            }
        }
        
        return response;
    }

    /// <summary>
    /// Joins the parts into the temp file in list order, reading each part fully into memory. Part
    /// files are deleted only after the write stream is closed; if copying throws, they stay on
    /// disk.
    /// </summary>
    private async Task MergeUploadedPartsIntoTempFile(string uploadedFileTempPath, IList<string> partFilesPaths)
    {
        using (var fsWrite = new FileStream(uploadedFileTempPath, FileMode.Create, FileAccess.Write, FileShare.None, 4096, true))
        {
            foreach(string partFilePath in partFilesPaths)
            {
                using (var fsRead = new FileStream(partFilePath, FileMode.Open, FileAccess.Read, FileShare.None, 4096, true))
                {
                    byte[] fsReadContent = new byte[fsRead.Length];
                    await fsRead.ReadAsync(fsReadContent, 0, fsReadContent.Length);
                    await fsWrite.WriteAsync(fsReadContent, 0, fsReadContent.Length);
                }
            }
        }
        
        foreach(string filePartPath in partFilesPaths)
            File.Delete(filePartPath);
    }

    /// <summary>
    /// Checks the names here as well because this method is public and can be called directly. The
    /// temp file replaces any existing file at the destination.
    /// </summary>
    public void CreateUploadedFileInDestination(OfflineMapsServerFileIdentifierContract request, string uploadedFileTempPath)
    {
        ValidatePathNameParameter(nameof(request.SiteCode), request.SiteCode, siteCode: null);
        ValidatePathNameParameter(nameof(request.FileNameWithExtension), request.FileNameWithExtension, request.SiteCode);

        string fileExactPath = fileService.GetFilePath(request.SiteCode, request.FileNameWithExtension);
        
        File.Move(uploadedFileTempPath, fileExactPath, overwrite: true);
        File.Delete(uploadedFileTempPath);
    }
    
    /// <summary>
    /// Clears the processed directory and the cached repository item first, so neither keeps the
    /// earlier contents of a file with the same name; the next read rebuilds the item from the new
    /// file. The parts are then merged into a temp file, which is moved into place.
    /// </summary>
    public async Task<OfflineMapsServerSimpleResponseContract> CompleteUploadFileAsync(OfflineMapsServerFileIdentifierContract request)
    {
        ValidateApiParameters(request.GetParametersForValidation(), request.SiteCode);
        ValidatePathNameParameter(nameof(request.SiteCode), request.SiteCode, siteCode: null);
        ValidatePathNameParameter(nameof(request.FileNameWithExtension), request.FileNameWithExtension, request.SiteCode);

        this.fileService.DeleteFileProcessedDirectory(request.SiteCode, request.FileNameWithExtension);
        this.offlineMapsServerRepository.RemoveItem(request.SiteCode, request.FileNameWithExtension);
        
        var response = new OfflineMapsServerSimpleResponseContract(isSuccess: true, null);
        IList<string> partFilesPaths = fileService.GetPartFilesPaths(request.SiteCode, request.FileNameWithExtension);
        
        string uploadedFileTempPath = this.fileService.GetUploadedFileTemporaryPath(request.SiteCode, request.FileNameWithExtension);

        await this.MergeUploadedPartsIntoTempFile(uploadedFileTempPath, partFilesPaths);
        this.CreateUploadedFileInDestination(request, uploadedFileTempPath);
        
        return response;
    }

    /// <summary>
    /// Runs synchronously and returns a completed task. It removes the uploaded file, then its
    /// processed output, then its cached item.
    /// </summary>
    public Task<OfflineMapsServerSimpleResponseContract> DeleteFile(string siteCode, string fileNameWithExtension)
    {
        ValidateApiStringParameter(nameof(siteCode), siteCode, null);
        ValidateApiStringParameter(nameof(fileNameWithExtension), fileNameWithExtension, siteCode);
        ValidatePathNameParameter(nameof(siteCode), siteCode, siteCode: null);
        ValidatePathNameParameter(nameof(fileNameWithExtension), fileNameWithExtension, siteCode);

        this.fileService.DeleteFileFromBaseDirectory(siteCode, fileNameWithExtension);
        this.fileService.DeleteFileProcessedDirectory(siteCode, fileNameWithExtension);
        this.offlineMapsServerRepository.RemoveItem(siteCode, fileNameWithExtension);
        
        var response = new OfflineMapsServerSimpleResponseContract(isSuccess: true, null);
        
        return Task.FromResult(response);
    }

    /// <summary>
    /// May build and cache the repository item on first access. The MIME type comes from the
    /// sub-file path, not from the content.
    /// </summary>
    private async Task<OfflineMapsServerRawSubFileDto> GetRawSubFileContentAsync(GetSubFileContract contract, TOfflineMapsServerProvider provider)
    {
        OfflineMapsServerRepositoryItemDto repositoryItemObject = await this.GetOrCreateRepositoryItemAsync(contract.SiteCode, contract.FileNameWithExtension, provider);

        var result = new OfflineMapsServerRawSubFileDto();
        
        result.Content = await provider.GetRawSubFileContentAsync(contract, repositoryItemObject);
        result.MimeType = FileExtensionHelper.GetMimeTypeFromFilePath(contract.SubFileRelativePath);
        
        return result;
    }
    
    /// <summary>
    /// Null or empty paths are returned unchanged. Replace affects every occurrence in the path,
    /// not only a trailing suffix.
    /// </summary>
    private string ClearSubFilePath(string subFilePath)
    {
        if (!string.IsNullOrEmpty(subFilePath))
        {
            foreach (KeyValuePair<string, string> x in this.filePathFilters)
            {
                subFilePath = subFilePath.Replace(x.Key, x.Value);
            }
        }

        return subFilePath;
    }
    
    /// <summary>
    /// The provider is chosen by the explicit format argument, not from the file name. The cleaned
    /// sub-file path is written back into the contract, so the caller sees the rewritten value
    /// afterwards.
    /// </summary>
    public async Task<OfflineMapsServerRawSubFileDto> GetRawSubFileContentAsync(GetSubFileContract contract, TFileFormatEnum fileFormat)
    {
        ValidatePathNameParameter(nameof(contract.SiteCode), contract.SiteCode, siteCode: null);
        ValidatePathNameParameter(nameof(contract.FileNameWithExtension), contract.FileNameWithExtension, contract.SiteCode);

        contract.SubFileRelativePath = ClearSubFilePath(contract.SubFileRelativePath);
        
        TOfflineMapsServerProvider provider = this.GetFileProvider(contract.SiteCode, fileFormat);
        
        return await this.GetRawSubFileContentAsync(contract, provider);
    }
}
