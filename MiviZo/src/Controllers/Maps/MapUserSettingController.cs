/*
 * Manages map user settings for authenticated callers with the TacticalMap license feature. Each
 * read and write is delegated to the map user setting service, and its result is returned in a
 * 200. Reads address settings by map id plus a MapUserSettingEnum type, writes take a body
 * contract, and delete uses the setting's own id.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Maps.MapUserSettings;
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Common.Enums.EntityEnums;

namespace MiviZo.Controllers.Maps;

[ApiController]
[Authorize]
[Route("api/map-user-setting")]
[HasLicenseFeature("TacticalMap")]
public class MapUserSettingController : Controller
{
    private readonly IMapUserSettingService mapUserSettingService;

    public MapUserSettingController(IMapUserSettingService mapUserSettingService)
    {
        this.mapUserSettingService = mapUserSettingService;
    }

    /// <summary>
    /// settingTypes is bound from repeated query parameters. For example,
    /// ?settingTypes=1&amp;settingTypes=2 gives a two-element array, and sending none gives an
    /// empty array.
    /// </summary>
    [HttpGet("{mapId}/all")]
    public async Task<IActionResult> GetAllAsync(Guid mapId, [FromQuery] MapUserSettingEnum[] settingTypes)
    {
        var result = await mapUserSettingService.GetAllAsync(mapId, settingTypes);

        return Ok(result);
    }

    /// <summary>
    /// A request to {mapId}/all is routed to the action above rather than this one, because
    /// attribute routing ranks a literal segment ahead of a parameter.
    /// </summary>
    [HttpGet("{mapId}/{settingType}")]
    public async Task<IActionResult> GetAsync(Guid mapId, MapUserSettingEnum settingType)
    {
        var result = await mapUserSettingService.GetAsync(mapId, settingType);

        return Ok(result);
    }

    [HttpPost]
    public async Task<IActionResult> AddAsync([FromBody] MapUserSettingContract contract)
    {
        var result = await mapUserSettingService.AddAsync(contract);

        return Ok(result);
    }

    /// <summary>
    /// This takes the same contract as the POST above, but it calls AddOrUpdateAsync. The service
    /// decides whether to insert a new setting or edit an existing one, whereas the POST always
    /// calls AddAsync.
    /// </summary>
    [HttpPut("add-or-update")]
    public async Task<IActionResult> AddOrUpdateAsync([FromBody] MapUserSettingContract contract)
    {
        var result = await mapUserSettingService.AddOrUpdateAsync(contract);

        return Ok(result);
    }

    [HttpPut]
    public async Task<IActionResult> UpdateAsync([FromBody] UpdateMapUserSettingContract contract)
    {
        // Plain PUT takes a separate update contract and calls EditAsync rather than the
        // add-or-update path.
        var result = await mapUserSettingService.EditAsync(contract);

        return Ok(result);
    }

    [HttpDelete("{id}")]
    public async Task<IActionResult> DeleteAsync(Guid id)
    {
        var result = await mapUserSettingService.DeleteAsync(id);

        return Ok(result);
    }
}
