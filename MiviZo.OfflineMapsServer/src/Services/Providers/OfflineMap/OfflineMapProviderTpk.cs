/*
 * Serves tiles and extents for tile package maps through the ArcGIS Runtime TileCache, and
 * validates such packages during processing. The prepared whiteboard map, matched by exact file
 * name, never gets a TileCache. It is stored with a null cache, answers every tile request with
 * one shared white 256x256 PNG and reports a fixed Web Mercator extent. Any other file must load
 * successfully when its item is created, and tile and extent calls recheck the cache's load status
 * before using it.
 */
using MiviZo.OfflineMapsServer.Abstracts;
using MiviZo.OfflineMapsServer.Contracts.Responses;
using MiviZo.OfflineMapsServer.Dto;
using MiviZo.OfflineMapsServer.Dto.OfflineMap;
using MiviZo.OfflineMapsServer.Enums;
using MiviZo.OfflineMapsServer.Services;
using Esri.ArcGISRuntime.Mapping;
using Microsoft.Extensions.Configuration;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.PixelFormats;
using System;
using System.Threading.Tasks;

namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap
{
    public class OfflineMapProviderTpk : BaseOfflineMapProvider
    {
        // White 256x256 PNG tile served for any tile request against the Whiteboard map.
        // Encoded once at class init; the same bytes are returned for every request.
        private static readonly byte[] WhiteboardWhiteTilePng = BuildWhiteTilePng();

        public override OfflineMapFormatEnum FileType => OfflineMapFormatEnum.Tpk;

        public OfflineMapProviderTpk(IConfiguration configuration) : base(configuration)
        {
        }

        private static bool IsWhiteboard(string fileNameWithExtension)
        {
            // Exact, case-sensitive comparison with WhiteboardFileName. A name differing only in
            // letter case is handled as an ordinary package.
            return fileNameWithExtension == OfflineMapsServerPathsService.WhiteboardFileName;
        }

        private static byte[] BuildWhiteTilePng()
        {
            // Every pixel is opaque white, with alpha 255.
            using (var image = new Image<Rgba32>(256, 256, new Rgba32(255, 255, 255, 255)))
            using (var stream = new MemoryStream())
            {
                image.Save(stream, new PngEncoder());
                return stream.ToArray();
            }
        }

        public override async Task<OfflineMapsServerRepositoryItemDto> CreateItemInstanceAsync(string siteCode, string itemFileNameWithExtension, string fileToLoadPath, OfflineMapsServerProcessingResultDto offlineMapsServerProcessingResultDto)
        {
            if (IsWhiteboard(itemFileNameWithExtension))
            {
                // The whiteboard item is given a null TileCache; the whiteboard checks in
                // GetMapTpkDto, GetTile and GetOfflineMapExtentAsync keep it from being used.
                return new OfflineMapTpkDto(itemFileNameWithExtension, null);
            }

            var tileCache = new TileCache(fileToLoadPath);

            // LoadAsync is only awaited when the cache is still NotLoaded. Any status other than
            // Loaded afterwards, such as FailedToLoad, becomes an OfflineMapsServerException
            // naming the file and status.
            if (tileCache.LoadStatus == Esri.ArcGISRuntime.LoadStatus.NotLoaded)
            {
                await tileCache.LoadAsync();

                if (tileCache.LoadStatus != Esri.ArcGISRuntime.LoadStatus.Loaded)
                {
                    var msg = string.Format("Error during Tpk map loading. {0}: {1}, {2}: {3}.",
                        nameof(itemFileNameWithExtension), itemFileNameWithExtension, nameof(tileCache.LoadStatus), tileCache.LoadStatus);
                    throw new Exceptions.OfflineMapsServerException(msg, siteCode);
                }
            }

            return new OfflineMapTpkDto(itemFileNameWithExtension, tileCache);
        }

        private OfflineMapTpkDto GetMapTpkDto(string siteCode, OfflineMapsServerRepositoryItemDto mapObject)
        {
            // Expects the OfflineMapTpkDto produced by CreateItemInstanceAsync.
            var mapTpkDto = mapObject as OfflineMapTpkDto;
            if (IsWhiteboard(mapTpkDto.FileNameWithExtension))
            {
                return mapTpkDto;
            }

            // Guards every non-whiteboard tile and extent call against a missing or unloaded
            // cache.
            if (mapTpkDto.TileCache == null || mapTpkDto.TileCache.LoadStatus != Esri.ArcGISRuntime.LoadStatus.Loaded)
            {
                var msg = "Tpk map is not loaded! FileNameWithExtension: " + mapTpkDto.FileNameWithExtension + ".";
                throw new Exceptions.OfflineMapsServerException(msg, siteCode);
            }
            return mapTpkDto;
        }

        public override byte[] GetTile(string siteCode, OfflineMapsServerRepositoryItemDto mapObject, int level, int col, int row)
        {
            var mapTpkDto = GetMapTpkDto(siteCode, mapObject);

            if (IsWhiteboard(mapObject.FileNameWithExtension))
            {
                // Every whiteboard tile gets the same array instance, so callers must not modify
                // it.
                return WhiteboardWhiteTilePng;
            }

            // level, col and row are passed unchanged to the tile cache.
            return mapTpkDto.TileCache.GetTileData(level, col, row);
        }

        private void SetGlobalExtent(GetMapExtentResponseContract offlineMapExtent)
        {
            // Web Mercator (Esri WKID 102100) extent used by the Whiteboard map.
            offlineMapExtent.XMin = -20037507.0671618;
            offlineMapExtent.XMax = 20037507.0671618;
            offlineMapExtent.YMin = -19971868.8804086;
            offlineMapExtent.YMax = 19971868.8804086;
            offlineMapExtent.SpatialReferenceWkid = 102100;
        }

        private void SetExtent(GetMapExtentResponseContract offlineMapExtent, OfflineMapTpkDto mapTpkDto, string siteCode)
        {
            // The coordinates are copied before the spatial reference check. If the check fails,
            // the partly filled contract is never returned because the exception propagates.
            var env = mapTpkDto.TileCache.FullExtent;
            offlineMapExtent.XMin = env.XMin;
            offlineMapExtent.XMax = env.XMax;
            offlineMapExtent.YMin = env.YMin;
            offlineMapExtent.YMax = env.YMax;

            // A missing spatial reference or a Wkid of 0 is raised as a client exception rather
            // than a server exception.
            if (env?.SpatialReference == null || env.SpatialReference.Wkid == 0)
            {
                var msg = "Tpk map file doesn't contain Wkid. FileNameWithExtension:" + mapTpkDto.FileNameWithExtension + ".";
                throw new Exceptions.OfflineMapsServerClientException(msg, siteCode);
            }
            offlineMapExtent.SpatialReferenceWkid = env.SpatialReference.Wkid;
        }

        public override async Task<GetMapExtentResponseContract> GetOfflineMapExtentAsync(string siteCode, OfflineMapsServerRepositoryItemDto mapObject)
        {
            var mapTpkDto = GetMapTpkDto(siteCode, mapObject);

            var offlineMapExtent = new GetMapExtentResponseContract(true, null);

            if (IsWhiteboard(mapObject.FileNameWithExtension))
            {
                SetGlobalExtent(offlineMapExtent);
            }
            else
            {
                SetExtent(offlineMapExtent, mapTpkDto, siteCode);
            }

            return offlineMapExtent;
        }

        public override Task<byte[]> GetRawSubFileContentAsync(Contracts.Requests.GetSubFileContract contract, OfflineMapsServerRepositoryItemDto itemObject)
        {
            return null;
        }

        public override async Task ProcessFileAsync(OfflineMapsServerProcessingItemDto item)
        {
            // Processing identifies the whiteboard by the file name taken from the path and skips
            // validating it.
            var fileName = Path.GetFileName(item.FileToProcessPath);
            if (IsWhiteboard(fileName))
            {
                return;
            }

            // Processing only validates: the package must load and carry a non-zero Wkid. Nothing
            // is written, and the loaded cache is not kept.
            var tileCache = new TileCache(item.FileToProcessPath);
            await tileCache.LoadAsync();
            if (tileCache.LoadStatus != Esri.ArcGISRuntime.LoadStatus.Loaded || tileCache.FullExtent?.SpatialReference == null || tileCache.FullExtent.SpatialReference.Wkid == 0)
            {
                var msg = string.Format("Tpk processing error, {0}:{1}. {2}: {3}.",
                    nameof(item.FileToProcessPath), item.FileToProcessPath, nameof(tileCache.LoadStatus), tileCache.LoadStatus);
                throw new Exceptions.OfflineMapsServerException(msg, item.SiteCode);
            }
        }
    }
}
