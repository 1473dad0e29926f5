/*
 * Reads and saves the rescue data attached to one landmark object, which the route names through
 * landmarkObjectId. Every action passes straight to the rescue service. POST and PUT both call the
 * same add-or-update method, and GET turns a missing record into 404.
 */
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using DomainServices.Contracts.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using MiviZo.RestApi.Contracts.ObjectManagement;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers
{
    [Route("api/v{version:apiVersion}/rest-api/landmark-object/{landmarkObjectId}/rescue")]
    [ApiController]
    [ApiVersion("1.0")]
    public class LandmarkObjectRescueController : BaseRestApiController
    {
        /// <summary>
        /// Protected, so derived controllers can call the same rescue service.
        /// </summary>
        protected readonly ILandmarkObjectRescueRestApiService service;

        public LandmarkObjectRescueController(ILandmarkObjectRescueRestApiService service)
        {
            this.service = service;
        }
        /// <summary>
        /// Add and Update behave the same, since both call AddOrUpdateByLandmarkObjectId. A POST on
        /// an existing record updates it and a PUT on a missing one creates it, as far as the
        /// service does so.
        /// </summary>
        [Authorize]
        [HttpPost]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(Common.Exceptions.CX5BadRequestObjectResult))]
        [SwaggerResponse(401, Description = "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<OperationResultContract> Add(Guid landmarkObjectId, LandmarkObjectRescueRestApiContract contract)
        {
            return await service.AddOrUpdateByLandmarkObjectId(landmarkObjectId, contract);
        }
        [Authorize]
        [HttpPut]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(Common.Exceptions.CX5BadRequestObjectResult))]
        [SwaggerResponse(401, Description = "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<OperationResultContract> Update(Guid landmarkObjectId, LandmarkObjectRescueRestApiContract contract)
        {
            return await service.AddOrUpdateByLandmarkObjectId(landmarkObjectId, contract);
        }

        /// <summary>
        /// A null result from the service is the only case mapped to 404; otherwise the contract is
        /// returned with 200.
        /// </summary>
        [Authorize]
        [HttpGet]
        [SwaggerResponse(200)]
        [SwaggerResponse(401, Description = "Unauthorized")]
        [SwaggerResponse(404, Description = "Not Found")]
        [SwaggerResponse(500, Type = typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<ActionResult<LandmarkObjectRescueRestApiContract>> Get(Guid landmarkObjectId)
        {
            var contract = await service.Get(landmarkObjectId);
            if (contract != null)
            {
                return contract;
            }

            return NotFound();
        }

    }
}
