using MiviZo.RestApi.Contracts.Message;
using MiviZo.RestApi.FilterModels;

namespace MiviZo.RestApi.Interfaces;

/// <summary>
/// Messages that belong to no mission: filtered read, add and update.
/// </summary>
public interface INoMissionMessageRestApiService : IBaseRestFilterApiService<MessageRestApiContract, MessageFilterModel>
{
}
