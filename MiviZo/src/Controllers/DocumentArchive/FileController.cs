/*
 * Maps document-archive file operations onto HTTP endpoints under api/document-archive/file, all
 * behind authentication and the Attachments license feature. Uploads, renames, deletions and
 * access-level lookups go to the share service, while downloads, thumbnails, search and favourites
 * go to the file service. Each action awaits exactly one service call and returns its result,
 * either wrapped in Ok or streamed back as a file. The controller keeps no state of its own beyond
 * the two injected services.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Attributes;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Interfaces.DocumentArchive;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace MiviZo.Controllers.DocumentArchive;

[Authorize]
[Route("api/document-archive/file")]
[HasLicenseFeature("Attachments")]
public class FileController : Controller
{
	/// <summary>
	/// Receives the uploads, renames, deletions and access-level lookups.
	/// </summary>
	private readonly IDocumentArchiveShareService _documentArchiveShareService;
	/// <summary>
	/// Receives the downloads, thumbnail requests, searches and favourites calls.
	/// </summary>
	private readonly IDocumentArchiveFileService _documentArchiveFileService;
	public FileController (IDocumentArchiveShareService documentArchiveShareService, IDocumentArchiveFileService documentArchiveFileService)
	{
		this._documentArchiveShareService = documentArchiveShareService;
		this._documentArchiveFileService = documentArchiveFileService;
	}

	/// <summary>
	/// A single upload is read from multipart form data and needs the DocumentArchive_Write right.
	/// It also carries the VirusScan attribute, as the multi-file upload does.
	/// </summary>
	[HttpPost]
	[HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.DocumentArchive_Write)]
	[VirusScan]
	public async Task<ActionResult<SuccessfulFileOperationResultContract>> UploadFile([FromForm] UploadFileContract contract)
	{
		SuccessfulFileOperationResultContract result = await this._documentArchiveShareService.UploadFile(contract);
		return this.Ok(result);
	}

	/// <summary>
	/// Uses the same right and attributes as the single upload. The whole batch goes to the share
	/// service in one call, and that call's result contract is returned.
	/// </summary>
	[HttpPost("multiple")]
	[HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.DocumentArchive_Write)]
	[VirusScan]
	public async Task<ActionResult<SuccessfulFileOperationResultContract>> UploadFiles([FromForm] UploadMultipleFilesContract contract)
	{
		UploadMultipleFilesResultContract result = await this._documentArchiveShareService.UploadFiles(contract);
		return this.Ok(result);
	}

	[HttpPut("name")]
	[HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.DocumentArchive_Write)]
	public async Task<ActionResult<SuccessfulFileOperationResultContract>> RenameFile([FromBody] RenameFileContract contract)
	{
		SuccessfulFileOperationResultContract result = await this._documentArchiveShareService.RenameFile(contract);
		return this.Ok(result);
	}

	/// <summary>
	/// Deletion needs DocumentArchive_Delete rather than Write. The parameter has no binding-source
	/// attribute, so default model binding fills it from request values, unlike DeleteFiles, which
	/// reads the body.
	/// </summary>
	[HttpDelete]
	[HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.DocumentArchive_Delete)]
	public async Task<ActionResult<OperationResultContract>> DeleteFile(FileLocationContract contract)
	{
		OperationResultContract result = await this._documentArchiveShareService.DeleteFile(contract);
		return this.Ok(result);
	}

	/// <summary>
	/// Both Id and isDirectory come from the query string and are passed unchanged to the share
	/// service.
	/// </summary>
	[HttpGet("AccessLevel")]
	[HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.DocumentArchive_Read)]
	public async Task<ActionResult> GetAccessLevel([FromQuery] Guid Id, [FromQuery] bool isDirectory)
	{
		var data = await this._documentArchiveShareService.GetAccessLevel(Id, isDirectory);
		return this.Ok(data);
	}

	[HttpGet("content")]
	[HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.DocumentArchive_Read)]
	public async Task<ActionResult> DownloadFile(FileLocationContract contract)
	{
		var data = await _documentArchiveFileService.DownloadFile(contract);
		// Passing Name as the download name makes ASP.NET send the content as an attachment with
		// that file name and the service-supplied MIME type.
		return this.File(data.Content, data.MimeType, data.Name);
	}

	[HttpGet("thumbnail")]
	[HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.DocumentArchive_Read)]
	public async Task<ActionResult> DownloadThumbnail(FileLocationContract contract)
	{
		var data = await _documentArchiveFileService.DownloadFileThumbnail(contract);
		// When the service returns null, the action answers 404 instead of calling File.
		if (data == null)
		{
			return NotFound();
		}
		return this.File(data.Content, data.MimeType, data.Name);
	}

	/// <summary>
	/// Batch deletion reads its contract from the JSON body and needs the same Delete right as
	/// single deletion.
	/// </summary>
	[HttpDelete("multiple")]
	[HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.DocumentArchive_Delete)]
	public async Task<ActionResult<OperationResultContract>> DeleteFiles([FromBody] DeleteMultipleFilesContract contract)
	{
		OperationResultContract result = await this._documentArchiveShareService.DeleteFiles(contract);
		return this.Ok(result);
	}

	[HttpGet("search")]
	[HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.DocumentArchive_Read)]
	public async Task<ActionResult<GetFilesResultContract>> SearchFiles(SearchFileContract contract)
	{
		GetFilesResultContract result = await this._documentArchiveFileService.Search(contract);
		return this.Ok(result);
	}

	/// <summary>
	/// Adding and removing favourites need only DocumentArchive_Read, not Write.
	/// </summary>
	[HttpPost("favourite")]
	[HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.DocumentArchive_Read)]
	public async Task<ActionResult<OperationResultContract>> AddToFavourites(FileLocationContract contract)
	{
		OperationResultContract result = await this._documentArchiveFileService.AddFileToFavourites(contract);
		return this.Ok(result);
	}

	[HttpDelete("favourite")]
	[HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.DocumentArchive_Read)]
	public async Task<ActionResult<OperationResultContract>> RemoveFromFavourites(FileLocationContract contract)
	{
		OperationResultContract result = await this._documentArchiveFileService.RemoveFileFromFavourites(contract);
		return this.Ok(result);
	}

	/// <summary>
	/// The showForMap flag is taken from the query string and forwarded unchanged to the file
	/// service.
	/// </summary>
	[HttpGet("favourites")]
	[HasAnyRight(Common.Enums.EntityEnums.PermissionRightsEnum.DocumentArchive_Read)]
	public async Task<ActionResult<GetFilesResultContract>> GetFavourites([FromQuery] bool showForMap)
	{
		GetFilesResultContract result = await this._documentArchiveFileService.GetFavouriteFiles(showForMap);
		return this.Ok(result);
	}
}
