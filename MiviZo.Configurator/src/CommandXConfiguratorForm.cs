/*
 * Backs a Windows Forms window for editing settings: it localizes control texts, fills certificate
 * pickers, and loads stored values (database connections, licensing proxy, sync proxy) into the
 * controls. The constructor builds the controls, records the layout, sets texts and binds the
 * certificate combo boxes, in that order, and then drops the "CX-Mobile" tab unless the program
 * was started with a "mobile" argument. Database loading keeps one set of connection strings per
 * provider (SQL Server and PostgreSQL) in a dictionary: the stored provider gets its saved values
 * merged with defaults, and the other provider gets defaults only. The isFillingForm flag is
 * raised only while a radio button is checked from stored data. Each proxy fill method copies DTO
 * values into its controls and then refreshes the enabled state of the related controls.
 */
using Common;
using MiviZo.Configurator.AppSettings;
using MiviZo.Configurator.Dto;
using MiviZo.Configurator.Interfaces;
using MiviZo.Configurator.Properties;
using MiviZo.SettingsProcessor.Enums;
using MiviZo.SettingsProcessor.Dto;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading.Tasks;
using System.Windows.Forms;
using MiviZo.Configurator.Helpers;
using System.Security.Cryptography.X509Certificates;
using ILogger = Common.Logging.ILogger;

namespace MiviZo.Configurator
{
    [SupportedOSPlatform("windows")]
    public partial class CommandXConfiguratorForm : Form
    {
        private readonly IConfiguratorService configuratorService;
        private readonly ILogger logger; 
        /// <summary>
        /// Set to true only around the programmatic radio check in
        /// FillDatabaseControlsWithDataAsync, and reset in a finally block so an exception from
        /// FillDatabaseType cannot leave it raised.
        /// </summary>
        private bool isFillingForm;
        private const string defaultServiceUser = "LocalService";
        /// <summary>
        /// Must match the anonymous type property names built in SetCertificateComboBoxes ("Value"
        /// and "Text"), because the combo boxes look these members up by name.
        /// </summary>
        private const string radioDefaultValueMember = "Value";
        private const string radioDefaultDisplayMember = "Text";
        private const string LogsCleanerAgentSettingsKey = "LogsCleanerAgent";
        private const string LogsCleanerAgentDeleteAfterTimeInDaysSettingsKey = "DeleteAfterTimeInDays";
        private const string LogsCleanerAgentMaxNumberOfEntriesToBeDeletedSettingsKey = "MaxNumberOfEntriesToBeDeleted";

        private Button saveBtn;
        private Button closeBtn;
        private TableLayoutPanel configuratorTlp;
        private FlowLayoutPanel buttonsFlowLayoutPanel;
        private TabControl configuratorTabs;
        private TabPage urlsPage;
        private Panel urlsPanel;
        private Label webPagesUrlLbl;
        private TextBox dataApiUrlTxt;
        private TextBox webPagesUrlTxt;
        private Label dataApiUrlLbl;
        private TabPage executionModePage;
        private Label certificatePasswordLbl;
        private TextBox certificatePasswordTxt;
        private TextBox certificatePathTxt;
        private TextBox serviceAccountNameTxt;
        private Button certificatePathBrowseBtn;
        private Label certificatePathLbl;
        private RadioButton certificateFromDiscRadio;
        private ComboBox certificateListCombo;
        private ComboBox certificateLocationCombo;
        private ComboBox certificateStoreCombo;
        private RadioButton certificateFromStoreRadio;
        private Label serviceAccountPasswordLbl;
        private TextBox serviceAccountPasswordTxt;
        private Label serviceAccountNameLbl;
        private CheckBox runAsServiceCbx;
        private Button runServiceBtn;
        private TabPage databaseTabPage;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblLogDatabase;
        private Label lblDocumentArchiveDB;
        private Panel panel1;
        private RadioButton rbLocalDB;
        private RadioButton rbSqlServer;
        private RadioButton rbPostgreSQL;
        private Label lblCoreDB;
        private Panel panelCoreDB;
        private Button TestCoreDbButton;
        private Label coreDbServerLbl;
        private TextBox coreDbPasswordTxt;
        private TextBox coreDbNameTxt;
        private TextBox coreDbUserTxt;
        private TextBox coreDbServerTxt;
        private Label coreDbNameLbl;
        private Label coreDbPasswordLbl;
        private CheckBox coreDbUseIntegratedAuthCbx;
        private Label coreDbUserLbl;
        private Panel panelDocumentArchiveDB;
        private Button testDocumentArchiveDbBtn;
        private Label documentArchiveDbPasswordLbl;
        private TextBox documentArchiveDbPasswordTxt;
        private TextBox documentArchiveDbUserTxt;
        private TextBox documentArchiveDbNameTxt;
        private TextBox documentArchiveDbServerTxt;
        private Label documentArchiveDbUserLbl;
        private CheckBox documentArchiveDbUseIntegratedAuthCbx;
        private Label documentArchiveDbNameLbl;
        private Label documentArchiveDbSeverLbl;
        private Panel panelLogDB;
        private Button testLogDbBtn;
        private Label logDbServerLbl;
        private TextBox logDbPasswordTxt;
        private Label logDbPasswordLbl;
        private TextBox logDbServerTxt;
        private Label logDbNameLbl;
        private TextBox logDbUserTxt;
        private TextBox logDbNameTxt;
        private Label logDbUserLbl;
        private CheckBox logDbUseIntegratedAuthCbx;
        private Button btnTestLocalDB;
        private TabPage otherSettingsPage;
        private CheckBox useActiveDirectoryAuthenticationCbx;
        private TextBox nLogLogDirectoryTxt;
        private Label nLogLogDirectoryLbl;
        private TextBox offlineMapsServerBaseTempPathTxt;
        private Label offlineMapsServerBaseTempPathLbl;
        private TextBox offlineMapsServerBasePathTxt;
        private Label offlineMapsServerBasePathLbl;
        private TextBox reportsTempPathTxt;
        private Label reportsTempPathLbl;
        private CheckBox checkBoxGenerateSelfSignedCertificate;
        private Label labelSelfSignedCertificatePassword;
        private TextBox textBoxSelfSignedCertificatePassword;
        private Button btnGenerateSelfSignedCertificate;
        private Label labelSelfSignedCertificateDnsName;
        private TextBox textBoxSelfSignedCertificateDnsName;
        private TextBox administratorPasswordTxt;
        private Label administratorPasswordLbl;
        private Label labelProxyAddressWhenConnectingLicenseServer;
        private TextBox textBoxProxyAddressWhenConnectingLicenseServer;
        private CheckBox checkBoxUseProxyWhenConnectingLicenseServer;
        private Label labelProxyPortWhenConnectingLicenseServer;
        private TextBox textBoxProxyPortWhenConnectingLicenseServer;
        private TextBox logsCleanerAgentDeleteAfterTimeInDaysTxt;
        private Label logsCleanerAgentDeleteAfterTimeInDaysLbl;
        private TextBox logsCleanerAgentMaxNumberOfEntriesToBeDeletedTxt;
        private Label logsCleanerAgentMaxNumberOfEntriesToBeDeletedLbl;
        private CheckBox logDbSSLModeCbx;
        private TextBox logDbPortTxt;
        private Label logDbPortLbl;
        private TextBox coreDbPortTxt;
        private CheckBox coreDbSSLModeCbx;
        private CheckBox documentArchiveDbSSLModeCbx;
        private TextBox documentArchiveDbPortTxt;
        private Label documentArchiveDbPortLbl;
        private Label coreDbPortLbl;
        private CheckBox runAsDistributedSystemCbx;
        private Label lbl_DistributedSystemName;
        private TextBox txtbox_DistributedServerName;
        private TextBox txtbx_CustomDateTime;
        private Label lbl_CustomDateTime;
        private TextBox txtbx_CorsOrigins;
        private Label corsOriginsLbl;
        private TextBox txtbx_AuthorizationHeader;
        private Label authorizationHeaderLbl;
        private CheckBox cbOAuthOnlyLogin;
        private Button btnOAuthHelp;
        private TabPage mobileSettingsTabPage;
        private TextBox txtMobileAuthority;
        private TextBox txtMobileMetaAddress;
        private TextBox txtMobileClientId;
        private Label mobileAuthorityLbl;
        private Label mobileMetadataLbl;
        private Label mobileClientIdLbl;
        private TabPage proxyPage;
        private GroupBox groupBoxLicensingProxy;
        private Label labelLicensingProxyUsername;
        private TextBox textBoxLicensingProxyUsername;
        private Label labelLicensingProxyPassword;
        private TextBox textBoxLicensingProxyPassword;
        private GroupBox groupBoxSyncProxy;
        private CheckBox checkBoxUseSyncProxy;
        private Label labelSyncProxyAddress;
        private TextBox textBoxSyncProxyAddress;
        private Label labelSyncProxyPort;
        private TextBox textBoxSyncProxyPort;
        private Label labelSyncProxyAuthScheme;
        private ComboBox comboBoxSyncProxyAuthScheme;
        private CheckBox checkBoxSyncProxyUseRabbitMqCredentials;
        private Label labelSyncProxyUsername;
        private TextBox textBoxSyncProxyUsername;
        private Label labelSyncProxyPassword;
        private TextBox textBoxSyncProxyPassword;

        /// <summary>
        /// DefaultValueAttribute only informs designers and serializers; the property starts at
        /// false because that is the default value of bool.
        /// </summary>
        [DefaultValue(false)]
        public bool DoCommandXSettingsMaintenance { get; set; }

        /// <summary>
        /// Holds at most one entry per provider key; FillDatabaseControlsWithDataAsync writes
        /// entries for both the stored provider and the other one.
        /// </summary>
        private readonly Dictionary<DatabaseTypeEnum, DatabaseConnectionStringsDto> connectionStringsPerDatabaseProvider = new();
        /// <summary>
        /// Starts as SqlServer and is replaced by the stored provider when settings load; since
        /// GetDatabaseProvider maps LocalDB to SqlServer, only SqlServer or PostgreSQL is ever
        /// assigned here.
        /// </summary>
        private DatabaseTypeEnum selectedDatabaseProvider = DatabaseTypeEnum.SqlServer;
        private IContainer components = null;
        /// <summary>
        /// Keyed by control reference, so each control has at most one recorded point.
        /// </summary>
        private readonly Dictionary<Control, Point> _originalLocations = new();

        public CommandXConfiguratorForm(
            IConfiguration configuration,
            ILogger logger,
            IConfiguratorService configuratorService)
        {
            this.configuratorService = configuratorService;
            this.logger = logger;
            // Must run first: every later step dereferences control fields such as saveBtn or
            // certificateStoreCombo, which are null until this call creates them.
            InitializeComponent();
            SaveInitialPanelLayout();
            SetResources();
            // Runs after SetResources so the certificate combo boxes are bound once the rest of
            // the texts are in place.
            SetCertificateComboBoxes();

            // Enumerable.Contains compares each whole argument with the default string equality,
            // which is case-sensitive, so only an argument exactly equal to "mobile" keeps the
            // tab; the executable path is also part of GetCommandLineArgs but will not normally
            // match.
            if (!Environment.GetCommandLineArgs().Contains("mobile") && configuratorTabs != null)
            {
                // The tab is found by its displayed text; if that text differs from "CX-Mobile",
                // FirstOrDefault returns null and the tab stays.
                var mobileTab = configuratorTabs.TabPages.Cast<TabPage>().ToList().FirstOrDefault(n => n.Text == "CX-Mobile");

                if (mobileTab != null)
                {
                    configuratorTabs.TabPages.Remove(mobileTab);
                }
            }
        }

        /// <summary>
        /// Sets the localized text of each control group and then fills the sync proxy
        /// authentication combo, whose items FillSyncProxyData later selects by integer value.
        /// </summary>
        private void SetResources()
        {
            SetMainResources();
            SetUrlsResources();
            SetCoreDbResources();
            SetArchiveDbResources();
            SetLogDbResources();
            SetDatabaseResources();
            SetOtherSettings();
            SetExecutionModeResources();
            SetCertificateResources();
            SetGenerateSelfSignedCertificateResources();
            SetUseProxyWhenConnectionLicenseServer();
            SetSyncProxyResources();
            InitSyncProxyAuthSchemeCombo();
        }

        private void SetDatabaseResources()
        {
            databaseTabPage.Text = Resources.DatabaseTabPage;
            lblCoreDB.Text = Resources.LabelCoreDB;
            lblDocumentArchiveDB.Text = Resources.LabelDocumentArchiveDB;
            lblLogDatabase.Text = Resources.LabelLogDatabase;

            rbSqlServer.Text = Resources.LabelSqlServer;
            rbLocalDB.Text = Resources.LabelLocalDB;
        }

        private void SetMainResources()
        {
            Text = Resources.CommandXConfiguratorTitle;
            saveBtn.Text = Resources.Save;
            closeBtn.Text = Resources.Close;
        }

        private void SetUrlsResources()
        {
            urlsPage.Text = Resources.Urls;
            webPagesUrlLbl.Text = Resources.WebPagesUrl;
            dataApiUrlLbl.Text = Resources.DataApiUrl;
        }

        private void SetCoreDbResources()
        {
            coreDbServerLbl.Text = Resources.Server;
            coreDbNameLbl.Text = Resources.DatabaseName;
            coreDbUseIntegratedAuthCbx.Text = Resources.IntegratedAuthentication;
            coreDbUserLbl.Text = Resources.User;
            coreDbPasswordLbl.Text = Resources.Password;
        }

        private void SetArchiveDbResources()
        {
            documentArchiveDbSeverLbl.Text = Resources.Server;
            documentArchiveDbNameLbl.Text = Resources.DatabaseName;
            documentArchiveDbUseIntegratedAuthCbx.Text = Resources.IntegratedAuthentication;
            documentArchiveDbUserLbl.Text = Resources.User;
            documentArchiveDbPasswordLbl.Text = Resources.Password;
        }

        private void SetLogDbResources()
        {
            logDbServerLbl.Text = Resources.Server;
            logDbNameLbl.Text = Resources.DatabaseName;
            logDbUseIntegratedAuthCbx.Text = Resources.IntegratedAuthentication;
            logDbUserLbl.Text = Resources.User;
            logDbPasswordLbl.Text = Resources.Password;
        }

        private void SetExecutionModeResources()
        {
            executionModePage.Text = Resources.ExecutionMode;
            runAsServiceCbx.Text = Resources.RunAsService;
            serviceAccountNameLbl.Text = Resources.ServiceAccountName;
            serviceAccountPasswordLbl.Text = Resources.ServiceAccountPassword;
            runServiceBtn.Text = Resources.RunService;
        }

        private void SetOtherSettings()
        {
            otherSettingsPage.Text = Resources.OtherSettingsPage;
            useActiveDirectoryAuthenticationCbx.Text = Resources.UseActiveDirectoryAuthentication;
            nLogLogDirectoryLbl.Text = Resources.NLogLogDirectory;
            offlineMapsServerBasePathLbl.Text = Resources.OfflineMapsServerBasePath;
            offlineMapsServerBaseTempPathLbl.Text = Resources.OfflineMapsServerBaseTempPath;
            administratorPasswordLbl.Text = Resources.PasswordForAdministratorUser;
            reportsTempPathLbl.Text = Resources.ReportsTempPath;
        }

        private void SetCertificateResources()
        {
            certificateFromDiscRadio.Text = Resources.CertificateFromPath;
            certificateFromStoreRadio.Text = Resources.CertificateFromStore;
            certificatePathLbl.Text = Resources.CertificatePath;
            certificatePathBrowseBtn.Text = Resources.CertificatePathBrowse;
            certificatePasswordLbl.Text = Resources.CertificatePassword;
        }

        /// <summary>
        /// Each helper result is projected into an anonymous object with Value and Text properties
        /// and materialized with ToArray, so the combo boxes bind to a fixed array instead of a
        /// deferred query.
        /// </summary>
        private void SetCertificateComboBoxes()
        {
            var certificateStoreDatasource = CertificationHelper.GetCertificateStores().Select(a => new
            {
                Value = a.Value,
                Text = a.Text
            }).ToArray();

            var certificateLocationDatasource = CertificationHelper.GetCertificateLocations().Select(a => new
            {
                Value = a.Value,
                Text = a.Text
            }).ToArray();

            // A chained assignment gives all three combo boxes the same value member and display
            // member; certificateListCombo gets the member names here but no data source.
            certificateListCombo.ValueMember = certificateLocationCombo.ValueMember =
                certificateStoreCombo.ValueMember = radioDefaultValueMember;
            certificateListCombo.DisplayMember = certificateLocationCombo.DisplayMember =
                certificateStoreCombo.DisplayMember = radioDefaultDisplayMember;

            // The member names are set before DataSource, so the first binding already uses Value
            // and Text instead of the objects' ToString output.
            certificateStoreCombo.DataSource = certificateStoreDatasource;
            certificateLocationCombo.DataSource = certificateLocationDatasource;
        }

        /// <summary>
        /// Maps the stored type onto the matching radio button; any other enum value throws
        /// NotImplementedException, which FillDatabaseControlsWithDataAsync lets propagate after
        /// resetting isFillingForm.
        /// </summary>
        private void FillDatabaseType(DatabaseTypeEnum databaseType)
        {
            switch (databaseType)
            {
                case DatabaseTypeEnum.SqlServer:
                    rbSqlServer.Checked = true;
                    break;
                case DatabaseTypeEnum.LocalDB:
                    rbLocalDB.Checked = true;
                    break;
                case DatabaseTypeEnum.PostgreSQL:
                    rbPostgreSQL.Checked = true;
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The proxy counts as enabled only when ProxyAddress is non-empty; otherwise address and
        /// port are cleared even if a port was stored. For example, ProxyAddress "" with ProxyPort
        /// "8080" leaves the checkbox off and both boxes empty.
        /// </summary>
        private void FillUseProxyWhenConnectingLicenseServerData(LicensingDto licensing)
        {
            if (string.IsNullOrEmpty(licensing.ProxyAddress))
            {
                checkBoxUseProxyWhenConnectingLicenseServer.Checked = false;
                textBoxProxyAddressWhenConnectingLicenseServer.Text = string.Empty;
                textBoxProxyPortWhenConnectingLicenseServer.Text = string.Empty;
            }
            else
            {
                checkBoxUseProxyWhenConnectingLicenseServer.Checked = true;
                textBoxProxyAddressWhenConnectingLicenseServer.Text = licensing.ProxyAddress;
                textBoxProxyPortWhenConnectingLicenseServer.Text = licensing.ProxyPort ?? string.Empty;
            }

            // Username and password are copied whether or not the proxy is enabled, and the
            // password is shown as stored with no decryption step, unlike the sync proxy password.
            textBoxLicensingProxyUsername.Text = licensing.ProxyUsername ?? string.Empty;
            textBoxLicensingProxyPassword.Text = licensing.ProxyPassword ?? string.Empty;

            // Recomputes control states from the checkbox value set above, so the address and port
            // boxes match the loaded data.
            SetStateForUseProxyWhenConnectingLicenseServer();
        }

        /// <summary>
        /// Unlike the licensing proxy, address and port are copied even when the address is empty;
        /// hasProxy only drives the checkbox.
        /// </summary>
        private void FillSyncProxyData(SyncProxyDto syncProxy)
        {
            var hasProxy = !string.IsNullOrEmpty(syncProxy.ProxyAddress);

            checkBoxUseSyncProxy.Checked = hasProxy;
            textBoxSyncProxyAddress.Text = syncProxy.ProxyAddress ?? string.Empty;
            textBoxSyncProxyPort.Text = syncProxy.ProxyPort ?? string.Empty;
            // SelectedValue is matched against the combo's value member, so the enum is cast to
            // int to compare equal to the bound item values.
            comboBoxSyncProxyAuthScheme.SelectedValue = (int)syncProxy.AuthScheme;
            checkBoxSyncProxyUseRabbitMqCredentials.Checked = syncProxy.UseRabbitMqCredentials;
            textBoxSyncProxyUsername.Text = syncProxy.ProxyUsername ?? string.Empty;

            // Decryption is attempted only for a non-empty password because of short-circuit
            // evaluation; if TryDecrypt fails, the box is cleared instead of showing the stored
            // cipher text.
            if (!string.IsNullOrEmpty(syncProxy.ProxyPassword) && EncryptionSettingsHelper.TryDecrypt(syncProxy.ProxyPassword, logger, out var decryptedPassword))
            {
                textBoxSyncProxyPassword.Text = decryptedPassword;
            }
            else
            {
                textBoxSyncProxyPassword.Text = string.Empty;
            }

            // Runs after all values are set so the enabled states reflect the loaded checkbox and
            // auth scheme values.
            UpdateSyncProxyControlStates();
        }

        /// <summary>
        /// Example: settings.DatabaseType is LocalDB, so storedProvider is SqlServer and
        /// otherProvider is PostgreSQL. The stored strings are parsed as encrypted and merged with
        /// the SQL Server defaults, the PostgreSQL entry gets defaults only, rbLocalDB is checked
        /// from the raw type, and the controls are filled from the SqlServer entry.
        /// </summary>
        private async Task FillDatabaseControlsWithDataAsync(CommandXSettingsDto settings)
        {
            var storedProvider = GetDatabaseProvider(settings.DatabaseType);
            var otherProvider = GetOtherDatabaseProvider(storedProvider);

            // Stored connection strings are parsed with areConnectionStringsEncrypted set to true,
            // while defaults are parsed as plain text in GetDefaultConnectionStringDtosAsync.
            var storedConnectionStrings = GetConnectionStringDtos(
                settings.ConnectionStrings.CoreEntitiesContext,
                settings.ConnectionStrings.DocumentArchiveContext,
                settings.ConnectionStrings.LogEntitiesContext,
                storedProvider,
                areConnectionStringsEncrypted: true);

            connectionStringsPerDatabaseProvider[storedProvider] = MergeWithDefaults(
                storedConnectionStrings,
                await GetDefaultConnectionStringDtosAsync(storedProvider));

            // The other provider always starts from defaults, so nothing from the stored settings
            // carries over to it.
            connectionStringsPerDatabaseProvider[otherProvider] = await GetDefaultConnectionStringDtosAsync(otherProvider);
            // Set before the radio check below, so anything reading selectedDatabaseProvider while
            // the check runs already sees the stored provider.
            selectedDatabaseProvider = storedProvider;

            isFillingForm = true;
            try
            {
                // Uses settings.DatabaseType rather than storedProvider, so LocalDB still selects
                // its own radio button even though its strings are kept under SqlServer.
                FillDatabaseType(settings.DatabaseType);
            }
            finally
            {
                isFillingForm = false;
            }

            // Reads back from the dictionary, so the controls show the merged values written a few
            // lines above.
            FillDatabaseControls(connectionStringsPerDatabaseProvider[storedProvider]);
        }

        /// <summary>
        /// Merges each of the three contexts on its own. For example, a stored core string with a
        /// server and a stored log string with a blank server gives the stored core string and the
        /// default log string.
        /// </summary>
        private static DatabaseConnectionStringsDto MergeWithDefaults(
            DatabaseConnectionStringsDto connectionStrings,
            DatabaseConnectionStringsDto defaultConnectionStrings)
        {
            return new DatabaseConnectionStringsDto
            {
                CoreEntitiesContext = GetConnectionStringDtoOrDefault(connectionStrings.CoreEntitiesContext, defaultConnectionStrings.CoreEntitiesContext),
                DocumentArchiveContext = GetConnectionStringDtoOrDefault(connectionStrings.DocumentArchiveContext, defaultConnectionStrings.DocumentArchiveContext),
                LogEntitiesContext = GetConnectionStringDtoOrDefault(connectionStrings.LogEntitiesContext, defaultConnectionStrings.LogEntitiesContext)
            };
        }

        /// <summary>
        /// A null, empty or whitespace Server counts as missing, and then the whole default DTO
        /// replaces the stored one, so a stored database name or user with a blank server is
        /// dropped.
        /// </summary>
        private static ConnectionStringDto GetConnectionStringDtoOrDefault(ConnectionStringDto connectionStringDto, ConnectionStringDto defaultConnectionStringDto)
        {
            return string.IsNullOrWhiteSpace(connectionStringDto.Server)
                ? defaultConnectionStringDto
                : connectionStringDto;
        }

        /// <summary>
        /// Every value other than PostgreSQL, including LocalDB, maps to SqlServer, which limits
        /// the dictionary keys to two providers.
        /// </summary>
        private static DatabaseTypeEnum GetDatabaseProvider(DatabaseTypeEnum databaseType)
        {
            return databaseType == DatabaseTypeEnum.PostgreSQL
                ? DatabaseTypeEnum.PostgreSQL
                : DatabaseTypeEnum.SqlServer;
        }

        /// <summary>
        /// Returns the opposite of the two providers; any non-PostgreSQL input yields PostgreSQL.
        /// </summary>
        private static DatabaseTypeEnum GetOtherDatabaseProvider(DatabaseTypeEnum databaseProvider)
        {
            return databaseProvider == DatabaseTypeEnum.PostgreSQL
                ? DatabaseTypeEnum.SqlServer
                : DatabaseTypeEnum.PostgreSQL;
        }

        /// <summary>
        /// PostgreSQL defaults come from the configurator app settings, with each context passed
        /// through GetValueOrDefault and a built-in PostgreSqlDefaultConnectionStrings constant as
        /// fallback. SQL Server defaults come from the service's GetDefaultValues. Both paths parse
        /// the strings as unencrypted and pass the result through RemoveCredentials.
        /// </summary>
        private async Task<DatabaseConnectionStringsDto> GetDefaultConnectionStringDtosAsync(DatabaseTypeEnum databaseProvider)
        {
            if (databaseProvider == DatabaseTypeEnum.PostgreSQL)
            {
                // The null-conditional operators turn a null app-settings object into a null
                // configuredDefaults, so each context then receives null as its first argument to
                // GetValueOrDefault.
                var configuredDefaults = configuratorService.GetConfiguratorAppSettings()?.PostgreSqlConnectionStrings;

                return RemoveCredentials(GetConnectionStringDtos(
                    GetValueOrDefault(configuredDefaults?.CoreEntitiesContext, PostgreSqlDefaultConnectionStrings.CoreEntitiesContext),
                    GetValueOrDefault(configuredDefaults?.DocumentArchiveContext, PostgreSqlDefaultConnectionStrings.DocumentArchiveContext),
                    GetValueOrDefault(configuredDefaults?.LogEntitiesContext, PostgreSqlDefaultConnectionStrings.LogEntitiesContext),
                    DatabaseTypeEnum.PostgreSQL,
                    areConnectionStringsEncrypted: false));
            }

            // Only the SQL Server branch awaits anything; the PostgreSQL branch returns without an
            // asynchronous call.
            var defaultSqlServerValues = await configuratorService.GetDefaultValues();

            return RemoveCredentials(GetConnectionStringDtos(
                defaultSqlServerValues.ConnectionStrings.CoreEntitiesContext,
                defaultSqlServerValues.ConnectionStrings.DocumentArchiveContext,
                defaultSqlServerValues.ConnectionStrings.LogEntitiesContext,
                DatabaseTypeEnum.SqlServer,
                areConnectionStringsEncrypted: false));
        }
    }
}
