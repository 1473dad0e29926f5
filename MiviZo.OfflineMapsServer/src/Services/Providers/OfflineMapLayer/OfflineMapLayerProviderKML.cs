using MiviZo.OfflineMapsServer.Abstracts;
using MiviZo.OfflineMapsServer.Common;
using MiviZo.OfflineMapsServer.Contracts.Requests;
using MiviZo.OfflineMapsServer.Dto;
using MiviZo.OfflineMapsServer.Dto.OfflineMapLayer;
using MiviZo.OfflineMapsServer.Enums;
using Microsoft.Extensions.Configuration;
using System.Text;

namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMapLayer;

/// <summary>
/// Represents the "kml" offline map layer provider.
/// Static map layer provider which handles the reading and processing of the "kml" static map layer file type.
/// </summary>
public class OfflineMapLayerProviderKml : BaseOfflineMapLayerProvider
{
	public override OfflineMapLayerFormatEnum FileType => OfflineMapLayerFormatEnum.Kml;

	/// <summary> Processed KML JSON file name. </summary>
	private const string processedKmlJsonFileName = "ProcessedKml.json";

	/// <summary> Constructor for OfflineMapLayerProviderKml class. </summary>
	public OfflineMapLayerProviderKml(IConfiguration configuration) : base(configuration) { }

	/// <summary> Get in-memory based item instance of static map layer. (read content file and return class OfflineMapLayerKmlDto). </summary>
	public override async Task<OfflineMapsServerRepositoryItemDto> CreateItemInstanceAsync(string siteCode, string itemFileNameWithExtension, string fileToLoadPath, OfflineMapsServerProcessingResultDto offlineMapsServerProcessingResultDto)
	{
		var kmlLayerJson = string.Empty;

		// The stored file is already the processed JSON, so it is read as UTF-8 text with no
		// parsing.
		using (var fs = new FileStream(fileToLoadPath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, useAsync: true))
		using (var reader = new StreamReader(fs, Encoding.UTF8))
		{
			kmlLayerJson = await reader.ReadToEndAsync();
		}

		return new OfflineMapLayerKmlDto(itemFileNameWithExtension, kmlLayerJson);
	}

	/// <summary> Get map layer KML as string. </summary>
	public override async Task<string> GetMapLayerAsync(string siteCode, OfflineMapsServerRepositoryItemDto mapLayerObject)
	{
		var mapLayerShp = mapLayerObject as OfflineMapLayerKmlDto;
		// Assumes the item is the KML type; any other item throws a null reference here.
		return await Task.FromResult(mapLayerShp!.KmlLayerJson);
	}

	/// <summary> Process static map layer KML file (kml). </summary>
	public override async Task ProcessFileAsync(OfflineMapsServerProcessingItemDto item)
	{
		var kmlHlper = new KmlLayerHelper(item.FileToProcessPath);

		var result = await kmlHlper.ParseAsync();

		// Write ProcessedKml.json file to the processed directory
		var mapLayerJsonFilePath = Path.Combine(item.FileProcessedDirectoryPath, processedKmlJsonFileName);
		// FileMode.Create truncates an existing file, so a shorter result leaves no trailing old
		// content.
		using (var fs = new FileStream(mapLayerJsonFilePath, FileMode.Create, FileAccess.Write, FileShare.None, 4096, useAsync: true))
		using (var writer = new StreamWriter(fs, Encoding.UTF8))
		{
			await writer.WriteAsync(result);
		}

		// Set path of ProcessedKml.json file into the processing results
		item.ProcessingResultFileDto.BaseDirectoryRelativePath = OfflineMapsServerPathHelper.GetRelativePath(mapLayerJsonFilePath, item.FileProcessedDirectoryPath);
	}

	/// <summary> This method is used by BaseWebApiController to retrieve the raw content of a requested sub file (style, vector tile, etc...). </summary>
	/// <remarks> For generic static map layer providers, this method is always returning null. </remarks>
	public override Task<byte[]?> GetRawSubFileContentAsync(GetSubFileContract contract, OfflineMapsServerRepositoryItemDto itemObject)
	{
		return Task.FromResult<byte[]?>(null);
	}
}
