using Common.Enums.EntityEnums;
using MiviZo.RestApi.Contracts.Department;
using MiviZo.RestApi.Contracts.Message;
using MiviZo.RestApi.Contracts.Mission;
using MiviZo.RestApi.Contracts.MissionResource;
using MiviZo.RestApi.Contracts.ObjectManagement;
using MiviZo.RestApi.Contracts.Victim;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using Common.Attributes;
using Common.Exceptions;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace MiviZo.RestApi.Controllers;

[ApiController]
[ApiVersion("1.0")]
[Route("api/v{version:apiVersion}/rest-api/logic")]
public class LogicController : BaseGetMissionIdController
{
    private readonly IMissionResourceRestApiService missionResourceRestApiService;
    private readonly IMissionRestApiService missionRestApiService;
    private readonly IVictimRestApiService victimRestApiService;
    private readonly IMessagePropertyService messagePropertyService;
    private readonly IResourceService resourceService;
    private readonly IRepository<Message> messageRepository;
    private readonly IDepartmentStationService departmentStationService;
    private readonly IMessageRestApiService messageRestApiService;
    private readonly ILandmarkObjectRestApiService landmarkObjectRestApiService;

    public LogicController(
         IMissionResourceRestApiService missionResourceRestApiService,
         IMissionRestApiService missionRestApiService,
         IRepository<Mission> missionRepository, IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository, IVictimRestApiService victimRestApiService, IMessagePropertyService messagePropertyService,
         IRepository<Message> messageRepository, IMissionService missionService,
         IResourceService resourceService,
         IDepartmentStationService departmentStationService,
         IMessageRestApiService messageRestApiService,
         ILandmarkObjectRestApiService landmarkObjectRestApiService)
         : base(missionRepository, elsMissionTakeOverHistoryRepository, missionService)
    {
        this.missionResourceRestApiService = missionResourceRestApiService;
        this.missionRestApiService = missionRestApiService;
        this.victimRestApiService = victimRestApiService;
        this.messagePropertyService = messagePropertyService;
        this.messageRepository = messageRepository;
        this.resourceService = resourceService;
        this.departmentStationService = departmentStationService;
        this.messageRestApiService = messageRestApiService;
        this.landmarkObjectRestApiService = landmarkObjectRestApiService;
    }

    /// <summary>
    /// Get the Resources in the active Missions
    /// </summary>
    /// <param name="missionstartdatemin">The DateTime starting point</param>
    /// <param name="resourceExternalID">The concatenated resource external ids with , or empty if all resources should be considered</param>
    /// <param name="resourceTelemetryId">The Resource TelemetryId to filter for</param>
    /// <returns>The List of Active Resources</returns>
    [SwaggerResponse(200)]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(500, type: typeof(ServerErrorResult))]
    [Authorize]
    [HttpGet]
    [Route("resource-in-active-missions")]
    public async Task<List<MissionResourceRestApiContract>> GetResourcesInActiveMissions(string missionstartdatemin, string resourceExternalID, string resourceTelemetryId)
    {
        resourceExternalID = UrlParameterDecode(resourceExternalID);
        resourceTelemetryId = UrlParameterDecode(resourceTelemetryId);
        DateTime? missionDateMin = null;
        if (!string.IsNullOrEmpty(missionstartdatemin))
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(DateTime));
            missionDateMin = ((DateTime)converter.ConvertFromString(missionstartdatemin)).ToUniversalTime();
        }
        return await missionResourceRestApiService.GetResourcesInActiveMissions(missionDateMin, resourceExternalID, resourceTelemetryId);
    }

    /// <summary>
    /// Get the Victims in the active Missions
    /// </summary>
    /// <param name="victimExternalID">The ExternalID of the Victim</param>
    /// <returns>The List of Active Victims</returns>
    [SwaggerResponse(200)]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(500, type: typeof(ServerErrorResult))]
    [Authorize]
    [HttpGet]
    [Route("victim-in-active-missions")]
    public async Task<List<VictimRestApiContract>> GetVictimsInActiveMissions(string victimExternalID)
    {
        victimExternalID = UrlParameterDecode(victimExternalID);
        return await victimRestApiService.GetVictimsInActiveMissions(victimExternalID);
    }

    /// <summary>
    /// Returns the latest Fms Status of the Resource
    /// Missions the given Missionid
    /// </summary>
    /// <param name="missionId">If empty the actual mission will be guessed for the latest fms status</param>
    [SwaggerResponse(200)]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(404, type: typeof(string))]
    [SwaggerResponse(500, type: typeof(ServerErrorResult))]
    [Authorize]
    [HttpGet]
    [Route("resource-history-fmsstatus")]
    public async Task<List<MissionResourceFMSRestApiContract>> GetResourcesHistoryFMSStatus(Guid missionId)
    {
        Guid? missionFindId = GetMissionId(missionId, string.Empty);

        if (missionFindId != null)
        {
            return await missionResourceRestApiService.GetResourcesFMS(missionFindId.Value);
        }

        return null;
    }

    /// <summary>
    /// Add or update a mission
    /// </summary>
    /// <param name="contract">The Mission model</param>
    /// <returns>The result of the operation</returns>
    [SwaggerResponse(200)]
    [SwaggerResponse(400, type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(404, type: typeof(string))]
    [SwaggerResponse(500, type: typeof(ServerErrorResult))]
    [Authorize]
    [HttpPost]
    [Route("add-update-mission")]
    public async Task<AddOperationResultContract> AddUpdateMission(LogicMissionRestApiContract contract)
    {
        return await missionRestApiService.AddUpdateFromAPILogic(contract);
    }

    /// <summary>
    /// Add or update a mission resource
    /// </summary>
    /// <param name="contract">The Mission Resource model</param>
    /// <returns>The result of the operation</returns>
    [SwaggerResponse(200)]
    [SwaggerResponse(400, type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(500, type: typeof(ServerErrorResult))]
    [SwaggerResponse(404, type: typeof(string))]
    [Authorize]
    [HttpPost]
    [Route("add-update-mission-resource")]
    public async Task<AddOperationResultContract> AddUpdateMissionResource(LogicMissionResourceRestApiContract contract)
    {
        Guid? missionId = GetMissionId(contract.MissionId, contract.MissionExternalId);

        if (missionId != null && await CanEditMission(missionId.Value))
        {
            return await missionResourceRestApiService.AddUpdateFromAPILogic(contract, missionId.Value);
        }
        else
        {
            return new AddOperationResultContract(Guid.Empty, false, "Mission not found!");
        }
    }

    /// <summary>
    /// Marks a message of the DorbeVex type as sent (it sets the IsSent property as true)
    /// </summary>
    /// <param name="messageId">The Guid of the DorbeVex message, which must be marked as sent</param>
    /// <returns>The result of the operation</returns>
    [SwaggerResponse(200)]
    [SwaggerResponse(400, type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(500, type: typeof(ServerErrorResult))]
    [SwaggerResponse(404, type: typeof(string))]
    [Authorize]
    [HttpPut, HttpPost]
    [Route("update-message-status-as-sent/{messageId}")]
    public async Task<OperationResultContract> UpdateMessageStatusAsSent(Guid messageId)
    {
        if (await messageRepository.AnyAsync(o => o.Id == messageId && o.TransportWay == MessageTransportWayEnum.Dorbevex))
        {
            return await messagePropertyService.UpdateMessageStatusAsSent(messageId);
        }
        return new OperationResultContract(false, "The message is not of the DORBEVEX type");
    }

    /// <summary>
    /// Add or update Predefined Resources.
    /// </summary>
    /// <param name="contract">The data of the resource contract</param>
    /// <returns>The result of the operation</returns>
    [SwaggerResponse(200, "Added or Updated", typeof(OperationResultContract))]
    [SwaggerResponse(400, type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(500, type: typeof(ServerErrorResult))]
    [SwaggerResponse(404, type: typeof(string))]
    [Authorize]
    [HttpPost]
    [Route("add-update-predefined-resource")]
    public async Task<OperationResultContract> AddUpdatePredefinedResource(AddEditResourceContract contract)
    {
        contract.IgnoreShareOptions ??= true;
        return await resourceService.AddUpdateFromAPILogic(contract);
    }

    /// <summary>
    /// Add or update Department.
    /// </summary>
    /// <param name="contract">The data of the department contract</param>
    /// <returns>The result of the operation</returns>
    [SwaggerResponse(200, "Added or Updated", typeof(OperationResultContract))]
    [SwaggerResponse(400, type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(500, type: typeof(ServerErrorResult))]
    [SwaggerResponse(404, type: typeof(string))]
    [Authorize]
    [HttpPost]
    [Route("add-update-department")]
    public async Task<OperationResultContract> AddUpdateDepartment(DepartmentRestApiContract contract)
    {
        return await departmentStationService.AddUpdateFromAPILogicAsync(contract);
    }

    /// <summary>
    /// Add or update Message in the system.
    /// </summary>
    /// <remarks>
    /// This endpoint allows adding or updating a message in the system.
    /// !If a message with the given external ID is already present, this Endpoint will return success with an empty guid but will NOT update the Message!
    /// Uses the messageTypeName or the messageTypeId if not present it creates it with the MessageTypeRestApiContract.
    /// </remarks>
    /// <param name="model">The model containing the message details.</param>
    /// <param name="missionId">The ID of the associated mission</param>
    /// <param name="missionExternalId">The external id of the associated mission</param>
    /// <returns>An IActionResult object based on the result of the add or update operation.</returns>
    /// <response code="200">OK.</response>
    /// <response code="400">Bad request, if the request data is invalid.</response>
    /// <response code="401">Unauthorized access, if the user is not authenticated.</response>
    /// <response code="500">Internal server error, if an error occurs while processing the request.</response>
    /// <response code="404">Not found, if the associated mission is not found.</response>
    [SwaggerOperation(Summary = "Add or update a message",
        Description = "This endpoint allows adding or updating a message in the system. " +
        "!If a message with the given external ID is already present, this Endpoint will return success with an empty guid but will NOT update the Message!" +
        "Uses the messageTypeName or the messageTypeId if not present it creates it with the MessageTypeRestApiContract.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400, type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(500, type: typeof(ServerErrorResult))]
    [SwaggerResponse(404, type: typeof(string))]
    [Authorize]
    [HttpPost]
    [Route("add-update-message")]
    public async Task<ActionResult<AddOperationResultContract>> AddUpdateMessage(MessageLogicRestApiContract model, Guid? missionId, string missionExternalId)
    {
        missionExternalId = UrlParameterDecode(missionExternalId);

        missionId = GetMissionId(missionId, missionExternalId);

        if (missionId != null && await CanEditMission(missionId.Value))
        {
            if (string.IsNullOrEmpty(model.ExternalId))
            {
                return BadRequest("External ID is required.");
            }

            var result = await messageRestApiService.AddUpdate(model, missionId.Value);
            return result;
        }
        return NotFound();
    }

    /// <summary>
    /// Add or update Object landmark Contract
    /// </summary>
    /// <param name="contract">The data of the Object landmark</param>
    /// <returns>The result of the operation</returns>
    [SwaggerResponse(200, "Added or Updated", typeof(AddOperationResultContract))]
    [SwaggerResponse(400, type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(500, type: typeof(ServerErrorResult))]
    [SwaggerResponse(404, type: typeof(string))]
    [Authorize]
    [HttpPost]
    [Route("add-update-LandmarkObject")]
    public async Task<AddOperationResultContract> AddUpdateLandmarkObject([FromBody] LandmarkObjectRestApiContract contract, [FromQuery] bool updateOnlyNonNullFields = false)
    {
        return await landmarkObjectRestApiService.AddUpdate(contract, updateOnlyNonNullFields);
    }
}
