using MiviZo.OfflineMapsServer.Enums;


namespace MiviZo.OfflineMapsServer.Dto
{
	/// <summary>
	/// Klasa <see cref="OfflineMapsServerProcessingResultDto" /> przechowuje informację zwrotne z przetwarzania pliku
	/// </summary>
	public class OfflineMapsServerProcessingResultDto
	{
		/// <summary>
		/// Czy jest fizycznie możliwość przetworzenia tego rodzaju pliku offline
		/// </summary>
		public bool IsProcessable { get; set; }

		/// <summary>
		/// Status przetworzenia
		/// </summary>
		public OfflineMapsServerProcessingStateEnum OfflineMapsServerProcessingState { get; set; }

		/// <summary>
		/// Ścieżka do bazowego folderu
		/// </summary>
		public string BaseDirectoryRelativePath { get; set; }

		/// <summary>
		/// Docelowy URL dla dostawców
		/// </summary>
		public string FrontEndMainRelativeUrl { get; set; }
	}
}
