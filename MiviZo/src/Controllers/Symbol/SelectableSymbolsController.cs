/*
 * Looks up the symbol categories and symbols that can be picked in the map module under
 * api/selectable-symbols, passing query values straight to the selectable symbol service. The
 * class carries neither Authorize nor ApiController, so its parameters bind by MVC's default
 * rules.
 */
using MiviZo.Attributes.Authorization;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Symbols;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Symbol;

[Route("api/selectable-symbols")]
[ApplicationModule(Common.Enums.ApplicationModuleEnum.Map)]
public class SelectableSymbolsController(ISelectableSymbolService selectableSymbolService) : Controller
{
    [HttpGet("category-enum-value-by-symbol-id")]
    public async Task<IActionResult> GetCategoryBySymbolId(Guid symbolId)
    {   
        return Ok(await selectableSymbolService.GetCategoryEnumValue(symbolId));
    }
    
    /// <summary>
    /// This action is synchronous: the ResourceServicesEnum overload is not awaited, unlike the
    /// Guid overload above.
    /// </summary>
    [HttpGet("category-enum-value-by-resource-services-enum")]
    public IActionResult GetCategoryByResourceServicesEnum(ResourceServicesEnum resourceServicesEnum)
    {   
        return Ok(selectableSymbolService.GetCategoryEnumValue(resourceServicesEnum));
    }

    [HttpGet("categories")]
    public async Task<IActionResult> GetCategories(
        SelectableSymbolPurposeEnum purpose,
        SelectableSymbolSearchScopeEnum searchScope,
        ResourceServicesEnum? resourceServicesEnum
    )
    {
        return Ok(await selectableSymbolService.GetCategories(purpose, searchScope, resourceServicesEnum));
    }
    
    /// <summary>
    /// Categories bind from repeated query keys, for example categories=A&amp;categories=B.
    /// MissionId and mapId may be left out, in which case they arrive as null.
    /// </summary>
    [HttpGet("symbols")]
    public async Task<IActionResult> GetSelectableSymbols(
        SelectableSymbolPurposeEnum purpose,
        IEnumerable<SelectableSymbolCategoryEnum> categories,
        SelectableSymbolSearchScopeEnum searchScope,
        Guid? missionId,
        Guid? mapId)
    {
        return Ok(await selectableSymbolService.GetSymbols(purpose, categories, searchScope, missionId, mapId));
    }

    /// <summary>
    /// Used by "Add New panel" inside the Add Resource Service panel
    /// </summary>
    [HttpGet("default-resource-symbols")]
    public async Task<IActionResult> GetDefaultResourceSymbols()
    {
        // Passes false as the service's only argument.
        return Ok(await selectableSymbolService.GetDefaultResourceSymbols(false));
    }
}
