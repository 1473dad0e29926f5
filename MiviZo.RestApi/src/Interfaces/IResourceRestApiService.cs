/*
 * Extends the filtered base service for resources with an update that takes only the contract,
 * with no separate id argument.
 */
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.FilterModels;
using DomainServices.Contracts.Common;

namespace MiviZo.RestApi.Interfaces;

public interface IResourceRestApiService : IBaseRestFilterApiService<ResourceRestApiContract, ResourceFilterModel>
{
    Task<OperationResultContract> Update(ResourceRestApiContract contract);
}
