/*
 * Maps the generic file-service operations for map files onto the map-specific methods of the
 * paths service, so the base file service can list, locate and process map files for each site.
 * Each override passes the site code and file name to one paths-service call. The base-directory
 * lookup takes the map base path from the site's path set. The processed-destination method is the
 * only one that touches the disk, and it creates the directory on request.
 */
using Common.Logging;
using MiviZo.OfflineMapsServer.Abstracts;
using MiviZo.OfflineMapsServer.Enums;
using MiviZo.OfflineMapsServer.Interfaces.Services;


namespace MiviZo.OfflineMapsServer.Services.OfflineMapsServerServices
{
	/// <summary>
	/// Klasa obsługująca wszystkie pliki map - <see cref="OfflineMapFormatEnum"/>
	/// </summary>
	public class OfflineMapFileService : BaseOfflineMapsServerFileService<OfflineMapFormatEnum>
	{
		#region Fields

		private readonly IOfflineMapsServerPathsService offlineMapsServerPathsService;

		private readonly ILogger logger;

		#endregion

		#region Constructors

		/// <summary>
		/// The paths service and logger go to the base class and are also kept here for use by the
		/// overrides.
		/// </summary>
		public OfflineMapFileService(IOfflineMapsServerPathsService offlineMapsServerPathsService, IEnumerable<BaseOfflineMapProvider> providers, ILogger logger)
			: base(providers, offlineMapsServerPathsService, logger)
		{
			this.offlineMapsServerPathsService = offlineMapsServerPathsService;
			this.logger = logger;
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Builds a new one-entry list on each access, holding only the blank map file name.
		/// </summary>
		protected override IList<string> FilesExcludedFromResult => new List<string>()
		{
			OfflineMapsServerPathsService.BlankMapFileName
		};

		/// <summary>
		/// Metoda zwracająca ścieżkę do folderu z mapami (folder podrzędny konkretnej lokacji).
		/// </summary>
		protected override string GetFilesBaseDirectoryPath(string siteCode)
		{
			var sitePaths = offlineMapsServerPathsService.GetPathsForSite(siteCode);

			return sitePaths.MapsBasePath;
		}

		/// <summary>
		/// Metoda zwracającą ścieżkę do pliku mapy offline
		/// </summary>
		public override string GetFilePath(string siteCode, string fileNameWithExtension)
		{
			return offlineMapsServerPathsService.GetMapFilePath(siteCode, fileNameWithExtension);
		}

		#endregion

		#region IOfflineMapsServerMapFileService

		/// <summary>
		/// Metoda zwracająca fizyczną ścieżkę do katalogu z kafelkami mapy bazowej
		/// </summary>
		public override string GetPartFilePath(string siteCode, string fileNameWithExtension, int partNumber)
		{
			return offlineMapsServerPathsService.GetMapPartFilePath(siteCode, fileNameWithExtension, partNumber);
		}

		/// <summary>
		/// Pobieranie ścieżek na dysku do plików MBTiles 
		/// </summary>
		/// <param name="siteCode">Lokacja</param>
		/// <param name="fileNameWithExtension">Nazwa pliku mapy</param>
		public override IList<string> GetPartFilesPaths(string siteCode, string fileNameWithExtension)
		{
			// Returns the paths service's list unchanged, for every part file stored for this map.
			return offlineMapsServerPathsService.GetMapPartFilesPaths(siteCode, fileNameWithExtension);
		}

		public override string GetUploadedFileTemporaryPath(string siteCode, string fileNameWithExtension)
		{
			return offlineMapsServerPathsService.GetUploadedMapFileTemporaryPath(siteCode, fileNameWithExtension);
		}

		public override string GetProcessingResultFilePath(string siteCode, string fileNameWithExtension)
		{
			return offlineMapsServerPathsService.GetMapProcessingResultFilePath(siteCode, fileNameWithExtension);
		}

		/// <summary>
		/// With createIfNotExists the directory is created if it is absent, so the processor can
		/// extract archives straight into it. Directory.CreateDirectory also creates any missing
		/// parent folders, and it does nothing when the directory already exists.
		/// </summary>
		public override string GetFileProcessedDestinationDirectory(string siteCode, string fileNameWithExtension, bool createIfNotExists)
		{
			var path = offlineMapsServerPathsService.GetMapProcessedDirectoryPath(siteCode, fileNameWithExtension);

			if (createIfNotExists && Directory.Exists(path) == false)
			{
				Directory.CreateDirectory(path);
			}

			return path;
		}

		#endregion
	}
}
