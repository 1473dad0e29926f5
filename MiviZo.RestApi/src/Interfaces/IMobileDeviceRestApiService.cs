using MiviZo.RestApi.Contracts.Dictionary;

namespace MiviZo.RestApi.Interfaces;

/// <summary>
/// Mobile devices: read, add and update.
/// </summary>
public interface IMobileDeviceRestApiService : IBaseRestApiService<MobileDeviceRestApiContract>
{
}
