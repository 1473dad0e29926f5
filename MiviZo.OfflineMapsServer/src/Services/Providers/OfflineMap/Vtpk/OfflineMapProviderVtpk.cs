/*
 * Handles vector tile package maps by unpacking them to disk during processing and serving
 * individual files from the extracted folder afterwards. Processing extracts the zip archive into
 * the processed directory and then runs the converter. The relative base path the converter
 * returns and a fixed style URL are stored on the processing result. A repository item only
 * records its start directory, and sub-file reads and extents are resolved against it per request.
 * Tiles are not served by this provider, so GetTile returns null.
 */
using MiviZo.OfflineMapsServer.Abstracts;
using MiviZo.OfflineMapsServer.Dto;
using MiviZo.OfflineMapsServer.Enums;
using System.IO;
using System.IO.Compression;
using static Common.FileHelper;
using MiviZo.OfflineMapsServer.Exceptions;
using Microsoft.Extensions.Configuration;
using MiviZo.OfflineMapsServer.Contracts.Responses;
using MiviZo.OfflineMapsServer.Dto.OfflineMap;
using MiviZo.OfflineMapsServer.Contracts.Requests;
using MiviZo.OfflineMapsServer.Interfaces.Services.Providers.OfflineMap.Vtpk;

namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Vtpk
{
    public class OfflineMapProviderVtpk : BaseOfflineMapProvider
    {
        private readonly IVtpkToPbfConverter vtpkToPbfConverter;
        private readonly IVtpkJsonReader vtpkJsonReader;

        /// <summary>
        /// Default targets for sub-file requests: an empty path maps to root.json, and exactly
        /// "tilemap" maps to tilemap/root.json.
        /// </summary>
        private const string VtpkRootJsonPath = "root.json";
        private const string VtpkTileMapRootJsonPath = "tilemap/root.json";
        private const string VtpkTileMapPath = "tilemap";

        private const string FrontEndMainRelativeUrl = "p12/resources/styles/root.json";

        public override OfflineMapFormatEnum FileType => OfflineMapFormatEnum.Vtpk;

        public OfflineMapProviderVtpk(IVtpkToPbfConverter vtpkToPbfConverter, IVtpkJsonReader vtpkJsonReader, IConfiguration configuration) : base(configuration)
        {
            this.vtpkToPbfConverter = vtpkToPbfConverter;
            this.vtpkJsonReader = vtpkJsonReader;
        }

        public override async Task<OfflineMapsServerRepositoryItemDto> CreateItemInstanceAsync(string siteCode, string itemFileNameWithExtension, string startLocationPath, OfflineMapsServerProcessingResultDto offlineMapsServerProcessingResultDto)
        {
            // No file access or validation happens here. startLocationPath is stored as given and
            // used as the start directory.
            return new OfflineMapVtpkDto(itemFileNameWithExtension, startLocationPath);
        }

        private void UnzipVtpk(string vtpkFilePath, string extractedVtpkDirectoryPath)
        {
            // Opened for asynchronous reads with a 4096-byte buffer while other readers may share
            // the file.
            using (FileStream zipToOpen = new FileStream(vtpkFilePath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true))
            using (ZipArchive vtpkArchive = new ZipArchive(zipToOpen))
            {
                // Passing true overwrites files left by an earlier extraction into the same
                // folder.
                vtpkArchive.ExtractToDirectory(extractedVtpkDirectoryPath, true);
            }
        }

        public override async Task ProcessFileAsync(OfflineMapsServerProcessingItemDto item)
        {
            // Checked before extraction, so a missing result object fails before any files are
            // written.
            if (item.ProcessingResultFileDto == null)
            {
                var msg = "Vtpk processing, parameter ProcessingResultFileDto is null. FileToProcessPath:" + item.FileToProcessPath;
                throw new OfflineMapsServerException(msg, item.SiteCode);
            }

            UnzipVtpk(item.FileToProcessPath, item.FileProcessedDirectoryPath);

            // The converter runs only after extraction has finished. The relative path it returns
            // is stored as BaseDirectoryRelativePath.
            var baseDirectoryRelativePath = await vtpkToPbfConverter.ConvertAsync(item.FileToProcessPath, item.FileProcessedDirectoryPath, item.SiteCode);
            item.ProcessingResultFileDto.BaseDirectoryRelativePath = baseDirectoryRelativePath;
            item.ProcessingResultFileDto.FrontEndMainRelativeUrl = FrontEndMainRelativeUrl;
        }

        public override async Task<byte[]> GetRawSubFileContentAsync(GetSubFileContract contract, OfflineMapsServerRepositoryItemDto itemObject)
        {
            var subFileRelativePath = contract.SubFileRelativePath;
            if (string.IsNullOrEmpty(subFileRelativePath))
            {
                subFileRelativePath = VtpkRootJsonPath;
            }
            else if (subFileRelativePath == VtpkTileMapPath) // tile map root.json
            {
                subFileRelativePath = VtpkTileMapRootJsonPath;
            }

            var mapVtpkDto = itemObject as OfflineMapVtpkDto;
            var baseDirectoryPath = Path.GetFullPath(mapVtpkDto.StartDirectory);
            // Example: StartDirectory /data/A1 with "../x.json" resolves to /data/x.json. Its
            // relative path "../x.json" starts with ".." and separator, so null is returned.
            var absolutePath = Path.GetFullPath(Path.Combine(baseDirectoryPath, subFileRelativePath));

            var pathRelativeToBase = Path.GetRelativePath(baseDirectoryPath, absolutePath);
            // Only paths inside StartDirectory pass. A rooted result arises when the two paths
            // share no common root, such as different drives.
            if (pathRelativeToBase == ".."
                || pathRelativeToBase.StartsWith(".." + Path.DirectorySeparatorChar)
                || Path.IsPathRooted(pathRelativeToBase))
            {
                return null;
            }

            return await ReadFileContentSafely(absolutePath);
        }

        public override byte[] GetTile(string siteCode, OfflineMapsServerRepositoryItemDto mapObject, int level, int col, int row)
        {
            return null;
        }

        public override async Task<GetMapExtentResponseContract> GetOfflineMapExtentAsync(string siteCode, OfflineMapsServerRepositoryItemDto mapObject)
        {
            var mapVtpkDto = mapObject as OfflineMapVtpkDto;
            var vtpkRootJson = await vtpkJsonReader.GetVtpkRootJsonAsync(mapVtpkDto.StartDirectory, siteCode);
            // Extent values come from the extracted root.json. Any missing part defaults to 0,
            // including the Wkid.
            return new GetMapExtentResponseContract(true, null)
            {
                SpatialReferenceWkid = vtpkRootJson.FullExtent?.SpatialReference?.Wkid ?? 0,

                XMin = vtpkRootJson.FullExtent?.XMin ?? 0,
                XMax = vtpkRootJson.FullExtent?.XMax ?? 0,
                YMin = vtpkRootJson.FullExtent?.YMin ?? 0,
                YMax = vtpkRootJson.FullExtent?.YMax ?? 0
            };
        }
    }
}
