/*
 * Reads the root JSON and the tile-map root JSON from an already extracted vtpk directory; each
 * call also takes the site code.
 */
using MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Vtpk.RootJson;
using MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Vtpk.StylesRootJson;

namespace MiviZo.OfflineMapsServer.Interfaces.Services.Providers.OfflineMap.Vtpk
{
    public interface IVtpkJsonReader
    {
        Task<VtpkRootJson> GetVtpkRootJsonAsync(string extractedVtpkDirectoryPath, string siteCode);

        Task<VtpkTileMapRootJson> GetVtpkTileMapRootJsonAsync(string extractedVtpkDirectoryPath, string siteCode);
    }
}
