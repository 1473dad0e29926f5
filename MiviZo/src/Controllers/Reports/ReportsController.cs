/*
 * Serves read-only report lookups under api/reports, keyed by the main report name taken from the
 * query string. Both actions call the reports service synchronously and return its result as 200
 * OK.
 */
using DomainServices.Interfaces.Administration.Reports;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Interfaces.Administration.Reports;

namespace MiviZo.Controllers.Reports
{
    [Route("api/reports")]
    [ApiController]
    public class ReportsController : ControllerBase
    {
        private readonly IReportsService reportService;

        public ReportsController(IReportsService dbReportService)
        {
            reportService = dbReportService;
        }

        /// <summary>
        /// Returns the default entry for the given main report.
        /// </summary>
        [HttpGet("get-default")]
        public IActionResult GetDefaultForMain([FromQuery] string mainreport)
        {
            return Ok(reportService.GetDefaultForMain(mainreport));
        }

        /// <summary>
        /// Returns every entry for the same main report, through the service's GetAllFormMain.
        /// </summary>
        [HttpGet("for-main")]
        public IActionResult GetAllForMain([FromQuery] string mainreport)
        {
            return Ok(reportService.GetAllFormMain(mainreport));
        }
    }
}
