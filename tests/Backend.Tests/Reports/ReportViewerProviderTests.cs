using System.Text;
using Common;
using DomainServices.Dto.Reports;
using DomainServices.Services.Reports.Internal;
using DomainServices.Services.Reports.Internal.ReportsDefinitions;

namespace Backend.Tests.Reports;

/// <summary>
/// The RDLC path: the object card definition hands its input's lists to the local report as data
/// sets named after the properties, with its parameters, and the report is rendered to PDF.
/// </summary>
public class ReportViewerProviderTests
{
    private const string Template = """
        <?xml version="1.0" encoding="utf-8"?>
        <Report xmlns="http://schemas.microsoft.com/sqlserver/reporting/2016/01/reportdefinition">
          <DataSets>
            <DataSet Name="Items">
              <Fields>
                <Field Name="Name"><DataField>Name</DataField></Field>
                <Field Name="Address"><DataField>Address</DataField></Field>
              </Fields>
            </DataSet>
          </DataSets>
        </Report>
        """;

    [Fact]
    public async Task Object_card_is_rendered_from_its_rdlc_template_with_the_card_rows_and_parameters()
    {
        Directory.CreateDirectory(Path.Combine(PathHelper.ExecutionPath, "Reports"));
        File.WriteAllText(Path.Combine(PathHelper.ExecutionPath, "Reports", "LandmarkObjectCardReport.rdlc"), Template);
        var card = new LandmarkObjectCardReportDto { Items = [new LandmarkObjectCardDto { Name = "Town hall", Address = "Marktplatz 1" }] };
        var definition = new LandmarkObjectCardReportDefinition(card);
        definition.AddParameter("ObjectCardTitle", "Object card");

        var pdf = Encoding.Latin1.GetString(await new ReportViewerProvider().ExecuteReport(definition));

        Assert.StartsWith("%PDF-", pdf);
        Assert.Contains("(ObjectCardTitle: Object card)", pdf);
        Assert.Contains("Name: Town hall", pdf);
        Assert.Contains("Address: Marktplatz 1", pdf);
    }
}
