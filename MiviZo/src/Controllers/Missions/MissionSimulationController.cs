/*
 * Serves the simulation endpoints under api/missions/simulation, for authenticated users whose
 * license has the training simulation feature. Each action checks its own right where one is
 * given, calls one injected service and wraps the result in Ok. Mission listing and whole-mission
 * deletion go through the mission service; details, duplication and runs go through the details
 * and run services. The template service and the permission and session services are handed to the
 * base class. Every action that adds, edits or deletes a template item first awaits the inherited
 * ValidateInMissionWritePermission with the contract's template id, and only then calls the
 * service.
 */
using System;
using Autofac;
using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;
using DocumentArchive.Abstractions;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Simulation;
using DomainServices.Contracts.Simulation.SimulationTemplate;
using DomainServices.Contracts.Simulation.SimulationTemplate.Add;
using DomainServices.Contracts.Simulation.SimulationTemplate.Delete;
using DomainServices.Contracts.Simulation.SimulationTemplate.Edit;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Simulation;
using DomainServices.Security.Sessions;
using Framework.Exceptions;
using Microsoft.AspNetCore.Mvc;
using System.IO;
using System.Text.Json;
using DomainServices.Attributes;
using System.Net.Http;
using System.Threading.Tasks;
using MiviZo.ModelBinders;
using DomainServices.Interfaces.Simulation.SimulationTemplate;
using Framework.DataAccess;
using Microsoft.AspNetCore.Authorization;

namespace MiviZo.Controllers.Missions
{
    [Authorize]
    [Route("api/missions/simulation")]
    [HasLicenseFeature(nameof(Licensing.LicenseFeatures.TrainingSimulationEnabled))]
    public class MissionSimulationController : MissionSimulationBaseController
    {
        private readonly IMissionService missionService;
        private readonly ISimulationTemplateDetailsService missionSimulationService;
        private readonly ISimulationTemplateRunService missionSimulationRunService;
        private readonly ISimulationMessageAttachmentService simulationMessageAttachmentService;
        private readonly ISimulationTemplateItemAddService simulationTemplateItemAddService;
        private readonly ISimulationTemplateItemEditService simulationTemplateItemEditService;
        private readonly ISimulationTemplateItemDeleteService simulationTemplateItemDeleteService;

        /// <summary>
        /// The template service is not stored here; it goes to the base constructor with the
        /// permission and session services, and the template lookup further down reaches it through
        /// the base class.
        /// </summary>
        public MissionSimulationController(IMissionService missionService,
            ISimulationTemplateDetailsService missionSimulationService,
            ISimulationTemplateRunService missionSimulationRunService,
            ISimulationMessageAttachmentService simulationMessageAttachmentService,
            ISimulationTemplateService missionSimulationTemplateService,
            ISimulationTemplateItemAddService simulationTemplateItemAddService,
            ISimulationTemplateItemEditService simulationTemplateItemEditService,
            ISimulationTemplateItemDeleteService simulationTemplateItemDeleteService,
            IUserPermissionService userPermissionService, IUserSessionManager userSessionManager)
            : base(missionSimulationTemplateService, userPermissionService, userSessionManager)
        {
            this.missionService = missionService;
            this.missionSimulationService = missionSimulationService;
            this.missionSimulationRunService = missionSimulationRunService;
            this.simulationMessageAttachmentService = simulationMessageAttachmentService;
            this.simulationTemplateItemAddService = simulationTemplateItemAddService;
            this.simulationTemplateItemEditService = simulationTemplateItemEditService;
            this.simulationTemplateItemDeleteService = simulationTemplateItemDeleteService;
        }


        /// <summary>
        /// The search contract is read from the JSON body and passed on with false as the second
        /// argument.
        /// </summary>
        [HttpPost("list")]
        [HasAnyRight(PermissionRightsEnum.Simulator_Read)]
        public async Task<IActionResult> SimulationList([FromBody] GetMissionSearchContract missionSearchContract)
        {
            return Ok(await missionService.GetList(missionSearchContract, false));
        }


        /// <summary>
        /// This shares its name with the list action above; routing picks between them by verb and
        /// route, not by the name. The search values come from the query string.
        /// </summary>
        [HttpGet("simulation-details")]
        [HasAnyRight(PermissionRightsEnum.Simulator_Read)]
        public async Task<IActionResult> SimulationList(
            [FromQuery] GetSimulationDetailsSearchContract simulationDetailsSearchContract)
        {
            return Ok(await missionSimulationService.GetSimulationDetails(simulationDetailsSearchContract));
        }

        /// <summary>
        /// The id segment is optional, so a request without it reaches the service with a null id.
        /// </summary>
        [HttpPost("simulation-details/{id:Guid?}")]
        [HasAnyRight(
            PermissionRightsEnum.Simulator_Write,
            PermissionRightsEnum.Simulator_Write)]
        public async Task<IActionResult> SaveSimulationDetails(Guid? id, [FromBody] SimulationDetailsContract simulationDetailsContract)
        {
            return Ok(await missionSimulationService.SaveSimulationDetails(id, simulationDetailsContract));
        }

        [HttpPost("duplicate/{id:Guid?}")]
        [HasAnyRight(
            PermissionRightsEnum.Simulator_Write,
            PermissionRightsEnum.Simulator_Write)]
        public async Task<IActionResult> Duplicate(Guid id, [FromBody] SimulationDetailsContract simulationDetailsContract)
        {
            return Ok(await missionSimulationService.Duplicate(id, simulationDetailsContract));
        }

        /// <summary>
        /// Carries no right attribute of its own, so only the class-level authorization and license
        /// requirement apply here.
        /// </summary>
        [HttpGet("run-information/{id:Guid}")]
        public async Task<IActionResult> GetSimulationRunInformation(Guid id)
        {
            return Ok(await missionSimulationRunService.GetSimulationRunInformation(id));
        }

        /// <summary>
        /// Starting a run needs Simulator_Run rather than the write right that template editing
        /// needs.
        /// </summary>
        [HttpPost("run/{id:Guid}")]
        [HasAnyRight(PermissionRightsEnum.Simulator_Run)]
        public async Task<IActionResult> Run(Guid id, [FromBody] RunSimulationContract runSimulationContract)
        {
            return Ok(await missionSimulationRunService.Run(id, runSimulationContract));
        }


        [HttpGet("simulation-template")]
        [HasAnyRight(PermissionRightsEnum.Simulator_Read)]
        public async Task<IActionResult> GetSimulationTemplate(
            [FromQuery] GetSimulationTemplateSearchContract searchContract)
        {
            // missionSimulationTemplateService is not declared in this class; it is the member the
            // base class holds from the constructor argument.
            return Ok(await missionSimulationTemplateService.GetSimulationTemplate(searchContract));
        }


        [HttpGet("{messageId:Guid}/attachments")]
        [HasAnyRight(PermissionRightsEnum.Simulator_Read)]
        public async Task<IActionResult> GetAttachmentsMetadata(Guid messageId)
        {
            return Ok(await simulationMessageAttachmentService.Get(messageId));
        }
        
        /// <summary>
        /// The contract has no binding attribute, so for this GET it is filled from request values
        /// such as the query string.
        /// </summary>
        [HttpGet("attachment/content")]
        [HasAnyRight(PermissionRightsEnum.Simulator_Read)]
        public async Task<ActionResult> DownloadFile(FileLocationContract contract)
        {
            var data = await simulationMessageAttachmentService.Download(contract);
            // The stored bytes are returned with their stored MIME type, and the name becomes the
            // download file name.
            return File(data.Content, data.MimeType, data.Name);
        }
        
        

        [HttpPost("update-information")]
        [HasAnyRight(PermissionRightsEnum.Simulator_Write,
            PermissionRightsEnum.Simulator_Write)]
        public async Task<IActionResult> UpdateHeadline([FromBody] EditSimulationItemInformationContract contract)
        {
            // The check runs before the edit, so if it throws, the edit service is never called.
            await ValidateInMissionWritePermission(contract.SimulationTemplateId);
            return Ok(await simulationTemplateItemEditService.UpdateInformation(contract));
        }

        /// <summary>
        /// The contract is built by the custom JSON-with-files binder from the form field named
        /// FormData, not from a JSON body; this action and the other two that bind this way are the
        /// only ones marked VirusScan.
        /// </summary>
        [HttpPost("update-message")]
        [HasAnyRight(PermissionRightsEnum.Simulator_Write,
            PermissionRightsEnum.Simulator_Write)]
        [VirusScan]
        public async Task<IActionResult> UpdateMessage(
            [ModelBinder(typeof(JsonWithFilesFormDataModelBinder), Name = "FormData")]
            EditSimulationItemMessageContract contract)
        {
            await ValidateInMissionWritePermission(contract.SimulationTemplateId);
            return Ok(await simulationTemplateItemEditService.UpdateMessage(contract));
        }

        [HttpPost("update-message-attachments")]
        [HasAnyRight(PermissionRightsEnum.Simulator_Write,
            PermissionRightsEnum.Simulator_Write)]
        [VirusScan]
        public async Task<IActionResult> UpdateMessage(
            [ModelBinder(typeof(JsonWithFilesFormDataModelBinder), Name = "FormData")]
            EditSimulationItemMessageAttachmentsContract contract)
        {
            await ValidateInMissionWritePermission(contract.SimulationTemplateId);
            return Ok(await simulationMessageAttachmentService.Update(contract));
        }
        
        [HttpPost("update-event")]
        [HasAnyRight(PermissionRightsEnum.Simulator_Write,
            PermissionRightsEnum.Simulator_Write)]
        public async Task<IActionResult> UpdateSender([FromBody] EditSimulationItemEventContract contract)
        {
            await ValidateInMissionWritePermission(contract.SimulationTemplateId);
            return Ok(await simulationTemplateItemEditService.UpdateEvent(contract));
        }


        /// <summary>
        /// Three actions share the name AddSimulationTemplateItem, and each route calls a different
        /// add method. This one needs no file binding, so its contract comes from the JSON body.
        /// </summary>
        [HttpPost("add-information")]
        [HasAnyRight(PermissionRightsEnum.Simulator_Write,
            PermissionRightsEnum.Simulator_Write)]
        public async Task<IActionResult> AddSimulationTemplateItem([FromBody] AddSimulationInformationContract contract)
        {
            await ValidateInMissionWritePermission(contract.SimulationTemplateId);
            return Ok(await simulationTemplateItemAddService.AddInformation(contract));
        }

        [HttpPost("add-message")]
        [HasAnyRight(PermissionRightsEnum.Simulator_Write,
            PermissionRightsEnum.Simulator_Write)]
        [VirusScan]
        public async Task<IActionResult> AddSimulationTemplateItem(
            [ModelBinder(typeof(JsonWithFilesFormDataModelBinder), Name = "FormData")]
            AddSimulationMessageContract contract)
        {
            await ValidateInMissionWritePermission(contract.SimulationTemplateId);
            return Ok(await simulationTemplateItemAddService.AddMessage(contract));
        }


        [HttpPost("add-event")]
        [HasAnyRight(PermissionRightsEnum.Simulator_Write,
            PermissionRightsEnum.Simulator_Write)]
        public async Task<IActionResult> AddSimulationTemplateItem([FromBody] AddSimulationEventContract contract)
        {
            await ValidateInMissionWritePermission(contract.SimulationTemplateId);
            return Ok(await simulationTemplateItemAddService.AddEvent(contract));
        }

     

        /// <summary>
        /// The delete contract comes from the request body even though the verb is DELETE, because
        /// the template id it holds is needed for the write check.
        /// </summary>
        [HttpDelete("delete-item")]
        [HasAnyRight(PermissionRightsEnum.Simulator_Write,
         PermissionRightsEnum.Simulator_Write)]
        public async Task<IActionResult> DeleteItem([FromBody] DeleteSimulationTemplateItemContract contract)
        {
            await ValidateInMissionWritePermission(contract.SimulationTemplateId);
            return Ok(await simulationTemplateItemDeleteService.DeleteSimulationTemplateItem(contract));
        }
        
        
        /// <summary>
        /// Removes the whole mission through the mission service. It needs Simulator_Delete and
        /// skips the template write check that item deletion runs.
        /// </summary>
        [HttpDelete("{id:Guid}")]
        [HasAnyRight(PermissionRightsEnum.Simulator_Delete)]
        public async Task<IActionResult> Delete(Guid id)
        {
            return Ok(await missionService.DeleteSingle(id));
        }
    }
}
