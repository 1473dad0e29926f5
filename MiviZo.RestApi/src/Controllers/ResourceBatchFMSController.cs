/*
 * Applies one FMS status update, sent by an external source, to a batch of resources. Each
 * resource is changed through the FMS subservice in its own try block. A failing resource is
 * recorded and the loop moves on, and the result reports how many succeeded.
 */
using MiviZo.RestApi.Controllers.Base;
using Common.Exceptions;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Interfaces.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers
{
    [Route("api/v{version:apiVersion}/rest-api/resource-batch-fms")]
    [ApiController]
    [ApiVersion("1.0")]
    public class ResourceBatchFMSController : BaseRestApiController
    {
        private readonly IResourceFMSSubservice resourceFMSSubservice;

        public ResourceBatchFMSController(IResourceFMSSubservice resourceFMSSubservice)
        {
            this.resourceFMSSubservice = resourceFMSSubservice;
        }

        [Authorize]
        [HttpPost]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, Type = null, Description = "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> UpdateBatchFMS([FromBody] MiviZo.AgentsApi.Contracts.Resources.ResourceBatchFMSUpdateRequest request)
        {
            int succsessCount = 0;
            List<string> errorMessage = new();

            // Each id gets its own contract holding the same status, timestamps and mission codes
            // from the request.
            foreach (var resourceId in request.ResourceIds)
            {
                try
                {
                    var changeContract = new ChangeResourcesFMSContract
                    {
                        ResourceId = resourceId,
                        FMSStatus = request.FMSStatus,
                        Source = Common.Enums.EntityEnums.ResourceDataSourceEnum.External,
                        DateModified = request.FMSStatusTimestamp,
                        ResourceMissionStatusEnum = request.ResourceMissionStatusEnum,
                        ResourceWorkingStatusEnum = request.ResourceWorkingStatusEnum,
                        PlannedArrivalDateTime = request.PlannedArrivalDateTime,
                        MissionAssignmentCode = request.MissionAssignementCode
                    };

                    await resourceFMSSubservice.ChangeFMSStatus(changeContract, false);
                    succsessCount++;
                }
                catch (Exception e)
                {
                    // Only the exception message is kept, prefixed with the resource id, and the
                    // remaining resources are still processed.
                    errorMessage.Add($"Resource {resourceId}: {e.Message}");
                }
            }
            // Success means every id succeeded. For example, with 3 ids and 2 successes the result
            // is false with "Updated 2 of 3 resources. Errors: Resource …". An empty id list gives
            // 0 == 0 and reports success.
            bool allSuccessful = succsessCount == request.ResourceIds.Count;

            return new OperationResultContract(
                allSuccessful,
                allSuccessful
                    ? $"Successfully updated {succsessCount} resources."
                    : $"Updated {succsessCount} of {request.ResourceIds.Count} resources. Errors: {string.Join(", ", errorMessage)}"
            );
        }
    }
}
