/*
 * Scans each site folder under the offline maps base path, picks the files whose status is
 * NotProcessed, and processes each one with the provider it is keyed to. ProcessFileAsync handles
 * one file: it extracts zip archives first and calls the provider only when the provider reports
 * itself processable. A JSON result file is written in a finally block, so success and failure
 * each leave one. IsRetryPossible marks I/O failures other than a missing file.
 */
using System.IO.Compression;
using Common.Enums;
using Common.Logging;
using MiviZo.OfflineMapsServer.Abstracts;
using MiviZo.OfflineMapsServer.Common;
using MiviZo.OfflineMapsServer.Dto;
using MiviZo.OfflineMapsServer.Exceptions;
using MiviZo.OfflineMapsServer.Interfaces.Services;
using MiviZo.OfflineMapsServer.Interfaces.Services.Processors;
using MiviZo.OfflineMapsServer.Services.OfflineMapsServerServices;
using Newtonsoft.Json;


namespace MiviZo.OfflineMapsServer.Services.Processors
{
	/// <summary>
	/// Generyczna wersja service processor
	/// </summary>
	/// <typeparam name="TFileTypeEnum"></typeparam>
	public class OfflineMapsServerFilesProcessorService<TFileTypeEnum> : IOfflineMapsServerFilesProcessorService<TFileTypeEnum> where TFileTypeEnum : Enum
	{
		private readonly ILogger logger;
		private readonly IOfflineMapsServerPathsService offlineMapsServerPathsService;
		private readonly BaseOfflineMapsServerFileService<TFileTypeEnum> fileService;

		public OfflineMapsServerFilesProcessorService(ILogger logger, IOfflineMapsServerPathsService offlineMapsServerPathsService, BaseOfflineMapsServerFileService<TFileTypeEnum> fileService)
		{
			this.logger = logger;
			this.offlineMapsServerPathsService = offlineMapsServerPathsService;
			this.fileService = fileService;
		}

		/// <summary>
		/// Serializes with Json.NET and overwrites any earlier result at the path
		/// (FileMode.Create), allowing no sharing while it writes.
		/// </summary>
		private async Task WriteProcessingResultFileAsync(OfflineMapsServerProcessingResultFileDto processingResultFileDto, string processingResultFilePath)
		{
			var processingResultJson = JsonConvert.SerializeObject(processingResultFileDto);

			using (var fs = new FileStream(processingResultFilePath, FileMode.Create, FileAccess.Write, FileShare.None, 4096, useAsync: true))
			using (var streamWriter = new StreamWriter(fs, System.Text.Encoding.UTF8))
			{
				await streamWriter.WriteAsync(processingResultJson);
			}
		}

		private async Task ProcessFileAsync(string siteCode, OfflineMapsServerFileInfoDto fileToProcess, BaseOfflineMapsServerProvider<TFileTypeEnum> provider)
		{
			var processingResultFileDto = new OfflineMapsServerProcessingResultFileDto
			{
				FileName = fileToProcess.FileNameWithExtension
			};

			try
			{
				// For plain files this is the path handed to the provider. For zips it starts as
				// the archive and is replaced below by the first extracted file matching the
				// provider's search pattern.
				var baseLocationPath = fileService.GetFilePath(siteCode, fileToProcess.FileNameWithExtension);
				var fileProcessedDirectoryPath = fileService.GetFileProcessedDestinationDirectory(siteCode, fileToProcess.FileNameWithExtension, true);
				var extension = FileExtensionHelper.GetFileExtensionFromFileName(fileToProcess.FileNameWithExtension);

				if (extension == ".zip")
				{

					// Existing extracted files are overwritten, so a retried archive can be
					// unpacked into the same processed directory again.
					ZipFile.ExtractToDirectory(sourceArchiveFileName: baseLocationPath, destinationDirectoryName: fileProcessedDirectoryPath, overwriteFiles: true);

					baseLocationPath = Directory.GetFiles(fileProcessedDirectoryPath, provider.FileTypeSearchPattern, SearchOption.AllDirectories)
						.FirstOrDefault();

					if (string.IsNullOrEmpty(baseLocationPath))
					{
						throw new OfflineMapsServerException("Error during zip file processing. FileNameWithExtension: " + fileToProcess.FileNameWithExtension + ". Can't resolve baseFilePath.", siteCode);
					}

					processingResultFileDto.BaseDirectoryRelativePath = OfflineMapsServerPathHelper.GetRelativePath(baseLocationPath, fileProcessedDirectoryPath);
				}

				// When the provider is not processable this step is skipped and the file still
				// counts as a success, so a zip only gets extracted.
				if (provider.IsProcessable)
				{
					var fileProcessedTempDirectoryPath = fileService.GetFileProcessedTempDirectory(siteCode, fileToProcess.FileNameWithExtension, true);

					var item = new OfflineMapsServerProcessingItemDto(siteCode, fileProcessedDirectoryPath, fileProcessedTempDirectoryPath, baseLocationPath, processingResultFileDto);

					await provider.ProcessFileAsync(item);
				}

				processingResultFileDto.IsSuccess = true;
			}
			catch (Exception ex)
			{
				processingResultFileDto.ErrorMessage = ex.Message;
				processingResultFileDto.IsSuccess = false;

				// Only I/O errors other than a missing file are treated as retryable and
				// swallowed. Any other exception is marked non-retryable and rethrown, and the
				// finally block writes the result file before it propagates.
				if (ex is IOException && ex is not FileNotFoundException)
				{
					processingResultFileDto.IsRetryPossible = true;
				}
				else
				{
					processingResultFileDto.IsRetryPossible = false;
					throw;
				}
			}
			finally
			{
				var processingResultFilePath = fileService.GetProcessingResultFilePath(siteCode, fileToProcess.FileNameWithExtension);

				await WriteProcessingResultFileAsync(processingResultFileDto, processingResultFilePath);
			}
		}

		public async Task ExecuteProcessingAsync()
		{
			try
			{
				var siteCodes = new List<string>();
				var basePath = offlineMapsServerPathsService.GetOfflineMapsServerBasePath();
				var directories = Directory.GetDirectories(basePath);

				foreach (var directoryPath in directories)
				{
					siteCodes.Add(Path.GetFileName(directoryPath));
				}

				foreach (var siteCode in siteCodes)
				{
					var filesInfos = await fileService.GetFilesInfoAsync(siteCode, false, StaticMapFileFilterTypeEnum.WithStaticMapFiles);

					foreach (var filesByProvider in filesInfos.FilesByProvider)
					{
						IEnumerable<OfflineMapsServerFileInfoDto> filesToProcess = filesByProvider.Value
							.Where(x => x.Status == OfflineMapsServerFileStatusEnum.NotProcessed);

						var provider = filesByProvider.Key;

						foreach (var fileToProcess in filesToProcess)
						{
							// A failing file is logged unless it is an I/O error, and the loop
							// continues, so one bad file does not stop the others.
							try
							{
								await ProcessFileAsync(siteCode, fileToProcess, provider);
							}
							catch (Exception ex)
							{
								if (ex is not IOException)
								{
									logger.Error(ex);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// A failure while listing sites, such as a missing base directory (an I/O error,
				// so not logged), ends the whole pass.
				if (ex is not IOException)
				{
					logger.Error(ex);
				}
			}
		}
	}
}
