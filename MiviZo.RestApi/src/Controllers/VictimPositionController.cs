using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Contracts.Victim;
using MiviZo.RestApi.Interfaces;
using DomainServices.Contracts.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers
{
    [Route("api/v{version:apiVersion}/rest-api/victim-position")]
    [ApiController]
    [ApiVersion("1.0")]
    public class VictimPositionController : BaseRestApiController
    {
        private readonly IVictimPositionRestApiService service;
        public VictimPositionController(IVictimPositionRestApiService service)
        {
            this.service = service;
        }

        /// <summary>
        /// Add new Victim position by telemetry id to CX5.
        /// </summary>
        /// <param name="model">Model that contains basic information about new Victim position.</param>
        /// <returns>
        /// A task representing the asynchronous operation. The task result contains an <see cref="OperationResult"/>,
        /// which includes the success status and a message providing additional information.
        /// </returns>
        [Authorize]
        [HttpPost("telemetryId/{telemetryId}")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, type: typeof(Common.Exceptions.CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<OperationResultContract> AddByTelemetryId(VictimPositionRestApiContract model, string telemetryId)
        {
            telemetryId = UrlParameterDecode(telemetryId);

            return await service.AddOrUpdateByTelemetryId(model, telemetryId);
        }

        /// <summary>
        /// Add new Victim position by telemetry id to CX5.
        /// </summary>
        /// <param name="model">Model that contains basic information about new Victim position.</param>
        /// <returns>
        /// A task representing the asynchronous operation. The task result contains an <see cref="OperationResult"/>,
        /// which includes the success status and a message providing additional information.
        /// </returns>
        [Authorize]
        [HttpPut("telemetryId/{telemetryId}")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, type: typeof(Common.Exceptions.CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<OperationResultContract> UpdateByTelemetryId(VictimPositionRestApiContract model, string telemetryId)
        {
            telemetryId = UrlParameterDecode(telemetryId);

            return await service.AddOrUpdateByTelemetryId(model, telemetryId);
        }

        /// <summary>
        /// Returns Victim positions information (IGNORES MISSION TAKEOVER).
        /// </summary>
        [Authorize]
        [HttpGet("telemetryId/{telemetryId}")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, type: typeof(Common.Exceptions.CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, type: null, description: "Not Found")]
        [SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<ActionResult<VictimPositionRestApiContract?>> GetByTelemetryId(string telemetryId)
        {
            telemetryId = UrlParameterDecode(telemetryId);

            var ret = await service.GetByResourceTelemetryId(telemetryId);

            if (ret != null) return ret;

            return this.NotFound();
        }
    }
}
