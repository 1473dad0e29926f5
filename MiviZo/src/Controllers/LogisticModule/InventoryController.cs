/*
 * Serves HTTP endpoints for material inventory: predefined material templates (paged list,
 * add-or-update, delete) and stock (paged views per landmark object, organogram area and
 * department, detail for one material, add-or-update per object, delete one entry), plus landmark
 * filter options for a department. Each action forwards its route and body values to the injected
 * IInventoryService and returns the result as JSON. Paged reads are POST requests whose body
 * carries the sort and filter contract. The class declares no Consumes, so actions that accept
 * JSON declare it themselves.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Enums;
using Common.Enums.EntityEnums;
using Contracts.LogisticModule;
using Contracts.LogisticModule.SortContracts;
using Enums;
using Enums.PagedSort;
using Interfaces.LogisticModule;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.Controllers.LogisticModule;

/// <summary>
/// The route template resolves to api/Inventory, and GroupName puts these endpoints into the
/// frontend API description group.
/// </summary>
[ApiController]
[ApiExplorerSettings(GroupName = "frontend")]
[Route("api/[controller]")]
[Produces("application/json")]
public class InventoryController : ControllerBase
{
    /// <summary>
    /// Only dependency of the controller; all inventory logic runs in this service.
    /// </summary>
    private readonly IInventoryService inventoryService;

    /// <summary>
    /// Filled by ASP.NET Core dependency injection when the controller is created for a request.
    /// </summary>
    public InventoryController(IInventoryService inventoryService)
    {
        this.inventoryService = inventoryService;
    }

    /// <summary>
    /// Retrieves a list of predefined materials based on the provided sorting and filtering options.
    /// </summary>
    [HttpPost("predefined/get")]
    [SwaggerOperation(Summary = "Get predefined materials", Description = "Returns a filtered list of predefined material templates.")]
    [Consumes("application/json")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(PagedContract<PredefinedMaterialContract, PredefinedMaterialOrderOptions>), 200)]
    public async Task<PagedContract<PredefinedMaterialContract, PredefinedMaterialOrderOptions>> GetPredefinedMaterial([FromBody] PagedPredefinedMaterialSortContract sortContract)
    {
        // The body carries paging, sorting and filtering; the result pairs the template list with
        // PredefinedMaterialOrderOptions.
        return await this.inventoryService.GetPredefinedMaterials(sortContract);
    }

    /// <summary>
    /// Adds or updates a predefined material template.
    /// </summary>
    [HttpPost("add-update-predefined")]
    [SwaggerOperation(Summary = "Add or update a predefined material", Description = "Adds a new or updates an existing predefined material template. Provide a Id to update a existing one, otherwise a new one will be created.")]
    [Consumes("application/json")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(DomainServices.Contracts.Common.AddOperationResultContract), 200)]
    public async Task<DomainServices.Contracts.Common.AddOperationResultContract> AddUpdatePredefined([FromBody] PredefinedMaterialContract contract)
    {
        // The result types are written fully qualified because this file does not import
        // DomainServices.Contracts.Common.
        return await this.inventoryService.AddUpdatePredefinedMaterial(contract);
    }

    /// <summary>
    /// Retrieves a list of materials in the stock  for a specific object 
    /// </summary>
    [HttpPost("stock/get/{landmarkObjectId}")]
    [SwaggerOperation(Summary = "Get stock for a LandmarkObject", Description = "Returns the current stock of materials for a specific object.")]
    [Consumes("application/json")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(PagedContract<MaterialStockContract, MaterialStockOrderOptions>), 200)]
    public async Task<PagedContract<MaterialStockContract, MaterialStockOrderOptions>> GetStockForObject(
        [FromRoute] Guid landmarkObjectId,
        [FromBody] PagedMaterialStockSortContract sortContract) 
    {
        // Stock per landmark object comes back as MaterialStockContract items, whereas the
        // organogram and department views return MaterialInventoryContract items.
        return await this.inventoryService.GetStockForObject(landmarkObjectId, sortContract);
    }

    /// <summary>
    /// retrieves a list of materials in the stock for a specific organogram area
    /// </summary>
    /// <param name="organogramAreaId"></param>
    /// <param name="sortContract"></param>
    /// <returns>PagedContract</returns>
    [HttpPost("stock/get-organogram/{organogramAreaId}")]
    [SwaggerOperation(Summary = "Get stock for a Section", Description = "Returns the current stock of materials for a organogramArea.")]
    [Consumes("application/json")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(PagedContract<MaterialInventoryContract, MaterialInventoryOrderOptions>), 200)]
    public async Task<PagedContract<MaterialInventoryContract, MaterialInventoryOrderOptions>> GetStockForOrgnaogramm(
        [FromRoute] Guid organogramAreaId,
        [FromBody] PagedMaterialInventorySortContract sortContract)
    {
        // The organogram area id comes from the route; the body uses the same sort contract type
        // as the department view.
        return await this.inventoryService.GetStockForOrganogrammArea(organogramAreaId, sortContract);
    }

    /// <summary>
    /// Adds or updates material stock for a specific object
    /// </summary>
    /// <param name="landmarkObjectId"></param>
    /// <param name="contract"></param>
    /// <returns>AddOperationResultContract</returns>
    [HttpPost("stock/add-update/{landmarkObjectId}")]
    [SwaggerOperation(Summary = "Add or update stock for a LandmarkObject", Description = "Adds or updates material stock data for a specific object. Takes the PredefinedMaterial.Id or tries to create a new one")]
    [Consumes("application/json")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(DomainServices.Contracts.Common.AddOperationResultContract), 200)]
    public async Task<DomainServices.Contracts.Common.AddOperationResultContract> AddUpdateStockForObject(
        [FromRoute] Guid landmarkObjectId,
        [FromBody] UpdateStockContract contract) 
    {
        // The object id travels in the route and the stock data in the body; both go to the
        // service in that order.
        return await this.inventoryService.AddUpdateStockForObject(landmarkObjectId, contract);
    }
      
    /// <summary>
    /// Retrieves a list of material stock for a specific department
    /// </summary>
    [HttpPost("stock/for-department")]
    [SwaggerOperation(Summary = "Get stock overview for a department", Description = "Returns the current stock of materials for a specific department.")]
    [Consumes("application/json")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(PagedContract<MaterialInventoryContract, MaterialInventoryOrderOptions>), 200)]
    public async Task<PagedContract<MaterialInventoryContract, MaterialInventoryOrderOptions>> GetStockForDepartment(
        [FromBody] PagedMaterialInventorySortContract sortContract)
    {
        // No id travels in the route; only the sort contract is passed on, and it shares its type
        // with the organogram view.
        return await this.inventoryService.GetStockForDepartment(sortContract);
    }
      
    /// <summary>
    /// Retrieves detailed stock information for a specific material in a department
    /// </summary>
    [HttpGet("stock/detail/{predefinedMaterialId}")]
    [SwaggerOperation(Summary = "Get detailed stock information for a specific material in a department", Description = "Returns detailed stock information for a specific predefined material in a department.")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(MaterialInventoryDetailContract), 200)]
    public async Task<MaterialInventoryDetailContract> GetDetailedStockForMission(
        [FromRoute] Guid departmentId,
        [FromRoute] Guid predefinedMaterialId)
    {
        // Only predefinedMaterialId is passed to the service, and the answer is a single detail
        // contract rather than a paged list.
        return await this.inventoryService.GetDetailedStockForDepartment(predefinedMaterialId);
    }

    /// <summary>
    /// Deletes a specific stock entry by its ID
    /// </summary>
    [HttpDelete("stock/detail/{stockId}")]
    [SwaggerOperation(Summary = "Delete a specific stock entry", Description = "Deletes a specific stock entry by its ID.")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(DomainServices.Contracts.Common.OperationResultContract), 200)]
    public async Task<DomainServices.Contracts.Common.OperationResultContract> DeleteStockEntry(
        [FromRoute] Guid stockId)
    {
        // This DELETE shares the path stock/detail/{...} with the GET detail action; the HTTP
        // method decides which of the two runs.
        return await this.inventoryService.DeleteStockEntry(stockId);
    }

    /// <summary>
    /// Returns the landmark objects that can be offered as filter choices for the given department,
    /// as a plain list without paging.
    /// </summary>
    [HttpGet("getFilterOptions/{departmentId}")]
    [SwaggerOperation(Summary = "Get filter options for inventory", Description = "Returns available LandmarkObjects for the filter.")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(List<InventoryLandmarkContract>), 200)]
    public async Task<List<InventoryLandmarkContract>> GetInventoryFilterOptions(
    [FromRoute] Guid departmentId)
    { 
        return await this.inventoryService.GetInventoryFilterOptions(departmentId);
    }


    /// <summary>
    /// Deletes a predefined material template by its ID.
    /// Either it deletes or it just sets it to be inactive if it is still in use somewhere
    /// </summary>
    [HttpPost("delete-predefined")]
    [SwaggerOperation(Summary = "Delete a predefined material or set it to inactive if still used", Description = "Deletes a predefined material template by its ID.")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(DomainServices.Contracts.Common.OperationResultContract), 200)]
    public async Task<DomainServices.Contracts.Common.OperationResultContract> DeletePredefinedMaterial([FromBody] List<Guid> predefinedMaterialId)
    {
        // The ids arrive as a JSON array in a POST body, so several templates can be handled in
        // one call; an empty array is passed on unchanged.
        return await this.inventoryService.DeletePredefinedMaterial(predefinedMaterialId);
    }
}
