/*
 * Exposes HTTP endpoints for listing, creating, renaming, deleting and downloading
 * document-archive directories, each a thin pass-through to one of two injected services. Listing
 * and download go to the directory service, while create, rename and delete go to the share
 * service, so changes to mutating behaviour belong there. Every action needs an authenticated
 * user, the "Attachments" license feature and a per-action read, write or delete right. Service
 * results are wrapped in 200 OK without being inspected.
 */
using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Directories;
using DomainServices.Interfaces.DocumentArchive;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.DocumentArchive;

[Authorize]
[Route("api/document-archive/directory")]
[HasLicenseFeature("Attachments")]
public class DirectoryController : Controller
{
    /// <summary>
    /// Serves only the read-side actions here: both listings and the download.
    /// </summary>
    private readonly IDocumentArchiveDirectoryService documentArchiveDirectoryService;
    private readonly IDocumentArchiveShareService documentArchiveShareService;

    public DirectoryController(IDocumentArchiveShareService documentArchiveShareService, IDocumentArchiveDirectoryService documentArchiveDirectoryService)
    {
        this.documentArchiveShareService = documentArchiveShareService;
        this.documentArchiveDirectoryService = documentArchiveDirectoryService;
    }

    [HttpGet]
    [HasAnyRight(PermissionRightsEnum.DocumentArchive_Read)]
    public async Task<ActionResult<GetDirectoryResultContract>> List([FromQuery] DirectoryLocationContract contract)
    {
        // The contract is bound from the query string, so its properties arrive as query
        // parameters on this GET.
        var data = await documentArchiveDirectoryService.ListDirectory(contract);
        return Ok(data);
    }

    [HttpGet("mission")]
    [HasAnyRight(PermissionRightsEnum.DocumentArchive_Read)]
    public async Task<ActionResult<GetDirectoryResultContract>> ListMissionDirectory([FromQuery] MissionDirectoryContract contract)
    {
        var data = await documentArchiveDirectoryService.ListMissionDirectory(contract);
        return Ok(data);
    }

    [HttpPost]
    [HasAnyRight(PermissionRightsEnum.DocumentArchive_Write)]
    public async Task<ActionResult<DirectoryOperationResultContract>> CreateDirectory([FromBody] CreateDirectoryContract contract)
    {
        var data = await documentArchiveShareService.CreateDirectory(contract);
        return Ok(data);
    }

    [HttpPost("name")]
    [HasAnyRight(PermissionRightsEnum.DocumentArchive_Write)]
    public async Task<ActionResult<DirectoryOperationResultContract>> RenameDirectory([FromBody] RenameDirectoryContract contract)
    {
        var data = await documentArchiveShareService.RenameDirectory(contract);
        return Ok(data);
    }

    [HttpDelete]
    [HasAnyRight(PermissionRightsEnum.DocumentArchive_Delete)]
    public async Task<ActionResult<OperationResultContract>> DeleteDirectory(DirectoryLocationContract contract)
    {
        // The parameter has no binding attribute; on a Controller without [ApiController], the
        // complex type is bound from form, route and query values, not from the JSON body as in
        // DeleteDirectories.
        var data = await documentArchiveShareService.DeleteDirectory(contract);
        // Ok wraps whatever result the service returns, so a failure reported inside the contract
        // still arrives as HTTP 200.
        return Ok(data);
    }

    [HttpDelete("multiple")]
    [HasAnyRight(PermissionRightsEnum.DocumentArchive_Delete)]
    public async Task<ActionResult<OperationResultContract>> DeleteDirectories([FromBody] DeleteMultipleDirectoriesContract contract)
    {
        var data = await documentArchiveShareService.DeleteDirectories(contract);
        return Ok(data);
    }

    [HttpGet("content")]
    [HasAnyRight(PermissionRightsEnum.DocumentArchive_Read)]
    public async Task<ActionResult> DownloadDirectory(DirectoryLocationContract contract)
    {
        var data = await documentArchiveDirectoryService.DownloadDirectory(contract);
        // Giving File a download name sends the content as an attachment, with the service
        // supplying content, MIME type and file name.
        return File(data.Content, data.MimeType, data.Name);
    }
}
