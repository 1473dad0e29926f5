/*
 * Exposes one authorized GET that returns every predefined organogram from the predefined
 * organogram service, wrapped in a 200 OK response. It takes no mission context, so the result
 * does not depend on any mission.
 */
using MiviZo.RestApi.Controllers.Base;
using DomainServices.Contracts.Administration.PredefinedOrganogram;
using DomainServices.Interfaces.Administration.PredefinedOrganogram;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers
{
    [Route("api/v{version:apiVersion}/rest-api/organogramarea/predefined")]
    [ApiController]
    [ApiVersion("1.0")]
    public class OrganogramAreaPredefinedController : BaseRestApiController
    {
        private IPredefinedOrganogramService service;

        public OrganogramAreaPredefinedController(IPredefinedOrganogramService service)
        {
            this.service = service;
        }

        [Authorize]
        [HttpGet]
        [SwaggerResponse(200)]
        public async Task<ActionResult<List<PredefinedOrganogramGetAllContract>>> GetAll()
        {
            var predefinedOrganograms = await service.GetAll();
            return Ok(predefinedOrganograms);
        }
    }
}
