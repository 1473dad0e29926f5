namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Processing.RootJson;

/// <summary>
/// TileInfo object of the root.json file included in the VTPK tile package.
/// </summary>
public class VtpkRootJsonTileInfo
{
	/// <summary>
	/// Tile image format as given in the package's root.json; kept as a plain string and not
	/// checked here.
	/// </summary>
	public string Format { get; set; }
}
