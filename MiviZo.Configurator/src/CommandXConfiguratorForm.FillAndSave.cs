/*
 * Moves settings between the configurator form's controls and the settings object in both
 * directions, and runs the save and service-start buttons. Fill methods copy connection strings,
 * execution mode, certificate and offline map values into controls, and the
 * Get*ConnectionStringDto methods read the database controls back into connection string objects.
 * On save the form is validated first; then a freshly loaded settings object is overwritten with
 * control values, its connection strings are rebuilt and encrypted, and it is saved, followed by
 * maintenance and the security file step. The per-provider dictionary and the
 * selectedDatabaseProvider field hold typed database values across provider switches, and
 * isFillingForm turns that switching off. Failures in saving or starting the service end in
 * HandleException, which shows a message and logs the exception.
 */
using Common;
using Common.Extensions;
using Common.Security;
using MiviZo.Configurator.AppSettings;
using MiviZo.Configurator.Dto;
using MiviZo.Configurator.Helpers;
using MiviZo.Configurator.Properties;
using MiviZo.SettingsProcessor.Dto;
using MiviZo.SettingsProcessor.Exceptions;
using MiviZo.SettingsProcessor.Enums;
using MiviZo.SettingsProcessor.Helpers;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows.Forms;
using Common.Enums;
using Common.Encryption;
using Newtonsoft.Json.Linq;
using ILogger = Common.Logging.ILogger;

namespace MiviZo.Configurator
{
    public partial class CommandXConfiguratorForm : Form
    {
        /// <summary>
        /// Clears the user and password of all three connection strings and returns the same
        /// instance it was given, so the caller's object is changed in place, not copied. Each of
        /// the three entries must be non-null.
        /// </summary>
        private static DatabaseConnectionStringsDto RemoveCredentials(DatabaseConnectionStringsDto connectionStrings)
        {
            RemoveCredentials(connectionStrings.CoreEntitiesContext);
            RemoveCredentials(connectionStrings.DocumentArchiveContext);
            RemoveCredentials(connectionStrings.LogEntitiesContext);

            return connectionStrings;
        }

        /// <summary>
        /// Only the two credential fields are emptied; server, database name, port and the
        /// integrated-auth flag keep their values.
        /// </summary>
        private static void RemoveCredentials(ConnectionStringDto connectionStringDto)
        {
            connectionStringDto.UserId = string.Empty;
            connectionStringDto.Password = string.Empty;
        }

        /// <summary>
        /// Blank means null, empty or whitespace only: ("  ", "x") returns "x", (null, "x") returns
        /// "x", and ("abc", "x") returns "abc".
        /// </summary>
        private static string GetValueOrDefault(string value, string defaultValue)
        {
            return string.IsNullOrWhiteSpace(value)
                ? defaultValue
                : value;
        }

        /// <summary>
        /// All three databases share one provider and one encryption flag here, so the core,
        /// document archive and log strings cannot be parsed with different settings.
        /// </summary>
        private DatabaseConnectionStringsDto GetConnectionStringDtos(
            string coreDbConnectionString,
            string documentArchiveDbConnectionString,
            string logDbConnectionString,
            DatabaseTypeEnum databaseProvider,
            bool areConnectionStringsEncrypted)
        {
            return new DatabaseConnectionStringsDto
            {
                CoreEntitiesContext = GetConnectionStringDto(coreDbConnectionString, databaseProvider, areConnectionStringsEncrypted),
                DocumentArchiveContext = GetConnectionStringDto(documentArchiveDbConnectionString, databaseProvider, areConnectionStringsEncrypted),
                LogEntitiesContext = GetConnectionStringDto(logDbConnectionString, databaseProvider, areConnectionStringsEncrypted),
            };
        }

        /// <summary>
        /// Decryption comes before parsing because the helper reads server, name and credentials
        /// out of plain connection string text; the form's logger is handed to the decrypt step.
        /// </summary>
        private ConnectionStringDto GetConnectionStringDto(
          string connectionString,
          DatabaseTypeEnum databaseProvider,
          bool isConnectionStringEncrypted)
        {
            string connectionStringUnencrypted = isConnectionStringEncrypted
                ? EncryptionConnectionStringHelper.DecryptConnectionString(connectionString, logger)
                : connectionString;

            return ConnectionStringHelper.GetConnectionStringDtoFromConnectionString(connectionStringUnencrypted, databaseProvider);
        }

        /// <summary>
        /// Keeps what the user typed for each provider. Example: fields filled for SQL Server, then
        /// PostgreSQL is picked: the current controls are stored under the SQL Server key, the
        /// selection becomes PostgreSQL and the controls are refilled from the PostgreSQL entry;
        /// picking SQL Server again restores the typed values. The snapshot must be stored before
        /// selectedDatabaseProvider is reassigned, or it would land under the new key. The
        /// dictionary needs an entry for the newly selected provider, since the indexer read throws
        /// when the key is missing.
        /// </summary>
        private void ApplyDatabaseProviderSelection()
        {
            // While isFillingForm is set, values being written into the controls are not
            // snapshotted under any provider key.
            if (isFillingForm)
            {
                return;
            }

            DatabaseTypeEnum databaseProvider = GetDatabaseProvider(GetDatabaseType());
            // Picking the provider that is already selected leaves both the controls and the
            // dictionary untouched.
            if (databaseProvider == selectedDatabaseProvider)
            {
                return;
            }

            connectionStringsPerDatabaseProvider[selectedDatabaseProvider] = GetDatabaseConnectionStringDtos();
            selectedDatabaseProvider = databaseProvider;

            FillDatabaseControls(connectionStringsPerDatabaseProvider[databaseProvider]);
        }

        /// <summary>
        /// Builds new objects from the current control contents on every call, so the result does
        /// not change when the controls are edited later.
        /// </summary>
        private DatabaseConnectionStringsDto GetDatabaseConnectionStringDtos()
        {
            return new DatabaseConnectionStringsDto
            {
                CoreEntitiesContext = GetCoreConnectionStringDto(),
                DocumentArchiveContext = GetDocumentArchiveConnectionStringDto(),
                LogEntitiesContext = GetLogConnectionStringDto(),
            };
        }

        private void FillDatabaseControls(DatabaseConnectionStringsDto connectionStrings)
        {
            FillCoreDbControlsWithData(connectionStrings.CoreEntitiesContext);
            FillDocumentArchiveDbControlsWithData(connectionStrings.DocumentArchiveContext);
            FillLogDbControlsWithData(connectionStrings.LogEntitiesContext);
        }

        /// <summary>
        /// Copies one connection string into the core database controls; the SSL box comes from
        /// IsSSLModeEnabled, not from a plain field. The document archive and log variants below
        /// mirror this field for field.
        /// </summary>
        private void FillCoreDbControlsWithData(ConnectionStringDto connectionStringDto)
        {
            coreDbServerTxt.Text = connectionStringDto.Server;
            coreDbNameTxt.Text = connectionStringDto.DatabaseName;
            coreDbUseIntegratedAuthCbx.Checked = connectionStringDto.UseIntegratedAuth;
            coreDbUserTxt.Text = connectionStringDto.UserId;
            coreDbPasswordTxt.Text = connectionStringDto.Password;
            coreDbPortTxt.Text = connectionStringDto.Port;
            coreDbSSLModeCbx.Checked = connectionStringDto.IsSSLModeEnabled();
        }

        /// <summary>
        /// Same mapping as the core variant, targeting the document archive controls.
        /// </summary>
        private void FillDocumentArchiveDbControlsWithData(ConnectionStringDto connectionStringDto)
        {
            documentArchiveDbServerTxt.Text = connectionStringDto.Server;
            documentArchiveDbNameTxt.Text = connectionStringDto.DatabaseName;
            documentArchiveDbUseIntegratedAuthCbx.Checked = connectionStringDto.UseIntegratedAuth;
            documentArchiveDbUserTxt.Text = connectionStringDto.UserId;
            documentArchiveDbPasswordTxt.Text = connectionStringDto.Password;
            documentArchiveDbPortTxt.Text = connectionStringDto.Port;
            documentArchiveDbSSLModeCbx.Checked = connectionStringDto.IsSSLModeEnabled();
        }

        /// <summary>
        /// Same mapping as the core variant, targeting the log database controls.
        /// </summary>
        private void FillLogDbControlsWithData(ConnectionStringDto connectionStringDto)
        {
            logDbServerTxt.Text = connectionStringDto.Server;
            logDbNameTxt.Text = connectionStringDto.DatabaseName;
            logDbUseIntegratedAuthCbx.Checked = connectionStringDto.UseIntegratedAuth;
            logDbUserTxt.Text = connectionStringDto.UserId;
            logDbPasswordTxt.Text = connectionStringDto.Password;
            logDbPortTxt.Text = connectionStringDto.Port;
            logDbSSLModeCbx.Checked = connectionStringDto.IsSSLModeEnabled();
        }

        /// <summary>
        /// Puts the service flag and the account name and password into their controls as they are
        /// held in the settings.
        /// </summary>
        private void FillExecutionModeControlsWithData(ExecutionModeSettingsDto executionModeSettingsDto)
        {
            runAsServiceCbx.Checked = executionModeSettingsDto.RunAsService;
            serviceAccountNameTxt.Text = executionModeSettingsDto.ServiceAccountName;
            serviceAccountPasswordTxt.Text = executionModeSettingsDto.ServiceAccountPassword;
        }

        /// <summary>
        /// Certificate controls are active only when the app runs as a service, certificate
        /// settings exist and IsAnyHttps returns true. Example: running as a service with settings
        /// present but IsAnyHttps false still takes the branch below, which disables and unchecks
        /// both radios and turns off both control groups.
        /// </summary>
        private void FillCertificateControlsWithData(bool runAsService, CertificateSettingsDto certificateSettingsDto)
        {
            if (!(runAsService && certificateSettingsDto != null) || !IsAnyHttps())
            {
                certificateFromStoreRadio.Enabled = false;
                certificateFromDiscRadio.Enabled = false;
                certificateFromStoreRadio.Checked = false;
                certificateFromDiscRadio.Checked = false;
                ChangeCertificateFromStoreControlsState(false);
                ChangeCertificateFromPathControlsState(false);
                return;
            }

            // Both radios are set from the type; a type that is neither Store nor Path leaves both
            // unchecked, and neither branch below runs.
            certificateFromStoreRadio.Checked = certificateSettingsDto.CertificateType == CertificateTypeEnum.Store;
            certificateFromDiscRadio.Checked = certificateSettingsDto.CertificateType == CertificateTypeEnum.Path;

            if (certificateSettingsDto.CertificateType == CertificateTypeEnum.Path)
            {
                // The password is decrypted only when both the encrypted value and its salt are
                // present, since decryption needs both; otherwise the box is emptied so earlier
                // text does not remain.
                if (!string.IsNullOrEmpty(certificateSettingsDto.CertificatePassword)
                    && !string.IsNullOrEmpty(certificateSettingsDto.CertificatePasswordSalt))
                {
                    string decryptedPassword = RijndaelManagedEncryption.DecryptRijndael(certificateSettingsDto.CertificatePassword, certificateSettingsDto.CertificatePasswordSalt);
                    certificatePasswordTxt.Text = decryptedPassword;
                }
                else
                {
                    certificatePasswordTxt.Text = string.Empty;
                }

                certificatePathTxt.Text = certificateSettingsDto.CertificatePath;

                ChangeCertificateFromStoreControlsState(false);
                ChangeCertificateFromPathControlsState(true);
            }

            if (certificateSettingsDto.CertificateType == CertificateTypeEnum.Store)
            {
                // Selection is by bound value, so the location, store and certificate lists need
                // their data bound before this runs.
                certificateLocationCombo.SelectedValue = certificateSettingsDto.CertificateLocation;
                certificateStoreCombo.SelectedValue = certificateSettingsDto.CertificateStore;
                certificateListCombo.SelectedValue = certificateSettingsDto.CertificateThumbnail;

                ChangeCertificateFromStoreControlsState(true);
                ChangeCertificateFromPathControlsState(false);
            }
        }

        /// <summary>
        /// Copies the two offline map paths into their text boxes as they are.
        /// </summary>
        private void FillOfflineMapsServer(OfflineMapsServerDto offlineMapsServerDto)
        {
            offlineMapsServerBasePathTxt.Text = offlineMapsServerDto.BasePath;
            offlineMapsServerBaseTempPathTxt.Text = offlineMapsServerDto.BaseTempPath;
        }

        /// <summary>
        /// Starts from the settings as currently loaded, so every value the form does not show is
        /// written back unchanged; only the fields set below are taken from the controls. Callers
        /// must validate first, because the log cleaner boxes are parsed with int.Parse. The
        /// returned object is the same one that was loaded.
        /// </summary>
        private async Task<CommandXSettingsDto> ConvertFormToSettingsJsonContractAsync()
        {
            // get all the data in this moment (some properties can have its value changed with other window)
            CommandXSettingsDto commandXSettings = await configuratorService.GetCommandXSettingsAsync();

            commandXSettings.FrontendUrl = webPagesUrlTxt.Text;
            commandXSettings.BackendUrl = dataApiUrlTxt.Text;
            // Origins are separated by single spaces and empty pieces are dropped: "a  b" yields
            // ["a", "b"], and a blank box yields an empty array.
            commandXSettings.CorsOrigins = StringExtensions.IsNullOrWhiteSpace(txtbx_CorsOrigins.Text)
                ? Array.Empty<string>()
                : txtbx_CorsOrigins.Text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank box stores an empty string, so whitespace-only input is not kept as a
            // format.
            commandXSettings.DefaultDateFormat = StringExtensions.IsNullOrWhiteSpace(txtbx_CustomDateTime.Text)
                ? string.Empty
                : txtbx_CustomDateTime.Text;
            // A blank box falls back to the header name "Authorization".
            commandXSettings.AuthorizationHeader = StringExtensions.IsNullOrWhiteSpace(txtbx_AuthorizationHeader.Text)
                ? "Authorization"
                : txtbx_AuthorizationHeader.Text;

            // Sets the database type and all three connection strings; the LocalDB case takes its
            // strings from local settings instead of the form.
            await SetDatabaseTypeAndConnectionStrings(commandXSettings);

            commandXSettings.NLog.LogDirectory = nLogLogDirectoryTxt.Text;
            // Missing job containers are created so the log cleaner entry can be added below.
            commandXSettings.Jobs ??= new JobsDto();
            commandXSettings.Jobs.JobProcessors ??= new Dictionary<string, JobProcessorDto>();
            // An existing log cleaner entry is reused, which keeps any of its fields this method
            // does not set.
            if (!commandXSettings.Jobs.JobProcessors.TryGetValue(LogsCleanerAgentSettingsKey, out JobProcessorDto logsCleanerAgentSettings))
            {
                logsCleanerAgentSettings = new JobProcessorDto();
                commandXSettings.Jobs.JobProcessors.Add(LogsCleanerAgentSettingsKey, logsCleanerAgentSettings);
            }
            // The interval is always one hour, 60 × 60 × 1000 = 3,600,000 ms, whatever the form
            // shows.
            logsCleanerAgentSettings.ExecutionIntervalInMilliseconds = (int)TimeSpan.FromHours(1).TotalMilliseconds;
            logsCleanerAgentSettings.Extra ??= new Dictionary<string, JToken>();
            // int.Parse throws on text that is not a number; ValidateFormBeforeSaving has already
            // required both boxes to hold positive integers, which is why the save path validates
            // before converting.
            logsCleanerAgentSettings.Extra[LogsCleanerAgentDeleteAfterTimeInDaysSettingsKey] = int.Parse(logsCleanerAgentDeleteAfterTimeInDaysTxt.Text);
            logsCleanerAgentSettings.Extra[LogsCleanerAgentMaxNumberOfEntriesToBeDeletedSettingsKey] = int.Parse(logsCleanerAgentMaxNumberOfEntriesToBeDeletedTxt.Text);

            commandXSettings.UseActiveDirectoryAuthentication = useActiveDirectoryAuthenticationCbx.Checked;
            commandXSettings.UseOAuthOnlyAuthentication = cbOAuthOnlyLogin.Checked;
            commandXSettings.IsDistributedSystem = runAsDistributedSystemCbx.Checked;
            commandXSettings.DistributedSystemName = txtbox_DistributedServerName.Text;

            commandXSettings.OfflineMapsServer.BasePath = offlineMapsServerBasePathTxt.Text;
            commandXSettings.OfflineMapsServer.BaseTempPath = offlineMapsServerBaseTempPathTxt.Text;

            commandXSettings.ReportsTempPath = reportsTempPathTxt.Text;

            commandXSettings.ExecutionModeSettings.RunAsService = runAsServiceCbx.Checked;
            commandXSettings.ExecutionModeSettings.ServiceAccountName = serviceAccountNameTxt.Text;
            commandXSettings.ExecutionModeSettings.ServiceAccountPassword = serviceAccountPasswordTxt.Text;

            // Anything other than the store radio counts as Path, including the case where neither
            // radio is checked.
            commandXSettings.CertificateSettings.CertificateType = !certificateFromStoreRadio.Checked ? CertificateTypeEnum.Path : CertificateTypeEnum.Store;

            if (commandXSettings.CertificateSettings.CertificateType == CertificateTypeEnum.Path)
            {
                commandXSettings.CertificateSettings.CertificatePath = certificatePathTxt.Text;

                // An empty password box keeps the encrypted password and salt already in the
                // loaded settings. New text is encrypted and both the value and its salt are
                // stored, because the fill step needs the pair to decrypt it.
                if (!string.IsNullOrEmpty(certificatePasswordTxt.Text))
                {
                    EncryptResult encryptedPassword = RijndaelManagedEncryption.EncryptRijndael(certificatePasswordTxt.Text);
                    commandXSettings.CertificateSettings.CertificatePassword = encryptedPassword.EncryptedValue;
                    commandXSettings.CertificateSettings.CertificatePasswordSalt = encryptedPassword.Salt;
                }
            }

            if (commandXSettings.CertificateSettings.CertificateType == CertificateTypeEnum.Store)
            {
                // The selected values are cast straight to their setting types, so the location
                // combo must be bound to StoreLocation values and the store and certificate combos
                // to strings.
                commandXSettings.CertificateSettings.CertificateStore = (string)certificateStoreCombo.SelectedValue;
                commandXSettings.CertificateSettings.CertificateLocation = (StoreLocation)certificateLocationCombo.SelectedValue;
                commandXSettings.CertificateSettings.CertificateThumbnail = (string)certificateListCombo.SelectedValue;
            }

            // An empty box keeps the administrator password already stored; new text is encrypted
            // before it is written.
            if (!string.IsNullOrEmpty(administratorPasswordTxt.Text))
            {
                commandXSettings.PasswordForAdministratorUser = EncryptionSettingsHelper.Encrypt(administratorPasswordTxt.Text);
            }

            // The proxy address and port are kept only when the checkbox is ticked and an address
            // is given; otherwise both are cleared. The username and password just below are
            // written from their boxes whatever the checkbox state.
            if (checkBoxUseProxyWhenConnectingLicenseServer.Checked && !string.IsNullOrEmpty(textBoxProxyAddressWhenConnectingLicenseServer.Text))
            {
                commandXSettings.Licensing.ProxyAddress = textBoxProxyAddressWhenConnectingLicenseServer.Text;
                commandXSettings.Licensing.ProxyPort = textBoxProxyPortWhenConnectingLicenseServer.Text ?? string.Empty;
            }
            else
            {
                commandXSettings.Licensing.ProxyAddress = string.Empty;
                commandXSettings.Licensing.ProxyPort = string.Empty;
            }
            commandXSettings.Licensing.ProxyUsername = textBoxLicensingProxyUsername.Text;
            commandXSettings.Licensing.ProxyPassword = textBoxLicensingProxyPassword.Text;

            // The sync proxy is kept only when the checkbox is ticked and an address is given; a
            // missing auth scheme selection counts as None.
            if (checkBoxUseSyncProxy.Checked && !string.IsNullOrEmpty(textBoxSyncProxyAddress.Text))
            {
                commandXSettings.SyncProxy.ProxyAddress = textBoxSyncProxyAddress.Text;
                commandXSettings.SyncProxy.ProxyPort = textBoxSyncProxyPort.Text ?? string.Empty;
                commandXSettings.SyncProxy.AuthScheme = (ProxyAuthSchemeEnum)(comboBoxSyncProxyAuthScheme.SelectedValue ?? ProxyAuthSchemeEnum.None);
                commandXSettings.SyncProxy.UseRabbitMqCredentials = checkBoxSyncProxyUseRabbitMqCredentials.Checked;

                // Separate credentials are stored only when the RabbitMQ credentials are not
                // reused and the scheme is neither Ntlm nor None. Example: any other scheme with
                // the reuse box unchecked stores the username; Ntlm, None or a ticked reuse box
                // clears both username and password.
                if (!checkBoxSyncProxyUseRabbitMqCredentials.Checked
                    && commandXSettings.SyncProxy.AuthScheme != ProxyAuthSchemeEnum.Ntlm
                    && commandXSettings.SyncProxy.AuthScheme != ProxyAuthSchemeEnum.None)
                {
                    commandXSettings.SyncProxy.ProxyUsername = textBoxSyncProxyUsername.Text;
                    // An empty password box keeps the encrypted sync proxy password already
                    // stored.
                    if (!string.IsNullOrEmpty(textBoxSyncProxyPassword.Text))
                    {
                        commandXSettings.SyncProxy.ProxyPassword = EncryptionSettingsHelper.Encrypt(textBoxSyncProxyPassword.Text);
                    }
                }
                else
                {
                    commandXSettings.SyncProxy.ProxyUsername = string.Empty;
                    commandXSettings.SyncProxy.ProxyPassword = string.Empty;
                }
            }
            else
            {
                // With the proxy off or no address given, all six sync proxy fields are reset, so
                // no stale scheme or credentials survive.
                commandXSettings.SyncProxy.ProxyAddress = string.Empty;
                commandXSettings.SyncProxy.ProxyPort = string.Empty;
                commandXSettings.SyncProxy.AuthScheme = ProxyAuthSchemeEnum.None;
                commandXSettings.SyncProxy.UseRabbitMqCredentials = false;
                commandXSettings.SyncProxy.ProxyUsername = string.Empty;
                commandXSettings.SyncProxy.ProxyPassword = string.Empty;
            }

            // All trailing slashes are trimmed from the authority, so a value ending in "/" or
            // "//" is stored without them.
            commandXSettings.BranemexMobile.Authority = txtMobileAuthority.Text.TrimEnd('/');
            commandXSettings.BranemexMobile.MetadataAddress = txtMobileMetaAddress.Text;
            commandXSettings.BranemexMobile.Audience = txtMobileClientId.Text;

            return commandXSettings;
        }

        /// <summary>
        /// Does nothing when the configurator settings cannot be loaded, leaving the loaded
        /// database type and connection strings as they were. The radio buttons pick the type; for
        /// SQL Server or PostgreSQL each string is built from the default settings combined with
        /// the form's values and then encrypted, and for LocalDB the local strings are encrypted as
        /// they are.
        /// </summary>
        private async Task SetDatabaseTypeAndConnectionStrings(CommandXSettingsDto commandXSettings)
        {
            ConfiguratorAppSettings configuration = configuratorService.GetConfiguratorAppSettings();
            if (configuration != null)
            {
                bool sqlServerUsed = rbSqlServer.Checked;
                bool postgreSQLUsed = rbPostgreSQL.Checked;

                if (sqlServerUsed)
                {
                    commandXSettings.DatabaseType = DatabaseTypeEnum.SqlServer;
                }
                else if (postgreSQLUsed)
                {
                    commandXSettings.DatabaseType = DatabaseTypeEnum.PostgreSQL;
                }
                else
                {
                    // Any selection other than SQL Server or PostgreSQL is treated as LocalDB. Its
                    // connection strings come from the local settings, not from the form.
                    commandXSettings.DatabaseType = DatabaseTypeEnum.LocalDB;
                }

                if (sqlServerUsed || postgreSQLUsed)
                {
                    // The defaults are loaded once and serve as the base for all three connection
                    // strings.
                    CommandXSettingsDto defaultValues = await configuratorService.GetDefaultValues();

                    var coreDbConnectionStringDto = GetCoreConnectionStringDto();
                    commandXSettings.ConnectionStrings.CoreEntitiesContext =
                        EncryptionConnectionStringHelper.EncryptConnectionString(
                            ConnectionStringHelper.GetNewConnectionString(
                                defaultValues.ConnectionStrings.CoreEntitiesContext,
                                coreDbConnectionStringDto,
                                commandXSettings.DatabaseType,
                                false));

                    var documentArchiveDbConnectionStringDto = GetDocumentArchiveConnectionStringDto();
                    commandXSettings.ConnectionStrings.DocumentArchiveContext =
                        EncryptionConnectionStringHelper.EncryptConnectionString(
                            ConnectionStringHelper.GetNewConnectionString(
                                defaultValues.ConnectionStrings.DocumentArchiveContext,
                                documentArchiveDbConnectionStringDto,
                                commandXSettings.DatabaseType,
                                false));

                    var logDbConnectionString = GetLogConnectionStringDto();
                    commandXSettings.ConnectionStrings.LogEntitiesContext =
                        EncryptionConnectionStringHelper.EncryptConnectionString(
                            ConnectionStringHelper.GetNewConnectionString(
                                defaultValues.ConnectionStrings.LogEntitiesContext,
                                logDbConnectionString,
                                commandXSettings.DatabaseType,
                                false));
                }
                else
                {
                    // If LocalConnectionStrings is missing, the null-conditional passes null to
                    // the encryption helper for each of the three strings.
                    commandXSettings.ConnectionStrings.CoreEntitiesContext = EncryptionConnectionStringHelper.EncryptConnectionString(configuration.LocalConnectionStrings?.CoreEntitiesContext);
                    commandXSettings.ConnectionStrings.DocumentArchiveContext = EncryptionConnectionStringHelper.EncryptConnectionString(configuration.LocalConnectionStrings?.DocumentArchiveContext);
                    commandXSettings.ConnectionStrings.LogEntitiesContext = EncryptionConnectionStringHelper.EncryptConnectionString(configuration.LocalConnectionStrings?.LogEntitiesContext);
                }
            }
        }

        /// <summary>
        /// The three readers differ only in which controls they read; each call builds a new object
        /// from current control text.
        /// </summary>
        private ConnectionStringDto GetLogConnectionStringDto()
        {
            return new ConnectionStringDto(logDbServerTxt.Text, logDbNameTxt.Text, logDbUseIntegratedAuthCbx.Checked, logDbUserTxt.Text, logDbPasswordTxt.Text, logDbSSLModeCbx.Checked, logDbPortTxt.Text);
        }

        private ConnectionStringDto GetCoreConnectionStringDto()
        {
            return new ConnectionStringDto(coreDbServerTxt.Text, coreDbNameTxt.Text, coreDbUseIntegratedAuthCbx.Checked, coreDbUserTxt.Text, coreDbPasswordTxt.Text, coreDbSSLModeCbx.Checked, coreDbPortTxt.Text);
        }

        private ConnectionStringDto GetDocumentArchiveConnectionStringDto()
        {
            return new ConnectionStringDto(documentArchiveDbServerTxt.Text, documentArchiveDbNameTxt.Text, documentArchiveDbUseIntegratedAuthCbx.Checked, documentArchiveDbUserTxt.Text, documentArchiveDbPasswordTxt.Text, documentArchiveDbSSLModeCbx.Checked, documentArchiveDbPortTxt.Text);
        }

        /// <summary>
        /// Shows a service-account message instead of the raw error when starting the service
        /// failed and the core database uses integrated authentication; any other failure shows the
        /// exception message. Either way the exception is logged only after the message box is
        /// closed, because MessageBox.Show blocks until it is dismissed.
        /// </summary>
        private void HandleException(Exception ex)
        {
            // Only the core database's integrated-auth setting decides between the two messages;
            // the document archive and log databases are not checked.
            ConnectionStringDto connectionStringDto = GetCoreConnectionStringDto();

            if (ex is CommandExecutionException commandExecutionException
                && ServicesCommandHelper.CheckIfCommandIsServiceStart(commandExecutionException.Command)
                && connectionStringDto.UseIntegratedAuth)
            {
                // An empty account box falls back to defaultServiceUser for the name shown in the
                // message.
                string serviceUsername = string.IsNullOrEmpty(serviceAccountNameTxt.Text)
                    ? defaultServiceUser
                    : serviceAccountNameTxt.Text;

                string serviceStartErrorMessage = string.Format(Resources.ServiceStartDatabaseError, serviceUsername);
                MessageBox.Show(
                    serviceStartErrorMessage,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(
                    ex.Message,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }

            logger.Error(ex);
        }

        /// <summary>
        /// Exceptions are caught here because an async void handler returns no task a caller could
        /// observe; the early return keeps the success message from appearing after a failure.
        /// </summary>
        private async void runServiceBtn_Click(object sender, EventArgs e)
        {
            try
            {
                await configuratorService.RunServiceAsync();
            }
            catch (Exception exception)
            {
                HandleException(exception);
                return;
            }

            MessageBox.Show(Resources.ServiceHasStarted, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure shows its message and returns false,
        /// so the user sees one problem per save attempt.
        /// </summary>
        private async Task<bool> ValidateFormBeforeSaving()
        {
            string dataUrl = dataApiUrlTxt.Text;
            string websiteUrl = webPagesUrlTxt.Text;

            if (string.IsNullOrEmpty(dataUrl) || string.IsNullOrEmpty(websiteUrl))
            {
                ShowValidationErrorMessageBox(Resources.EmptyUrlValidationText);
                return false;
            }

            // Both URLs must carry a protocol as judged by UrlHelper; an address given without one
            // is rejected.
            if (!UrlHelper.HasProtocolDefined(dataUrl) || !UrlHelper.HasProtocolDefined(websiteUrl))
            {
                ShowValidationErrorMessageBox(Resources.MissingProtocolUrlValidationText);
                return false;
            }

            // A certificate has to be selected only when running as a service with the store radio
            // checked; the path option is not checked here.
            if (runAsServiceCbx.Checked
                && certificateFromStoreRadio.Checked
                && certificateListCombo.SelectedValue == null)
            {
                ShowValidationErrorMessageBox(Resources.EmptyCertificateThumbnailValidationText);
                return false;
            }

            if (string.IsNullOrEmpty(offlineMapsServerBasePathTxt.Text) || string.IsNullOrEmpty(offlineMapsServerBaseTempPathTxt.Text))
            {
                ShowValidationErrorMessageBox(Resources.EmptyOfflineMapsServerPathValidationText);
                return false;
            }

            // The temp path must not begin with the base path, judged as a plain text prefix: base
            // "C:\maps" rejects "C:\maps\tmp" and also "C:\mapsTemp".
            if (!string.IsNullOrEmpty(offlineMapsServerBasePathTxt.Text)
                 && !string.IsNullOrEmpty(offlineMapsServerBaseTempPathTxt.Text)
                 && offlineMapsServerBaseTempPathTxt.Text.StartsWith(offlineMapsServerBasePathTxt.Text))
            {
                ShowValidationErrorMessageBox(Resources.OfflineMapsServerPathValidationText);
                return false;
            }

            if (string.IsNullOrEmpty(reportsTempPathTxt.Text))
            {
                ShowValidationErrorMessageBox(Resources.EmptyReportsTempPathValidationText);
                return false;
            }

            // On a first run an administrator password is required; later runs may leave the box
            // empty, which keeps the stored password during conversion.
            if (configuratorService.IsItFirstRun() && string.IsNullOrEmpty(administratorPasswordTxt.Text))
            {
                ShowValidationErrorMessageBox(Resources.PasswordForAdministratorUserValidationText);
                return false;
            }

            // Both log cleaner values must parse as integers above zero: "0", "-3" and "abc" are
            // rejected. This guards the int.Parse calls in the conversion step.
            if (!int.TryParse(logsCleanerAgentDeleteAfterTimeInDaysTxt.Text, out int deleteAfterTimeInDays) || deleteAfterTimeInDays <= 0)
            {
                ShowValidationErrorMessageBox(Resources.LogsCleanerAgentDeleteAfterTimeInDaysValidationText);
                return false;
            }

            if (!int.TryParse(logsCleanerAgentMaxNumberOfEntriesToBeDeletedTxt.Text, out int maxNumberOfEntriesToBeDeleted) || maxNumberOfEntriesToBeDeleted <= 0)
            {
                ShowValidationErrorMessageBox(Resources.LogsCleanerAgentMaxNumberOfEntriesToBeDeletedValidationText);
                return false;
            }

            return true;
        }

        private static void ShowValidationErrorMessageBox(string validationText)
        {
            MessageBox.Show(
                validationText,
                string.Empty,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }

        /// <summary>
        /// Steps run in order: validate, convert, save, maintenance, security file. A failed
        /// validation stops silently after its own message; an exception in any step skips the
        /// remaining ones and the success message and goes to HandleException.
        /// </summary>
        private async void saveBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (await ValidateFormBeforeSaving())
                {
                    CommandXSettingsDto settings = await ConvertFormToSettingsJsonContractAsync();
                    await configuratorService.SaveCommandSettingsAsync(settings);
                    // Maintenance and the security file run only after the save call has returned
                    // without an exception.
                    await configuratorService.DoCommandXSettingsMaintenanceAsync();
                    await CreateSecurityFile();

                    MessageBox.Show(
                        Resources.SettingsSavedCorrectly,
                        string.Empty,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
            }
            catch (Exception exception)
            {
                HandleException(exception);
            }
        }
    }
}
