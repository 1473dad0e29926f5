using System;


namespace MiviZo.OfflineMapsServer.Dto
{
	/// <summary>
	/// Obiekt klasy <see cref="OfflineMapsServerRepositoryItemDto" /> przechowuje podstawowe informacje umożliwiające zidentyfikowanie oraz stworzenie pliku mapy na podstawie danych wygenerowanych przez repozytorium.
	/// </summary>
	public abstract class OfflineMapsServerRepositoryItemDto
	{
		#region Components

		/// <summary>
		/// Nazwa pliku mapy
		/// </summary>
		public string FileNameWithExtension { get; protected set; }

		public OfflineMapsServerRepositoryItemDto(string fileNameWithExtension)
		{
			// An empty name is refused as well as a null one, and both throw
			// ArgumentNullException.
			if (string.IsNullOrEmpty(fileNameWithExtension))
			{
				throw new ArgumentNullException(nameof(fileNameWithExtension));
			}

			FileNameWithExtension = fileNameWithExtension;
		}

		#endregion
	}
}
