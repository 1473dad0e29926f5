using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

using Swashbuckle.AspNetCore.Annotations;

using System.Threading.Tasks;

using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.Interfaces;

using Common.Exceptions;

using DomainServices.Contracts.Common;

using Microsoft.AspNetCore.Http;

namespace MiviZo.RestApi.Controllers

{
    /// <summary>
    /// Mission group Resource API.
    /// </summary>
    [ApiController]
    [ApiVersion("1.0")]
    [Route("api/v{version:apiVersion}/rest-api")]
    public class MissionResourceGroupMonitoringController : ControllerBase
    {
        private readonly IMissionResourceGroupRestApiService missionResourceGroupRestApiService;

        public MissionResourceGroupMonitoringController(IMissionResourceGroupRestApiService missionResourceGroupRestApiService)
        {
            this.missionResourceGroupRestApiService = missionResourceGroupRestApiService;
        }

        /// <summary>
        /// The entrypoint for group operational information about the current position of the group.
        /// </summary>
        /// <param name="contract">
        /// The UpdateGroupResourcePositionRequest contains mandatory ResourceId.
        /// If ResourceId is empty, an unsuccessful operation result is returned.
        /// ResourceId is the ID of the group of resource.
        /// </param>
        [Authorize]
        [HttpPost("group-position")]
        [SwaggerResponse(StatusCodes.Status200OK)]
        [SwaggerResponse(StatusCodes.Status400BadRequest, type: typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(StatusCodes.Status401Unauthorized, Description = "Unauthorized")]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, type: typeof(ServerErrorResult))]
        public async Task<OperationResultContract> GroupPosition(UpdateGroupResourcePositionRequest contract)
        {
            // A request without ResourceId gets a false result with an empty message, sent with
            // status 200. The service is never called with a missing group ID.
            if (!contract.ResourceId.HasValue)
            {
                return new OperationResultContract(false, "");
            }
            

            // Only reached when ResourceId has a value. The service result is returned unchanged,
            // success or not.
            return await missionResourceGroupRestApiService.UpdateGroupPosition(contract);
        }

        /// <summary>
        /// The entrypoint for group operational information about the current FMS status of the group.
        /// </summary>
        /// <param name="contract">
        /// The UpdateGroupFmsStatusRequest contains mandatory ResourceId.
        /// If ResourceId is empty, an unsuccessful operation result is returned.
        /// ResourceId is the ID of the group of resource.
        /// </param>
        [Authorize]
        [HttpPost("group-fms")]
        [SwaggerResponse(StatusCodes.Status200OK)]
        [SwaggerResponse(StatusCodes.Status400BadRequest, type: typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(StatusCodes.Status401Unauthorized, Description = "Unauthorized")]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, type: typeof(ServerErrorResult))]
        public async Task<OperationResultContract> GroupFms(UpdateGroupFmsStatusRequest contract)
        {
            // Same guard as GroupPosition: no ResourceId means a false result with an empty
            // message, and the service is not called.
            if (!contract.ResourceId.HasValue)
            {
                return new OperationResultContract(false, "");
            }

            // Only reached when ResourceId has a value. The service result is passed back as is.
            return await missionResourceGroupRestApiService.UpdateGroupFmsStatus(contract);
        }
    }
}
