using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.FilterModels;

namespace MiviZo.RestApi.Interfaces;

/// <summary>
/// FMS status of resources, addressed by monitoring id, resource id or resource external id.
/// </summary>
public interface IResourceFMSRestApiService : IBaseMonitoringRestApiService<ResourceFMSRestApiContract, ResourceFMSFilterModel>
{
}
