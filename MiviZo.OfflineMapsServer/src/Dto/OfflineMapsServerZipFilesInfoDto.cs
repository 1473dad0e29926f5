/*
 * Has the same shape as the provider-keyed file info, but its key is an enum type argument
 * constrained to Enum. Both collections are set only in the constructor.
 */
using System;
using System.Collections.Generic;

namespace MiviZo.OfflineMapsServer.Dto
{
	/// <summary>
	/// DTO przechowujące informacje o plikach Offline map server
	/// </summary>
	/// <typeparam name="TFileTypeEnum"></typeparam>
	public class OfflineMapsServerZipFilesInfoDto<TFileTypeEnum> where TFileTypeEnum : Enum
	{
		public Dictionary<TFileTypeEnum, List<OfflineMapsServerFileInfoDto>> FilesByProvider { get; }

		public List<OfflineMapsServerFileInfoDto> UnrecognizedZipFiles { get; }

		public OfflineMapsServerZipFilesInfoDto(Dictionary<TFileTypeEnum, List<OfflineMapsServerFileInfoDto>> filesByProvider, List<OfflineMapsServerFileInfoDto> unrecognizedZipFiles)
		{
			// Only the dictionary is checked for null; the unrecognized-zip list may be null.
			FilesByProvider = filesByProvider ?? throw new ArgumentNullException(nameof(filesByProvider));
			UnrecognizedZipFiles = unrecognizedZipFiles;
		}
	}
}
