namespace MiviZo.OfflineMapsServer.Dto
{
	/// <summary>
	/// Klasa <see cref="OfflineMapsServerProcessingResultFileDto" /> przechowuje informację zwrotne z przetwarzania pliku
	/// </summary>
	public class OfflineMapsServerProcessingResultFileDto
	{
		/// <summary>
		/// Set only after extraction and any provider processing have finished; on failure,
		/// ErrorMessage and IsRetryPossible give the details.
		/// </summary>
		public bool IsSuccess { get; set; }

		/// <summary>
		/// Ścieżka do bazowego folderu
		/// </summary>
		public string BaseDirectoryRelativePath { get; set; }

		/// <summary>
		/// Docelowy URL dla dostawców
		/// </summary>
		public string FrontEndMainRelativeUrl { get; set; }

		/// <summary>
		/// Komunikat wyjątku jeśli jest
		/// </summary>
		public string ErrorMessage { get; set; }

		/// <summary>
		/// Czy jest możliwe ponowienie przetwarzania pliku
		/// </summary>
		public bool IsRetryPossible { get; set; }

		/// <summary>
		/// Name of the uploaded file this result belongs to.
		/// </summary>
		public string FileName { get; set; }
	}
}
