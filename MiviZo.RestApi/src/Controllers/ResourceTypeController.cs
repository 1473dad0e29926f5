/*
 * Exposes resource types over REST; every endpoint comes from BaseFilteredController. This class
 * only binds the route, the contract and filter types, and the injected
 * IResourceTypeRestApiService.
 */
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using Microsoft.AspNetCore.Mvc;
using MiviZo.RestApi.Controllers.Base;

namespace MiviZo.RestApi.Controllers;

[ApiController]
[ApiVersion("1.0")]
[Route("api/v{version:apiVersion}/rest-api/resource-type")]
public class ResourceTypeController : BaseFilteredController<IResourceTypeRestApiService, ResourceTypeRestApiContract, ResourceTypeFilterModel>
{
    public ResourceTypeController(IResourceTypeRestApiService service) : base(service)
    {
    }
}
