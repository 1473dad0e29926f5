/*
 * Exposes role queries and active-role changes under api/roles, each forwarding to the role
 * service and returning its result as 200. Lookups cover all roles, the user's roles outside any
 * mission and the user's roles within one mission. Without [ApiController], a missionId that is
 * not a valid Guid binds as Guid.Empty, and the action still calls the service with that value.
 */
using System;
using System.Threading.Tasks;
using DomainServices.Contracts.Roles;
using DomainServices.Interfaces.Security;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Security
{
    [Route("api/roles")]
    public class RolesController : Controller
    {
        private readonly IRoleService _rolesService;

        public RolesController(IRoleService rolesService)
        {
            _rolesService = rolesService;
        }

        [HttpGet]
        public async Task<IActionResult> Get()
        {
            var roles = await _rolesService.GetRoles();
            return Ok(roles);
        }

        [HttpGet("userRolesWithoutMission")]
        public async Task<IActionResult> GetUserRolesWithoutMission()
        {
            var roles = await _rolesService.GetUserRolesWithoutMission();
            return Ok(roles);
        }

        [HttpGet("userRolesInMission/{missionId}")]
        public async Task<IActionResult> GetUserRolesInMission(Guid missionId)
        {
            var roles = await _rolesService.GetUserRolesInMission(missionId);
            return Ok(roles);
        }

        /// <summary>
        /// Active roles are changed by POST with an explicit [FromBody] contract. The response is
        /// whatever role data the service returns after the change.
        /// </summary>
        [HttpPost("change-active-roles")]
        public async Task<IActionResult> ChangeActiveRoles([FromBody] ChangeActiveRolesContract contract)
        {
            var roles = await _rolesService.ChangeActiveRoles(contract);
            return Ok(roles);
        }
    }
}
