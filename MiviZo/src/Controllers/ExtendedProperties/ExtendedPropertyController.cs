/*
 * Serves extended-property definitions for two entity types, Victim and MissionResourcePersonnel,
 * and lets clients add properties to Victim and edit existing properties. The module is chosen by
 * passing a CLR Type to the service, so the route, not the client, decides which entity is
 * queried. Because of [ApiController], complex parameters bind from the body, and invalid models
 * get an automatic 400 response.
 */
using Interfaces.Administration.ExtendedProperties;
using Contracts.Administration.ExtendedProperties;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.ExtendedProperties;

[Authorize]
[ApiController]
[Route("api/extendedProperties")]
public class ExtendedPropertyController : Controller
{
    private readonly IExtendedPropertyServices extendedPropertyService;

    public ExtendedPropertyController(IExtendedPropertyServices extendedPropertyServices)
    {
        extendedPropertyService = extendedPropertyServices;
    }

    [HttpGet("victim")]
    public async Task<IActionResult> GetExtendedPropertiesForVictim()
    {
        return Ok(await extendedPropertyService.GetAllForModule(typeof(Victim)));
    }

    [HttpGet("personal")]
    public async Task<IActionResult> GetExtendedPropertiesForPersonal()
    {
        return Ok(await extendedPropertyService.GetAllForModule(typeof(MissionResourcePersonnel)));
    }
    
    [HttpPost("victim")]
    public async Task<ActionResult<AddOperationResultContract>> AddExtendedPropertyToVictim(
    [FromBody] ExtendedPropertyFormInputContract contract)
    {
        // Overwrites any Type the client sent, so a property added here always belongs to Victim.
        contract.Type = typeof(Victim);
        var result = await extendedPropertyService.Add(contract);
        return Ok(result);
    }

    [HttpPut]
    public async Task<ActionResult<AddOperationResultContract>> EditExtendedProperty([FromBody] ExtendedPropertyFormInputContract contract)
    {
        var result = await extendedPropertyService.Edit(contract);
        return Ok(result);
    }
}
