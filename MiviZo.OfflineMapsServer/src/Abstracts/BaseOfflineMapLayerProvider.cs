/*
 * Base for providers that turn a repository item into a map layer for a site code, returned
 * asynchronously as a string and typed by OfflineMapLayerFormatEnum.
 */
using System.Threading.Tasks;
using MiviZo.OfflineMapsServer.Dto;
using MiviZo.OfflineMapsServer.Enums;
using Microsoft.Extensions.Configuration;

namespace MiviZo.OfflineMapsServer.Abstracts
{
    public abstract class BaseOfflineMapLayerProvider : BaseOfflineMapsServerProvider<OfflineMapLayerFormatEnum>
    {
        public abstract Task<string> GetMapLayerAsync(string siteCode, OfflineMapsServerRepositoryItemDto mapLayerItem);

        public BaseOfflineMapLayerProvider(IConfiguration configuration) : base(configuration) { }
    }
}
