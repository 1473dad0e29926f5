/*
 * Serves victim data for missions over HTTP under api/victims. It covers lists, add and edit
 * forms, triage counts and history, reports, deletion, favourites, hospital and shelter lookups,
 * image upload and download, and listing and connecting MANV entries. Each action binds its
 * request, makes one call to one of six injected services and returns that result, mostly wrapped
 * in a 200 response. The services sit in read-only fields set once by the constructor, and no
 * action shares data with another or needs an earlier call. Authorization and the Victims
 * license-feature attribute are declared on the class, and most actions add a read, write or
 * delete right.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;
using DomainServices.Attributes;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Victims;
using DomainServices.Contracts.Victims.Hospitals;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Victims;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Victims;

/// <summary>
/// Attributes declared on the class apply to every action below in addition to the action's own.
/// Actions without a right attribute therefore still carry Authorize and the Victims
/// license-feature attribute.
/// </summary>
[ApiController]
[Authorize]
[Route("api/victims")]
[HasLicenseFeature("Victims")]
public class VictimsController : ControllerBase
{
    /// <summary>
    /// Handles most endpoints: lists, forms, adding and editing, reports, deletion, history and
    /// favourites.
    /// </summary>
    private readonly IVictimService victimService;
    /// <summary>
    /// Used only by GetTriageHistory.
    /// </summary>
    private readonly IVictimTriageHistoryService victimTriageHistoryService;
    /// <summary>
    /// Used only by Hospitals.
    /// </summary>
    private readonly IHospitalService hospitalService;
    /// <summary>
    /// Used only by DownloadImageFromArchive; uploads and plain downloads go through
    /// imageFileService.
    /// </summary>
    private readonly IDocumentArchiveFileService documentArchiveFileService;
    private readonly IImageFileService imageFileService;
    /// <summary>
    /// Used only by GetManvs and connectMANV.
    /// </summary>
    private readonly IMANVService manvService;

    /// <summary>
    /// The constructor only stores the injected references and does no other work.
    /// </summary>
    public VictimsController(
        IVictimService victimService,
        IVictimTriageHistoryService victimTriageHistoryService,
        IHospitalService hospitalService,
        IDocumentArchiveFileService documentArchiveFileService,
        IImageFileService imageFileService,
        IMANVService manvService)
    {
        this.victimService = victimService;
        this.victimTriageHistoryService = victimTriageHistoryService;
        this.hospitalService = hospitalService;
        this.documentArchiveFileService = documentArchiveFileService;
        this.imageFileService = imageFileService;
        this.manvService = manvService;
    }

    /// <summary>
    /// POST so the filter contract travels in the JSON body.
    /// </summary>
    [HttpPost("list")]
    [HasAnyActiveRight(PermissionRightsEnum.Victims_Read, PermissionRightsEnum.Victims_Read)]
    public async Task<IActionResult> Get(VictimFilterContract victimFilterContract)
    {
        return Ok(await victimService.GetAll(victimFilterContract));
    }

    /// <summary>
    /// The Guid constraint without a question mark means the route matches only when the segment
    /// parses as a GUID. missionId is therefore never null here even though it is declared
    /// nullable.
    /// </summary>
    [HttpGet("sectors/{missionId:Guid}")]
    public async Task<IActionResult> GetSectors(Guid? missionId)
    {
        return Ok(await victimService.GetSectors(missionId));
    }

    /// <summary>
    /// No constraint, so any string segment matches, and it is passed to GetVictimIdByExternalId as
    /// given.
    /// </summary>
    [HttpGet("externalId/{externalId}")]
    public async Task<IActionResult> GetSectors(string externalId)
    {
        return Ok(await victimService.GetVictimIdByExternalId(externalId));
    }

    [HttpPost]
    [HasAnyActiveRight(PermissionRightsEnum.Victims_Write)]
    public async Task<ActionResult<AddMultipleVictimsResultContract>> AddMultiple(
        DomainServices.Contracts.Common.AddMultipleVictimsContract addContract)
    {
        // The result contract from AddMultipleAsync is returned as-is.
        var victims = await victimService.AddMultipleAsync(addContract);

        return Ok(victims);
    }

    [HttpGet("add-form/{missionId:Guid}")]
    [HasAnyActiveRight(PermissionRightsEnum.Victims_Read)]
    public async Task<IActionResult> GetAddForm(Guid missionId)
    {
        return Ok(await victimService.GetAddForm(missionId));
    }

    /// <summary>
    /// Unlike its neighbours, this route has no Guid constraint. A non-GUID segment still matches
    /// the route, fails binding to Guid, and ApiController answers with a 400.
    /// </summary>
    [HttpGet("triage-counts/{missionId}")]
    [HasAnyActiveRight(PermissionRightsEnum.Victims_Read)]
    public async Task<IActionResult> GetTriageCounts(Guid missionId)
    {
        var triageCounts = await victimService.GetTriageCounts(missionId);
        return Ok(triageCounts);
    }

    [HttpGet("triage-form/{missionId:Guid}")]
    [HasAnyActiveRight(PermissionRightsEnum.Victims_Read)]
    public IActionResult GetTriageForm(Guid missionId)
    {
        return Ok(victimService.GetTriageForm(missionId));
    }

    [HttpGet("edit-form/{id:Guid}")]
    [HasAnyActiveRight(PermissionRightsEnum.Victims_Read)]
    public async Task<IActionResult> GetEditForm(Guid id)
    {
        return Ok(await victimService.GetEditForm(id));
    }

    [HttpPost("single")]
    [HasAnyActiveRight(PermissionRightsEnum.Victims_Write)]
    public async Task<ActionResult<AddSingleVictimResultContract>> AddSingle(AddSingleVictimContract addContract)
    {
        var victim = await victimService.AddSingleAsync(addContract);

        return Ok(victim);
    }

    [HttpPut("single")]
    [HasAnyActiveRight(PermissionRightsEnum.Victims_Write)]
    public async Task<ActionResult<OperationResultContract>> EditSingle(EditSingleVictimContract editContract)
    {
        // Takes the same contract as the update route below, but this route calls EditSingleAsync
        // while update calls EditSingleAndGetDataAsync.
        var victimId = await victimService.EditSingleAsync(editContract);

        return Ok(victimId);
    }

    [HttpPut("update")]
    [HasAnyActiveRight(PermissionRightsEnum.Victims_Write)]
    public async Task<ActionResult<OperationResultContract>> EditSingleAndGetData(EditSingleVictimContract editContract)
    {
        var victimId = await victimService.EditSingleAndGetDataAsync(editContract);

        return Ok(victimId);
    }

    [HttpGet("triage-history/{victimId:Guid}")]
    [HasAnyActiveRight(PermissionRightsEnum.Victims_Read)]
    public IActionResult GetTriageHistory(Guid victimId)
    {
        var victimTriageHistory = victimTriageHistoryService.GetVictimTriageHistory(victimId);

        return Ok(victimTriageHistory);
    }

    [HttpPost("report")]
    [HasAnyActiveRight(PermissionRightsEnum.Victims_Write)]
    public async Task<IActionResult> SendVictimsReport(SendVictimsReportContract contract)
    {
        await victimService.SendVictimsReport(contract);

        // Returns an empty 200 once the service call completes; if the call throws, the exception
        // propagates and no response is written here.
        return Ok();
    }

    [HttpPost("transportReport")]
    [HasAnyActiveRight(PermissionRightsEnum.Victims_Write)]
    public async Task<IActionResult> SendVictimsTransportReport(SendVictimsReportContract contract)
    {
        await victimService.SendVictimsTransportReport(contract);

        return Ok();
    }

    [HttpGet("available-report-receivers/{missionId:Guid}")]
    public async Task<IActionResult> GetAvailableReportReceivers(Guid missionId)
    {
        var availableGroups = await victimService.GetAvailableReportReceivers(missionId);

        return Ok(availableGroups);
    }

    [HttpGet("available-transport-report-receivers/{missionId:Guid}")]
    public async Task<IActionResult> GetAvailableTransportReportReceivers(Guid missionId)
    {
        var availableGroups = await victimService.GetAvailableTransportReportReceivers(missionId);

        return Ok(availableGroups);
    }

    /// <summary>
    /// The id list is read from the body of the DELETE request because of FromBody.
    /// </summary>
    [HttpDelete]
    [HasAnyActiveRight(PermissionRightsEnum.Victims_Delete)]
    public async Task<ActionResult<OperationResultContract>> DeleteMany([FromBody] ListIdsContract ids)
    {
        var result = await victimService.Delete(ids);

        return Ok(result);
    }

    [HttpGet("hospitals")]
    public async Task<ActionResult<List<LandmarkObjectHospitalOrShelterContract>>> Hospitals(bool showHospitals, bool showShelters)
    {
        // Both flags are forwarded unchanged, and the service decides which kinds to include.
        var result = await hospitalService.GetHospitalsAndShelters(showHospitals, showShelters);
        return Ok(result);
    }

    /// <summary>
    /// FromForm binds the contract from multipart form fields, which is how the uploaded file part
    /// arrives.
    /// </summary>
    [HttpPost("upload-image")]
    [VirusScan]
    public async Task<ActionResult<SuccessfulFileOperationResultContract>> UploadImage([FromForm] UploadFileContract contract)
    {
        var operationResult = await imageFileService.UploadFile(contract);
        return Ok(operationResult);
    }

    [HttpGet("download-image")]
    public async Task<ActionResult> DownloadImage([FromQuery] FileLocationContract contract)
    {
        var result = await imageFileService.DownloadFile(contract);
        // File sends Content with the given MIME type and uses Name as the download file name.
        return File(result.Content, result.MimeType, result.Name);
    }

    [HttpGet("download-image-from-archive")]
    public async Task<ActionResult> DownloadImageFromArchive([FromQuery] FileLocationContract contract)
    {
        // Same response shape as download-image, but the file is read through the document archive
        // service instead of the image service.
        var result = await documentArchiveFileService.DownloadFile(contract);
        return File(result.Content, result.MimeType, result.Name);
    }

    [HttpGet("history/{id:Guid}")]
    [HasAnyActiveRight(PermissionRightsEnum.Victims_Read)]
    public async Task<ActionResult<List<VictimHistoryContract>>> GetHistoryForVictim(Guid id)
    {
        var result = await victimService.GetHistoryForVictim(id);
        return Ok(result);
    }

    /// <summary>
    /// POST so the request contract is sent in the body.
    /// </summary>
    [HttpPost("history-summary")]
    [HasAnyActiveRight(PermissionRightsEnum.Victims_Read)]
    public async Task<ActionResult<List<VictimHistorySummaryContract>>> GetHistorySummary([FromBody] VictimHistorySummaryRequestContract contract)
    {
        var result = await victimService.GetHistorySummaryForVictims(contract);
        return Ok(result);
    }

    [HttpPut("set-is-favourite")]
    [HasAnyActiveRight(PermissionRightsEnum.Victims_Write)]
    public async Task<ActionResult> UpdateIsFavourite([FromBody] VictimIsFavouriteContract updateContract)
    {
        var operation = await victimService.UpdateIsFavourite(updateContract);

        return Ok(operation);
    }

    [HttpGet("manvs")]
    [HasAnyActiveRight(PermissionRightsEnum.Victims_Read)]
    public async Task<List<RestApi.Contracts.Victim.AddEditMANVContract>> GetManvs(bool? connected)
    {
        return await manvService.GetAll(connected);
    }

    [HttpPost, Route("connect-manv")]
    public async Task<DomainServices.Contracts.Common.OperationResultContract> connectMANV(Guid missionId, Guid? manvId, string? manvExternalId)
    {
        return await manvService.ConnectToMission(missionId, manvId, manvExternalId);
    }
}
