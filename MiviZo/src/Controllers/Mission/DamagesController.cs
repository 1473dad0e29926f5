/*
 * Handles the damage records of a mission and their map views. Add, update and delete forward a
 * contract or an id to the damages service. Two GET routes return either all damages of a mission,
 * optionally filtered by a phrase, or one damage by id. Each action is gated by an Organogram
 * read, write or delete right.
 */
using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Mission.Damages;
using DomainServices.Interfaces.Mission;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Mission;

[Route("api/missions/damages")]
[ApiController]
public class DamagesController : Controller
{
    private readonly IDamagesService _damagesService;

    public DamagesController(IDamagesService damagesService)
    {
        _damagesService = damagesService;
    }

    [HttpPost]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Write)]
    public async Task<IActionResult> Post(AddDamageContract addDamageContract)
    {
        await _damagesService.AddDamage(addDamageContract);

        return Ok();
    }

    [HttpPut("{id:Guid}")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Write)]
    public async Task<IActionResult> Put(Guid id, AddDamageContract addDamageContract)
    {
        await _damagesService.UpdateDamage(id, addDamageContract);

        return Ok();
    }

    [HttpDelete("{id:Guid}")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Delete)]
    public async Task<IActionResult> Delete(Guid id)
    {
        await _damagesService.RemoveDamage(id);

        return Ok();
    }

    /// <summary>
    /// Phrase is nullable, so leaving it out of the query binds null, and the service receives that
    /// unchanged.
    /// </summary>
    [HttpGet("for-map")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Read)]
    public async Task<IActionResult> GetForMap([FromQuery] Guid missionId, [FromQuery] string? phrase)
    {
        var damages = await _damagesService.GetDamagesForMap(missionId, phrase);
        return Ok(damages);
    }
    
    /// <summary>
    /// This action shares the name GetForMap with the one above; their distinct routes and
    /// parameter lists keep them apart.
    /// </summary>
    [HttpGet("for-map-single")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Read)]
    public async Task<IActionResult> GetForMap([FromQuery] Guid missionId, [FromQuery] Guid damageId)
    {
        var damage = await _damagesService.GetDamageForMap(missionId, damageId);
        return Ok(damage);
    }
}
