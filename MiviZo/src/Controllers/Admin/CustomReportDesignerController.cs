/*
 * Serves the DevExpress report designer to authenticated callers, running both the designer model
 * request and the inherited Invoke entry point inside DeserializationSettings.InvokeTrusted.
 */
using Microsoft.AspNetCore.Mvc;
using DevExpress.AspNetCore.Reporting.WebDocumentViewer.Native.Services;
using DevExpress.XtraReports.Web.ReportDesigner;
using DevExpress.AspNetCore.Reporting.ReportDesigner.Native.Services;
using DevExpress.AspNetCore.Reporting.ReportDesigner;
using MiviZo.Attributes.Authorization;
using Microsoft.AspNetCore.Authorization;
using DevExpress.Utils;

namespace MiviZo.Controllers.Admin;

[Authorize]
public class CustomReportDesignerController : ReportDesignerController
{
    public CustomReportDesignerController(IReportDesignerMvcControllerService controllerService) : base(controllerService)
    {
    }

    [HttpPost("[action]")]
    public IActionResult GetDesignerModel([FromForm] string reportUrl, [FromServices] IReportDesignerClientSideModelGenerator modelGenerator)
    {
        ReportDesignerModel model = null;
        IActionResult result = null;
        // The model and result are set inside the delegate and read after it, so the returned
        // value depends on the delegate having run by then.
        DeserializationSettings.InvokeTrusted(() =>
        {
            model = modelGenerator.GetModel(reportUrl, null);
            result = DesignerModel(model, null);
        });
        return result;
    }


    /// <inheritdoc />
    public override Task<IActionResult> Invoke()
    {
        Task<IActionResult> result = null;
        DeserializationSettings.InvokeTrusted(() =>
        {
            // Only the call that creates the base Task runs inside the delegate; the Task is
            // handed back unawaited.
            result = base.Invoke();
        });
        return result;
    }
}
