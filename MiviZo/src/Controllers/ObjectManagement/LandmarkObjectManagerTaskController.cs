/*
 * Serves landmark object task endpoints: create and edit from multipart form posts, filtered
 * listing and grouping, blank and edit forms, and file downloads, all delegated to
 * ILandmarkObjectManagerTaskService. Writes are bound by JsonWithFilesFormDataModelBinder from the
 * form field named FormData into one input contract, and both write actions carry the VirusScan
 * attribute. Other results return with 200, while downloads are sent as named file responses.
 */
using MiviZo.Attributes.Authorization;
using MiviZo.ModelBinders;
using Common.Enums;
using DomainServices.Attributes;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.ObjectManagement.Tasks;
using DomainServices.Contracts.ObjectManagement.Tasks.Grid;
using DomainServices.Interfaces.ObjectManagement.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace MiviZo.Controllers.ObjectManagement;

[Route("api/landmark-objects/task")]
[Authorize]
[HasLicenseFeature("ObjectManagementTasks")]
[ApplicationModule(ApplicationModuleEnum.SituationDisplay)]
public class LandmarkObjectManagerTaskController : ControllerBase
{
    private readonly ILandmarkObjectManagerTaskService landmarkObjectManagerTaskService;
    public LandmarkObjectManagerTaskController(
        ILandmarkObjectManagerTaskService landmarkObjectManagerTaskService
    )
    {
        this.landmarkObjectManagerTaskService = landmarkObjectManagerTaskService;
    }

    [HttpPost]
    [VirusScan]
    public async Task<IActionResult> Add([ModelBinder(typeof(JsonWithFilesFormDataModelBinder), Name = "FormData")] LandmarkObjectManagerTaskFormInputContract contract)
    {
        return Ok(await landmarkObjectManagerTaskService.Add(contract));
    }

    /// <summary>
    /// Edit has no route id, so the task to change is identified by the bound contract. It shares
    /// the binder with Add and differs only by HTTP verb.
    /// </summary>
    [HttpPut]
    [VirusScan]
    public async Task<IActionResult> Edit([ModelBinder(typeof(JsonWithFilesFormDataModelBinder), Name = "FormData")] LandmarkObjectManagerTaskFormInputContract contract)
    {
        return Ok(await landmarkObjectManagerTaskService.Edit(contract));
    }

    [HttpGet("available-values-for-filter/{landmarkObjectId}")]
    public async Task<IActionResult> GetAvailableValuesForFilter(Guid landmarkObjectId)
    {
        return Ok(await landmarkObjectManagerTaskService.GetAvailableValuesForFilter(landmarkObjectId));
    }

    /// <summary>
    /// This route calls the same service method with null in place of an object id, so both
    /// filter-value routes share one implementation.
    /// </summary>
    [HttpGet("available-values-for-filter")]
    public async Task<IActionResult> GetAvailableValuesForFilter()
    {
        return Ok(await landmarkObjectManagerTaskService.GetAvailableValuesForFilter(null));
    }

    /// <summary>
    /// Listing and grouping use POST so the filter can travel in the body. Both take the same
    /// filter type, so a client can send one filter to both.
    /// </summary>
    [HttpPost("list")]
    public async Task<IActionResult> GetList([FromBody] LandmarkObjectManagerTaskBaseFilterContract filter)
    {
        return Ok(await landmarkObjectManagerTaskService.GetTasks(filter));
    }

    [HttpPost("groups")]
    public async Task<IActionResult> GetGroups([FromBody] LandmarkObjectManagerTaskBaseFilterContract filter)
    {
        return Ok(await landmarkObjectManagerTaskService.GetGroups(filter));
    }

    [HttpGet("form")]
    public async Task<IActionResult> GetForm()
    {
        return Ok(await landmarkObjectManagerTaskService.GetForm());
    }

    [HttpGet("form/{taskId}")]
    public async Task<IActionResult> GetEditForm(Guid taskId)
    {
        return Ok(await landmarkObjectManagerTaskService.GetEditForm(taskId));
    }

    /// <summary>
    /// The location contract has no binding attribute and this is a GET, so its values come from
    /// request values such as the query string rather than a body. Passing a download name to File
    /// makes the response an attachment.
    /// </summary>
    [HttpGet("attachment/content")]
    public async Task<ActionResult> DownloadFile(FileLocationContract contract)
    {
        var data = await landmarkObjectManagerTaskService.DownloadAttachment(contract);

        return File(data.Content, data.MimeType, data.Name);
    }

    [HttpGet("correction-template/{landmarkObjectId}")]
    public async Task<ActionResult> DownloadCorrectionTemplate(Guid landmarkObjectId)
    {
        var data = await landmarkObjectManagerTaskService.GetCorrectionTemplateFile(landmarkObjectId);

        return File(
            fileContents: data.FileContents,
            contentType: data.ContentType,
            fileDownloadName: data.FileName
        );
    }

    /// <summary>
    /// The authorization template needs no object id, and the service call is synchronous, so this
    /// action returns without awaiting.
    /// </summary>
    [HttpGet("authorization-template")]
    public ActionResult DownloadAuthorizationTemplate()
    {
        var data = landmarkObjectManagerTaskService.GetAuthorizationTemplateFile();

        return File(
            fileContents: data.FileContents,
            contentType: data.ContentType,
            fileDownloadName: data.FileName
        );
    }
}
