/*
 * Exposes one endpoint that packages a client-chosen selection of archive items into a single
 * downloadable file through the download service. It is guarded by authentication, the
 * "Attachments" license feature and the DocumentArchive_Write right.
 */
using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.DocumentArchive.Download;
using DomainServices.Interfaces.DocumentArchive;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.DocumentArchive;

[Authorize]
[Route("api/document-archive/download")]
[HasLicenseFeature("Attachments")]
public class DownloadController : Controller
{
    private readonly IDocumentArchiveDownloadService documentArchiveDownloadService;

    public DownloadController(IDocumentArchiveDownloadService documentArchiveDownloadService)
    {
        this.documentArchiveDownloadService = documentArchiveDownloadService;
    }

    [HttpPost("selected")]
    [HasAnyRight(PermissionRightsEnum.DocumentArchive_Write)]
    public async Task<ActionResult> DownloadDirectory([FromBody] DownloadSelectedContract contract)
    {
        var data = await documentArchiveDownloadService.DownloadSelected(contract);
        // The service's name becomes the attachment's download file name.
        return File(data.Content, data.MimeType, data.Name);
    }
}
