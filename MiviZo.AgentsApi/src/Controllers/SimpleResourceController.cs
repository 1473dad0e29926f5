/*
 * Exposes the inherited GPS and FMS update endpoints under the simple-resource route, backed by
 * the simple resource service.
 */
using MiviZo.AgentsApi.Interfaces;

using Microsoft.AspNetCore.Mvc;

namespace MiviZo.AgentsApi.Controllers;

[ApiController]
[Route("api/agents-api/simple-resource")]
public class SimpleResourceController(ISimpleResourceService service) : BaseResourceController<ISimpleResourceService>(service)
{
}
