using MiviZo.Attributes.Authorization;
using DomainModel.Enums;
using DomainServices.Contracts.Map.Symbol;
using DomainServices.Interfaces.Symbols;
using Common.Enums;
using Common.Enums.EntityEnums;
using Microsoft.AspNetCore.Mvc;
using SymbolCategoryEnum = Common.Enums.EntityEnums.SymbolCategoryEnum;

namespace MiviZo.Controllers.Symbol;

/// <summary>
/// This controller has no [ApiController], so the contract and parameters bind from the query and
/// no automatic 400 is returned.
/// </summary>
[Route("api/symbols")]
[ApplicationModule(Common.Enums.ApplicationModuleEnum.Map)]
public class SymbolsController(ISymbolService symbolService) : Controller
{
    [HttpGet]
    public async Task<IActionResult> GetById(Guid id, string label)
    {
        // The label is passed to image generation, so a different label for the same id can give a
        // different image.
        var bytes = await symbolService.GetImageById(id, label);
        // A null image gives 404; any non-null bytes, even an empty array, are returned as PNG.
        return bytes is not null ? File(bytes, "image/png") : NotFound(); 
    }
    
    [HttpGet("predefined")]
    public async Task<IActionResult> GetByCode(
        Common.Enums.EntityEnums.PredefinedSymbolEnum predefinedSymbolCode,
        string label
    )
    {
        var bytes = await symbolService.GetImageAsyncByCode(predefinedSymbolCode, label);
        return bytes is not null ? File(bytes, "image/png") : NotFound(); 
    }
    
    [HttpGet("categories")]
    public IActionResult GetCategories()
    {
        return Ok(symbolService.GetCategory());
    }
    
    /// <summary>
    /// Used for browsing and drag-and-drop
    /// </summary>
    [HttpGet("symbols")]
    public async Task<IActionResult> GetSymbols(GetSymbolsSearchContract contract)
    {
        return Ok(await symbolService.GetSymbols(contract));
    }
    
    /// <summary>
    /// Used for Feature popup/panel
    /// Returns all symbols that are linked with a category that "is landmark related."
    /// </summary>
    [HttpGet("landmark-types-symbols")]
    public async Task<IActionResult> GetLandmarkTypesSymbols()
    {
        return Ok(await symbolService.GetLandmarkTypesSymbols());
    }
    
    /// <summary>
    /// Gets all symbols that are attached to a given category
    /// </summary>
    /// <param name="name">Filters symbols by Name pattern</param>
    /// <param name="categories">Categories to filter symbols by</param>
    /// <param name="showOnlyResourceServicesSymbols">Show symbols that are in ALL given categories</param>
    /// <param name="symbolRenderers">[Optional] Define symbol formats that should be returned</param>
    [HttpGet("symbols/multiple-categories")]
    public async Task<IActionResult> GetSymbolsFromMultipleCategories(string name, 
        IEnumerable<SymbolCategoryEnum> categories,
        IEnumerable<SymbolRendererEnum> symbolRenderers = null,
        bool showOnlyResourceServicesSymbols = false
        )
    {
        return Ok(await symbolService.GetSymbolsForManyCategories(name, categories, symbolRenderers, showOnlyResourceServicesSymbols));
    }
}
