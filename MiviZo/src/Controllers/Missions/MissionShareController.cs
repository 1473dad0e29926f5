/*
 * Exposes the share settings of a single mission over HTTP under api/missions/share, passing each
 * request straight to IMissionShareService and wrapping its result in a 200 response. The
 * class-level attributes apply to every action, so each one needs an authenticated user and
 * carries the Mission_Share right requirement. Edit puts the route id into the body contract
 * before the update call, so the URL decides which mission is changed.
 */
using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Interfaces.Missions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;

namespace MiviZo.Controllers.Missions
{
    [Authorize]
    [Route("api/missions/share")]
    [Produces("application/json")]
    [HasAnyRight(PermissionRightsEnum.Mission_Share)]
    public class MissionShareController : Controller
    {
        private readonly IMissionShareService missionShareService;

        public MissionShareController(IMissionShareService missionShareService)
        {
            this.missionShareService = missionShareService;
        }

        [HttpGet("{missionId:Guid}")]
        public async Task<ActionResult<MissionShareFormContract>> GetShareForm(Guid missionId)
        {
            var result = await missionShareService.GetShareForm(missionId);
            return Ok(result);
        }

        [HttpPut("{missionId:Guid}")]
        public async Task<ActionResult<OperationResultContract>> Edit(Guid missionId, [FromBody] MissionShareFormInputContract editContract)
        {
            // The route id replaces any MissionId sent in the body, so the service always updates
            // the mission named in the URL, even if the two differ.
            editContract.MissionId = missionId;
            var result = await missionShareService.Update(editContract);
            return Ok(result);
        }

        /// <summary>
        /// The fixed "change-department" segment cannot clash with the "{missionId:Guid}" PUT
        /// route, because the Guid constraint does not match that text.
        /// </summary>
        [HttpPut("change-department")]
        public async Task<ActionResult<OperationResultContract>> ChangeMainDepartment([FromBody] ChangeDepartmentContract changeContract)
        {
            var result = await missionShareService.ChangeMainDepartment(changeContract);
            return Ok(result);
        }
    }
}
