/*
 * Exposes landmark object types through the generic base controller, using a primary constructor
 * that passes the service straight to it.
 */
using MiviZo.RestApi.Contracts.ObjectManagement;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers;

[Route("api/v{version:apiVersion}/rest-api/landmark-object-type")]
[ApiController]
[ApiVersion("1.0")]
public class LandmarkObjectTypeController(ILandmarkObjectTypeRestApiService service) : BaseController<ILandmarkObjectTypeRestApiService, LandmarkObjectTypeRestApiContract>(service)
{
}
