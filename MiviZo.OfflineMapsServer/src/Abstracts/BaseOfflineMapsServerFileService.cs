/*
 * Lists, classifies and deletes a site's map files, with derived classes supplying every concrete
 * path and the injected providers each standing for one file type. Listing first opens every zip
 * in the site's base directory and assigns it to the first provider whose extension matches an
 * entry inside it. It then scans the directory with each provider's search pattern, merges in that
 * provider's zips, and fills each entry's status from a JSON processing-result file. The result
 * groups entries by provider and keeps zips that matched no provider in a separate list. Deletion
 * removes either the stored file or its processed output directory.
 */
using MiviZo.OfflineMapsServer.Common;
using MiviZo.OfflineMapsServer.Contracts.Requests;
using MiviZo.OfflineMapsServer.Dto;
using MiviZo.OfflineMapsServer.Enums;
using MiviZo.OfflineMapsServer.Exceptions;
using MiviZo.OfflineMapsServer.Interfaces.Services;
using Common;
using Common.Enums;
using Common.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;

namespace MiviZo.OfflineMapsServer.Abstracts
{
    public abstract class BaseOfflineMapsServerFileService<TFileTypeEnum> where TFileTypeEnum : Enum
    {
        #region vars
        /// <summary>
        /// Copied to a list once in the constructor. Its order decides which provider wins when a
        /// zip holds entries of several known types, because the lookup takes the first match.
        /// </summary>
        private readonly IList<BaseOfflineMapsServerProvider<TFileTypeEnum>> providers;
        private IOfflineMapsServerPathsService offlineMapsServerPathsService;
        /// <summary>
        /// FileType label given to zips whose entries match no provider's extension.
        /// </summary>
        private const string UnknownFileType = "Unknown";

        private readonly ILogger logger;

        #endregion vars

        #region properties
        /// <summary>
        /// File names skipped when listing with filterFiles set. Matching is by exact,
        /// case-sensitive name. The default builds a new empty list on every access, and
        /// FilterFiles reads the property once per file.
        /// </summary>
        protected virtual IList<string> FilesExcludedFromResult => new List<string>();
        #endregion properties

        #region virtual methods
        /// <summary>
        /// Directory that listing, GetFileInfo and DeleteFileFromBaseDirectory scan or work in.
        /// </summary>
        protected abstract string GetFilesBaseDirectoryPath(string siteCode);
        public abstract string GetFilePath(string siteCode, string fileNameWithExtension);
        public abstract string GetPartFilePath(string siteCode, string fileNameWithExtension, int partNumber);
        public abstract IList<string> GetPartFilesPaths(string siteCode, string fileNameWithExtension);
        public abstract string GetUploadedFileTemporaryPath(string siteCode, string fileNameWithExtension);
        public abstract string GetProcessingResultFilePath(string siteCode, string fileNameWithExtension);
        /// <summary>
        /// Every call in this class passes createIfNotExists as false, so lookups and deletes never
        /// create the directory.
        /// </summary>
        public abstract string GetFileProcessedDestinationDirectory(string siteCode, string fileNameWithExtension, bool createIfNotExists);

        /// <summary>
        /// By default there is no temporary directory, and callers get null unless a derived class
        /// overrides this.
        /// </summary>
        public virtual string GetFileProcessedTempDirectory(string siteCode, string fileNameWithExtension, bool createIfNotExists)
        {
            return null;
        }
        #endregion virtual methods

        #region protected methods

        public BaseOfflineMapsServerFileService(IEnumerable<BaseOfflineMapsServerProvider<TFileTypeEnum>> providers, IOfflineMapsServerPathsService offlineMapsServerPathsService, ILogger logger)
        {
            this.logger = logger;
            this.providers = providers.ToList();
            this.offlineMapsServerPathsService = offlineMapsServerPathsService;
        }

        private IEnumerable<FileInfo> FilterFiles(IEnumerable<FileInfo> files) =>
            files.Where(x => !this.FilesExcludedFromResult.Contains(x.Name));

        /// <summary>
        /// Returns an empty list when the directory does not exist, and searches only the top
        /// level. Only the name and creation timestamp are set here; Status and FileType are filled
        /// later. searchPattern may be a plain file name, as GetFileInfo uses it.
        /// </summary>
        private List<OfflineMapsServerFileInfoDto> GetFilesBySearchPattern(string searchDirectory, string searchPattern, bool filterFiles)
        {
            List<OfflineMapsServerFileInfoDto> files = new List<OfflineMapsServerFileInfoDto>();

            DirectoryInfo directoryInfo = new DirectoryInfo(searchDirectory);

            if (directoryInfo.Exists)
            {
                IEnumerable<FileInfo> filesInfo = directoryInfo.GetFiles(searchPattern, SearchOption.TopDirectoryOnly).AsEnumerable<FileInfo>();

                if(filterFiles)
                {
                    filesInfo = FilterFiles(filesInfo);
                }

                foreach (FileInfo fileInfo in filesInfo)
                {
                    OfflineMapsServerFileInfoDto fileDto = new OfflineMapsServerFileInfoDto();
                    fileDto.FileNameWithExtension = fileInfo.Name;
                    fileDto.CreationTimestamp = DateTimeHelper.GetTimestampFromDateTime(fileInfo.CreationTimeUtc);
                    files.Add(fileDto);
                }
            }

            return files;
        }

        /// <summary>
        /// A file that needs no processing is reported as Processed; every other file takes its
        /// status from the stored processing state.
        /// </summary>
        private OfflineMapsServerFileStatusEnum GetFileStatus(string siteCode, OfflineMapsServerFileInfoDto fileDto, OfflineMapsServerProcessingResultDto processingResultDto)
        {
            // For example, a non-zip file whose provider is not processable is reported as
            // Processed, whatever any result file says.
            if (!processingResultDto.IsProcessable)
            {
                return OfflineMapsServerFileStatusEnum.Processed;
            }
            else
            {
                return OfflineMapsServerProcessingStateEnumHelper.ConvertToOfflineMapsServerFileStatusEnum(processingResultDto.OfflineMapsServerProcessingState);
            }
        }

        /// <summary>
        /// Opens the stored file as a zip and scans entries in archive order, stopping at the first
        /// entry whose extension equals some provider's FileTypeExtension (case-sensitive ==). Any
        /// failure, such as a missing or non-zip file, is swallowed and yields false with
        /// providerEnum left at the enum default.
        /// </summary>
        private bool ResolveFileFormatFromZipFile(string siteCode, string fileNameWithExtension, out TFileTypeEnum providerEnum)
        {
            bool success = false;
            providerEnum = default(TFileTypeEnum);
            try
            {
                string filePath = this.GetFilePath(siteCode, fileNameWithExtension);
                using (ZipArchive archive = ZipFile.OpenRead(filePath))
                {
                    foreach (var entry in archive.Entries)
                    {
                        var provider = providers.FirstOrDefault(x => x.FileTypeExtension == FileExtensionHelper.GetFileExtensionFromFileName(entry.Name));
                        if (provider != null)
                        {
                            providerEnum = provider.FileType;
                            success = true;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
            return success;
        }

        /// <summary>
        /// Sorts the base directory's zips, after exclusion filtering, into per-type buckets and an
        /// unrecognized list. Unrecognized zips get their FileType and Status set here, because
        /// GetFilesInfoAsync never passes them through FillFileDtoAdditionalPropertiesAsync.
        /// </summary>
        private OfflineMapsServerZipFilesInfoDto<TFileTypeEnum> GetZipFilesInfoDto(string siteCode, string filesDirectoryPath)
        {
            Dictionary<TFileTypeEnum, List<OfflineMapsServerFileInfoDto>> zipFilesByProvider = new Dictionary<TFileTypeEnum, List<OfflineMapsServerFileInfoDto>>();
            List<OfflineMapsServerFileInfoDto> unrecognizedZipFiles = new List<OfflineMapsServerFileInfoDto>();

            List<OfflineMapsServerFileInfoDto> zipFiles = this.GetFilesBySearchPattern(filesDirectoryPath, "*.zip", true);

            foreach (OfflineMapsServerFileInfoDto zipFile in zipFiles)
            {
                try
                {
                    if (this.ResolveFileFormatFromZipFile(siteCode, zipFile.FileNameWithExtension, out TFileTypeEnum fileType))
                    {
                        List<OfflineMapsServerFileInfoDto> filesByProvider = null;
                        // A bucket is created when the first zip of a type is found, so types
                        // without zips have no key.
                        if (!zipFilesByProvider.TryGetValue(fileType, out filesByProvider))
                        {
                            filesByProvider = new List<OfflineMapsServerFileInfoDto>();
                            zipFilesByProvider.Add(fileType, filesByProvider);
                        }
                        filesByProvider.Add(zipFile);
                    }
                    else
                    {
                        zipFile.FileType = UnknownFileType;
                        zipFile.Status = OfflineMapsServerFileStatusEnum.UnrecognizedFileTypeInsideZip;
                        unrecognizedZipFiles.Add(zipFile);
                    }
                }
                catch (Exception ex)
                {
                    // A zip that raises an IOException is skipped and appears in neither list. Any
                    // other exception propagates to the caller.
                    if (ex is IOException)
                    {
                        continue;
                    }
                    else
                    {
                        throw;
                    }
                }                
            }
            
            return new OfflineMapsServerZipFilesInfoDto<TFileTypeEnum>(zipFilesByProvider, unrecognizedZipFiles);
        }

        #endregion protected methods

        #region public methods

        /// <summary>
        /// Joins the processed directory with a relative path such as a stored
        /// BaseDirectoryRelativePath. If that path is rooted, Path.Combine returns it unchanged.
        /// </summary>
        public string GetAbsolutePathForBaseDirectory(string siteCode, string fileNameWithExtension, string baseDirectoryRelativePath)
        {
            string processedDirectory = this.GetFileProcessedDestinationDirectory(siteCode, fileNameWithExtension, false);
            return Path.Combine(processedDirectory, baseDirectoryRelativePath);
        }

        public TFileTypeEnum GetFileFormatFromFileName(string siteCode, string fileNameWithExtension)
        {
            string extension = FileExtensionHelper.GetFileExtensionFromFileName(fileNameWithExtension);

            TFileTypeEnum fileTypeEnum;
            // && binds tighter than ||, so the extension picks exactly one branch. A non-zip
            // extension is looked up among the enum's extension attributes. A zip
            // (case-insensitive here, so ".ZIP" counts) is resolved by inspecting its entries.
            if (extension.ToLower() != ".zip" && OfflineMapsServerEnumHelper.GetEnumValueByFileNameExtension<TFileTypeEnum>(extension, out fileTypeEnum) ||
                extension.ToLower() == ".zip" && this.ResolveFileFormatFromZipFile(siteCode, fileNameWithExtension, out fileTypeEnum))
            {
                return fileTypeEnum;
            }
            else
            {
                string errorMessage = $"GetFileFormatFromFileName. Unknown file format. fileNameWithExtension: {fileNameWithExtension}.";
                throw new OfflineMapsServerClientException(errorMessage, siteCode);
            }
        }

        /// <summary>
        /// Maps the file's two flags to three states: success; failure with retry possible; failure
        /// with no retry. Both paths are copied whatever the outcome.
        /// </summary>
        private void FillOfflineMapsServerProcessingResultDto(OfflineMapsServerProcessingResultDto offlineMapsServerProcessingResultDto, OfflineMapsServerProcessingResultFileDto processingFileDto)
        {
            if (processingFileDto.IsSuccess)
            {
                offlineMapsServerProcessingResultDto.OfflineMapsServerProcessingState = OfflineMapsServerProcessingStateEnum.ProcessedSuccess;
            }
            else
            {
                if (processingFileDto.IsRetryPossible)
                {
                    offlineMapsServerProcessingResultDto.OfflineMapsServerProcessingState = OfflineMapsServerProcessingStateEnum.ProcessedNotSuccessRetryPossible;

                }
                else
                {
                    offlineMapsServerProcessingResultDto.OfflineMapsServerProcessingState = OfflineMapsServerProcessingStateEnum.ProcessedNotSuccesRetryNotPossible;
                }
            }
            offlineMapsServerProcessingResultDto.BaseDirectoryRelativePath = processingFileDto.BaseDirectoryRelativePath;
            offlineMapsServerProcessingResultDto.FrontEndMainRelativeUrl = processingFileDto.FrontEndMainRelativeUrl;
        }

        /// <summary>
        /// Reads the whole result file asynchronously and deserializes it. Unlike
        /// GetProcessingResultAsync, it lets read and parse errors reach the caller.
        /// </summary>
        private async Task<OfflineMapsServerProcessingResultFileDto> ProcessOfflineMapsFileAsync(string processedFilePath)
        {
            using (FileStream fs = new FileStream(processedFilePath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true))
            {
                using (StreamReader streamReader = new StreamReader(fs))
                {
                    return JsonConvert.DeserializeObject<OfflineMapsServerProcessingResultFileDto>(await streamReader.ReadToEndAsync());
                }
            }
        }

        /// <summary>
        /// A zip counts as processable even when its provider is not; this extension check is
        /// case-sensitive. For processable files, a missing, unreadable or unparsable result file,
        /// or one that deserializes to null, gives NotProcessed. Errors are logged, not thrown. For
        /// non-processable files the state and paths stay unset.
        /// </summary>
        public virtual async Task<OfflineMapsServerProcessingResultDto> GetProcessingResultAsync(string siteCode, string fileNameWithExtension, BaseOfflineMapsServerProvider<TFileTypeEnum> provider)
        {
            OfflineMapsServerProcessingResultDto offlineMapsServerProcessingResultDto = new OfflineMapsServerProcessingResultDto();

            if (provider.IsProcessable || FileExtensionHelper.GetFileExtensionFromFileName(fileNameWithExtension) == ".zip")
            {
                offlineMapsServerProcessingResultDto.IsProcessable = true;
                string processedFilePath = this.GetProcessingResultFilePath(siteCode, fileNameWithExtension);
                bool isValidProcessingResultFile = false;

                try
                {
                    if (File.Exists(processedFilePath))
                    {
                        // Opened for asynchronous reading with shared read access, so other
                        // readers can open the result file at the same time.
                        using (FileStream fs = new FileStream(processedFilePath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true))
                        {
                            using (StreamReader streamReader = new StreamReader(fs))
                            {
                                OfflineMapsServerProcessingResultFileDto processingFileDto = JsonConvert.DeserializeObject<OfflineMapsServerProcessingResultFileDto>(await streamReader.ReadToEndAsync());
                                if (processingFileDto != null)
                                {
                                    this.FillOfflineMapsServerProcessingResultDto(offlineMapsServerProcessingResultDto, processingFileDto);
                                    isValidProcessingResultFile = true;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "");
                }
                finally
                {
                    // Runs after both the normal path and a caught exception, so every processable
                    // file leaves with a state.
                    if (!isValidProcessingResultFile)
                    {
                        offlineMapsServerProcessingResultDto.OfflineMapsServerProcessingState = OfflineMapsServerProcessingStateEnum.NotProcessed;
                    }
                }
            }
            else
            {
                offlineMapsServerProcessingResultDto.IsProcessable = false;
            }
            return offlineMapsServerProcessingResultDto;
        }

        /// <summary>
        /// FileType is set to the provider's extension, not the file's own. A zip resolved to a
        /// provider therefore reports the inner type's extension rather than ".zip".
        /// </summary>
        public async Task FillFileDtoAdditionalPropertiesAsync(string siteCode, OfflineMapsServerFileInfoDto fileDto, BaseOfflineMapsServerProvider<TFileTypeEnum> provider)
        {
            OfflineMapsServerProcessingResultDto processingResult = await this.GetProcessingResultAsync(siteCode, fileDto.FileNameWithExtension, provider);
            fileDto.Status = this.GetFileStatus(siteCode, fileDto, processingResult);
            fileDto.FileType = provider.FileTypeExtension;
            fileDto.FrontEndMainRelativeUrl = processingResult.FrontEndMainRelativeUrl;
        }

        /// <summary>
        /// The exact name is used as the search pattern, without the exclusion filter.
        /// SingleOrDefault throws if a wildcard in the name matches more than one file. No match
        /// raises a client exception.
        /// </summary>
        public OfflineMapsServerFileInfoDto GetFileInfo(string siteCode, string fileNameWithExtension)
        {
            string filesDirectoryPath = this.GetFilesBaseDirectoryPath(siteCode);
            List<OfflineMapsServerFileInfoDto> files = this.GetFilesBySearchPattern(filesDirectoryPath, fileNameWithExtension, false);
            var result = files.SingleOrDefault();
            if (result == null)
            {
                string errorMessage = "File not exists " + fileNameWithExtension;
                throw new OfflineMapsServerClientException(errorMessage, siteCode);
            }
            return result;
        }

        /// <summary>
        /// Zips are classified against all providers before the static-map filter applies. So the
        /// unrecognized list does not depend on staticMapFilesFilter, while zips whose provider is
        /// filtered out are dropped from the result.
        /// </summary>
        public async Task<OfflineMapsServerFilesInfoDto<BaseOfflineMapsServerProvider<TFileTypeEnum>>> GetFilesInfoAsync(string siteCode, bool filterFiles = true, StaticMapFileFilterTypeEnum staticMapFilesFilter = StaticMapFileFilterTypeEnum.WithStaticMapFiles)
        {
            Dictionary<BaseOfflineMapsServerProvider<TFileTypeEnum>, List<OfflineMapsServerFileInfoDto>> filesByProvider = new Dictionary<BaseOfflineMapsServerProvider<TFileTypeEnum>, List<OfflineMapsServerFileInfoDto>>();

            string filesBaseDirectoryPath = this.GetFilesBaseDirectoryPath(siteCode);

            OfflineMapsServerZipFilesInfoDto<TFileTypeEnum> zipFilesInfoDto = this.GetZipFilesInfoDto(siteCode, filesBaseDirectoryPath);
            Dictionary<TFileTypeEnum, List<OfflineMapsServerFileInfoDto>> zipFilesByProvider = zipFilesInfoDto.FilesByProvider;

            //Filter providers for all or only staticmap
            IList<BaseOfflineMapsServerProvider<TFileTypeEnum>> availableProviders = staticMapFilesFilter switch
            {
                StaticMapFileFilterTypeEnum.WithStaticMapFiles => providers,
                StaticMapFileFilterTypeEnum.WithoutStaticMapFiles => providers.Where(x => !x.IsStaticMapProvider).ToList(),
                StaticMapFileFilterTypeEnum.StaticMapsOnly => providers.Where(x => x.IsStaticMapProvider).ToList(),
                _ => providers,
            };

            foreach (var provider in availableProviders)
            {
                // Each provider's own pattern scan is combined with the zips resolved to its
                // FileType.
                List<OfflineMapsServerFileInfoDto> fileDtos = this.GetFilesBySearchPattern(filesBaseDirectoryPath, provider.FileTypeSearchPattern, filterFiles);

                List<OfflineMapsServerFileInfoDto> zipFilesFromProvider;
                if(zipFilesByProvider.TryGetValue(provider.FileType, out zipFilesFromProvider))
                {
                    if(zipFilesFromProvider.Any())
                    {
                        fileDtos.AddRange(zipFilesFromProvider);
                        
                    }
                }

                // Entries are filled one after another, each awaiting its result-file read.
                foreach (OfflineMapsServerFileInfoDto fileDto in fileDtos)
                {
                    await this.FillFileDtoAdditionalPropertiesAsync(siteCode, fileDto, provider);
                }

                // Every available provider gets an entry, even with an empty list.
                filesByProvider.Add(provider, fileDtos);
            }

            return new OfflineMapsServerFilesInfoDto<BaseOfflineMapsServerProvider<TFileTypeEnum>>(filesByProvider, zipFilesInfoDto.UnrecognizedZipFiles);
        }

        /// <summary>
        /// Does nothing when the file is absent.
        /// </summary>
        public void DeleteFileFromBaseDirectory(string siteCode, string fileNameWithExtension)
        {
            string filesBaseDirectoryPath = this.GetFilesBaseDirectoryPath(siteCode);
            string filePath = GetFilePath(siteCode, fileNameWithExtension);
            if(File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// Deletes the processed directory and everything under it; a missing directory is a no-op.
        /// </summary>
        public void DeleteFileProcessedDirectory(string siteCode, string fileNameWithExtension)
        {
            string fileProcessedDestinationDirectoryPath = this.GetFileProcessedDestinationDirectory(siteCode, fileNameWithExtension, false);
            if (Directory.Exists(fileProcessedDestinationDirectoryPath))
            {
                Directory.Delete(fileProcessedDestinationDirectoryPath, true);
            }
        }

        #endregion public methods
    }
}
