/*
 * Groups file descriptions by provider key and keeps zip files that matched no provider in a
 * separate list. Both collections are set only through the constructor.
 */
using System;
using System.Collections.Generic;

namespace MiviZo.OfflineMapsServer.Dto
{
	/// <summary>
	/// DTO przechowujące informacje o plikach Offline map server
	/// </summary>
	/// <typeparam name="TOfflineMapsServerProvider"></typeparam>
	public class OfflineMapsServerFilesInfoDto<TOfflineMapsServerProvider>
	{
		public Dictionary<TOfflineMapsServerProvider, List<OfflineMapsServerFileInfoDto>> FilesByProvider { get; }

		public List<OfflineMapsServerFileInfoDto> UnrecognizedZipFiles { get; }

		public OfflineMapsServerFilesInfoDto(Dictionary<TOfflineMapsServerProvider, List<OfflineMapsServerFileInfoDto>> filesByProvider, List<OfflineMapsServerFileInfoDto> unrecognizedZipFiles)
		{
			// A null dictionary throws, while the unrecognized list is stored as given, even when
			// it is null.
			FilesByProvider = filesByProvider ?? throw new ArgumentNullException(nameof(filesByProvider));
			UnrecognizedZipFiles = unrecognizedZipFiles;
		}
	}
}
