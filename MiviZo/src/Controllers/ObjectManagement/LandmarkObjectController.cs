/*
 * Exposes landmark-object operations over HTTP under api/landmark-objects: basic data, name and
 * object-id checks, type reassignment, contacts, images, rescue data, documents, history,
 * equipment and a license usage check. Every action hands its input to one of the injected
 * services and wraps the result either in a 200 OK or in a file response. The only state is the
 * readonly service references set once by the constructor. Access is checked by attributes before
 * an action runs. Some actions copy route values into the body contract before the service call.
 */
using MiviZo.Attributes.Authorization;
using Common.Enums;
using Common.Enums.EntityEnums;
using Contracts.ObjectManagement;
using Dto.ObjectManagement;
using DomainServices.Attributes;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Contracts.ObjectManagement.Documents;
using DomainServices.Contracts.ObjectManagement.Rescue;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.ObjectManagement.History;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Services.ObjectManagement.History;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.ObjectManagement;

/// <summary>
/// These class-level attributes apply to every action. The anonymous license check further down
/// carries its own ApplicationModule attribute with different arguments.
/// </summary>
[Route("api/landmark-objects")]
[Authorize]
[ApplicationModule(ApplicationModuleEnum.ObjectManagement, true, true,
    ApplicationModuleAttributePriorityEnum.DataOfEntity)]
public class LandmarkObjectController : ControllerBase
{
    private readonly ILandmarkObjectDataService landmarkObjectDataService;
    private readonly ILandmarkObjectService landmarkObjectService;
    /// <summary>
    /// Serves images stored outside the document archive. The archive copies go through
    /// documentArchiveFileService.
    /// </summary>
    private readonly IImageFileService landmarkObjectImageFileService;
    private readonly ILandmarkObjectContactService landmarkObjectContactService;
    private readonly ILandmarkObjectHistoryService landmarkObjectHistoryService;
    private readonly IDocumentArchiveFileService documentArchiveFileService;
    private readonly ILandmarkObjectRescueService landmarkObjectRescueService;
    private readonly ILandmarkObjectDocumentService landmarkObjectDocumentService;
    private readonly ILicenseCulVerificationService licenseCulVerificationService;
    private readonly ILandmarkObjectEquipmentService landmarkObjectEquipmentService;

    /// <summary>
    /// Takes the services through dependency injection. Each argument is stored as given, with no
    /// null check, so a missing registration only shows up when an action uses that field.
    /// </summary>
    public LandmarkObjectController(
        ILandmarkObjectDataService landmarkObjectDataService,
        ILandmarkObjectService landmarkObjectService,
        IImageFileService landmarkObjectImageFileService,
        ILandmarkObjectContactService landmarkObjectContactService,
        ILandmarkObjectHistoryService landmarkObjectHistoryService,
        IDocumentArchiveFileService documentArchiveFileService,
        ILandmarkObjectRescueService landmarkObjectRescueService,
        ILandmarkObjectDocumentService landmarkObjectDocumentService,
        ILicenseCulVerificationService licenseCulVerificationService,
        ILandmarkObjectEquipmentService landmarkObjectEquipmentService)
    {
        this.landmarkObjectDataService = landmarkObjectDataService;
        this.landmarkObjectService = landmarkObjectService;
        this.landmarkObjectImageFileService = landmarkObjectImageFileService;
        this.landmarkObjectContactService = landmarkObjectContactService;
        this.documentArchiveFileService = documentArchiveFileService;
        this.landmarkObjectRescueService = landmarkObjectRescueService;
        this.landmarkObjectDocumentService = landmarkObjectDocumentService;
        this.licenseCulVerificationService = licenseCulVerificationService;
        this.landmarkObjectHistoryService = landmarkObjectHistoryService;
        this.landmarkObjectEquipmentService = landmarkObjectEquipmentService;
    }

    /// <summary>
    /// Uses POST instead of GET so the search contract can travel in the request body.
    /// </summary>
    [HttpPost("list")]
    [HasAnyRight(PermissionRightsEnum.LandmarkObjectBasicData_Read)]
    public async Task<IActionResult> GetList([FromBody] GetLandmarkObjectSearchContract searchContract)
    {
        return Ok(await landmarkObjectService.GetList(searchContract));
    }

    [HttpGet("filters")]
    [HasAnyRight(PermissionRightsEnum.LandmarkObjectBasicData_Read)]
    public async Task<IActionResult> GetFilters()
    {
        return Ok(await landmarkObjectService.GetFilters());
    }

    [HttpPost]
    [HasAnyRight(PermissionRightsEnum.LandmarkObjectBasicData_Write)]
    public async Task<IActionResult> Add([FromBody] LandmarkObjectInputContract addContract)
    {
        return Ok(await landmarkObjectDataService.Add(addContract));
    }

    [HttpPut("{id}")]
    [HasAnyRight(PermissionRightsEnum.LandmarkObjectBasicData_Write)]
    public async Task<IActionResult> Edit(Guid id, [FromBody] LandmarkObjectInputContract editContract)
    {
        // The route id overwrites whatever Id the body carries. For example, a body with Id A sent
        // to PUT api/landmark-objects/B edits B.
        editContract.Id = id;
        return Ok(await landmarkObjectDataService.Edit(editContract));
    }

    [HttpDelete("{id}")]
    [HasAnyRight(PermissionRightsEnum.LandmarkObjectBasicData_Delete)]
    public async Task<IActionResult> Delete(Guid id)
    {
        return Ok(await landmarkObjectDataService.Delete(id));
    }

    /// <summary>
    /// Has no HasAnyRight attribute, so any caller who passes the class-level checks can query it.
    /// excludeId comes from the query string and is null when absent.
    /// </summary>
    [HttpGet("name-exists/{name}")]
    public async Task<IActionResult> NameExists(string name, Guid? excludeId)
    {
        return Ok(await landmarkObjectDataService.DoesNameExist(name, excludeId));
    }

    /// <summary>
    /// Binds repeated query keys into the list. For example, ?typeIds=X&amp;typeIds=Y gives a list
    /// of two Guids, and no keys gives an empty list.
    /// </summary>
    [HttpGet("types")]
    public async Task<IActionResult> GetAllLandmarkObjectsWithType([FromQuery] List<Guid> typeIds)
    {
        return Ok(await landmarkObjectDataService.GetAllLandmarkObjectsWithType(typeIds));
    }

    /// <summary>
    /// Hands the whole body list to the service in one call, with no per-item handling here.
    /// </summary>
    [HttpPut("types")]
    public async Task<IActionResult> ReassignTypes([FromBody] List<ReassignLandmarkObjectTypesContract> contracts)
    {
        return Ok(await landmarkObjectDataService.ReassignTypes(contracts));
    }

    /// <summary>
    /// The object id is read from the path and the optional exclusion id from the query string.
    /// Both go to the service unchanged.
    /// </summary>
    [HttpGet("object-id-exists/{objectId}")]
    public async Task<IActionResult> ObjectIdExists(
        [FromRoute] string objectId,
        [FromQuery] Guid? excludeId
    )
    {
        return Ok(await landmarkObjectDataService.DoesObjectIdExists(objectId, excludeId));
    }

    [HttpGet("form")]
    [HasAnyRight(PermissionRightsEnum.LandmarkObjectBasicData_Read)]
    public async Task<IActionResult> GetForm()
    {
        return Ok(await landmarkObjectDataService.GetForm());
    }

    [HttpGet("form/{id}")]
    [HasAnyRight(PermissionRightsEnum.LandmarkObjectBasicData_Read)]
    public async Task<IActionResult> GetEditForm(Guid id)
    {
        return Ok(await landmarkObjectDataService.GetEditForm(id));
    }

    /// <summary>
    /// Contact actions need both the ObjectManagementContacts license feature and the matching
    /// contacts right.
    /// </summary>
    [HttpGet("{landmarkObjectId}/contacts")]
    [HasLicenseFeature("ObjectManagementContacts")]
    [HasAnyRight(PermissionRightsEnum.LandmarkObjectContacts_Read)]
    public async Task<IActionResult> GetLandmarkObjectContactsForm(Guid landmarkObjectId)
    {
        return Ok(await landmarkObjectContactService.GetLandmarkObjectContactsForm(landmarkObjectId));
    }

    [HttpPost("{landmarkObjectId}/contacts")]
    [HasLicenseFeature("ObjectManagementContacts")]
    [HasAnyRight(PermissionRightsEnum.LandmarkObjectContacts_Write)]
    public async Task<IActionResult> AddLandmarkObjectContact(Guid landmarkObjectId,
        [FromBody] LandmarkObjectContactFormContract landmarkObjectContactContract)
    {
        // Ties the new contact to the object named in the route, whatever LandmarkObjectId the
        // body sent.
        landmarkObjectContactContract.LandmarkObjectId = landmarkObjectId;
        return Ok(await landmarkObjectContactService.Add(landmarkObjectContactContract));
    }

    [HttpPut("{landmarkObjectId}/contacts/{id}")]
    [HasLicenseFeature("ObjectManagementContacts")]
    [HasAnyRight(PermissionRightsEnum.LandmarkObjectContacts_Write)]
    public async Task<IActionResult> UpdateLandmarkObjectContact(Guid landmarkObjectId, Guid id,
        [FromBody] LandmarkObjectContactFormContract landmarkObjectContactContract)
    {
        // Both route values replace the body's Id and LandmarkObjectId, so the URL decides which
        // contact and object are edited.
        landmarkObjectContactContract.Id = id;
        landmarkObjectContactContract.LandmarkObjectId = landmarkObjectId;
        return Ok(await landmarkObjectContactService.Edit(landmarkObjectContactContract));
    }

    /// <summary>
    /// Only the contact id is bound, and the service deletes by that id alone. The landmarkObjectId
    /// path segment is not read.
    /// </summary>
    [HttpDelete("{landmarkObjectId}/contacts/{id}")]
    [HasLicenseFeature("ObjectManagementContacts")]
    [HasAnyRight(PermissionRightsEnum.LandmarkObjectContacts_Delete)]
    public async Task<IActionResult> DeleteLandmarkObjectContact(Guid id)
    {
        return Ok(await landmarkObjectContactService.DeleteLandmarkObjectContact(id));
    }

    /// <summary>
    /// Binds a multipart form. The VirusScan attribute runs on the request before the service
    /// uploads the file and publishes its event.
    /// </summary>
    [HttpPost("upload-image")]
    [VirusScan()]
    public async Task<ActionResult<SuccessfulFileOperationResultContract>> UploadImage([FromForm] UploadFileContract contract)
    {
        var result = await landmarkObjectImageFileService.UploadFileAndPublishEvent(contract);
        return Ok(result);
    }

    /// <summary>
    /// FileLocationContract has no source attribute and the class lacks [ApiController], so model
    /// binding fills it from route, query or form values.
    /// </summary>
    [HttpGet("download-image")]
    public async Task<ActionResult> DownloadImage(FileLocationContract contract)
    {
        var data = await landmarkObjectImageFileService.DownloadFile(contract);
        // Passing a name makes the response a download with that file name. The result is not
        // null-checked here, unlike the thumbnail actions.
        return File(data.Content, data.MimeType, data.Name);
    }

    [HttpGet("download-image-from-archive")]
    public async Task<ActionResult> DownloadImageFromArchive(FileLocationContract contract)
    {
        var data = await documentArchiveFileService.DownloadFile(contract);
        return File(data.Content, data.MimeType, data.Name);
    }

    [HttpGet("download-image-thumbnail")]
    public async Task<ActionResult> DownloadImageThumbnail(FileLocationContract contract)
    {
        var data = await landmarkObjectImageFileService.DownloadFileThumbnail(contract);
        // A null result from the service means no thumbnail exists, and it becomes a 404 instead
        // of a failed File call.
        if (data == null)
        {
            return NotFound();
        }
        return File(data.Content, data.MimeType, data.Name);
    }

    [HttpGet("download-image-thumbnail-from-archive")]
    public async Task<ActionResult> DownloadImageThumbnailFromArchive(FileLocationContract contract)
    {
        // Same null-to-404 handling as the non-archive thumbnail, but read through the document
        // archive service.
        var data = await documentArchiveFileService.DownloadFileThumbnail(contract);
        if (data == null)
        {
            return NotFound();
        }
        return File(data.Content, data.MimeType, data.Name);
    }

    [HttpGet("download-document-thumbnail")]
    public async Task<ActionResult> DownloadDocumentThumbnail(FileLocationContract contract)
    {
        // Document thumbnails come from the document service. A null result again maps to 404.
        var data = await landmarkObjectDocumentService.DownloadFileThumbnail(contract);
        if (data == null)
        {
            return NotFound();
        }
        return File(data.Content, data.MimeType, data.Name);
    }

    [HttpGet("rescue/{id}")]
    [HasLicenseFeature("ObjectManagementRescue")]
    [HasAnyRight(PermissionRightsEnum.LandmarkObjectRescue_Read)]
    public async Task<ActionResult<LandmarkObjectRescueAddEditContract>> GetRescue(Guid id)
    {
        // Passes the route id to the service unchanged, and whatever the service returns,
        // including null, is sent as 200 OK.
        var data = await landmarkObjectRescueService.Get(id);
        return Ok(data);
    }
    [HttpPost("rescue")]
    [HasLicenseFeature("ObjectManagementRescue")]
    [HasAnyRight(PermissionRightsEnum.LandmarkObjectRescue_Write)]
    public async Task<ActionResult<AddOperationResultContract>> AddRescue([FromBody] LandmarkObjectRescueAddEditContract contract)
    {
        // The contract body goes to the service as received. Both the license feature and the
        // write right are required.
        var data = await landmarkObjectRescueService.Add(contract);
        return Ok(data);
    }

    [HttpPut("rescue")]
    [HasLicenseFeature("ObjectManagementRescue")]
    [HasAnyRight(PermissionRightsEnum.LandmarkObjectRescue_Write)]
    public async Task<ActionResult<AddOperationResultContract>> EditRescue([FromBody] LandmarkObjectRescueAddEditContract contract)
    {
        // Has the same route as AddRescue but uses PUT. The body is expected to identify the
        // record, since no id is taken from the URL.
        var data = await landmarkObjectRescueService.Update(contract);
        return Ok(data);
    }

    [HttpGet("documents/{landmarkObjectId}")]
    [HasLicenseFeature("ObjectManagementDocuments")]
    [HasAnyRight(PermissionRightsEnum.LandmarkObjectDocuments_Read)]
    public async Task<ActionResult<GetLandmarkObjectDocumentContract>> GetDocuments(Guid landmarkObjectId)
    {
        // Looks documents up by the landmark object's id, not by a document id.
        var data = await landmarkObjectDocumentService.Get(landmarkObjectId);
        return Ok(data);
    }

    /// <summary>
    /// Binds from the form so a file can be uploaded with the metadata. VirusScan runs before the
    /// service adds the document.
    /// </summary>
    [HttpPost("documents")]
    [HasLicenseFeature("ObjectManagementDocuments")]
    [HasAnyRight(PermissionRightsEnum.LandmarkObjectDocuments_Write)]
    [VirusScan()]
    public async Task<ActionResult<AddOperationResultContract>> AddDocument([FromForm] LandmarkObjectDocumentAddContract contract)
    {
        var data = await landmarkObjectDocumentService.Add(contract);
        return Ok(data);
    }

    [HttpPut("documents")]
    [HasLicenseFeature("ObjectManagementDocuments")]
    [HasAnyRight(PermissionRightsEnum.LandmarkObjectDocuments_Write)]
    public async Task<ActionResult<AddOperationResultContract>> EditDocument([FromBody] LandmarkObjectDocumentEditContract contract)
    {
        // Edits take JSON, not a form, so no file content or virus scan is involved.
        var data = await landmarkObjectDocumentService.Edit(contract);
        return Ok(data);
    }

    [HttpGet("documents/download/{fileId}")]
    [HasLicenseFeature("ObjectManagementDocuments")]
    public async Task<ActionResult> DownloadImage(Guid fileId)
    {
        var data = await landmarkObjectDocumentService.DownloadFile(new FileLocationContract
        {
            FileId = fileId
        });
        return File(data.Content, data.MimeType, data.Name);
    }

    [HttpDelete("{landmarkObjectId}/document/{id}")]
    [HasLicenseFeature("ObjectManagementDocuments")]
    [HasAnyRight(PermissionRightsEnum.LandmarkObjectDocuments_Delete)]
    public async Task<IActionResult> DeleteDocument(Guid id)
    {
        return Ok(await landmarkObjectDocumentService.Delete(id));
    }

    [HttpGet("is-object-management-cul-entirely-used")]
    [ApplicationModule(ApplicationModuleEnum.ObjectManagement, false, false, ApplicationModuleAttributePriorityEnum.Anonymous)]
    public async Task<ActionResult> IsLicenseObjectManagementCulEntirelyUsed()
    {
        return Ok(await licenseCulVerificationService.IsLicenseObjectManagementCulEntirelyUsed());
    }

    [HttpPost("history")]
    [HasLicenseFeature("ObjectManagementHistory")]
    public async Task<IActionResult> GetHistory([FromBody] LandmarkObjectHistorySearchContract searchContract){
        return Ok(await landmarkObjectHistoryService.GetHistory(searchContract));
    }

    [HttpGet("history/filters")]
    [HasLicenseFeature("ObjectManagementHistory")]
    public async Task<IActionResult> GetHistoryFilters(){
        return Ok(await landmarkObjectHistoryService.GetHistoryFilters());
    }

    /// <summary>
    /// The equipment actions are gated by the ObjectManagementHistory license feature and have no
    /// right attributes.
    /// </summary>
    [HttpGet("{landmarkObjectId}/equipment/list")]
    [HasLicenseFeature("ObjectManagementHistory")]
    public async Task<IActionResult> GetLandmarkEquipmentList([FromRoute] Guid landmarkObjectId)
    {
        return Ok(await landmarkObjectEquipmentService.GetList(landmarkObjectId));
    }

    [HttpGet("{landmarkObjectId}/equipment/{landmarkObjectEquipmentId}")]
    [HasLicenseFeature("ObjectManagementHistory")]
    public async Task<IActionResult> GetLandmarkEquipmentById([FromRoute] Guid landmarkObjectEquipmentId)
    {
        return Ok(await landmarkObjectEquipmentService.GetById(landmarkObjectEquipmentId));
    }

    [HttpPost("{landmarkObjectId}/equipment")]
    [HasLicenseFeature("ObjectManagementHistory")]
    public async Task<IActionResult> PostLandmarkEquipment([FromBody] AddEditLandmarkObjectEquipmentContract contract)
    {
        return Ok(await landmarkObjectEquipmentService.Add(contract));
    }

    [HttpPut("{landmarkObjectId}/equipment/{landmarkObjectEquipmentId}/supply")]
    [HasLicenseFeature("ObjectManagementHistory")]
    public async Task<IActionResult> PutLandmarkEquipmentSupply([FromBody] AddLandmarkObjectEquipmentHistoryContract contract)
    {
        return Ok(await landmarkObjectEquipmentService.EditSupply(contract));
    }

    [HttpDelete("{landmarkObjectId}/equipment/{landmarkObjectEquipmentId}")]
    [HasLicenseFeature("ObjectManagementHistory")]
    public async Task<IActionResult> DeleteLandmarkEquipment([FromRoute] Guid landmarkObjectEquipmentId)
    {
        return Ok(await landmarkObjectEquipmentService.Delete(landmarkObjectEquipmentId));
    }
}
