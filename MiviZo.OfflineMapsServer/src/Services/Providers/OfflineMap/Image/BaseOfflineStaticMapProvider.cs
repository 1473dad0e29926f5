using MiviZo.OfflineMapsServer.Abstracts;
using MiviZo.OfflineMapsServer.Contracts.Requests;
using MiviZo.OfflineMapsServer.Contracts.Responses;
using MiviZo.OfflineMapsServer.Dto;
using MiviZo.OfflineMapsServer.Dto.OfflineMap;
using MiviZo.OfflineMapsServer.Exceptions;
using MiviZo.OfflineMapsServer.Interfaces.Services.Providers.OfflineMap.Image;
using Esri.ArcGISRuntime.Geometry;
using Microsoft.Extensions.Configuration;

namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Image;

/// <summary>
/// Represents the base class for static (non-vector) offline map providers.
/// This is the foundational abstract class for adding new static map file format types.
/// </summary>
public abstract class BaseOfflineStaticMapProvider : BaseOfflineMapProvider
{
	/// <summary>
	/// Marks every derived provider as static, so tiles come from pre-cut PNG files rather than
	/// vector content.
	/// </summary>
	public override bool IsStaticMapProvider => true;

	private readonly IStaticMapService staticMapService;

	/// <summary> Constructor for class BaseOfflineStaticMapProvider. </summary>
	protected BaseOfflineStaticMapProvider(IConfiguration configuration, IStaticMapService staticMapService) : base(configuration)
	{
		this.staticMapService = staticMapService;
	}

	/// <summary> Get item instance of static map (OfflineMapImageDto). </summary>
	public override async Task<OfflineMapsServerRepositoryItemDto> CreateItemInstanceAsync(string siteCode, string itemFileNameWithExtension, string startDirectory, OfflineMapsServerProcessingResultDto offlineMapsServerProcessingResultDto)
	{
		// No processing result is consulted; the item only records the file name and its processed
		// directory.
		return await Task.FromResult(new OfflineMapImageDto(itemFileNameWithExtension, startDirectory));
	}

	/// <summary> Get tile for static map as byte[]. </summary>
	public override byte[] GetTile(string siteCode, OfflineMapsServerRepositoryItemDto mapObject, int level, int col, int row)
	{
		// Any other item type yields an empty tile instead of an exception, the same result as a
		// missing tile file.
		if (mapObject is not OfflineMapImageDto mapImageItem)
		{
			return []; // Invalid parameter
		}

		return staticMapService.GetTile(mapImageItem.StartDirectory, level, col, row);
	}

	/// <summary> Get map extent for image map. </summary>
	public override async Task<GetMapExtentResponseContract> GetOfflineMapExtentAsync(string siteCode, OfflineMapsServerRepositoryItemDto mapObject)
	{
		if (mapObject is not OfflineMapImageDto mapImageItem)
		{
			// Falls back to the whole-world extent for an item of the wrong type.
			return staticMapService.GetDefaultExtent(); // Return full extent
		}

		return await staticMapService.GetExtentAsync(mapImageItem.StartDirectory);
	}

	/// <summary> This method is used by BaseWebApiController to retrieve the raw content of a requested sub file (style, vector tile, etc...). </summary>
	/// <remarks> For generic static map providers, this method is always returning null. </remarks>
	public override Task<byte[]?> GetRawSubFileContentAsync(GetSubFileContract contract, OfflineMapsServerRepositoryItemDto itemObject)
	{
		// Returns a completed task holding null, so a caller that awaits it receives null.
		return Task.FromResult<byte[]?>(null);
	}

	/// <summary> Process static map image file (jpeg, jpg, png). </summary>
	public override async Task ProcessFileAsync(OfflineMapsServerProcessingItemDto item)
	{
		// Checked before processing so no tiles are written for an item whose result cannot be
		// recorded.
		if (item.ProcessingResultFileDto == null)
		{
			var msg = $"Image file processing, parameter {nameof(item.ProcessingResultFileDto)} is null. {nameof(item.FileToProcessPath)}:{item.FileToProcessPath}";
			throw new OfflineMapsServerException(msg, item.SiteCode);
		}

		// Processing failures are logged and cleaned up inside the service, so this call can
		// return normally after a failure.
		await staticMapService.ProcessStaticMapImageFile(item);

		// Static maps keep their tiles directly under the processed directory, so the relative
		// path is that directory.
		item.ProcessingResultFileDto.BaseDirectoryRelativePath = item.FileProcessedDirectoryPath; // No changes in the FileProcessedDirectoryPath for static map files
	}
}
