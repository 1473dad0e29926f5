using MiviZo.OfflineMapsServer.Enums;
using MiviZo.OfflineMapsServer.Interfaces.Services.Providers.OfflineMap.Image;
using Microsoft.Extensions.Configuration;

namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Image;

/// <summary>
/// Represents the "png" offline map provider.
/// Static map provider which handles the reading and processing of the "png" static map file type.
/// Settings "MapRootFolder" must contain png list. Or worker service directory could be used for files to process.
/// </summary>
public sealed class OfflineMapProviderPng : BaseOfflineStaticMapProvider
{
	/// <summary>
	/// Same handling as every other image format; only the format key differs.
	/// </summary>
	public override OfflineMapFormatEnum FileType => OfflineMapFormatEnum.Png;

	public OfflineMapProviderPng(IConfiguration configuration, IStaticMapService staticMapService) : base(configuration, staticMapService) { }
}
