/*
 * Serves HTTP endpoints for external orders: a paged list per landmark object, create, update and
 * delete, plus linking, listing and deleting documents of an order. Every action passes its route
 * and body values unchanged to the injected IExternalOrderService and returns that service's
 * result, which ASP.NET Core writes as JSON. The controller holds no state besides the service
 * reference, so actions need no particular call order. The four order actions are limited by
 * HasAnyRight to callers with the Logistics_Dispatch right.
 */
using Common.Enums.EntityEnums;
using MiviZo.Attributes;
using MiviZo.Attributes.Authorization;
using MiviZo.Filters;
using Contracts.LogisticModule;
using DomainServices.Contracts.Common;
using Interfaces.LogisticModule;
using Enums.PagedSort;
using Swashbuckle.AspNetCore.Annotations;
using Contracts.LogisticModule.SortContracts;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.LogisticModule;

[ApiController]
[ApiExplorerSettings(GroupName = "frontend")]
[Route("api/[controller]")]
[Produces("application/json")]
[Consumes("application/json")]
public class ExternalOrderController : ControllerBase
{
    /// <summary>
    /// Only dependency of the controller; all order logic runs in this service.
    /// </summary>
    private readonly IExternalOrderService externalOrderService;

    /// <summary>
    /// Filled by ASP.NET Core dependency injection when the controller is created for a request.
    /// </summary>
    public ExternalOrderController(IExternalOrderService externalOrderService)
    {
        this.externalOrderService = externalOrderService;
    }

     /// <summary>
    /// Returns a paginated and filtered list of external orders for a specific landmark object.
    /// </summary>
    [HttpPost("get/{landmarkObjectId}")]
    [SwaggerOperation(Summary = "Get external orders for a landmark object", Description = "Returns a paginated and filtered list of external orders for the specified landmark object.")]
    [ProducesResponseType(typeof(PagedContract<ExternalOrderContract, ExternalOrderOrderOptions>), 200)]
    [HasAnyRight([PermissionRightsEnum.Logistics_Dispatch])]
    public async Task<PagedContract<ExternalOrderContract, ExternalOrderOrderOptions>> GetExternalOrders([FromRoute] Guid landmarkObjectId, [FromBody]PagedExternalOrderSortContract sortContract) 
    { 
        // POST is used for a read so the paging, sorting and filtering settings can travel as a
        // JSON body, while the landmark object id comes from the route.
        return await this.externalOrderService.GetExternalOrders(landmarkObjectId, sortContract);
    }

    /// <summary>
    /// Creates a new external order with the provided materials and delivery information.
    /// </summary>
    [HttpPost("add")]
    [SwaggerOperation(Summary = "Create a new external order", Description = "Creates a new external order with the specified materials, delivery address and supplier.")]
    [ProducesResponseType(typeof(AddOperationResultContract), 200)]
    [HasAnyRight([PermissionRightsEnum.Logistics_Dispatch])]
    public async Task<AddOperationResultContract> AddExternalOrder([FromBody] ExternalOrderContract contract)
    {
        // With ApiController, an invalid body is answered with 400 before this line runs;
        // otherwise the service's add result is returned as is.
        return await this.externalOrderService.AddExternalOrder(contract);
    }

    /// <summary>
    /// Updates an existing external order.
    /// </summary>
    [HttpPut("update")]
    [SwaggerOperation(Summary = "Update an existing external order", Description = "Updates an existing external order with the specified materials, delivery address and supplier.")]
    [ProducesResponseType(typeof(OperationResultContract), 200)]
    [HasAnyRight([PermissionRightsEnum.Logistics_Dispatch])]
    public async Task<OperationResultContract?> UpdateExternalOrder([FromBody] ExternalOrderContract contract)
    {
        // The return type allows null; if the service returns null, ASP.NET Core's default
        // no-content formatter answers 204 instead of a JSON body.
        return await this.externalOrderService.UpdateExternalOrder(contract);
    }

    /// <summary>
    /// Deletes an external order with the specified id.
    /// </summary>
    [HttpDelete("delete/{id}")]
    [SwaggerOperation(Summary = "Delete an external order", Description = "Deletes the external order with the specified ID.")]
    [ProducesResponseType(typeof(OperationResultContract), 200)]
    [HasAnyRight([PermissionRightsEnum.Logistics_Dispatch])]
    public async Task<OperationResultContract> DeleteExternalOrder([FromRoute] Guid id)
    {
        // The id is bound from the route segment; a value that is not a Guid fails binding and
        // gets an automatic 400.
        return await this.externalOrderService.DeleteExternalOrder(id);
    }

    /// <summary>
    /// Adds a document link to an external order for an already uploaded archive file.
    /// </summary>
    [HttpPost("{externalOrderId}/documents")]
    [SwaggerOperation(Summary = "Add a document link to an external order", Description = "Links an already uploaded document archive file to the specified external order.")]
    [ProducesResponseType(typeof(AddOperationResultContract), 200)]
    public async Task<AddOperationResultContract> AddDocument([FromRoute] Guid externalOrderId, [FromBody] ExternalOrderDocumentContract contract)
    {
        // The order id from the route and the document data from the body are handed over
        // separately, so any check that they belong together happens in the service.
        return await this.externalOrderService.AddDocument(externalOrderId, contract);
    }

    /// <summary>
    /// Gets all document links of an external order.
    /// </summary>
    [HttpGet("{externalOrderId}/documents")]
    [SwaggerOperation(Summary = "Get documents for an external order", Description = "Returns all document links for the specified external order.")]
    [ProducesResponseType(typeof(List<ExternalOrderDocumentContract>), 200)]
    public async Task<List<ExternalOrderDocumentContract>> GetDocuments([FromRoute] Guid externalOrderId)
    {
        // A GET with no body; an order without documents yields an empty JSON array.
        return await this.externalOrderService.GetDocuments(externalOrderId);
    }

    /// <summary>
    /// Deletes a document link and the corresponding document archive file.
    /// </summary>
    [HttpDelete("documents/{documentId}")]
    [SwaggerOperation(Summary = "Delete a document from an external order", Description = "Deletes the document link and the archive file.")]
    [ProducesResponseType(typeof(OperationResultContract), 200)]
    public async Task<OperationResultContract> DeleteDocument([FromRoute] Guid documentId)
    {
        // The route is not nested under an order id, so the document is identified by its own id
        // alone.
        return await this.externalOrderService.DeleteDocument(documentId);
    }
}
