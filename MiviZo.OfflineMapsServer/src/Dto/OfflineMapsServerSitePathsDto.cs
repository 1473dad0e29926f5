namespace MiviZo.OfflineMapsServer.Dto
{
	/// <summary>
	/// Klasa przechowująca ścieżki do poszczególnych rodzajów plików (map, mld, ...) oraz folderów (zawierających pliki danego rodzaju) dla konkretnej lokacji (siteCode).
	/// </summary>
	public class OfflineMapsServerSitePathsDto
	{
		/// <summary>
		/// Ścieżka do folderu, w którym znajdują się mapy offline.
		/// </summary>
		public string MapsBasePath { get; set; }

		/// <summary>
		/// Ścieżka do folderu, w którym tymczasowo znajdują się mapy offline.
		/// </summary>
		public string MapsTempPath { get; set; }

		/// <summary>
		/// Ścieżka do folderu, w którym uploadowane po obróbce znajdują się mapy offline.
		/// </summary>
		public string MapsProcessedPath { get; set; }

		/// <summary>
		/// Ścieżka do folderu, w którym znajdują się mapy offline warstw
		/// </summary>
		public string MapLayersBasePath { get; set; }

		/// <summary>
		/// Ścieżka do folderu, w którym tymczasowo znajdują się mapy offline warstw
		/// </summary>
		public string MapLayersTempPath { get; set; }

		/// <summary>
		/// Ścieżka do folderu, w którym uploadowane po obróbce znajdują się mapy offline warstw
		/// </summary>
		public string MapLayersProcessedPath { get; set; }
	}
}
