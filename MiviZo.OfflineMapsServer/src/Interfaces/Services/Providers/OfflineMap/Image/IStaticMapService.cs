/*
 * Handles static maps built from single images or PDF files. The two Process methods take a
 * processing item, and GetTile and GetExtentAsync then read from a processed path.
 * GetDefaultExtent needs no path or file.
 */
using System.Drawing;
using MiviZo.OfflineMapsServer.Contracts.Responses;
using MiviZo.OfflineMapsServer.Dto;
using Esri.ArcGISRuntime.Geometry;
using Envelope = Esri.ArcGISRuntime.Geometry.Envelope;
using SpatialReference = Esri.ArcGISRuntime.Geometry.SpatialReference;

namespace MiviZo.OfflineMapsServer.Interfaces.Services.Providers.OfflineMap.Image
{
    public interface IStaticMapService
    {
        Task ProcessStaticMapImageFile(OfflineMapsServerProcessingItemDto processingItemDto);

        byte[] GetTile(string processedPath, int level, int column, int row);

        GetMapExtentResponseContract GetDefaultExtent();

        Task<GetMapExtentResponseContract> GetExtentAsync(string processedPath);

        Task ProcessStaticMapPdfFile(OfflineMapsServerProcessingItemDto processingItemDto);
    }
}
