/*
 * Sets one GPS position on every resource in a batch through the GPS position subservice, marking
 * each change as coming from an external source. Each resource's outcome enum is collected. The
 * batch counts as successful only if every outcome is Saved, and the names of the other outcomes
 * become the message.
 */
using MiviZo.RestApi.Controllers.Base;
using Common.Exceptions;
using DomainModel.Enums;
using DomainServices.Contracts.Common;
using Contracts.Mission.Resources;
using Interfaces.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers
{
    [Route("api/v{version:apiVersion}/rest-api/resource-batch-position")]
    [ApiController]
    [ApiVersion("1.0")]
    public class ResourceBatchPositionController : BaseRestApiController
    {
        private readonly IResourceGPSPositionSubservice resourceGPSPositionSubservice;

        public ResourceBatchPositionController(IResourceGPSPositionSubservice resourceGPSPositionSubservice) 
        {
            this.resourceGPSPositionSubservice = resourceGPSPositionSubservice;
        }

        [Authorize]
        [HttpPost]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, Type = null, Description = "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> UpdateBatchPosition([FromBody] MiviZo.AgentsApi.Contracts.Resources.ResourceBatchPositionUpdateRequest request)
        {
            List<ResourceUpdateResultEnum> results = new();
            List<string> errorMassages = new List<string>();

            // All resources get the same latitude, longitude and timestamp. No try block wraps the
            // call, so an exception stops the loop and leaves the updates already made in place.
            foreach (var resourceId in request.ResourceIds)
            {
                var changeContract = new ChangeGPSPositionContract
                {
                    ResourceId = resourceId,
                    Latitude = request.Latitude,
                    Longitude = request.Longitude,
                    DateModified = request.DateModified
                };

                var result = await resourceGPSPositionSubservice.ChangeGPSPosition(
                    changeContract,
                    Common.Enums.EntityEnums.ResourceDataSourceEnum.External,
                    false
                );

                results.Add(result);

                // Outcomes other than Saved are reported by their enum name with the resource id.
                if (result != ResourceUpdateResultEnum.Saved)
                {
                    errorMassages.Add($"Resource {resourceId}: {result}");
                }
            }

            // All returns true for an empty id list, so an empty batch reports success.
            bool allSuccessful = results.All(r => r == ResourceUpdateResultEnum.Saved);

            return new OperationResultContract(
                allSuccessful,
                allSuccessful ? "All resources updated successfully" : string.Join(", ", errorMassages));
        }
    }
}
