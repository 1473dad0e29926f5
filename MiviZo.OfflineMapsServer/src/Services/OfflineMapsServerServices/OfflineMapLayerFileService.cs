using Common.Logging;
using MiviZo.OfflineMapsServer.Abstracts;
using MiviZo.OfflineMapsServer.Enums;
using MiviZo.OfflineMapsServer.Interfaces.Services;


namespace MiviZo.OfflineMapsServer.Services.OfflineMapsServerServices
{
	/// <summary>
	/// Klasa obsługująca wszystkie pliki warstw map - <see cref="OfflineMapLayerFormatEnum"/>
	/// </summary>
	public class OfflineMapLayerFileService : BaseOfflineMapsServerFileService<OfflineMapLayerFormatEnum>
	{
		#region Fields

		private readonly IOfflineMapsServerPathsService offlineMapsServerPathsService;

		private readonly ILogger logger;

		#endregion

		#region Constructors

		public OfflineMapLayerFileService(IOfflineMapsServerPathsService offlineMapsServerPathsService, IEnumerable<BaseOfflineMapLayerProvider> providers, ILogger logger)
			: base(providers, offlineMapsServerPathsService, logger)
		{
			this.offlineMapsServerPathsService = offlineMapsServerPathsService;
			this.logger = logger;
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Metoda zwracająca ścieżkę do folderu z plikami (folder podrzędny konkretnej lokacji).
		/// </summary>
		protected override string GetFilesBaseDirectoryPath(string siteCode)
		{
			// Layer files come from the site's MapLayersBasePath, apart from map files.
			var sitePaths = offlineMapsServerPathsService.GetPathsForSite(siteCode);

			return sitePaths.MapLayersBasePath;
		}

		/// <summary>
		/// Metoda zwracającą ścieżkę do pliku warstwy mapy offline
		/// </summary>
		public override string GetFilePath(string siteCode, string fileNameWithExtension)
		{
			return offlineMapsServerPathsService.GetMapLayerFilePath(siteCode, fileNameWithExtension);
		}

		/// <summary>
		/// Metoda zwracająca fizyczną ścieżkę do katalogu z kafelkami warstw map bazowych
		/// </summary>
		public override string GetPartFilePath(string siteCode, string fileNameWithExtension, int partNumber)
		{
			return offlineMapsServerPathsService.GetMapLayerPartFilePath(siteCode, fileNameWithExtension, partNumber);
		}

		/// <summary>
		/// Pobieranie ścieżek na dysku do plików MBTiles 
		/// </summary>
		/// <param name="siteCode">Lokacja</param>
		/// <param name="fileNameWithExtension">Nazwa pliku mapy</param>
		public override IList<string> GetPartFilesPaths(string siteCode, string fileNameWithExtension)
		{
			// Same as the map version, except that the paths are built by the layer path methods.
			return offlineMapsServerPathsService.GetMapLayerPartFilesPaths(siteCode, fileNameWithExtension);
		}

		public override string GetUploadedFileTemporaryPath(string siteCode, string fileNameWithExtension)
		{
			// Uploads are staged at this temporary path, which is separate from the final layer
			// file path.
			return offlineMapsServerPathsService.GetUploadedMapLayerFileTemporaryPath(siteCode, fileNameWithExtension);
		}

		public override string GetProcessingResultFilePath(string siteCode, string fileNameWithExtension)
		{
			return offlineMapsServerPathsService.GetMapLayerProcessingResultFilePath(siteCode, fileNameWithExtension);
		}

		/// <summary>
		/// When asked, creates the layer output directory so that extraction and the provider have
		/// a place to write.
		/// </summary>
		public override string GetFileProcessedDestinationDirectory(string siteCode, string fileNameWithExtension, bool createIfNotExists)
		{
			var path = offlineMapsServerPathsService.GetMapLayerProcessedDirectoryPath(siteCode, fileNameWithExtension);

			if (createIfNotExists && Directory.Exists(path) == false)
			{
				Directory.CreateDirectory(path);
			}

			return path;
		}

		#endregion
	}
}
