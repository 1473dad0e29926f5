/*
 * Builds the report that the web viewer shows for an id. The layout bytes come from the report
 * storage extension and are loaded into an XtraReport. The current session's report parameters are
 * then applied. When report settings data exists, address, branding, user, role and date values
 * are also set. Values the layout has no parameter for are added as hidden parameters, while
 * session parameters only fill parameters that already exist. Last, the object data source
 * injector processes the report together with the session parameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Services;
using DevExpress.XtraReports.Web.Extensions;
using DomainModel.Entitites;
using DomainServices.Interfaces.Administration.Reports;
using DomainServices.Interfaces.Security;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Security.Sessions;
using Newtonsoft.Json;
using Common;
using DomainServices.Interfaces.Localization;

namespace Services.Reports.Internal;

public class CustomReportProvider : IReportProvider
{
    private IRepository<User> userRepository;
    private IRepository<Role> roleRepository;
    private IUserSessionManager userSessionManager;
    private IGetCurrentUserSessionSettingsProvider getCurrentUserSessionSettingsProvider;
    private IReportSettingsService reportSettingsService;
    private ILocalizationProvider localizationProvider;

    /// <summary>
    /// Only the injector and the storage extension are rejected with ArgumentNullException when
    /// null. The other dependencies are stored as given.
    /// </summary>
    public CustomReportProvider(
        IRepository<User> userRepository,
        IRepository<Role> roleRepository,
        IUserSessionManager userSessionManager,
        IGetCurrentUserSessionSettingsProvider getCurrentUserSessionSettingsProvider,
        ReportStorageWebExtension reportStorageWebExtension,
        DomainServices.Interfaces.Reports.Internal.IObjectDataSourceInjector dataSourceInjector,
        IReportSettingsService reportSettingsService,
        ILocalizationProvider localizationProvider)
    {
        this.userRepository = userRepository;
        this.roleRepository = roleRepository;
        this.userSessionManager = userSessionManager;
        this.getCurrentUserSessionSettingsProvider = getCurrentUserSessionSettingsProvider;
        this.reportSettingsService = reportSettingsService;
        this.localizationProvider = localizationProvider;
        DataSourceInjector = dataSourceInjector ?? throw new System.ArgumentNullException(nameof(dataSourceInjector));
        ReportStorageWebExtension = reportStorageWebExtension ?? throw new System.ArgumentNullException(nameof(reportStorageWebExtension));
    }

    private DomainServices.Interfaces.Reports.Internal.IObjectDataSourceInjector DataSourceInjector { get; }
    private ReportStorageWebExtension ReportStorageWebExtension { get; }

    /// <summary>Returns a report.</summary>
    /// <param name="id">A string value containing the report ID.</param>
    /// <param name="context">Provides additional information to create a report.</param>
    /// <returns>A report.</returns>
    public XtraReport GetReport(string @id, ReportProviderContext context) =>
        this.GetData(@id);

    /// <summary>
    /// The id is passed unchanged to the storage extension's GetData. The provider context is not
    /// used, so the result depends only on the id, the session and the report settings.
    /// </summary>
    private XtraReport GetData(string reportEntry)
    {
        XtraReport report = null;

        using (var reportMemoryStream = new MemoryStream(ReportStorageWebExtension.GetData(reportEntry)))
        {
            report = XtraReport.FromStream(reportMemoryStream, true);

            // A session entry only overwrites a parameter the layout already declares, and other
            // keys are skipped. For example, a key "Year" has no effect on a layout without a Year
            // parameter.
            var parameters = getCurrentUserSessionSettingsProvider.GetReportParameters();

            foreach (var param in parameters)
            {
                if (report.Parameters[param.Key] != null)
                {
                    report.Parameters[param.Key].Value = param.Value;
                }
            }

            // Both calls wait synchronously on Result. The session is needed below for the User
            // and Role lookups.
            var currentUserSession = userSessionManager.GetCurrentUserSession().Result;
            var data = reportSettingsService.GetReportData().Result;

            // Without report settings data, none of the address, branding, user, role or date
            // parameters is set or added.
            if (data != null)
            {
                // Logo becomes the Base64 text of the logo bytes, or an empty string when there is
                // no logo or content. User and Role become null when no matching entity is found.
                // ReportDate is the current local time formatted for the UI culture.
                var values = new[]
                {
                    new Tuple<string, string>("Logo", reportSettingsService.GetLogo().Result?.Content is { } content
                        ? Convert.ToBase64String(content) : string.Empty),
                    new Tuple<string, string>("Country", data?.Country),
                    new Tuple<string, string>("Street", data?.Street),
                    new Tuple<string, string>("PostalCode", data?.PostalCode),
                    new Tuple<string, string>("AddressLine2", data?.AddressLine2),
                    new Tuple<string, string>("City", data?.City),
                    new Tuple<string, string>("Header", data?.Header),
                    new Tuple<string, string>("Organization", data?.Organization),
                    new Tuple<string, string>("State", data?.State),
                    new Tuple<string, string>("User", userRepository.GetSingleByIdAsync(currentUserSession.UserId).Result?.Name),
                    new Tuple<string, string>("Role", roleRepository.GetMany(x => x.Id == currentUserSession.CurrentRoleId.GetValueOrDefault()).FirstOrDefault()?.Name),
                    new Tuple<string, string>("ReportDate", DateTimeHelper.FormatDateTime(DateTime.Now, localizationProvider.GetUiCulture()))
                };

                foreach (var value in values)
                {
                    // An existing parameter is overwritten with the string value. A missing one is
                    // created with Visible false, which keeps it out of the parameter panel.
                    if (report.Parameters[value.Item1] != null)
                        report.Parameters[value.Item1].Value = value.Item2;
                    else
                    {
                        var parameter = new Parameter();
                        parameter.Name = value.Item1;
                        parameter.Value = value.Item2;
                        parameter.Visible = false;
                        report.Parameters.Add(parameter);
                    }
                }
            }

            // Runs after every parameter value is set. It receives only the session parameters,
            // not the values added above.
            DataSourceInjector.Process(report, parameters);
        }

        return report;
    }
}
