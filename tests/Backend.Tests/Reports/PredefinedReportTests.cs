using System.Text;
using Backend.Tests.DomainModel;
using Common.Enums.EntityEnums;
using Common.Logging;
using Common.Security;
using DevExpress.XtraReports.Web.Extensions;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using DomainModel;
using DomainModel.Common;
using DomainModel.Interfaces;
using DomainModel.Security;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Administration.Reports;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Reports.Internal;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Victims;
using DomainServices.Repositories;
using DomainServices.Security.Sessions;
using DomainServices.Services.Reports;
using DomainServices.Services.Victims;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Administration.Reports;
using Interfaces.Synchronization.Administration;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.EntityFrameworkCore;
using Moq;
using ReportEntity = DomainModel.Entitites.Report;
using Services.Reports.Internal;
using Services.Reports.Internal.Subservices;
using VictimEntity = DomainModel.Entitites.Victim;
using MissionEntity = DomainModel.Entitites.Mission;


namespace Backend.Tests.Reports;

/// <summary>
/// One empty PostgreSQL database with the data model's tables and one site's mission with two
/// victims; the report services read them through the site's data context.
/// </summary>
public sealed class ReportDatabaseFixture : IDisposable
{
    private readonly PostgresTestDatabase database = new();

    public Guid SiteId { get; } = Guid.NewGuid();
    public Guid MissionId { get; } = Guid.NewGuid();

    public ReportDatabaseFixture()
    {
        using var context = new DataEntitiesContext(database.CreateConfigurationService());
        context.Database.EnsureCreated();
        // The rows' other references (users, sites) stay unset: foreign keys are not checked while seeding.
        context.Database.OpenConnection();
        context.Database.ExecuteSqlRaw("SET session_replication_role = replica");
        context.Add(new MissionEntity { Id = MissionId, SiteId = SiteId, Description = "Flood Elbtal" });
        context.Add(new VictimEntity { Id = Guid.NewGuid(), SiteId = SiteId, MissionId = MissionId, Number = 7, FirstName = "Anna", LastName = "Kovalska", TriageEnum = VictimTriageEnum.First });
        context.Add(new VictimEntity { Id = Guid.NewGuid(), SiteId = SiteId, MissionId = MissionId, Number = 8, FirstName = "Gone", LastName = "Deleted", DeleteDate = DateTime.UtcNow });
        context.Add(new ReportEntity { Id = Guid.NewGuid(), SiteId = SiteId, Name = StoredReportName, MainReport = "Report_MainReport_Victim", IsVisible = true, LayoutData = StoredLayout });
        context.SaveChanges();
    }

    public const string StoredReportName = "Victims by sector";

    /// <summary>A layout saved by the report designer: the victim list with its organization set.</summary>
    public static string StoredLayout { get; } = SaveLayout(new global::Services.Reports.Predefined.Victim(), "Organization", "Stored organization");

    private static string SaveLayout(DevExpress.XtraReports.UI.XtraReport report, string parameter, string value)
    {
        report.Parameters[parameter].Value = value;
        using var stream = new MemoryStream();
        report.SaveLayoutToXml(stream);
        return Encoding.UTF8.GetString(stream.ToArray());
    }

    /// <summary>
    /// The report chain as the program registers it, over this database, for a signed-in system
    /// owner whose session asks for the report of <paramref name="reportParameters"/>.
    /// </summary>
    public ServiceProvider CreateServices(Dictionary<string, string> reportParameters, UserSessionContract session = null)
    {
        var services = new ServiceCollection();
        services.AddSingleton<IDbContextConfigurationService>(database.CreateConfigurationService());
        services.AddSingleton<ISecurityContextProvider>(new SecurityContextProvider(new HttpContextAccessor()));
        services.AddSingleton(Mock.Of<ILogger>());
        services.AddSingleton(Mock.Of<ILogHistoryProvider>());
        services.AddSingleton(Mock.Of<IExternalAccessManager>());
        services.AddScoped<IDataContextProvider<DataEntitiesContext>, DataEntitiesContextProvider>();
        services.AddScoped(typeof(IRepository<>), typeof(DataEntitiesRepository<>));
        services.AddSingleton(Mock.Of<IReportSynchronizationSubservice>());
        services.AddScoped<IReportsService, ReportsService>();
        services.AddScoped<ReportStorageWebExtension, DataBaseReportStorageWebExtension>();
        services.AddScoped<IWebDocumentViewerReportResolver, WebDocumentViewerReportResolver>();
        services.AddScoped<IObjectDataSourceInjector, ObjectDataSourceInjector>();
        services.AddScoped<global::Services.Reports.Predefined.Victim>();
        services.AddScoped<VictimReportDataSourceSubservice>();
        services.AddScoped<IVictimDestinationNameFormatterService, VictimDestinationNameFormatterService>();

        var localization = new Mock<ILocalizationProvider>();
        localization.Setup(l => l.GetUiCulture()).Returns("en-US");
        localization.Setup(l => l.GetLocalizedValue(It.IsAny<string>())).Returns((string key) => key);
        services.AddSingleton(localization.Object);
        var sessions = new Mock<IUserSessionManager>();
        sessions.Setup(s => s.GetCurrentUserSession()).ReturnsAsync(session ?? new UserSessionContract { UserId = Guid.NewGuid(), UserType = TypeOfUserEnum.SystemOwner, AllowedRoles = [] });
        services.AddSingleton(sessions.Object);
        var sessionSettings = new Mock<IGetCurrentUserSessionSettingsProvider>();
        sessionSettings.Setup(s => s.GetReportParameters()).Returns(reportParameters);
        services.AddSingleton(sessionSettings.Object);
        services.AddSingleton(Mock.Of<IReportSettingsService>());
        return services.BuildServiceProvider();
    }

    /// <summary>Opens the site's security context, as a signed-in request of the site has it.</summary>
    public IDisposable SignIn(IServiceProvider services) =>
        services.GetRequiredService<ISecurityContextProvider>().Impersonate(new ClaimsWithSiteIdContract { SiteId = SiteId, UserId = Guid.NewGuid(), UserName = "tester" });

    public void Dispose() => database.Dispose();
}

public class PredefinedReportTests(ReportDatabaseFixture fixture) : IClassFixture<ReportDatabaseFixture>
{
    [Fact]
    public void Victim_report_resolved_by_key_is_filled_from_its_subservice_and_exported_as_pdf()
    {
        using var services = fixture.CreateServices(new() { ["missionid"] = fixture.MissionId.ToString() });
        using var scope = services.CreateScope();
        using var signIn = fixture.SignIn(scope.ServiceProvider);

        var report = scope.ServiceProvider.GetRequiredService<IWebDocumentViewerReportResolver>().Resolve("Report_MainReport_Victim");
        using var pdf = new MemoryStream();
        report.ExportToPdf(pdf);

        Assert.IsType<global::Services.Reports.Predefined.Victim>(report);
        var text = Encoding.Latin1.GetString(pdf.ToArray());
        Assert.StartsWith("%PDF-", text);
        Assert.Contains("(7)", text);
        Assert.Contains("(Kovalska)", text);
        Assert.Contains("(Anna)", text);
        Assert.Contains("(VictimTriage_T1)", text);
        Assert.DoesNotContain("Deleted", text);
    }

    [Fact]
    public void Every_report_of_the_factory_is_created()
    {
        Assert.All(ReportsFactory.Reports, entry => Assert.IsType(entry.Value, Activator.CreateInstance(entry.Value)));
    }
}
