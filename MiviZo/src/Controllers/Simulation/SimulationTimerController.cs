/*
 * Drives the simulation clock under api/simulation/timer. Reading the state and ticks needs only
 * authorization and the training-simulation license feature, while start, pause and jump-to also
 * require Simulator_Run. Each action forwards to the timer service and wraps the awaited result in
 * a 200 response, and the controller itself keeps no state.
 */
using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Simulation;
using DomainServices.Interfaces.Simulation;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Simulation;

[Authorize]
[Route("api/simulation/timer")]
[ApiController]
[HasLicenseFeature(nameof(Licensing.LicenseFeatures.TrainingSimulationEnabled))]
public class SimulationTimerController(
    ISimulationTimerService simulationTimerService)
    : Controller
{
    [HttpGet("state")]
    public async Task<IActionResult> GetSimulationTimerState()
    {
        return Ok(await simulationTimerService.GetTimerState());
    }
    
    [HttpGet("verify")]
    public async Task<IActionResult> GetCurrentTicks()
    {
        // Used only for verification that passsed dates are actially getting persisted and return no issue
        return Ok(await simulationTimerService.GetCurrentTicksForVerification());
    }
    
    [HttpPost("start")]
    [HasAnyRight(PermissionRightsEnum.Simulator_Run)]
    public async Task<IActionResult> Start()
    {
        return Ok(await simulationTimerService.Start());
    }
    
    [HttpPost("pause")]
    [HasAnyRight(PermissionRightsEnum.Simulator_Run)]
    public async Task<IActionResult> Pause()
    {
        return Ok(await simulationTimerService.Pause());
    }
    
    /// <summary>
    /// Only NewSimulationDateTime is taken from the body, and the service decides how the clock
    /// moves to that time.
    /// </summary>
    [HttpPost("jump-to")]
    [HasAnyRight(PermissionRightsEnum.Simulator_Run)]
    public async Task<IActionResult> JumpTo([FromBody] SimulationTimerJumpToContract contract)
    {
        return Ok(await simulationTimerService.JumpTo(contract.NewSimulationDateTime));
    }
}
