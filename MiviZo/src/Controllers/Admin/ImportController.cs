/*
 * Accepts uploaded import files and reports import progress. Both upload actions bind a
 * JSON-plus-files form and route by file extension: a matching attachment is copied into a CXDF
 * contract and loaded by the CXDF file loader, and anything else goes to the CMDX loader. The
 * loaded data is handed to the matching import container, and the same two containers answer the
 * status request, CXDF first.
 */
using MiviZo.Attributes.Authorization;
using MiviZo.ModelBinders;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using DomainServices.Attributes;
using DomainServices.Contracts.Administration.CmdxImport;
using DomainServices.Contracts.Administration.CxdfImport;
using DomainServices.Dto;
using DomainServices.Dto.Administration.Cmdx;
using DomainServices.Interfaces.Administration.CmdxImport;
using DomainServices.Interfaces.Administration.CxdfImport;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

[ApiController]
[Authorize]
[Route("api/admin/import")]
public class ImportController : ControllerBase
{
    private readonly ICmdxImportService cmdxImportService;
    private readonly ICxdfImportService cxdfImportService;
    private readonly IImportCxdfContainer importCxdfContainer;
    private readonly ICxdfImportFileLoaderService cxdfImportFileLoaderService;
    private readonly ICmdxImportFileLoaderService cmdxImportFileLoaderService;
    private readonly IImportCmdxContainer importCmdxContainer;

    public ImportController(ICmdxImportService cmdxImportService, ICxdfImportService cxdfImportService,
        IImportCxdfContainer importCxdfContainer, ICxdfImportFileLoaderService cxdfImportFileLoaderService,
        ICmdxImportFileLoaderService cmdxImportFileLoaderService, IImportCmdxContainer importCmdxContainer)
    {
        this.cmdxImportService = cmdxImportService;
        this.cxdfImportService = cxdfImportService;
        this.importCxdfContainer = importCxdfContainer;
        this.cxdfImportFileLoaderService = cxdfImportFileLoaderService;
        this.cmdxImportFileLoaderService = cmdxImportFileLoaderService;
        this.importCmdxContainer = importCmdxContainer;
    }

    [HttpGet("status")]
    public IActionResult GetImportStatus()
    {
        // The CXDF container's status wins; the CMDX container is asked only when CXDF reports
        // null, and if both are null the response body is null.
        ImportStatusChangedEvent? importStatus = importCxdfContainer.GetImportStatus();
        importStatus ??= importCmdxContainer.GetImportStatus();
        return Ok(importStatus);
    }

    [HasAnyRight(PermissionRightsEnum.Site_Write)]
    [HttpPost("cmdx")]
    [VirusScan]
    public async Task<IActionResult> CmdxImport([ModelBinder(typeof(JsonWithFilesFormDataModelBinder), Name = "FormData")]
        ImportCmdxFileContract contract)
    {
        // The file name is upper-cased before the suffix test, so the match ignores case when the
        // extension constant is upper-case; a request without an attachment skips this branch.
        if (contract.UploadedAttachment != null && contract.UploadedAttachment.FileName.ToUpper().EndsWith(Consts.Import.CXDFExtension))
        {
            var contractCxdf = new ImportCxdfFileContract
            {
                DocumentArchiveFileId = contract.DocumentArchiveFileId,
                OverwriteExistingItems = contract.OverwriteExistingItems,
                UploadedAttachment = contract.UploadedAttachment
            };

            CxdfDto data = await this.cxdfImportFileLoaderService.LoadData(contractCxdf, false);
            // OverwriteExistingItems maps to ReactionIfErrorEnum.Overwrite when true and to Skip
            // when false, and the container's return value becomes the response body.
            return Ok(importCxdfContainer.SetDataToImport(data, contract.OverwriteExistingItems
                ? ReactionIfErrorEnum.Overwrite
                : ReactionIfErrorEnum.Skip));
        }

        // Any upload not caught above, including one with no attachment, goes to the CMDX loader
        // with the original contract.
        CmdxDto data2 = await this.cmdxImportFileLoaderService.LoadData(contract);
        return Ok(importCmdxContainer.SetDataToImport(data2, contract.OverwriteExistingItems
            ? ReactionIfErrorEnum.Overwrite
            : ReactionIfErrorEnum.Skip));
    }

    [HasAnyRight(PermissionRightsEnum.Site_Write)]
    [HttpPost("cxdfm")]
    [VirusScan]
    public async Task<IActionResult> CxdfmImport([ModelBinder(typeof(JsonWithFilesFormDataModelBinder), Name = "FormData")]
        ImportCmdxFileContract contract)
    {
        // Same routing as CmdxImport, but the name is tested against the CXDFM extension and the
        // loader gets true as its second argument where CmdxImport passes false.
        if (contract.UploadedAttachment != null && contract.UploadedAttachment.FileName.ToUpper().EndsWith(Consts.Import.CXDFMExtension))
        {
            var contractCxdf = new ImportCxdfFileContract
            {
                DocumentArchiveFileId = contract.DocumentArchiveFileId,
                OverwriteExistingItems = contract.OverwriteExistingItems,
                UploadedAttachment = contract.UploadedAttachment
            };

            CxdfDto data = await this.cxdfImportFileLoaderService.LoadData(contractCxdf, true);
            return Ok(importCxdfContainer.SetDataToImport(data, contract.OverwriteExistingItems
                ? ReactionIfErrorEnum.Overwrite
                : ReactionIfErrorEnum.Skip));
        }

        // A file without the CXDFM extension is still accepted on this route and imported as CMDX.
        CmdxDto data2 = await this.cmdxImportFileLoaderService.LoadData(contract);
        return Ok(importCmdxContainer.SetDataToImport(data2, contract.OverwriteExistingItems
            ? ReactionIfErrorEnum.Overwrite
            : ReactionIfErrorEnum.Skip));
    }
}
