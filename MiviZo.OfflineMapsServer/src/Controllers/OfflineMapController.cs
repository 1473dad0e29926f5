/*
 * Exposes the offline map HTTP endpoints under one route prefix and hands every call to the map
 * service, which does all lookup, storage and upload work. Tiles and Vtpk sub-files come back as
 * raw file content. Extents, file lists, upload steps and deletes come back as JSON through Ok.
 * Uploads use two endpoints: one takes a numbered part with its form files, and the other
 * completes the file.
 */
using MiviZo.OfflineMapsServer.Configuration;
using MiviZo.OfflineMapsServer.Contracts.Requests;
using MiviZo.OfflineMapsServer.Contracts.Responses;
using MiviZo.OfflineMapsServer.Enums;
using MiviZo.OfflineMapsServer.Interfaces.Services.OfflineMapsServerServices;
using Common;
using Common.Enums;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;

namespace MiviZo.OfflineMapsServer.Controllers
{
    [ApiController]
    [Route("api/offline-maps-server/map")]
    public class OfflineMapController : Controller
    {
        private readonly IOfflineMapService offlineMapService;

        public OfflineMapController(IOfflineMapService offlineMapService)
        {
            this.offlineMapService = offlineMapService;
        }

        /// <summary>
        /// Tile bytes are always labelled image/webp whatever the map's format, and the
        /// ResponseCache attribute lets clients keep the response for thirty seconds.
        /// </summary>
        [HttpGet("map-tile")]
        [ResponseCache(Duration = 30)]
        public async Task<IActionResult> GetMapTile(string siteCode, string fileNameWithExtension,
            int level, int col, int row)
        {
            var tile = await this.offlineMapService.GetMapTileAsync(siteCode, fileNameWithExtension, level, col, row);
            return File(tile, "image/webp");
        }

        [HttpGet("map-extent")]
        public async Task<IActionResult> GetMapExtent(string siteCode, string fileNameWithExtension)
        {
            var extent = await this.offlineMapService.GetMapExtentAsync(siteCode, fileNameWithExtension);
            return Ok(extent);
        }

        [HttpPost("map-extent/multiple")]
        public async Task<IActionResult> GetMultipleMapExtents([FromBody] GetOfflineMapsExtentsContract offlineMapsExtentsContract)
        {
            var result = await this.offlineMapService.GetMultipleMapExtentsAsync(offlineMapsExtentsContract.SiteCode, offlineMapsExtentsContract.FileNamesWithExtensions);
            return Ok(result);
        }

        /// <summary>
        /// The p12 segment is literal, and the catch-all takes the rest of the path including its
        /// slashes, so a request ending in p12/a/b/c gives subFileRelativePath "a/b/c".
        /// </summary>
        [HttpGet("vtpk/{siteCode}/{fileNameWithExtension}/p12/{*subFileRelativePath}")]
        public async Task<IActionResult> GetVtpkSubFile(string siteCode, string fileNameWithExtension, string subFileRelativePath)
        {
            var getSubfileContract = new GetSubFileContract
            {
                SiteCode = siteCode,
                FileNameWithExtension = fileNameWithExtension,
                SubFileRelativePath = subFileRelativePath
            };

            // Here the content type comes from the service result, unlike the fixed type used by
            // the tile endpoint.
            var subFileDto = await this.offlineMapService.GetRawSubFileContentAsync(getSubfileContract, OfflineMapFormatEnum.Vtpk);
            return File(subFileDto.Content, subFileDto.MimeType);
        }

        [HttpGet("map-files-info")]
        public async Task<IActionResult> GetMapFilesInfo(string siteCode,
            bool filterFiles, StaticMapFileFilterTypeEnum staticMapFilesFilter = StaticMapFileFilterTypeEnum.WithStaticMapFiles)
        {
            var filesList = await this.offlineMapService.GetFilesListAsync(siteCode, filterFiles, staticMapFilesFilter);
            return Ok(filesList);
        }

        [HttpGet("map-file-info")]
        public async Task<IActionResult> GetMapFileInfo(string siteCode, string fileNameWithExtension)
        {
            var fileInfo = await this.offlineMapService.GetFileInfoAsync(siteCode, fileNameWithExtension);
            return Ok(fileInfo);
        }

        [HttpPut("upload-map-part-file")]
        public async Task<IActionResult> UploadMapPartFile([FromForm] UploadPartFileRequestContract request)
        {
            // Passes the files from the same multipart form that binds the part number and the
            // file identifier.
            var response = await this.offlineMapService.UploadPartFileAsync(request, Request?.Form?.Files);
            return Ok(response);
        }

        [HttpPost("complete-upload-map-file")]
        public async Task<IActionResult> CompleteUploadMapFile([FromForm] OfflineMapsServerFileIdentifierContract request)
        {
            var response = await this.offlineMapService.CompleteUploadFileAsync(request);
            return Ok(response);
        }

        [HttpDelete("delete-map-file")]
        public async Task<IActionResult> DeleteMapFile(string siteCode, string fileNameWithExtension)
        {
            // The service result is wrapped in Ok, so the HTTP status is 200 whenever the call
            // returns.
            var response = await this.offlineMapService.DeleteFile(siteCode, fileNameWithExtension);
            return Ok(response);
        }
    }
}
