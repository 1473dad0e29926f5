/*
 * Carries the cache storage info; the converter requires its format to be compactV2 and uses its
 * packet size as each bundle's tile span.
 */
using MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Processing.RootJson;

namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Vtpk.RootJson
{
    public class VtpkRootJsonCacheInfo
    {
        #region Json properties.

        public VtpkRootJsonStorageInfo StorageInfo { get; set; }

        #endregion Json properties.
    }
}
