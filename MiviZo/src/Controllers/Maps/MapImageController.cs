/*
 * Uploads and downloads map images behind authorization and the TacticalMap license feature.
 * Uploads and plain downloads go through the map image file service. Download-from-archive
 * resolves the same kind of file location through the document archive service instead.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Attributes;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Interfaces.DocumentArchive;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Maps
{
    [Authorize]
    [Route("api/map-image")]
    [HasLicenseFeature("TacticalMap")]
    public class MapImageController : Controller
    {
        private readonly IDocumentArchiveFileService documentArchiveFileService;
        private readonly IMapImageFileService mapImageFileService;

        public MapImageController(IDocumentArchiveFileService documentArchiveFileService, IMapImageFileService mapImageFileService)
        {
            this.documentArchiveFileService = documentArchiveFileService;
            this.mapImageFileService = mapImageFileService;
        }

        /// <summary>
        /// The upload is bound from multipart form data, and only this action carries the VirusScan
        /// attribute.
        /// </summary>
        [HttpPost("upload")]
        [VirusScan]
        public async Task<ActionResult<SuccessfulFileOperationResultContract>> UploadMapImage([FromForm] UploadFileContract contract)
        {
            var data = await mapImageFileService.UploadFile(contract);

            return Ok(data);
        }

        [HttpGet("download")]
        public async Task<ActionResult> DownloadImage(FileLocationContract contract)
        {
            var data = await mapImageFileService.DownloadFile(contract);

            // Passing a name makes the response an attachment download with that file name.
            return File(data.Content, data.MimeType, data.Name);
        }

        [HttpGet("download-from-archive")]
        public async Task<ActionResult> DownloadImageFromArchive(FileLocationContract contract)
        {
            var data = await documentArchiveFileService.DownloadFile(contract);

            return File(data.Content, data.MimeType, data.Name);
        }
    }
}
