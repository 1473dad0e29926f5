using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.FilterModels;

namespace MiviZo.RestApi.Interfaces;

/// <summary>
/// Resource types: filtered read, add and update.
/// </summary>
public interface IResourceTypeRestApiService : IBaseRestFilterApiService<ResourceTypeRestApiContract, ResourceTypeFilterModel>
{
}
