/*
 * Exposes the logistics supplier API: a filtered, paged query, a combined add-or-update and a
 * delete by id. Each forwards to the supplier service and returns its contract as the JSON body.
 * The using aliases shorten the contract types; PagedContract is the paged result of
 * SupplierContract ordered by SupplierOrderOptions. Reading needs Logistics_Read, while add-update
 * and delete both need Logistics_Write.
 */
using MiviZo.Attributes.Authorization;
using Enums;
using DomainServices.Contracts.Common;
using Microsoft.AspNetCore.Mvc;
using Subject = Contracts.LogisticModule.SupplierContract;
using SortContract = Contracts.LogisticModule.SortContracts.PagedSupplierSortContract;
using PagedContract = Contracts.LogisticModule.PagedContract<Contracts.LogisticModule.SupplierContract, Enums.PagedSort.SupplierOrderOptions>;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.Controllers.LogisticModule;

/// <summary>
/// The route template resolves to api/Supplier, and the GroupName places these actions in the
/// "frontend" API-explorer document group.
/// </summary>
[ApiController]
[ApiExplorerSettings(GroupName = "frontend")]
[Route("api/[controller]")]
[Produces("application/json")]
[Consumes("application/json")]
public class SupplierController : ControllerBase
{
    private readonly Interfaces.LogisticModule.ISupplierService supplierService;

    public SupplierController(Interfaces.LogisticModule.ISupplierService supplierService)
    {
        this.supplierService = supplierService;
    }

    /// <summary>
    /// Uses POST, so the sort and filter criteria arrive as a JSON body rather than as query
    /// parameters.
    /// </summary>
    [HttpPost("get")]
    [SwaggerOperation(Summary = "Get suppliers", Description = "Returns a filtered, paged list of suppliers.")]
    [ProducesResponseType(typeof(PagedContract), 200)]
    [HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.Logistics_Read)]
    public async Task<PagedContract> GetSuppliers([FromBody] SortContract sortContract)
    {
        PagedContract result = await supplierService.GetSuppliers(sortContract);
        return result;
    }

    [HttpPost("add-update")]
    [SwaggerOperation(Summary = "Add or update a supplier", Description = "Adds a new or updates an existing supplier. Provide an Id to update, otherwise a new supplier will be created.")]
    [ProducesResponseType(typeof(AddOperationResultContract), 200)]
    [HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.Logistics_Write)]
    public async Task<AddOperationResultContract> AddUpdateSupplier([FromBody] Subject contract)
    {
        AddOperationResultContract result = await supplierService.AddUpdateSupplier(contract);
        return result;
    }

    [HttpDelete("delete/{id}")]
    [SwaggerOperation(Summary = "Delete a supplier", Description = "Soft-deletes a supplier by its ID.")]
    [ProducesResponseType(typeof(OperationResultContract), 200)]
    [HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.Logistics_Write)]
    public async Task<OperationResultContract> DeleteSupplier([FromRoute] Guid id)
    {
        OperationResultContract result = await supplierService.DeleteSupplier(id);
        return result;
    }
}
