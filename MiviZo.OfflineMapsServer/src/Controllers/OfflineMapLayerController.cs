/*
 * Serves the map layer HTTP endpoints under their own route prefix and hands layer content, file
 * listings, uploads and deletes to the layer service. It also relays tiles from a separate
 * external tile service. Every result is wrapped in Ok except that tile, which is returned as raw
 * bytes with the content type the tile service reports.
 */
using System.Threading.Tasks;
using MiviZo.OfflineMapsServer.Configuration;
using MiviZo.OfflineMapsServer.Contracts.Requests;
using MiviZo.OfflineMapsServer.Contracts.Responses;
using MiviZo.OfflineMapsServer.Interfaces.Services.OfflineMapsServerServices;
using MiviZo.OfflineMapsServer.Interfaces.Services.ExternalServerServices;
using Common.Enums;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.OfflineMapsServer.Controllers
{
    [ApiController]
    [Route("api/offline-maps-server/map-layer")]
    public class OfflineMapLayerController : ControllerBase
    {
        private readonly IOfflineMapLayerService offlineMapLayerService;
        private readonly IOpenFireMapService openFireMapService;

        public OfflineMapLayerController(IOfflineMapLayerService offlineMapLayerService,
            IOpenFireMapService openFireMapService)
        {
            this.offlineMapLayerService = offlineMapLayerService;
            this.openFireMapService = openFireMapService;
        }

        /// <summary>
        /// The ResponseCache attribute lets clients keep the layer response for thirty seconds.
        /// </summary>
        [HttpGet("map-layer")]
        [ResponseCache(Duration = 30)]
        public async Task<IActionResult> GetMapLayer(string siteCode, string fileNameWithExtension)
        {
            return Ok(await offlineMapLayerService.GetMapLayerAsync(siteCode, fileNameWithExtension));
        }

        [HttpGet("map-layer-files-info")]
        public async Task<IActionResult> GetMapLayerFilesInfo(string siteCode)
        {
            // The filter flag is fixed to false and the static map filter to its including value,
            // so callers of this endpoint cannot choose either one.
            return Ok(await offlineMapLayerService.GetFilesListAsync(siteCode, false,
                StaticMapFileFilterTypeEnum.WithStaticMapFiles));
        }

        [HttpGet("map-layer-file-info")]
        public async Task<IActionResult> GetMapLayerFileInfo(string siteCode, string fileNameWithExtension)
        {
            return Ok(await offlineMapLayerService.GetFileInfoAsync(siteCode, fileNameWithExtension));
        }

        [HttpPut("upload-map-layer-part-file")]
        public async Task<IActionResult> UploadMapLayerPartFile([FromForm] UploadPartFileRequestContract request)
        {
            // Form files are read from the same multipart request that binds the part number.
            return Ok(await offlineMapLayerService.UploadPartFileAsync(request, Request.Form.Files));
        }

        [HttpPost("complete-upload-map-layer-file")]
        public async Task<IActionResult> CompleteUploadMapLayerFile([FromForm] OfflineMapsServerFileIdentifierContract request)
        {
            return Ok(await offlineMapLayerService.CompleteUploadFileAsync(request));
        }

        [HttpDelete("delete-map-layer-file")]
        public async Task<IActionResult> DeleteMapLayerFile(string siteCode,
            string fileNameWithExtension)
        {
            return Ok(await offlineMapLayerService.DeleteFile(siteCode, fileNameWithExtension));
        }

        /// <summary>
        /// Level, column and row come from route segments and are passed on unchanged.
        /// </summary>
        [HttpGet("open-fire-map/{level}/{col}/{row}")]
        public async Task<IActionResult> GetOpenFireMapTile(int level, int col, int row)
        {
            var data = await openFireMapService.GetTilePng(level, col, row);

            return File(data.Content, data.MimeType);
        }
    }
}
