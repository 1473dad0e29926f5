namespace MiviZo.OfflineMapsServer.Dto
{
	/// <summary>
	/// Klasa <see cref="OfflineMapsServerProcessingItemDto" /> przechowuje informacje dotyczące jednego pliku do przetworzenia
	/// </summary>
	public class OfflineMapsServerProcessingItemDto
	{
		#region Components

		/// <summary>
		/// Groups the paths and the shared result object for one file. The provider writes into
		/// ProcessingResultFileDto, and that object is later saved to the result file.
		/// </summary>
		public OfflineMapsServerProcessingItemDto(string siteCode, string fileProcessedDirectoryPath, string fileProcessedTempDirectoryPath, string fileToProcessPath, OfflineMapsServerProcessingResultFileDto processingResultFileDto)
		{
			// The site code travels with the item so that providers can put it in their error
			// messages.
			SiteCode = siteCode;
			FileProcessedDirectoryPath = fileProcessedDirectoryPath;
			FileProcessedTempDirectoryPath = fileProcessedTempDirectoryPath;
			// For archives, this path points to the file found inside the unpacked tree, not to
			// the uploaded archive.
			FileToProcessPath = fileToProcessPath;
			ProcessingResultFileDto = processingResultFileDto;
		}

		/// <summary>
		/// Pochodzenie plików
		/// </summary>
		public string SiteCode { get; }

		/// <summary>
		/// Ścieżka do folderu z plikami przetworzonymi
		/// </summary>
		public string FileProcessedDirectoryPath { get; }

		/// <summary>
		/// Ścieżka do folderu tymczasowego z plikami przetworzonymi
		/// </summary>
		public string FileProcessedTempDirectoryPath { get; }

		/// <summary>
		/// Ścieżka do pliku na dysku do przetwarzania
		/// </summary>
		public string FileToProcessPath { get; }

		/// <summary>
		/// Keszowanie informacji o wynikach procesowania dla pliku
		/// </summary>
		public OfflineMapsServerProcessingResultFileDto ProcessingResultFileDto { get; }

		#endregion //Components
	} //OfflineMapsServerProcessingItemDto
}
