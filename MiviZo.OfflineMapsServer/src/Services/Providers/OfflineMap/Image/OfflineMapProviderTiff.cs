using MiviZo.OfflineMapsServer.Enums;
using MiviZo.OfflineMapsServer.Interfaces.Services.Providers.OfflineMap.Image;
using Microsoft.Extensions.Configuration;

namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Image;

/// <summary>
/// Represents the "tiff" offline map provider.
/// Static map provider which handles the reading and processing of the "tiff" static map file type.
/// Settings "MapRootFolder" must contain tiff list. Or worker service directory could be used for files to process.
/// </summary>
public sealed class OfflineMapProviderTiff : BaseOfflineStaticMapProvider
{
	/// <summary>
	/// Same handling as every other image format; only the format key differs.
	/// </summary>
	public override OfflineMapFormatEnum FileType => OfflineMapFormatEnum.Tiff;

	public OfflineMapProviderTiff(IConfiguration configuration, IStaticMapService staticMapService) : base(configuration, staticMapService) { }
}
