using MiviZo.OfflineMapsServer.Contracts.Requests;
using MiviZo.OfflineMapsServer.Dto;
using MiviZo.OfflineMapsServer.Enums;
using MiviZo.OfflineMapsServer.Exceptions;
using MiviZo.OfflineMapsServer.Interfaces.Services.Providers.OfflineMap.Image;
using Microsoft.Extensions.Configuration;

namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Image;

/// <summary>
/// Represents the "pdf" offline map provider.
/// Static map provider which handles the reading and processing of the "pdf" static map file type.
/// Settings "MapRootFolder" must contain pdf list. Or worker service directory could be used for files to process.
/// </summary>
public sealed class OfflineMapProviderPdf : BaseOfflineStaticMapProvider
{
	/// <summary>
	/// Holds its own reference because the base class field is private; both point to the same
	/// service.
	/// </summary>
	private readonly IStaticMapService staticMapService;

	/// <summary>
	/// PDFs are rendered to a bitmap first, so processing is overridden while tile and extent
	/// lookup stay in the base class.
	/// </summary>
	public override OfflineMapFormatEnum FileType => OfflineMapFormatEnum.Pdf;

	public OfflineMapProviderPdf(IConfiguration configuration, IStaticMapService staticMapService) : base(configuration, staticMapService)
	{
		this.staticMapService = staticMapService;
	}

	/// <summary> Process static map pdf file. </summary>
	public override async Task ProcessFileAsync(OfflineMapsServerProcessingItemDto item)
	{
		// Same null check as the image path, with a PDF-specific message.
		if (item.ProcessingResultFileDto == null)
		{
			var msg = $"PDF file processing, parameter {nameof(item.ProcessingResultFileDto)} is null. {nameof(item.FileToProcessPath)}:{item.FileToProcessPath}";
			throw new OfflineMapsServerException(msg, item.SiteCode);
		}

		// Renders the first page only and cuts it into tiles.
		await staticMapService.ProcessStaticMapPdfFile(item);

		item.ProcessingResultFileDto.BaseDirectoryRelativePath = item.FileProcessedDirectoryPath; // No changes in the FileProcessedDirectoryPath for static map files
	}
}
