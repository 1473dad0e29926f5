using MiviZo.RestApi.Contracts.Dictionary;

namespace MiviZo.RestApi.Interfaces;

/// <summary>
/// Radio channels: read, add and update.
/// </summary>
public interface IRadioChannelRestApiService : IBaseRestApiService<RadioChannelRestApiContract>
{
}
