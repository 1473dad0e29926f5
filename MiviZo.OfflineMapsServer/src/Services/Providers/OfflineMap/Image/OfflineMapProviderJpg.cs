using MiviZo.OfflineMapsServer.Enums;
using MiviZo.OfflineMapsServer.Interfaces.Services.Providers.OfflineMap.Image;
using Microsoft.Extensions.Configuration;

namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Image;

/// <summary>
/// Represents the "jpg" offline map provider.
/// Static map provider which handles the reading and processing of the "jpg" static map file type.
/// Settings "MapRootFolder" must contain jpg list. Or worker service directory could be used for files to process.
/// </summary>
public sealed class OfflineMapProviderJpg : BaseOfflineStaticMapProvider
{
	/// <summary>
	/// Same handling as every other image format; only the format key differs.
	/// </summary>
	public override OfflineMapFormatEnum FileType => OfflineMapFormatEnum.Jpg;

	public OfflineMapProviderJpg(IConfiguration configuration, IStaticMapService staticMapService) : base(configuration, staticMapService) { }
}
