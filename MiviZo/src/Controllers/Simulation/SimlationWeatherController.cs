/*
 * Reads and updates simulation weather under api/simulation/weather. Storage is left to the
 * weather service, and writes reuse the base controller's mission permission check. Every action
 * needs authorization, the training-simulation license feature and the class-level Simulator_Run
 * right.
 */
using MiviZo.Attributes.Authorization;
using MiviZo.Controllers.Missions;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Simulation;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Simulation;
using DomainServices.Interfaces.Simulation.SimulationTemplate;
using DomainServices.Security.Sessions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Simulation;

[Authorize]
[Route("api/simulation/weather")]
[HasAnyRight(PermissionRightsEnum.Simulator_Run)]
[ApiController]
[HasLicenseFeature(nameof(Licensing.LicenseFeatures.TrainingSimulationEnabled))]
public class SimlationWeatherController(
    ISimulationWeatherService simulationWeatherService,
    ISimulationTemplateService missionSimulationTemplateService,
    IUserPermissionService userPermissionService,
    IUserSessionManager userSessionManager)
    : MissionSimulationBaseController(missionSimulationTemplateService, userPermissionService, userSessionManager)
{
    [HttpGet]
    public async Task<IActionResult> GetSimulationWeather()
    {
        return Ok(await simulationWeatherService.Get());
    }
    
    [HttpPost]
    [HasAnyRight(
        PermissionRightsEnum.Simulator_Run,
        PermissionRightsEnum.Simulator_Write)]
    public async Task<IActionResult> UpdateSimulationWeather(SimulationWeatherContract contract)
    {
        // Awaited before AddOrUpdate, so the check against the contract's MissionId finishes
        // before the service is asked to write anything.
        await ValidateInMissionWritePermission(contract.MissionId);
        return Ok(await simulationWeatherService.AddOrUpdate(contract));
    }
}
