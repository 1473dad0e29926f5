using Common.Enums;


namespace MiviZo.OfflineMapsServer.Dto
{
	/// <summary>
	/// Obiekt klasy <see cref="OfflineMapsServerFileInfoDto"/> przechowuje informacje o pliku
	/// </summary>
	public class OfflineMapsServerFileInfoDto
	{
		/// <summary>
		/// Nazwa pliku z rozszerzeniem
		/// </summary>
		public string FileNameWithExtension { get; set; }

		/// <summary>
		/// Nazwa typu plików
		/// </summary>
		public string FileType { get; set; }

		/// <summary>
		/// Timestamp daty uploadu
		/// </summary>
		public long CreationTimestamp { get; set; }

		/// <summary>
		/// Status pliku <see cref="OfflineMapsServerFileStatusEnum"/>
		/// </summary>
		public OfflineMapsServerFileStatusEnum Status { get; set; }

		/// <summary>
		/// URL do strony frontendowej
		/// </summary>
		public string FrontEndMainRelativeUrl { get; set; }
	}
}
