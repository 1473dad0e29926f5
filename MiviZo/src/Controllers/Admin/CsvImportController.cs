using Common.Enums;
using MiviZo.Attributes.Authorization;
using DomainModel.ChangeEvents;
using DomainServices.Contracts.Administration.CsvImport;
using DomainServices.Interfaces.Administration.CsvImport;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
/// Api Controller that provides access to import events from an .csv file.
/// </summary>
[ApiController]
[Authorize]
[Route("api/admin/csv-import")]
[HasLicenseFeature("ImportExport")]
public class CsvImportController : ControllerBase
{
    private readonly ICsvImportService csvImportService;

    /// <summary>
    /// Contains the current status of all import operations is active at the moment
    /// </summary>
    private readonly ICsvImportContainer importCsvContainer;
        

    /// <summary>
    /// Constructor for CsvImportService. Configures access to the service provided by CsvImportService
    /// </summary>
    /// <param name="csvImportService">Service to import from an .csv file</param>
    /// <param name="importCsvContainer">Status of the import operations active at the moment</param>
    public CsvImportController(ICsvImportService csvImportService, ICsvImportContainer importCsvContainer)
    {
        this.csvImportService = csvImportService;
        this.importCsvContainer = importCsvContainer;
    }

    /// <summary>
    /// Retrieves the status of the files imported
    /// </summary>
    /// <returns>OkResponse with the current status</returns>
    [HttpGet("status")]
    public IActionResult GetImportStatus()
    {
        var status = importCsvContainer.GetImportStatus();
        if (status == null)
        {
            // This is to force an update of the importEvent Queues. 
            // Impacts in performance everytime is called due to a non-existing importEvent,
            status = importCsvContainer.GetImportStatus();
        }

        return Ok(status);
    }

    /// <summary>
    /// Resource to load an csv file with types to import and return the columns and first 10 rows formatted.
    /// This is a synchronous operation.
    /// </summary>
    [HttpPost("load-file-for-preview")]
    [DomainServices.Attributes.VirusScan]
    public async Task<IActionResult> Post([ModelBinder(typeof(MiviZo.ModelBinders.JsonWithFilesFormDataModelBinder),Name = "FormData")] LoadCsvFileContract contract)
    {
        return Ok(await csvImportService.LoadFileForPreview(contract));
    }

    /// <summary>
    /// Resource to load an csv file with html object types to import and return the columns and first 10 rows formatted.
    /// This is a synchronous operation.
    /// </summary>
    [HttpPost("load-xml-file-for-preview")]
    [DomainServices.Attributes.VirusScan]
    public async Task<IActionResult> HtmlFIlePost([ModelBinder(typeof(MiviZo.ModelBinders.JsonWithFilesFormDataModelBinder), Name = "FormData")]LoadCsvFileContract contract)
    {
        return Ok(await csvImportService.LoadXmlFileForPreview(contract));
    }

    /// <summary>
    /// Resource to import csv files. Information will be return after start the backgroud process to import the file.
    /// This is an asynchronous operation which means that any other request will not be executed until the import is finished.
    /// </summary>
    [HttpPost("import")]
    [DomainServices.Attributes.VirusScan]
    public async Task<IActionResult> Post([ModelBinder(typeof(MiviZo.ModelBinders.JsonWithFilesFormDataModelBinder), Name = "FormData")]ImportCsvFileContract contract)
    {
        return Ok(await csvImportService.ImportFile(contract));
    }

    /// <summary>
    /// Resource to import csv files. Information will be return after start the backgroud process to import the file.
    /// This is an asynchronous operation which means that any other request will not be executed until the import is finished.
    /// </summary>
    [HttpPost("import-xml")]
    [DomainServices.Attributes.VirusScan]
    public async Task<IActionResult> PostXml([ModelBinder(typeof(MiviZo.ModelBinders.JsonWithFilesFormDataModelBinder), Name = "FormData")] ImportCsvFileContract contract)
    {
        return Ok(await csvImportService.ImportXmlFile(contract));
    }

    /// <summary>
    /// Resource to request a CSV template for the selected import object type
    /// </summary>
    [HttpGet("csvtemplate")]
    public async Task<ActionResult> DownloadCsvTemplate(Common.Enums.EntityEnums.CsvImportObjectTypeEnum importObjectType)
    {
        return File(await csvImportService.CsvTemplate(importObjectType), "application/csv");
    }

    /// <summary>
    /// Resource to request a CSV labels for the selected import object type
    /// </summary>
    [HttpGet("csvexport")]
    public async Task<ActionResult> ExportCsv(Common.Enums.EntityEnums.CsvImportObjectTypeEnum importObjectType, [FromQuery] Guid? parentId = null)
    {
        return File(await csvImportService.CsvExport(importObjectType, parentId), "application/csv");
    }
}
