using MiviZo.RestApi.Contracts.Message;
using MiviZo.RestApi.FilterModels;

namespace MiviZo.RestApi.Interfaces;

/// <summary>
/// Message types: filtered read, add and update.
/// </summary>
public interface IMessageTypeRestApiService : IBaseRestFilterApiService<MessageTypeRestApiContract, MessageTypeFilterModel>
{
}
