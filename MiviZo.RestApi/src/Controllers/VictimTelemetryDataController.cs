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
    [Route("api/v{version:apiVersion}/rest-api/victim-telemetry-data")]
    [ApiController]
    [ApiVersion("1.0")]
    public class VictimTelemetryDataController : BaseRestApiController
    {
        protected readonly IVictimTelemetryDataRestApiService service;

        public VictimTelemetryDataController(IVictimTelemetryDataRestApiService service)
        {
            this.service = service;
        }

        /// <summary>
        /// Returns current Victims information (IGNORES MISSION TAKEOVER).
        /// </summary>
        [Authorize]
        [HttpGet]
        [SwaggerResponse(200)]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<List<VictimTelemetryDataRestApiContract>> Get()
        {
            return await service.Get();
        }

        /// <summary>
        /// Returns Victims telemetry information (IGNORES MISSION TAKEOVER).
        /// </summary>
        [Authorize]
        [HttpGet("{telemetryId}")]
        [SwaggerResponse(200)]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, type: null, description: "Not Found")]
        [SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<ActionResult<VictimTelemetryDataRestApiContract>> Get(string telemetryId)
        {
            telemetryId = UrlParameterDecode(telemetryId);

            var ret = await service.Get(telemetryId);

            if (ret != null) return ret;

            return this.NotFound();
        }

        /// <summary>
        /// Add new Victim telemetry to CX5.
        /// </summary>
        /// <param name="model">Model that contains basic information about new Victim telemetry.</param>
        /// <returns>
        /// A task representing the asynchronous operation. The task result contains an <see cref="OperationResult"/>,
        /// which includes the success status and a message providing additional information.
        /// </returns>
        [Authorize]
        [HttpPost("{telemetryId}")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, type: typeof(Common.Exceptions.CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<OperationResultContract> Add(string telemetryId, VictimTelemetryDataRestApiContract model)
        {
            telemetryId = UrlParameterDecode(telemetryId);

            return await service.AddOrUpdateByTelemetryId(telemetryId, model);
        }

        /// <summary>
        /// Update new Victim telemetry to CX5.
        /// </summary>
        /// <param name="model">Model that contains basic information about new Victim telemetry.</param>
        /// <returns>
        /// A task representing the asynchronous operation. The task result contains an <see cref="OperationResult"/>,
        /// which includes the success status and a message providing additional information.
        /// </returns>
        [Authorize]
        [HttpPut("{telemetryId}")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, type: typeof(Common.Exceptions.CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<OperationResultContract> Update(string telemetryId, VictimTelemetryDataRestApiContract model)
        {
            telemetryId = UrlParameterDecode(telemetryId);

            return await service.AddOrUpdateByTelemetryId(telemetryId, model);
        }
    }
}
