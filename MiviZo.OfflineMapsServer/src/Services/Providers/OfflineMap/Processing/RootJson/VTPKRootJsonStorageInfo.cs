namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Processing.RootJson;

/// <summary>
/// StorageInfo object of the root.json file included in the VTPK tile package.
/// </summary>
public class VtpkRootJsonStorageInfo
{
	/// <summary>
	/// Packet size as given in root.json; zero when absent.
	/// </summary>
	public int PacketSize { get; set; }
	/// <summary>
	/// Storage format as given in root.json.
	/// </summary>
	public string StorageFormat { get; set; }
}
