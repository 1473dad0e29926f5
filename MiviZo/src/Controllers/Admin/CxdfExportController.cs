/*
 * Exposes the CXDF export over HTTP. A client first fetches the selectable export tree, then posts
 * the chosen items and gets the export back as a file download. The export service does all the
 * work; the controller adds routing, authentication and the ImportExport license gate.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MiviZo.Attributes.Authorization;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.CxdfExport;
using DomainServices.Interfaces.Administration.CxdfExport;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin
{
    [ApiController]
    [Authorize]
    [HasLicenseFeature("ImportExport")]
    [Route("api/admin/cxdf-export")]
    public class CxdfExportController : ControllerBase
    {
        private readonly ICxdfExportService cxdfExportService;

        public CxdfExportController(ICxdfExportService cxdfExportService)
        {
            this.cxdfExportService = cxdfExportService;
        }

        [HttpGet("export-tree")]
        public async Task<IActionResult> GetExportTree()
        {
            var result = await cxdfExportService.GetExportTree();
            return Ok(result);
        }

        [HttpPost]
        public async Task<IActionResult> Export([FromBody] List<CxdfExportSelectedTreeItemContract> selectedImportSections)
        {
            var result = await cxdfExportService.Export(selectedImportSections);
            // The service result is returned with a zip content type and a fixed download name,
            // whatever the selection contains.
            return File(result, "application/x-zip-compressed", "CommandXWeb.cxdf");
        }

        /// <summary>
        /// Uses the same export call and file response as the plain POST, but sits under the
        /// mission route and also requires the Mission_Export right.
        /// </summary>
        [HasAnyRight(PermissionRightsEnum.Mission_Export)]
        [HttpPost("mission")]
        public async Task<IActionResult> ExportMission([FromBody] List<CxdfExportSelectedTreeItemContract> selectedImportSections)
        {
            var result = await cxdfExportService.Export(selectedImportSections);
            return File(result, "application/x-zip-compressed", "CommandXWeb.cxdf");
        }
    }
}
