namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Processing.RootJson;

/// <summary>
/// SpatialReference object of the root.json file included in the VTPK tile package.
/// </summary>
public class VtpkRootJsonSpatialReference
{
	/// <summary>
	/// Well-known spatial reference id read from root.json; zero when the field is absent.
	/// </summary>
	public int Wkid { get; set; }
}
