using System.Reflection;
using System.ServiceModel;
using System.Text;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.Extensions;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Reports.Internal;
using Microsoft.Extensions.DependencyInjection;
using Services.Reports.Internal;
using Services.Reports.Internal.Subservices;
using VictimReport = Services.Reports.Predefined.Victim;

namespace Backend.Tests.Reports;

/// <summary>
/// Rules of the report storage (layouts by URL: stored ones first, then the predefined ones) and
/// of the data source injection (sample data without parameters, the print right for live data).
/// </summary>
public class ReportStorageAndInjectorTests(ReportDatabaseFixture fixture) : IClassFixture<ReportDatabaseFixture>
{
    [Fact]
    public void Storage_serves_a_stored_layout_in_place_of_the_predefined_report()
    {
        using var services = fixture.CreateServices(null);
        using var scope = services.CreateScope();
        using var signIn = fixture.SignIn(scope.ServiceProvider);

        var layout = scope.ServiceProvider.GetRequiredService<ReportStorageWebExtension>().GetData(ReportDatabaseFixture.StoredReportName + "?DesignerMode");

        var report = XtraReport.FromStream(new MemoryStream(layout), true);
        Assert.IsType<VictimReport>(report);
        Assert.Equal("Stored organization", report.Parameters["Organization"].Value);
    }

    [Fact]
    public void Storage_refuses_a_name_that_is_neither_stored_nor_predefined()
    {
        using var services = fixture.CreateServices(null);
        using var scope = services.CreateScope();
        using var signIn = fixture.SignIn(scope.ServiceProvider);

        var fault = Assert.Throws<FaultException>(() => scope.ServiceProvider.GetRequiredService<ReportStorageWebExtension>().GetData("Report_MainReport_Unknown"));

        Assert.Contains("'Report_MainReport_Unknown' was not found in the database or in ReportsFactory", fault.Message);
    }

    [Fact]
    public void Storage_lists_every_predefined_key_and_each_stored_name_once()
    {
        using var services = fixture.CreateServices(null);
        using var scope = services.CreateScope();
        using var signIn = fixture.SignIn(scope.ServiceProvider);

        var urls = scope.ServiceProvider.GetRequiredService<ReportStorageWebExtension>().GetUrls();

        Assert.Equal(ReportsFactory.Reports.Keys.Append(ReportDatabaseFixture.StoredReportName).OrderBy(k => k), urls.Keys.OrderBy(k => k));
    }

    [Fact]
    public void Injector_fills_sample_data_when_the_session_gives_no_report_parameters()
    {
        using var services = fixture.CreateServices(null);
        using var scope = services.CreateScope();
        var report = new VictimReport();

        scope.ServiceProvider.GetRequiredService<IObjectDataSourceInjector>().Process(report, null);

        var subservice = Assert.IsType<VictimReportDataSourceSubservice>(((ObjectDataSource)report.DataSource).DataSource);
        Assert.Equal(20, subservice.Value.Victims.Count);
    }

    [Fact]
    public void Injector_refuses_live_data_to_a_user_without_the_print_right()
    {
        var user = new UserSessionContract { UserId = Guid.NewGuid(), UserType = TypeOfUserEnum.User, AllowedRoles = [] };
        using var services = fixture.CreateServices(null, user);
        using var scope = services.CreateScope();

        var error = Assert.Throws<TargetInvocationException>(() => scope.ServiceProvider.GetRequiredService<IObjectDataSourceInjector>()
            .Process(new VictimReport(), new() { ["missionid"] = fixture.MissionId.ToString() }));

        Assert.IsType<ForbiddenOperationException>(error.InnerException);
    }
}
