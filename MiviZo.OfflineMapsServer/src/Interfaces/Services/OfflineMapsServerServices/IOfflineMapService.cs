/*
 * Defines operations on map files, whose formats come from OfflineMapFormatEnum. The listing,
 * info, raw sub-file, upload and delete members match public methods of the generic base service
 * closed over that enum. Tile and extent queries are added on top of these.
 */
using MiviZo.OfflineMapsServer.Contracts.Requests;
using Microsoft.AspNetCore.Http;
using MiviZo.OfflineMapsServer.Contracts.Responses;
using Common.Enums;
using MiviZo.OfflineMapsServer.Dto;
using MiviZo.OfflineMapsServer.Enums;
using MiviZo.OfflineMapsServer.Exceptions;
using Esri.ArcGISRuntime.Mapping;

namespace MiviZo.OfflineMapsServer.Interfaces.Services.OfflineMapsServerServices;

public interface IOfflineMapService
{
    /// <summary>
    /// A tile is addressed by level, column and row within one file of one site.
    /// </summary>
    Task<byte[]> GetMapTileAsync(string siteCode, string fileNameWithExtension, int level, int col, int row);
    
    Task<GetMapExtentResponseContract> GetMapExtentAsync(string siteCode, string fileNameWithExtension);
    
    Task<OfflineMapsServerFilesInfoContract> GetFilesListAsync(string siteCode, bool filterFiles, StaticMapFileFilterTypeEnum staticMapFilesFilter = StaticMapFileFilterTypeEnum.WithStaticMapFiles);
    Task<OfflineMapsServerFileInfoContract> GetFileInfoAsync(string siteCode, string fileNameWithExtension);
    Task<OfflineMapsServerRawSubFileDto> GetRawSubFileContentAsync(GetSubFileContract contract, OfflineMapFormatEnum fileFormat);
    Task<OfflineMapsServerSimpleResponseContract> UploadPartFileAsync(UploadPartFileRequestContract request, IFormFileCollection requestFiles);
    Task<OfflineMapsServerSimpleResponseContract> CompleteUploadFileAsync(OfflineMapsServerFileIdentifierContract request);
    Task<OfflineMapsServerSimpleResponseContract> DeleteFile(string siteCode, string fileNameWithExtension);
    /// <summary>
    /// Takes several file names from one site and returns all their extents in one response.
    /// </summary>
    Task<GetMultipleMapExtentsResponseContract> GetMultipleMapExtentsAsync(string siteCode, string[] filesNamesWithExtensions);
}
