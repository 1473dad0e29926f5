/*
 * Exposes material request operations under api/MaterialRequest. Every action forwards its route
 * or body values to the injected IMaterialRequestService in one awaited call and returns that
 * result as JSON. Each of the fourteen actions is tagged with a HasAnyRight attribute naming
 * either Logistics_Read or Logistics_Write. The form endpoints return data tied to a mission or a
 * request, but the controller enforces no order between fetching a form and posting the matching
 * change.
 */
using Common.Enums.EntityEnums;
using Contracts.LogisticModule;
using Contracts.LogisticModule.SortContracts;
using DomainServices.Contracts.Common;
using Enums.EntityEnums;
using Enums.PagedSort;
using Interfaces.LogisticModule;
using Microsoft.AspNetCore.Mvc;
using Services.LogisticModule;
using Swashbuckle.AspNetCore.Annotations;
using MiviZo.Attributes.Authorization;
using MiviZo.Infrastructure.UserSession.Interfaces;

namespace MiviZo.Controllers.LogisticModule
{
    /// <summary>
    /// The class-level Consumes and Produces declare JSON as the request and response media type
    /// for all actions, including the GET and DELETE ones that take no body.
    /// </summary>
    [ApiController]
    [ApiExplorerSettings(GroupName = "frontend")]
    [Route("api/[controller]")]
    [Produces("application/json")]
    [Consumes("application/json")]
    public class MaterialRequestController : ControllerBase
    {
        /// <summary>
        /// Assigned once in the constructor and used by every action.
        /// </summary>
        private readonly IMaterialRequestService materialRequestService;

        public MaterialRequestController(IMaterialRequestService materialRequestService, ICurrentUserSessionDataProvider currentUserSessionDataProvider)
        {
            this.materialRequestService = materialRequestService;
        }

        /// <summary>
        /// Whether this creates or updates depends on the contract content; the
        /// AddOperationResultContract is passed through untouched.
        /// </summary>
        [HttpPost("add-update")]
        [SwaggerOperation(Summary = "Create or update material request", Description = "Creates a new or updates an existing material request based on the provided contract. Provide a Id to update one, otherwise a new one will be created.")]
        [ProducesResponseType(typeof(AddOperationResultContract), StatusCodes.Status200OK)]
        [HasAnyRight(PermissionRightsEnum.Logistics_Write)]
        public async Task<AddOperationResultContract> AddUpdateMaterialRequest([FromBody] MaterialRequestContract contract)
        {
            return await materialRequestService.AddUpdateMaterialRequest(contract);
        }

        /// <summary>
        /// Uses POST so the PagedRequestSortContract can travel in the body. This body type differs
        /// from the PagedOrderSortContract the order list takes, while the returned page type is
        /// identical.
        /// </summary>
        [HttpPost("get")]
        [SwaggerOperation(Summary = "Get material requests", Description = "Returns a paginated and filtered list of material requests.")]
        [ProducesResponseType(typeof(PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>), StatusCodes.Status200OK)]
        [HasAnyRight(PermissionRightsEnum.Logistics_Read)]
        public async Task<PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>> GetMaterialRequests([FromBody] PagedRequestSortContract sortContract)
        {
            return await materialRequestService.GetMaterialRequests(sortContract);
        }

        /// <summary>
        /// The body is a bare MaterialRequestState value; this is the request-level counterpart of
        /// MaterialOrdersController.ChangeRequestState, which takes MaterialOrderState.
        /// </summary>
        [HttpPut("changeState/{id}")]
        [SwaggerOperation(Summary = "Change material request state", Description = "Changes the state of a specific material request by its ID.")]
        [ProducesResponseType(typeof(OperationResultContract), StatusCodes.Status200OK)]
        [HasAnyRight(PermissionRightsEnum.Logistics_Write)]
        public async Task<OperationResultContract> ChangeRequestState([FromRoute]Guid id, [FromBody] MaterialRequestState state)
        {
            return await materialRequestService.ChangeRequestState(id, state);
        }


        /// <summary>
        /// The reason arrives as a quoted JSON string body such as "Out of stock". It defaults to
        /// null and is forwarded unchanged to DeclineRequest.
        /// </summary>
        [HttpPut("decline/{id}")]
        [SwaggerOperation(Summary = "Decline a material request", Description = "Declines a specific material request by its ID with an optional reason.")]
        [ProducesResponseType(typeof(OperationResultContract), StatusCodes.Status200OK)]
        [HasAnyRight(PermissionRightsEnum.Logistics_Write)]
        public async Task<OperationResultContract> DeclineRequest([FromRoute] Guid id, [FromBody] string reason = null)
        {
            return await materialRequestService.DeclineRequest(id, reason);
        }

        /// <summary>
        /// Returns a MaterialRequestAddFormContract for one request id. It needs Logistics_Read,
        /// while the accept action below needs Logistics_Write.
        /// </summary>
        [HttpGet("acceptForm/{id}")]
        [SwaggerOperation(Summary = "Get accept form data", Description = "Returns the accept form data for a specific material request.")]
        [ProducesResponseType(typeof(MaterialRequestAddFormContract), StatusCodes.Status200OK)]
        [HasAnyRight(PermissionRightsEnum.Logistics_Read)]
        public async Task<MaterialRequestAddFormContract> AcceptForm([FromRoute] Guid id)
        {
            return await materialRequestService.GetAcceptForm(id);
        }

        /// <summary>
        /// The route carries no id, so the request to accept must be identified inside the
        /// AcceptMaterialRequest body.
        /// </summary>
        [HttpPost("accept")]
        [SwaggerOperation(Summary = "Accept a material request", Description = "Accepts a material request using the provided data contract.")]
        [ProducesResponseType(typeof(OperationResultContract), StatusCodes.Status200OK)]
        [HasAnyRight(PermissionRightsEnum.Logistics_Write)]
        public async Task<OperationResultContract> AcceptRequest([FromBody] AcceptMaterialRequest contract)
        {
            return await materialRequestService.AcceptRequest(contract);
        }

        /// <summary>
        /// Statistics are keyed by a mission id rather than a single request id, as are the
        /// add-form and filter-option endpoints further down.
        /// </summary>
        [HttpGet("stats/{missionId}")]
        [SwaggerOperation(Summary = "Get material request statistics", Description = "Returns statistics about material requests, such as total requests, accepted, rejected, etc.")]
        [ProducesResponseType(typeof(GetMaterialRequestStatsContract), StatusCodes.Status200OK)]
        [HasAnyRight(PermissionRightsEnum.Logistics_Write)]

        public async Task<GetMaterialRequestStatsContract> GetMaterialRequestStats([FromRoute] Guid missionId)
        {
            return await materialRequestService.GetMaterialRequestStats(missionId);
        }

        /// <summary>
        /// Uses its own delete/{id} template with the DELETE method.
        /// </summary>
        [HttpDelete("delete/{id}")]
        [SwaggerOperation(Summary = "Delete a material request", Description = "Deletes a material request by its ID.")]
        [ProducesResponseType(typeof(OperationResultContract), StatusCodes.Status200OK)]
        [HasAnyRight(PermissionRightsEnum.Logistics_Write)]
        public async Task<OperationResultContract> DeleteMaterialRequest([FromRoute] Guid id)
        {
            return await materialRequestService.DeleteRequest(id);
        }

        [HttpGet("inProgressForm/{id}")]
        [SwaggerOperation(Summary = "Get in-progress form data", Description = "Returns the in-progress form data for a specific material request.")]
        [ProducesResponseType(typeof(MaterialsRequestInProgressFormContract), StatusCodes.Status200OK)]
        [HasAnyRight(PermissionRightsEnum.Logistics_Read)]
        public async Task<MaterialsRequestInProgressFormContract> InProgressForm([FromRoute] Guid id)
        {
            return await materialRequestService.GetInProgressForm(id);
        }

        [HttpGet("history/{id}")]
        [SwaggerOperation(Summary = "Get material request history", Description = "Returns the history of changes for a specific material request by its ID.")]
        [ProducesResponseType(typeof(List<MaterialRequestHistoryContract>), StatusCodes.Status200OK)]
        [HasAnyRight(PermissionRightsEnum.Logistics_Read)]
        public async Task<List<MaterialRequestHistoryContract>> GetMaterialRequestHistory([FromRoute] Guid id)
        {
            return await materialRequestService.GetMaterialRequestHistory(id);
        }

        /// <summary>
        /// A PUT with no body: the request id alone is passed to AcceptDelivery.
        /// </summary>
        [HttpPut("acceptDelivery/{id}")]
        [SwaggerOperation(Summary = "Accept delivery of a material request", Description = "Marks the delivery of a specific material request as accepted. and sets all Orders to completed!")]
        [HasAnyRight(PermissionRightsEnum.Logistics_Write)]
        [ProducesResponseType(typeof(OperationResultContract), StatusCodes.Status200OK)]
        public async Task<OperationResultContract> AcceptDelivery([FromRoute] Guid id)
        {
            return await materialRequestService.AcceptDelivery(id);
        }

        /// <summary>
        /// Keyed by mission id, while the edit-form endpoint below is keyed by a material request
        /// id; the two return different contract types.
        /// </summary>
        [HttpGet("addFormData/{missionId}")]
        [SwaggerOperation(Summary = "Get sectors and staging areas for material request creation", Description = "Returns a list of sectors and staging areas needed to provide address and contact person information when creating a material request.")]
        [ProducesResponseType(typeof(MaterialRequestAddFormData), StatusCodes.Status200OK)]
        [HasAnyRight(PermissionRightsEnum.Logistics_Read)]
        public async Task<MaterialRequestAddFormData> GetMaterialRequestAddForm([FromRoute] Guid missionId)
        {
            return await materialRequestService.GetMaterialRequestAddForm(missionId);
        }

        [HttpGet("editFormData/{id}")]
        [SwaggerOperation(Summary = "Get sectors and staging areas and material request", Description = "Returns the material request, a list of sectors and staging areas needed to provide address and contact person information when editing a material request.")]
        [ProducesResponseType(typeof(MaterialRequestEditFormData), StatusCodes.Status200OK)]
        [HasAnyRight(PermissionRightsEnum.Logistics_Read)]
        public async Task<MaterialRequestEditFormData> GetMaterialRequestEditForm([FromRoute] Guid id)
        {
            return await materialRequestService.GetMaterialRequestEditForm(id);
        }

        /// <summary>
        /// Same route template as the order controller's filter-options action, but under
        /// api/MaterialRequest, keyed by mission id and answered by the request service.
        /// </summary>
        [HttpGet("getFilterOptions/{missionId}")]
        [SwaggerOperation(Summary = "Get all Filters for material request overview", Description = "Returns all options for filters on the material request overview page.")]
        [ProducesResponseType(typeof(MaterialRequestFilterOptionsContract), StatusCodes.Status200OK)]
        [HasAnyRight(PermissionRightsEnum.Logistics_Read)]
        public async Task<MaterialRequestFilterOptionsContract> GetMaterialRequestFilterOptions([FromRoute] Guid missionId)
        {
            return await materialRequestService.GetMaterialFilterOptions(missionId);
        }
    }
}
