using Common.Logging;
using MiviZo.OfflineMapsServer.Abstracts;
using MiviZo.OfflineMapsServer.Contracts.Responses;
using MiviZo.OfflineMapsServer.Enums;
using MiviZo.OfflineMapsServer.Interfaces.Services.OfflineMapsServerServices;
using MiviZo.OfflineMapsServer.Interfaces.Services.Repositories;


namespace MiviZo.OfflineMapsServer.Services.OfflineMapsServerServices
{
	/// <summary>
	/// Baza lokacji map offline. Konkretna baza lokacji na serwerze ta <see cref="OfflineMapService"/>
	/// </summary>
	public class OfflineMapService
		: BaseOfflineMapsServerService<OfflineMapFormatEnum, BaseOfflineMapProvider>, IOfflineMapService
	{
		#region Constructors

		public OfflineMapService(ILogger logger,
			IEnumerable<BaseOfflineMapProvider> offlineMapProviders,
			BaseOfflineMapsServerFileService<OfflineMapFormatEnum> fileService,
			IOfflineMapsServerRepository offlineMapsServerRepository)
			: base(logger, offlineMapsServerRepository, fileService, offlineMapProviders)
		{
		}

		#endregion

		#region IOfflineMapsServerMapFileService

		/// <summary>
		/// Metoda zwracający żądany kafelek mapy.
		/// W przypadku braku mapy zwraca pusty plik.
		/// </summary>
		/// <param name="siteCode">Nazwa katalogu z mapami</param>
		/// <param name="fileNameWithExtension">Nazwa pliku mapy</param>
		/// <param name="level">Numer poziomu kafelka</param>
		/// <param name="row">Numer wysokości kafelka</param>
		/// <param name="col">Numer szerości kafelka</param>
		public async Task<byte[]> GetMapTileAsync(string siteCode, string fileNameWithExtension, int level, int col, int row)
		{
			ValidateApiStringParameter(nameof(siteCode), siteCode);
			ValidateApiStringParameter(nameof(fileNameWithExtension), fileNameWithExtension, siteCode);

			// Poniższe czasami może zwracać null-e

			var offlineMapProvider = GetFileProviderFromFileName(siteCode, fileNameWithExtension);
			var repositoryItem = await GetOrCreateRepositoryItemAsync(siteCode, fileNameWithExtension, offlineMapProvider);
			var tile = offlineMapProvider.GetTile(siteCode, repositoryItem, level, col, row);

			// A missing tile comes back as an empty array, not null, so callers always get a body.
			return tile ?? new byte[0];
		}

		/// <summary>
		/// Pobieranie informacji o wymiarach mapy offline
		/// </summary>
		/// <param name="siteCode">Lokacja dla której ma zostać wykonana operacja</param>
		/// <param name="fileNameWithExtension">Nazwa pliku mapy</param>
		public async Task<GetMapExtentResponseContract> GetMapExtentAsync(string siteCode, string fileNameWithExtension)
		{
			ValidateApiStringParameter(nameof(siteCode), siteCode);
			ValidateApiStringParameter(nameof(fileNameWithExtension), fileNameWithExtension, siteCode);

			//	Poniższe czasami może zwracać null-e

			var mapProvider = GetFileProviderFromFileName(siteCode, fileNameWithExtension);
			var repositoryItem = await GetOrCreateRepositoryItemAsync(siteCode, fileNameWithExtension, mapProvider);

			// The extent is built by the provider from the cached repository item for this file.
			return await mapProvider.GetOfflineMapExtentAsync(siteCode, repositoryItem);
		}

		/// <summary>
		/// Pobieranie informacji o wymiarach mapy offline
		/// </summary>
		/// <param name="siteCode">Lokacja dla której ma zostać wykonana operacja</param>
		/// <param name="filesNamesWithExtensions">Nazwy plików map</param>
		public async Task<GetMultipleMapExtentsResponseContract> GetMultipleMapExtentsAsync(string siteCode, string[] filesNamesWithExtensions)
		{
			ValidateApiStringParameter(nameof(siteCode), siteCode);
			ValidateApiArrayParameter(nameof(filesNamesWithExtensions), filesNamesWithExtensions, siteCode);

			var result = new Dictionary<string, int?>();
			// Files are grouped by extension so that the provider is resolved once per group,
			// passing the extension where a file name is expected.
			var fileNamesGroupedByExtension = filesNamesWithExtensions.GroupBy(x => Path.GetExtension(x));

			foreach (var extensionGroup in fileNamesGroupedByExtension)
			{
				var offlineMapProvider = GetFileProviderFromFileName(siteCode, extensionGroup.Key);

				foreach (var fileName in extensionGroup)
				{
					var repositoryItem = await GetOrCreateRepositoryItemAsync(siteCode, fileName, offlineMapProvider);
					var extend = await offlineMapProvider.GetOfflineMapExtentAsync(siteCode, repositoryItem);

					// Adds throw on a duplicate name in the request; a missing extent is stored as
					// null.
					result.Add(fileName, extend?.SpatialReferenceWkid);
				}
			}

			return new GetMultipleMapExtentsResponseContract
			{
				IsSuccess = true,
				MapExtents = result
			};
		}

		#endregion
	}
}
