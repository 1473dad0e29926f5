using Common.Logging;
using MiviZo.OfflineMapsServer.Abstracts;
using MiviZo.OfflineMapsServer.Enums;
using MiviZo.OfflineMapsServer.Interfaces.Services.OfflineMapsServerServices;
using MiviZo.OfflineMapsServer.Interfaces.Services.Repositories;


namespace MiviZo.OfflineMapsServer.Services.OfflineMapsServerServices
{
	/// <summary>
	/// Baza lokacji map offline. Konkretna baza lokacji na serwerze ta <see cref="OfflineMapLayerService"/>
	/// </summary>
	public class OfflineMapLayerService
		: BaseOfflineMapsServerService<OfflineMapLayerFormatEnum, BaseOfflineMapLayerProvider>, IOfflineMapLayerService
	{
		#region Constructors

		public OfflineMapLayerService(ILogger logger,
			IEnumerable<BaseOfflineMapLayerProvider> offlineMapLayerProviders,
			BaseOfflineMapsServerFileService<OfflineMapLayerFormatEnum> fileService,
			IOfflineMapsServerRepository offlineMapsServerRepository)
			: base(logger, offlineMapsServerRepository, fileService, offlineMapLayerProviders)
		{
		}

		#endregion

		#region IOfflineMapLayerService

		/// <summary>
		/// Metoda zwracający GeoJson z warstwą mapy offline
		/// </summary>
		/// <param name="siteCode">Nazwa katalogu z mapami</param>
		/// <param name="fileNameWithExtension">Nazwa pliku warstwy</param>
		public async Task<string> GetMapLayerAsync(string siteCode, string fileNameWithExtension)
		{
			// Rejects a missing site code or file name before any provider or repository lookup;
			// the file name check carries the site code for the message.
			ValidateApiStringParameter(nameof(siteCode), siteCode);
			ValidateApiStringParameter(nameof(fileNameWithExtension), fileNameWithExtension, siteCode);

			// Poniższe czasami może zwracać null-e

			var mapLayerProvider = GetFileProviderFromFileName(siteCode, fileNameWithExtension);
			// Loads or creates the cached repository item for this file, and the provider reads
			// the layer from that item.
			var repositoryItem = await GetOrCreateRepositoryItemAsync(siteCode, fileNameWithExtension, mapLayerProvider);

			return await mapLayerProvider.GetMapLayerAsync(siteCode, repositoryItem);
		}

		#endregion
	}
}
