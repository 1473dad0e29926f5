using MiviZo.RestApi.Contracts.Mission;
using MiviZo.RestApi.FilterModels;

namespace MiviZo.RestApi.Interfaces;

/// <summary>
/// Read-only mission history, listed whole or by filter.
/// </summary>
public interface IMissionHistoryRestApiService : IBaseFilterGetRestApiService<MissionHistoryRestApiContract, MissionHistoryFilterModel>
{
}
