using System.Data;
using AspNetCore.Reporting;
using Common.Extensions;
using DomainServices.Interfaces.Reports.Internal;

namespace DomainServices.Services.Reports.Internal;

public class ReportViewerProvider : IReportViewerProvider
{
    public async Task<byte[]> ExecuteReport<TInput>(IMicrosoftReportDefinition<TInput> report)
    {
        var localReport = new LocalReport(report.TemplatePath);

        // Recupera tutte le proprietà dell'oggetto di input
        var properties = report.GetInputData()!.GetType().GetProperties();

        // Each property becomes a data source named after the property, so the template's dataset
        // names must match these property names.
        foreach (var property in properties)
        {
            // GetInputData is called again for each property; a property whose value is not an
            // IList (such as the TrainingType text of every report input) is no data set: skipped.
            var list = property.GetValue(report.GetInputData()) as System.Collections.IList;
            if (list == null)
                continue;

            // Converte la lista in DataTable
            var dataTable = list.ToDatatable(property.Name);

            // Aggiunge il DataTable al report con un nome dinamico basato sulla proprietà
            localReport.AddDataSource(property.Name, dataTable);
        }

        var parameters = report.GetParameters();

        // The PDF render runs on a thread-pool thread, starting at page 1.
        return await Task.Run(() => localReport
            .Execute(RenderType.Pdf, 1, parameters, "")
            .MainStream);
    }

}
