/*
 * Serves roles over REST with all endpoints inherited from BaseFilteredGetController, which
 * receives IRoleRestApiService, RoleRestApiContract and RoleFilterModel. The class itself adds
 * only the route and the constructor.
 */
using MiviZo.RestApi.Contracts.User;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers;

[ApiVersion("1.0")]
[Route("api/v{version:apiVersion}/rest-api/role")]
[ApiController]
public class RoleController : BaseFilteredGetController<IRoleRestApiService, RoleRestApiContract, RoleFilterModel>
{
    public RoleController(IRoleRestApiService roleRestApiService) : base(roleRestApiService)
    {
    }
}
