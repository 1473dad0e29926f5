/*
 * Resolves file-system locations for each site under one base path, with parallel sets of methods
 * for map files and for map-layer files. Each set covers the numbered upload part files, the list
 * of all parts, the temporary merged upload, the final file, its processing result file and its
 * processed directory. The two Create methods add a blank map file and a whiteboard file for a
 * site when they are absent.
 */
using MiviZo.OfflineMapsServer.Dto;

namespace MiviZo.OfflineMapsServer.Interfaces.Services;

public interface IOfflineMapsServerPathsService
{
    void CreateBlankMapFileIfNotExists(string mapsBasePath, string siteCode);

    void CreateWhiteboardFileIfNotExists(string mapsBasePath, string siteCode);

    string GetOfflineMapsServerBasePath();

    OfflineMapsServerSitePathsDto GetPathsForSite(string siteCode);

    string GetMapPartFilePath(string siteCode, string fileNameWithExtension, int partNo);

    IList<string> GetMapPartFilesPaths(string siteCode, string fileNameWithExtension);

    string GetUploadedMapFileTemporaryPath(string siteCode, string fileNameWithExtension);

    string GetMapFilePath(string siteCode, string fileNameWithExtension);

    string GetMapProcessingResultFilePath(string siteCode, string fileNameWithExtension);

    string GetMapProcessedDirectoryPath(string siteCode, string fileNameWithExtension);

    string GetMapLayerPartFilePath(string siteCode, string fileNameWithExtension, int partNo);

    IList<string> GetMapLayerPartFilesPaths(string siteCode, string fileNameWithExtension);

    string GetUploadedMapLayerFileTemporaryPath(string siteCode, string fileNameWithExtension);

    string GetMapLayerFilePath(string siteCode, string fileNameWithExtension);

    string GetMapLayerProcessingResultFilePath(string siteCode, string fileNameWithExtension);

    string GetMapLayerProcessedDirectoryPath(string siteCode, string fileNameWithExtension);
}
