/*
 * Exposes endpoints to read and update the sharing settings of document-archive items, either a
 * single file or directory addressed by id or several items at once through the "Multi" routes.
 * Each action forwards directly to the share service. Apart from authentication and the
 * "Attachments" license feature, no per-action right attribute is applied here. The class does not
 * derive from Controller and returns service results directly.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.DocumentArchive;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Contracts.DocumentArchive;

namespace MiviZo.Controllers.DocumentArchive;

[Authorize]
[Produces("application/json")]
[Route("api/document-archive/share")]
[HasLicenseFeature("Attachments")]
public class DocumentArchiveShareController
{
    private readonly IDocumentArchiveShareService documentArchiveShareService;

    public DocumentArchiveShareController(IDocumentArchiveShareService shareService) => documentArchiveShareService = shareService;

    [HttpGet]
    public async Task<DocumentArchiveShareFormContract> GetShareForm([FromQuery] bool isDirectory, [FromQuery] Guid objectId)
    {
        // The argument order differs from the query parameters: the service takes the object id
        // first, then the directory flag.
        return await documentArchiveShareService.GetShareForm(objectId, isDirectory);
    }

    [HttpGet("Multi")]
    public async Task<DocumentArchiveShareFormContract> GetShareForm()
    {
        return await documentArchiveShareService.GetShareForm();
    }

    [HttpPut("{objectId:Guid}")]
    public async Task<ActionResult<OperationResultContract>> Edit(Guid objectId, [FromBody] DocumentArchiveShareFormInputContract editContract)
    {
        var result = await documentArchiveShareService.Update(editContract, string.Empty);
        // The contract converts implicitly to ActionResult<T>, producing a 200 response with it as
        // the body.
        return result;
    }

    [HttpPut("Multi")]
    public async Task<ActionResult<OperationResultContract>> Edit([FromBody] DocumentArchiveShareFormInputContract editContract)
    {
        var result = await documentArchiveShareService.Update(editContract, string.Empty);
        return result;
    }

    [HttpPut("change-department")]
    public async Task<ActionResult<OperationResultContract>> ChangeMainDepartment([FromBody] DocumentArchiveChangeDepartmentContract changeContract)
    {
        var result = await documentArchiveShareService.ChangeMainDepartment(changeContract, false);
        return result;
    }
}
