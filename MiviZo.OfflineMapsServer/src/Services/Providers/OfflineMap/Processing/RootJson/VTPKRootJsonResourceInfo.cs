using MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Vtpk.RootJson;

namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Processing.RootJson;

/// <summary>
/// Resource Info object of the root.json file included in the VTPK tile package.
/// </summary>
public class VtpkRootJsonResourceInfo
{
	/// <summary>
	/// Compression of tiles inside the package, as given in root.json.
	/// </summary>
	public string TileCompression { get; set; }
	/// <summary>
	/// Nested cache description, typed from another namespace's root.json classes.
	/// </summary>
	public VtpkRootJsonCacheInfo CacheInfo { get; set; }
}
