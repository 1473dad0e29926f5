using MiviZo.RestApi.Contracts.Dictionary;
using MiviZo.RestApi.FilterModels;

namespace MiviZo.RestApi.Interfaces;

/// <summary>
/// Alarm keywords: filtered read, add and update by external or internal id.
/// </summary>
public interface IAlarmKeywordRestApiService : IBaseRestFilterApiService<AlarmKeywordRestApiContract, AlarmKeywordFilterModel>
{
}
