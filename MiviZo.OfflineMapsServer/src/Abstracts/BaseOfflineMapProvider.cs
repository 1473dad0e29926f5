/*
 * Base for offline map providers typed by OfflineMapFormatEnum: subclasses return a tile's bytes
 * for a site, map item, level, column and row, and asynchronously report a map's extent.
 */
using System.Threading.Tasks;
using MiviZo.OfflineMapsServer.Contracts.Responses;
using MiviZo.OfflineMapsServer.Dto;
using MiviZo.OfflineMapsServer.Enums;
using Microsoft.Extensions.Configuration;

namespace MiviZo.OfflineMapsServer.Abstracts
{
    public abstract class BaseOfflineMapProvider : BaseOfflineMapsServerProvider<OfflineMapFormatEnum>
    {
        /// <summary>
        /// Tile retrieval is synchronous, unlike the extent lookup.
        /// </summary>
        public abstract byte[] GetTile(string siteCode, OfflineMapsServerRepositoryItemDto mapObject, int level, int col, int row);
        public abstract Task<GetMapExtentResponseContract> GetOfflineMapExtentAsync(string siteCode, OfflineMapsServerRepositoryItemDto mapObject);
        public BaseOfflineMapProvider(IConfiguration configuration) : base(configuration) { }
    }
}
