/*
 * Makes every previewed report pass through the object data source injector before it is shown. No
 * session parameters are supplied here.
 */
namespace Services.Reports.Internal;

using DomainServices.Interfaces.Reports.Internal;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.ReportDesigner.Services;

public class CustomPreviewReportCustomizationService : PreviewReportCustomizationService
{
    private readonly IObjectDataSourceInjector objectDataSourceInjector;

    public CustomPreviewReportCustomizationService(
        IObjectDataSourceInjector objectDataSourceInjector)
    {
        this.objectDataSourceInjector = objectDataSourceInjector;
    }

    public override void CustomizeReport(XtraReport report)
    {
        // A null parameter set is passed here. CustomReportProvider instead hands the session
        // report parameters to the same injector.
        objectDataSourceInjector.Process(report, null);
    }
}
