/*
 * Manages saved mission-overview filters through the filter service. Filters can be listed for a
 * filter type, optionally scoped to a department, and can be added, edited and deleted. Each
 * action checks an OverviewFilter read, write or delete right through HasAnyActiveRight and wraps
 * the service result in 200 OK.
 */
using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Filter;

[Produces("application/json")]
[Route("api/missions/filter")]
public class FilterController : Controller
{
    private readonly Interfaces.Filter.IFilterService filterService;

    public FilterController(Interfaces.Filter.IFilterService filterService)
    {
        this.filterService = filterService;
    }

    [HttpGet]
    [HasAnyActiveRight(PermissionRightsEnum.OverviewFilter_Read)]
    public async Task<IActionResult> GetAllFiltersForType([FromQuery] Guid? departmentId, [FromQuery] FilterTypeEnum type)
    {
        // A missing departmentId is forwarded as null, so the service decides what an unscoped
        // listing returns.
        return Ok(await filterService.GetAll(departmentId, type));
    }

    [HttpPost]
    [HasAnyActiveRight(PermissionRightsEnum.OverviewFilter_Write)]
    public async Task<IActionResult> Post([FromBody] Dto.Filter.AddFilterContract addFiltersContract)
    {
        return Ok(await filterService.Add(addFiltersContract));
    }

    [HttpPut]
    [HasAnyActiveRight(PermissionRightsEnum.OverviewFilter_Write)]
    public async Task<IActionResult> Put([FromBody] Dto.Filter.EditFilterContract editFiltersContract)
    {
        return Ok(await filterService.Edit(editFiltersContract));
    }

    [HttpDelete("{id:Guid}")]
    [HasAnyActiveRight(PermissionRightsEnum.OverviewFilter_Delete)]
    public async Task<IActionResult> Delete([FromRoute] Guid id)
    {
        return Ok(await filterService.Delete(id));
    }
}
