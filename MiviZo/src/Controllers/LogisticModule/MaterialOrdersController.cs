/*
 * Exposes material order operations over HTTP under api/MaterialOrders. Each action awaits exactly
 * one call on the injected IMaterialOrderService and returns that call's result as the JSON
 * response body. The controller holds no state beyond the service reference and does no checking
 * or filtering of its own, so no action depends on another having been called first. Route and
 * body values are bound by ASP.NET Core before the action runs, and [ApiController] answers a
 * malformed Guid segment or unreadable body with an automatic 400 before the service is reached.
 */
using Contracts.LogisticModule;
using Contracts.LogisticModule.SortContracts;
using DomainServices.Contracts.Common;
using Enums.EntityEnums;
using Enums.PagedSort;
using Interfaces.LogisticModule;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.Controllers.LogisticModule
{
    /// <summary>
    /// The [controller] token resolves to MaterialOrders, so every template below is appended to
    /// api/MaterialOrders.
    /// </summary>
    [ApiController]
    [ApiExplorerSettings(GroupName = "frontend")]
    [Route("api/[controller]")]
    [Produces("application/json")]
    public class MaterialOrdersController : ControllerBase
    {
        /// <summary>
        /// Sole dependency, supplied through the constructor, assigned once and read by every
        /// action.
        /// </summary>
        private readonly IMaterialOrderService _materialOrderService;

        public MaterialOrdersController(IMaterialOrderService materialOrderService)
        {
            _materialOrderService = materialOrderService;
        }

        /// <summary>
        /// Uses POST because the paging, sorting and filter settings arrive as a
        /// PagedOrderSortContract in the request body, while the landmark object id comes from the
        /// route, e.g. POST api/MaterialOrders/get/{guid} with a JSON body.
        /// </summary>
        [HttpPost("get/{landmarkObjectId}")]
        [SwaggerOperation(
            Summary = "Get material orders for a landmark object",
            Description = "Returns a paginated and filtered list of material orders for the specified landmark object ID."
        )]
        [Consumes("application/json")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>), StatusCodes.Status200OK)]
        public async Task<PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>> GetMaterialOrdersAsync(
            [FromRoute] Guid landmarkObjectId,
            [FromBody] PagedOrderSortContract contract)
        {
            // Both values are forwarded unchanged. The page type pairs MaterialRequestContract
            // items with MaterialRequestOrderOptions, the same pairing MaterialRequestController's
            // list endpoint returns.
            return await _materialOrderService.GetMaterialOrdersAsync(landmarkObjectId, contract);
        }

        /// <summary>
        /// Takes no route id. Only the body contract is passed on, so any narrowing to the caller's
        /// warehouses happens outside this action.
        /// </summary>
        [HttpPost("get-for-accessible-warehouses")]
        [SwaggerOperation(
            Summary = "Get material orders for all accessible warehouses",
            Description = "Returns a paginated and filtered list of material orders from all warehouses the user has access to, filtered by InProgress status."
        )]
        [Consumes("application/json")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>), StatusCodes.Status200OK)]
        public async Task<PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>> GetMaterialOrdersForAccessibleWarehousesAsync(
            [FromBody] PagedOrderSortContract contract)
        {
            return await _materialOrderService.GetMaterialOrdersForAccessibleWarehousesAsync(contract);
        }

        /// <summary>
        /// Adding and updating share one action and one service call. The body contract is the only
        /// input forwarded, so whatever tells a new order from an update must be carried in it.
        /// </summary>
        [HttpPost("addUpdate/{orderId}")]
        [SwaggerOperation(
            Summary = "Adds or Updates a material order",
            Description = "Adds a new material order or updates an existing one based on the provided order ID."
        )]
        [Consumes("application/json")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(AddOperationResultContract), StatusCodes.Status200OK)]
        public async Task<AddOperationResultContract> AddUpdateMaterialOrdersAsync(
            [FromBody] UpdateMaterialOrderContract contract)
        {
            return await _materialOrderService.AddUpdateMaterialOrdersAsync(contract);
        }

        /// <summary>
        /// The template differs from the overview route below only by the trailing id: GET
        /// stats/{guid} lands here, bare GET stats lands there, and both return
        /// GetMaterialOrderStatsContract.
        /// </summary>
        [HttpGet("stats/{landmarkObjectId}")]
        [SwaggerOperation(
            Summary = "Get statistics for material orders of a landmarkObject",
            Description = "Returns statistics of orders for the specified landmarkObjectId."
        )]
        [Produces("application/json")]
        [ProducesResponseType(typeof(GetMaterialOrderStatsContract), StatusCodes.Status200OK)]
        public async Task<GetMaterialOrderStatsContract> GetMaterialOrderStatsAsync([FromRoute] Guid landmarkObjectId)
        {
            return await _materialOrderService.GetMaterialOrderStatsAsync(landmarkObjectId);
        }

        [HttpGet("stats")]
        [SwaggerOperation(
            Summary = "Get statistics for material orders of all landmarkObjects",
            Description = "Returns statistics of orders"
        )]
        [Produces("application/json")]
        [ProducesResponseType(typeof(GetMaterialOrderStatsContract), StatusCodes.Status200OK)]
        public async Task<GetMaterialOrderStatsContract> GetMaterialOrderOverviewStatsAsync()
        {
            // Same contract type as the per-object stats, filled without any id argument.
            return await _materialOrderService.GetMaterialOrderOverviewStatsAsync();
        }

        /// <summary>
        /// The body is the bare MaterialOrderState value rather than an object wrapping it; the
        /// route id names the single order whose state changes.
        /// </summary>
        [HttpPut("changeState/{id}")]
        [SwaggerOperation(
            Summary = "Change material order state",
            Description = "Changes the state of a specific order request by its ID."
        )]
        [ProducesResponseType(typeof(OperationResultContract), StatusCodes.Status200OK)]
        public async Task<OperationResultContract> ChangeRequestState(
            [FromRoute] Guid id,
            [FromBody] MaterialOrderState state)
        {
            // The requested state is handed over as is; this action applies no check on which
            // transitions are allowed.
            return await _materialOrderService.ChangeOrderState(id, state);
        }

        /// <summary>
        /// Advances several orders of one material request in one call, with the request id from
        /// the route, the UpdateMaterialOrderState list from the body, and one
        /// OperationResultContract for the whole batch. Route matching is case-insensitive, so the
        /// mixed-case segment also matches lowercase URLs.
        /// </summary>
        [HttpPut("advance-state-by-MaterialRequest/{requestId}")]
        [SwaggerOperation(
            Summary = "Change many material order states of one Request",
            Description = "Changes the states of allprovided  orderIDs requests associated with a specific material request ID. Will set the transported amount to the ordered amount if enough in storage."
        )]
        [ProducesResponseType(typeof(OperationResultContract), StatusCodes.Status200OK)]
        public async Task<OperationResultContract> ChangeOrderStateByRequestId(
            [FromRoute] Guid requestId,
            [FromBody] List<UpdateMaterialOrderState> orders)
        {
            return await _materialOrderService.AdvanceOrderStateByRequestId(requestId, orders);
        }

        /// <summary>
        /// Same route shape and return type as MaterialRequestController's filter-options action,
        /// but keyed by a landmark object id and answered by the order service.
        /// </summary>
        [HttpGet("getFilterOptions/{landmarkObjectId}")]
        [SwaggerOperation(
            Summary = "Get all Filters for material request overview",
            Description = "Returns all options for filters on the material request overview page."
        )]
        [ProducesResponseType(typeof(MaterialRequestFilterOptionsContract), StatusCodes.Status200OK)]
        public async Task<MaterialRequestFilterOptionsContract> GetMaterialRequestFilterOptions(
            [FromRoute] Guid landmarkObjectId)
        {
            return await _materialOrderService.GetMaterialFilterOptions(landmarkObjectId);
        }

        /// <summary>
        /// Both ids are path segments. The optional state query parameter defaults to
        /// MaterialOrderState.Transport, so a request without ?state= behaves like
        /// ?state=Transport.
        /// </summary>
        [HttpGet("get-for-organogram/{organogramAreaId}/{predefinedMaterialId}")]
        [SwaggerOperation(
            Summary = "Get material orders for an organogram area by predefined material",
            Description = "Returns a list of material orders for the specified organogram area and predefined material."
        )]
        [Produces("application/json")]
        [ProducesResponseType(typeof(List<GetMaterialOrderContract>), StatusCodes.Status200OK)]
        public async Task<List<GetMaterialOrderContract>> GetMaterialOrdersForOrganogramAreaAsync(
            [FromRoute] Guid organogramAreaId,
            [FromRoute] Guid predefinedMaterialId,
            [FromQuery] MaterialOrderState state = MaterialOrderState.Transport)
        {
            return await _materialOrderService.GetMaterialOrdersForOrganogramAreaAsync(organogramAreaId, predefinedMaterialId, state);
        }

        /// <summary>
        /// Organogram counterpart of the add-update route above: it takes an
        /// AddUpdateMaterialOrderForOrganogramContract body and carries no id in the route.
        /// </summary>
        [HttpPost("add-update-for-organogram")]
        [SwaggerOperation(
            Summary = "Add or update a material order for an organogram area",
            Description = "Creates or updates a material order directly for an organogram area without a warehouse."
        )]
        [Consumes("application/json")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(AddOperationResultContract), StatusCodes.Status200OK)]
        public async Task<AddOperationResultContract> AddUpdateMaterialOrderForOrganogramAsync(
            [FromBody] AddUpdateMaterialOrderForOrganogramContract contract)
        {
            return await _materialOrderService.AddUpdateMaterialOrderForOrganogramAsync(contract);
        }

        /// <summary>
        /// Deletes by order id alone; whether the id really belongs to an organogram order is left
        /// to the service.
        /// </summary>
        [HttpDelete("delete-organogram-order/{orderId}")]
        [SwaggerOperation(
            Summary = "Delete an organogram material order",
            Description = "Deletes a material order that was created directly in the organogram area."
        )]
        [Produces("application/json")]
        [ProducesResponseType(typeof(OperationResultContract), StatusCodes.Status200OK)]
        public async Task<OperationResultContract> DeleteOrganogramOrderAsync([FromRoute] Guid orderId)
        {
            return await _materialOrderService.DeleteOrganogramOrderAsync(orderId);
        }

        /// <summary>
        /// POST and GET on {materialRequestId}/documents share one template and are told apart only
        /// by HTTP method.
        /// </summary>
        [HttpPost("{materialRequestId}/documents")]
        [SwaggerOperation(
            Summary = "Add a document link to a material request",
            Description = "Links an already uploaded document archive file to the specified material request."
        )]
        [ProducesResponseType(typeof(AddOperationResultContract), StatusCodes.Status200OK)]
        public async Task<AddOperationResultContract> AddDocument(
            [FromRoute] Guid materialRequestId,
            [FromBody] MaterialRequestDocumentContract contract)
        {
            return await _materialOrderService.AddDocument(materialRequestId, contract);
        }

        [HttpGet("{materialRequestId}/documents")]
        [SwaggerOperation(
            Summary = "Get documents for a material request",
            Description = "Returns all document links for the specified material request."
        )]
        [ProducesResponseType(typeof(List<MaterialRequestDocumentContract>), StatusCodes.Status200OK)]
        public async Task<List<MaterialRequestDocumentContract>> GetDocuments([FromRoute] Guid materialRequestId)
        {
            return await _materialOrderService.GetDocuments(materialRequestId);
        }

        /// <summary>
        /// Deletion is keyed by the document id alone rather than nested under a request, so the
        /// literal documents segment comes first.
        /// </summary>
        [HttpDelete("documents/{documentId}")]
        [SwaggerOperation(
            Summary = "Delete a document from a material request",
            Description = "Deletes the document link and the archive file."
        )]
        [ProducesResponseType(typeof(OperationResultContract), StatusCodes.Status200OK)]
        public async Task<OperationResultContract> DeleteDocument([FromRoute] Guid documentId)
        {
            return await _materialOrderService.DeleteDocument(documentId);
        }
    }
}
