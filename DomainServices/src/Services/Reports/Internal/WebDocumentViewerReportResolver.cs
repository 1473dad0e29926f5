/*
 * Turns a stored report entry into a ready XtraReport. The layout bytes come from the
 * ReportStorageWebExtension, and the deserialized report gets this resolver's
 * CustomReportProvider. Its parameters are filled from the user session, from the report settings
 * (address, header, logo) and from the current user, role and date. Last,
 * IObjectDataSourceInjector binds the object data sources, using the same session parameters to
 * choose real or dummy data, all inside DevExpress's trusted-deserialization scope.
 */
using DomainServices.Interfaces.Reports.Internal;
using DocumentArchive.Abstractions;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using DevExpress.XtraReports.Web.Extensions;
using DevExpress.XtraReports.UI;
using DomainModel.Entitites;
using DevExpress.XtraReports.Services;
using DomainServices.Interfaces.Security;
using DevExpress.XtraReports.Parameters;
using DomainServices.Security.Sessions;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Administration.Reports;
using DevExpress.XtraReports.Web.ReportDesigner;
using DomainServices.Interfaces.Localization;
using System.Text.Json;
using Framework.DataAccess.DataContext;

using Framework.DataAccess.DataContext.Repositories;

using System.Linq.Expressions;

using Common;

namespace Services.Reports.Internal
{
    /// <summary>
    /// WebDocumentViewerReportResolver
    /// </summary>
    public class WebDocumentViewerReportResolver : IWebDocumentViewerReportResolver
    {
        private IRepository<User> userRepository;
        private IRepository<Role> roleRepository;
        private IUserSessionManager userSessionManager;
        private IGetCurrentUserSessionSettingsProvider getCurrentUserSessionSettingsProvider;
        private IReportSettingsService reportSettingsService;
        private ILocalizationProvider localizationProvider;

        /// <summary>
        /// Built once per resolver from the same dependencies and attached to every report this
        /// instance resolves.
        /// </summary>
        private readonly IReportProvider reportProvider;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="userRepository"></param>
        /// <param name="roleRepository"></param>
        /// <param name="userSessionManager"></param>
        /// <param name="getCurrentUserSessionSettingsProvider"></param>
        /// <param name="reportStorageWebExtension"></param>
        /// <param name="localizationProvider"></param>
        /// <param name="dataSourceInjector"></param>
        /// <param name="reportSettingsService"></param>
        public WebDocumentViewerReportResolver(IRepository<User> userRepository, IRepository<Role> roleRepository, IUserSessionManager userSessionManager, IGetCurrentUserSessionSettingsProvider getCurrentUserSessionSettingsProvider, ReportStorageWebExtension reportStorageWebExtension, IObjectDataSourceInjector dataSourceInjector, IReportSettingsService reportSettingsService, ILocalizationProvider localizationProvider)
        {
            this.userRepository = userRepository;
            this.roleRepository = roleRepository;
            this.userSessionManager = userSessionManager;
            this.getCurrentUserSessionSettingsProvider = getCurrentUserSessionSettingsProvider;
            this.reportSettingsService = reportSettingsService;
            this.localizationProvider = localizationProvider;
            // Assigned before reportProvider is built, because the provider receives this value.
            this.DataSourceInjector = dataSourceInjector ?? throw new System.ArgumentNullException(nameof(dataSourceInjector));
            this.reportProvider = new CustomReportProvider(this.userRepository, this.roleRepository, this.userSessionManager, this.getCurrentUserSessionSettingsProvider, reportStorageWebExtension, this.DataSourceInjector, this.reportSettingsService, this.localizationProvider);
            this.ReportStorageWebExtension = reportStorageWebExtension ?? throw new System.ArgumentNullException(nameof(reportStorageWebExtension));
        }

        private IObjectDataSourceInjector DataSourceInjector { get; }

        private ReportStorageWebExtension ReportStorageWebExtension { get; }

        /// <summary>
        /// Report resolver
        /// </summary>
        /// <param name="reportEntry"></param>
        /// <returns></returns>
        public XtraReport Resolve(string reportEntry)
        {
            // Declared outside the delegate so that the report built inside it can be returned
            // after InvokeTrusted.
            XtraReport report = null;

            DevExpress.Utils.DeserializationSettings.InvokeTrusted(() =>
            {
                // GetData supplies the stored layout bytes for the entry; the stream is disposed
                // only after all the setup below has run.
                using (var memoryStream = new MemoryStream(this.ReportStorageWebExtension.GetData(reportEntry)))
                {
                    report = XtraReport.FromStream(memoryStream, true);
                    // Any provider already on the report is removed first, so that the Add
                    // registers this resolver's CustomReportProvider without conflicting with an
                    // existing entry.
                    report.RemoveService(typeof(IReportProvider));
                    report.AddService(typeof(IReportProvider), this.reportProvider);

                    // Session values only update parameters the layout already defines, and
                    // unknown keys are skipped. The same dictionary is later passed to the
                    // injector, so an empty one leads to dummy data.
                    Dictionary<string, string> reportParameters = getCurrentUserSessionSettingsProvider.GetReportParameters();
                    foreach (var parameter in reportParameters.Where(parameter => report.Parameters[parameter.Key] != null))
                    {
                        report.Parameters[parameter.Key].Value = parameter.Value;
                    }

                    // Both calls block on async results; the session is needed for the user and
                    // role lookups below.
                    var currentUserSession = userSessionManager.GetCurrentUserSession().Result;
                    var reportData = reportSettingsService.GetReportData().Result;
                    // Without report settings no header parameter is set or added, so Logo, User,
                    // Role and ReportDate stay as the layout defines them.
                    if (reportData is not null)
                    {
                        // Each pair maps a parameter name to a string. The logo bytes are
                        // Base64-encoded, and a null logo, content, user or role result yields
                        // null. Role matches against the default value of CurrentRoleId when the
                        // session has none, and ReportDate is the current time formatted for the
                        // UI culture.
                        foreach ((string key, string value) in new (string, string)[]
                        {
                            ("Logo", this.reportSettingsService.GetLogo().Result?.Content is byte[] logoContent ? Convert.ToBase64String(logoContent) : null),
                            ("Country", reportData?.Country),
                            ("Street", reportData?.Street),
                            ("PostalCode", reportData?.PostalCode),
                            ("AddressLine2", reportData?.AddressLine2),
                            ("City", reportData?.City),
                            ("Header", reportData?.Header),
                            ("Organization", reportData?.Organization),
                            ("State", reportData?.State),
                            ("User", this.userRepository.GetSingleByIdAsync(currentUserSession.UserId).Result?.Name),
                            ("Role", this.roleRepository.GetMany(x => x.Id == currentUserSession.CurrentRoleId.GetValueOrDefault()).FirstOrDefault()?.Name),
                            ("ReportDate", DateTimeHelper.FormatDateTime(DateTime.Now, this.localizationProvider.GetUiCulture()))
                        })
                        {
                            // Existing parameters are overwritten. Missing ones are added as
                            // hidden parameters, so the layout can bind them without their
                            // appearing in the viewer's parameter panel.
                            if (report.Parameters[key] is not null)
                            {
                                report.Parameters[key].Value = value;
                            }
                            else
                            {
                                var parameter = new Parameter();
                                parameter.Name = key;
                                parameter.Value = value;
                                parameter.Visible = false;
                                report.Parameters.Add(parameter);
                            }
                        }
                    }

                    // Runs last, so parameters contributed by a data source service overwrite
                    // same-named session or header values set above.
                    DataSourceInjector.Process(report, reportParameters);
                }
            });
            return report;
        }
    }
}
