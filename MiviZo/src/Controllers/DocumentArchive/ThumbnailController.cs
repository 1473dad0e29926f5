/*
 * Serves a document-archive thumbnail through one GET endpoint, behind authentication and the
 * Attachments license feature. The thumbnail service does the lookup from a location-with-category
 * contract. The controller only turns that result into either a file response or 404.
 */
using DomainServices.Contracts.DocumentArchive.Files;
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http.Features;
using DomainServices.Interfaces.DocumentArchive;

namespace MiviZo.Controllers.DocumentArchive;

[Authorize]
[Route("api/thumbnail")]
[HasLicenseFeature("Attachments")]
public class ThumbnailController : ControllerBase
{
	private readonly IThumbnailService thumbnailService;

	public ThumbnailController(IThumbnailService thumbnailService)
	{
		this.thumbnailService = thumbnailService;
	}

	[HttpGet("get")]
	public async Task<ActionResult> DownloadImageThumbnail(FileLocationWithCategoryContract contract)
	{
		DownloadResultContract data = await thumbnailService.DownloadFileThumbnail(contract);
		// A null result becomes 404 rather than being passed to File.
		if (data is null)
		{
			return NotFound();
		}
		return File(data.Content, data.MimeType, data.Name);
	}
}
