using MiviZo.OfflineMapsServer.Abstracts;
using MiviZo.OfflineMapsServer.Common;
using MiviZo.OfflineMapsServer.Contracts.Requests;
using MiviZo.OfflineMapsServer.Dto;
using MiviZo.OfflineMapsServer.Dto.OfflineMapLayer;
using MiviZo.OfflineMapsServer.Enums;
using MiviZo.OfflineMapsServer.Exceptions;
using Esri.ArcGISRuntime.Data;
using Esri.ArcGISRuntime.Geometry;
using Microsoft.Extensions.Configuration;
using System.Text;

namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMapLayer;

/// <summary>
/// Represents the "shp" offline map layer provider.
/// Static map layer provider which handles the reading and processing of the "shp" static map layer file type.
/// </summary>
public class OfflineMapLayerProviderShp : BaseOfflineMapLayerProvider
{
	public override OfflineMapLayerFormatEnum FileType => OfflineMapLayerFormatEnum.Shp;

	/// <summary> Processed SHP JSON file name. </summary>
	private const string processedShpJsonFileName = "ProcessedShp.json";

	/// <summary> Constructor for OfflineMapLayerProviderShp class. </summary>
	public OfflineMapLayerProviderShp(IConfiguration configuration) : base(configuration) { }

	/// <summary> Get in-memory based item instance of static map layer. (read content file and return class OfflineMapLayerShpDto). </summary>
	public override async Task<OfflineMapsServerRepositoryItemDto> CreateItemInstanceAsync(string siteCode, string itemFileNameWithExtension, string fileToLoadPath, OfflineMapsServerProcessingResultDto offlineMapsServerProcessingResultDto)
	{
		var shpLayerJson = string.Empty;

		using (var fs = new FileStream(fileToLoadPath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, useAsync: true))
		using (var reader = new StreamReader(fs, Encoding.UTF8))
		{
			shpLayerJson = await reader.ReadToEndAsync();
		}

		return new OfflineMapLayerShpDto(itemFileNameWithExtension, shpLayerJson);
	}

	/// <summary> Get map layer SHP as string. </summary>
	public override async Task<string> GetMapLayerAsync(string siteCode, OfflineMapsServerRepositoryItemDto mapLayerObject)
	{
		// Assumes the item is the shapefile type; any other item throws a null reference here.
		var mapLayerShp = mapLayerObject as OfflineMapLayerShpDto;
		return await Task.FromResult(mapLayerShp!.ShpLayerJson);
	}

	/// <summary> Process static map layer shp file (shp). </summary>
	public override async Task ProcessFileAsync(OfflineMapsServerProcessingItemDto item)
	{
		// Open and load are separate steps; the load status must be checked before the table's
		// metadata is read.
		var shapeFile = await ShapefileFeatureTable.OpenAsync(item.FileToProcessPath);
		await shapeFile.LoadAsync();

		if (shapeFile.LoadStatus != Esri.ArcGISRuntime.LoadStatus.Loaded)
		{
			var msg = $"Error during shp map layer processing. {nameof(item.FileToProcessPath)}: {item.FileToProcessPath}, LoadStatus: {shapeFile.LoadStatus}.";
			throw new OfflineMapsServerException(msg, item.SiteCode);
		}

		// A WKID is required because the query output uses the same reference; a missing one is
		// treated as a client error.
		if (shapeFile.SpatialReference == null || shapeFile.SpatialReference.Wkid == 0)
		{
			var msg = $"Map layer file doesn't contain Wkid. {nameof(item.FileToProcessPath)}:{item.FileToProcessPath}.";
			throw new OfflineMapsServerClientException(msg, item.SiteCode);
		}

		// Output keeps the layer's own spatial reference, so no reprojection happens here.
		var qp = new QueryParameters
		{
			OutSpatialReference = SpatialReference.Create(shapeFile.SpatialReference.Wkid),
			MaxFeatures = 0
		};

		var featureCollectionTableList = new List<FeatureCollectionTable>();
		// Only this feature table is serialized; the list built alongside it is not used
		// afterwards.
		var featureCollectionTable = new FeatureCollectionTable(await shapeFile.QueryFeaturesAsync(qp));
		featureCollectionTableList.Add(featureCollectionTable);

		var featureCollection = new FeatureCollection(
			new List<FeatureCollectionTable>()
			{
				featureCollectionTable
			});

		var mapLayerJson = featureCollection.ToJson();
		// Closed after serialization, because the JSON is built from features queried from the
		// open table.
		shapeFile.Close();

		// Write ProcessedShp.json file to the processed directory
		var mapLayerJsonFilePath = Path.Combine(item.FileProcessedDirectoryPath, processedShpJsonFileName);
		using (var fs = new FileStream(mapLayerJsonFilePath, FileMode.Create, FileAccess.Write, FileShare.None, 4096, useAsync: true))
		using (var writer = new StreamWriter(fs, Encoding.UTF8))
		{
			await writer.WriteAsync(mapLayerJson);
		}

		// Set path of ProcessedShp.json file into the processing results
		item.ProcessingResultFileDto.BaseDirectoryRelativePath = OfflineMapsServerPathHelper.GetRelativePath(mapLayerJsonFilePath, item.FileProcessedDirectoryPath);
	}

	/// <summary> This method is used by BaseWebApiController to retrieve the raw content of a requested sub file (style, vector tile, etc...). </summary>
	/// <remarks> For generic static map layer providers, this method is always returning null. </remarks>
	public override Task<byte[]?> GetRawSubFileContentAsync(GetSubFileContract contract, OfflineMapsServerRepositoryItemDto itemObject)
	{
		return Task.FromResult<byte[]?>(null);
	}
}
