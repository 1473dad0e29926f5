/*
 * Handles the configurator window's events and keeps its controls consistent with the chosen
 * options. On first show it may run settings maintenance, writes a security file and then loads
 * the form. Checkbox and radio handlers enable, hide and reflow the database, service and
 * certificate controls, and the test buttons build a connection string from the form and try to
 * open it. RearrangeControls looks up every panel control in _originalLocations, so
 * SaveInitialPanelLayout has to record them before any reflow. Closing the window may offer to
 * start the service, then checks a registry value for WebSockets.
 */
using CommandLine;
using Common;
using MiviZo.Configurator.AppSettings;
using MiviZo.Configurator.Dto;
using MiviZo.Configurator.Helpers;
using MiviZo.Configurator.Properties;
using MiviZo.SettingsProcessor.Dto;
using MiviZo.SettingsProcessor.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.Win32;
using NLog;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TextBox;

namespace MiviZo.Configurator
{
    public partial class CommandXConfiguratorForm : Form
    {
        #region Event handlers

        #region Form events

        private void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// While integrated auth is checked, the user and password boxes are disabled. The document
        /// archive and log database sections below use the same pattern with their own controls.
        /// </summary>
        private void coreDbUseIntegratedAuthCbx_CheckedChanged(object sender, EventArgs e)
        {
            if(coreDbUseIntegratedAuthCbx.Checked)
            {
                coreDbUserTxt.Enabled = false;
                coreDbPasswordTxt.Enabled = false;
            }
            else
            {
                coreDbUserTxt.Enabled = true;
                coreDbPasswordTxt.Enabled = true;
            }
        }

        private void documentArchiveDbUseIntegratedAuthCbx_CheckedChanged(object sender, EventArgs e)
        {
            if(documentArchiveDbUseIntegratedAuthCbx.Checked)
            {
                documentArchiveDbUserTxt.Enabled = false;
                documentArchiveDbPasswordTxt.Enabled = false;
            }
            else
            {
                documentArchiveDbUserTxt.Enabled = true;
                documentArchiveDbPasswordTxt.Enabled = true;
            }
        }

        private void logDbUseIntegratedAuthCbx_CheckedChanged(object sender, EventArgs e)
        {
            if(logDbUseIntegratedAuthCbx.Checked)
            {
                logDbUserTxt.Enabled = false;
                logDbPasswordTxt.Enabled = false;
            }
            else
            {
                logDbUserTxt.Enabled = true;
                logDbPasswordTxt.Enabled = true;
            }
        }

        /// <summary>
        /// Settings maintenance runs on every first run, or when DoCommandXSettingsMaintenance is
        /// set. After that, the security file is written and the form is loaded, in that order.
        /// </summary>
        private async void CommandXConfiguratorForm_Shown(object sender, EventArgs e)
        {
            // Captured before maintenance because maintenance can change the answer. This early
            // value also decides the password prompt at the end.
            var isItFirstRun = configuratorService.IsItFirstRun();

            if(DoCommandXSettingsMaintenance || isItFirstRun)
            {
                try
                {
                    await configuratorService.DoCommandXSettingsMaintenanceAsync();

                    // Asked again after maintenance, so the success message only appears once the
                    // settings no longer count as a first run.
                    if(!configuratorService.IsItFirstRun())
                    {
                        MessageBox.Show(Resources.SettingsUpdatedCorrectly, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch(Exception exception)
                {
                    logger.Error(exception, string.Empty);
                    // The exception is logged, then rethrown from this async void handler, so it
                    // leaves the handler on the UI context rather than being swallowed.
                    throw;
                }
            }

            // The security file is built from the stored settings, so it is written before the
            // form load reads them into the controls.
            await CreateSecurityFile();
            await CommandXConfiguratorForm_LoadAsync(sender, e);

            // Checked after the form is filled, so the text box already holds any stored password. On a
            // first run with no password, the user is told to enter one.
            if(isItFirstRun && string.IsNullOrEmpty(administratorPasswordTxt.Text))
            {
                MessageBox.Show(Resources.PasswordForAdministratorUserValidationText, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void nLogLogDirectoryTxt_MouseClick(object sender, MouseEventArgs e)
        {
            using var openFileDialog = new FolderBrowserDialog
            {
                SelectedPath = nLogLogDirectoryTxt.Text
            };

            var result = openFileDialog.ShowDialog();

            if(result == DialogResult.OK)
            {
                nLogLogDirectoryTxt.Text = openFileDialog.SelectedPath;
            }
        }

        /// <summary>
        /// LocalDB is the fallback whenever neither the SQL Server radio nor the PostgreSQL radio
        /// is checked.
        /// </summary>
        private DatabaseTypeEnum GetDatabaseType()
        {
            if (rbSqlServer.Checked)
                return DatabaseTypeEnum.SqlServer;

            if (rbPostgreSQL.Checked)
                return DatabaseTypeEnum.PostgreSQL;

            return DatabaseTypeEnum.LocalDB;
        }

        /// <summary>
        /// The three per-database test buttons pass only a DTO, so defaultConnectionString is empty
        /// for them. The LocalDB button passes an empty DTO together with the stored LocalDB
        /// string. Success or failure is reported in a message box, not returned.
        /// </summary>
        private void TestConnectionAndShowInfo(ConnectionStringDto coreDbConnectionStringDto, string defaultConnectionString = "")
        {
            var databaseType = GetDatabaseType();

            // The string is built from the same provider that is passed to DbExistenceContext
            // below, so both agree on the database type.
            var connectionString = ConnectionStringHelper.GetNewConnectionString(defaultConnectionString, coreDbConnectionStringDto, databaseType, true);

            var connected = false;
            var errorMessage = string.Empty;

            try
            {
                using (var dbContext = new DbExistenceContext(connectionString, databaseType))
                {
                    dbContext.Database.OpenConnection();

                    // Read while the connection is still open. For non-PostgreSQL providers this
                    // returns an empty string, giving a plain success message.
                    var walWarning = GetWalLevelWarning(dbContext, databaseType);

                    dbContext.Database.CloseConnection();
                    // Set only after the open and the WAL query have both finished. Any earlier
                    // exception therefore leaves it false, and the finally block reports a
                    // failure.
                    connected = true;

                    if(string.IsNullOrEmpty(walWarning))
                    {
                        MessageBox.Show(Resources.TestDbSuccess, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show(Resources.TestDbSuccess + Environment.NewLine + Environment.NewLine + walWarning, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch(Exception exception)
            {
                logger.Error(exception, string.Empty);
                errorMessage = exception.Message;
            }
            finally
            {
                if(!connected)
                {
                    // The failure message shows the exception text and the connection string with
                    // its password removed, so the password never appears in the dialog.
                    var message = $"{Resources.TestDbFail}{Environment.NewLine}{Environment.NewLine}{errorMessage}{Environment.NewLine}{Environment.NewLine}{ConnectionStringHelper.GetConnectionStringWithoutPassword(connectionString)}";
                    MessageBox.Show(message, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Example: a PostgreSQL server reporting "replica" produces the formatted warning, while
        /// "logical" or "LOGICAL" produces an empty string. Query errors are logged and treated as
        /// no warning, so a working connection still reports success.
        /// </summary>
        private string GetWalLevelWarning(DbExistenceContext dbContext, DatabaseTypeEnum databaseType)
        {
            if (databaseType != DatabaseTypeEnum.PostgreSQL)
            {
                return string.Empty;
            }

            try
            {
                var walLevel = dbContext.GetWalLevel();
                return string.Equals(walLevel, "logical", StringComparison.OrdinalIgnoreCase)
                    ? string.Empty
                    : string.Format(Resources.TestDbPostgreSqlWalLevelWarning, walLevel);
            }
            catch (Exception ex)
            {
                logger.Error(ex, string.Empty);
                return string.Empty;
            }
        }

        private void TestDbButton_Click(object sender, EventArgs e)
        {
            var coreDbConnectionStringDto = GetCoreConnectionStringDto();

            TestConnectionAndShowInfo(coreDbConnectionStringDto);
        }

        private void testDocumentArchiveDbBtn_Click(object sender, EventArgs e)
        {
            var documentArchiveConnectionStringDto = GetDocumentArchiveConnectionStringDto();

            TestConnectionAndShowInfo(documentArchiveConnectionStringDto);
        }

        private void testLogDbBtn_Click(object sender, EventArgs e)
        {
            var logConnectionStringDto = GetLogConnectionStringDto();

            TestConnectionAndShowInfo(logConnectionStringDto);
        }

        /// <summary>
        /// The enable flags cascade: service controls, then the certificate radios, then the store
        /// controls and the path controls. The path controls are set twice, once directly and once
        /// through ChangeCertificateFromStoreControlsState.
        /// </summary>
        private void ChangeServiceControlsState(bool state)
        {
            serviceAccountNameLbl.Enabled = state;
            serviceAccountNameTxt.Enabled = state;
            serviceAccountPasswordLbl.Enabled = state;
            serviceAccountPasswordTxt.Enabled = state;

            ChangeCertificateControlsState(state);
        }

        private void ChangeCertificateControlsState(bool state)
        {
            certificateFromDiscRadio.Enabled = state;
            certificateFromStoreRadio.Enabled = state;

            ChangeCertificateFromStoreControlsState(state);
            ChangeCertificateFromPathControlsState(state);
        }

        private void ChangeCertificateFromStoreControlsState(bool state)
        {
            certificateListCombo.Enabled = state;
            certificateStoreCombo.Enabled = state;
            certificateLocationCombo.Enabled = state;

            ChangeCertificateFromPathControlsState(state);
        }

        private void ChangeCertificateFromPathControlsState(bool state)
        {
            certificatePathLbl.Enabled = state;
            certificatePathTxt.Enabled = state;
            certificatePathBrowseBtn.Enabled = state;
            certificatePasswordLbl.Enabled = state;
            certificatePasswordTxt.Enabled = state;
        }

        private void runAsServiceCbx_CheckedChanged(object sender, EventArgs e)
        {
            if(runAsServiceCbx.Checked)
            {
                ChangeServiceControlsState(true);
            }
            else
            {
                ChangeServiceControlsState(false);
            }
        }

        private bool IsAnyHttps()
        {
            return UrlHelper.IsUrlHttps(dataApiUrlTxt.Text) || UrlHelper.IsUrlHttps(webPagesUrlTxt.Text);
        }

        /// <summary>
        /// Certificate controls are usable only when the data API URL or the web pages URL is HTTPS
        /// and the app runs as a service. Otherwise they are all disabled.
        /// </summary>
        private void UrlTextChanged()
        {
            if(IsAnyHttps() && runAsServiceCbx.Checked)
            {
                ChangeCertificateControlsState(true);

                if (!certificateFromDiscRadio.Checked && !certificateFromStoreRadio.Checked)
                {
                    // Defaults to the store source when no source is chosen. Setting Checked
                    // raises certificateFromStoreRadio_CheckedChanged, which disables the path
                    // controls again.
                    certificateFromStoreRadio.Checked = true;
                }
            }
            else
            {
                ChangeCertificateControlsState(false);
            }
        }

        private void dataApiUrlTxt_TextChanged(object sender, EventArgs e)
        {
            UrlTextChanged();
        }

        private void webPagesUrlTxt_TextChanged(object sender, EventArgs e)
        {
            UrlTextChanged();
        }

        private void certificatePathBrowseBtn_Click(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog();
            var result = openFileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                var certFilePath = openFileDialog.FileName;
                certificatePathTxt.Text = certFilePath;
            }
        }

        private void certificateStoreCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeCertificateFromStoreSettings();
        }

        private void certificateLocationCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeCertificateFromStoreSettings();
        }

        /// <summary>
        /// Runs only when both combos have a selection. The store value is cast to string and the
        /// location value is unboxed to StoreLocation, so both combos must be bound to values of
        /// those types.
        /// </summary>
        private void ChangeCertificateFromStoreSettings()
        {
            if(certificateStoreCombo.SelectedItem != null && certificateLocationCombo.SelectedItem != null)
            {
                var selectedStore = (string)certificateStoreCombo.SelectedValue;
                var selectedLocation = certificateLocationCombo.SelectedValue;

                var certs = CertificationHelper.GetCertficatesFromStore(selectedStore, (StoreLocation)selectedLocation);

                var certList = certs.Cast<X509Certificate2>().ToList();
                // Each item shows the certificate's FriendlyName, or its issuer name when
                // FriendlyName is empty. The thumbprint is kept alongside as the identifying
                // value.
                var certItems = certList.Select(cert => new { Thumbprint = cert.Thumbprint, Name = string.IsNullOrEmpty(cert.FriendlyName) ? cert.IssuerName.Name : cert.FriendlyName }).ToArray();

                // Assigning a new array replaces the whole list, so certificates from the
                // previously selected store do not remain.
                certificateListCombo.DataSource = certItems;
            }
        }

        /// <summary>
        /// The order of the two calls matters. ChangeCertificateFromStoreControlsState(true) also
        /// enables the path controls, so the second call is what turns them off.
        /// </summary>
        private void certificateFromStoreRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (certificateFromStoreRadio.Checked)
            {
                ChangeCertificateFromStoreControlsState(true);
                ChangeCertificateFromPathControlsState(false);
            }
        }

        /// <summary>
        /// Here the path controls end up enabled and the store controls disabled. Only the radio
        /// that becomes checked acts; the one being unchecked does nothing.
        /// </summary>
        private void certificateFromDiscRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (certificateFromDiscRadio.Checked)
            {
                ChangeCertificateFromStoreControlsState(false);
                ChangeCertificateFromPathControlsState(true);
            }
        }

        /// <summary>
        /// Fires both when this radio gains its check and when it loses it. Each call therefore
        /// passes the current Checked state rather than assuming true.
        /// </summary>
        private void rbSqlServer_CheckedChanged(object sender, EventArgs e)
        {
            SetSqlServerValues(rbSqlServer.Checked);
            SetSqlValues(rbSqlServer.Checked);
            ApplyDatabaseProviderSelection();
            // Reflow must follow the visibility changes above, because RearrangeControls collapses
            // only controls that are currently hidden.
            UpdatePanelLayout();
        }

        private void rbLocalDB_CheckedChanged(object sender, EventArgs e)
        {
            SetSqlServerValues(rbSqlServer.Checked);
            ApplyDatabaseProviderSelection();
        }

        private void rbPostgreSQL_CheckedChanged(object sender, EventArgs e)
        {
            SetSqlServerValues(rbPostgreSQL.Checked);
            SetPostgreSqlValues(rbPostgreSQL.Checked);
            ApplyDatabaseProviderSelection();
            UpdatePanelLayout();
        }

        /// <summary>
        /// With SQL Server selected, the integrated auth boxes are enabled and the SSL mode and
        /// port controls are hidden. Otherwise the SSL mode and port controls are shown.
        /// </summary>
        private void SetSqlValues(bool enabled)
        {           
            coreDbUseIntegratedAuthCbx.Enabled = enabled;
            logDbUseIntegratedAuthCbx.Enabled = enabled;
            documentArchiveDbUseIntegratedAuthCbx.Enabled = enabled;

            coreDbSSLModeCbx.Visible = !enabled;
            logDbSSLModeCbx.Visible = !enabled;
            documentArchiveDbSSLModeCbx.Visible = !enabled;
            coreDbPortTxt.Visible = !enabled;
            logDbPortTxt.Visible = !enabled;
            documentArchiveDbPortTxt.Visible = !enabled;
            coreDbPortLbl.Visible = !enabled;
            logDbPortLbl.Visible = !enabled;
            documentArchiveDbPortLbl.Visible = !enabled;
        }

        private void SetPostgreSqlValues(bool enabled)
        {
            coreDbSSLModeCbx.Enabled = enabled;
            logDbSSLModeCbx.Enabled = enabled;
            documentArchiveDbSSLModeCbx.Enabled = enabled;
            coreDbPortTxt.Enabled = enabled;
            logDbPortTxt.Enabled = enabled;
            documentArchiveDbPortTxt.Enabled = enabled;
            // Unchecking integrated auth for PostgreSQL raises the integrated auth CheckedChanged
            // handlers, which re-enable the user and password boxes before the checkboxes are
            // hidden.
            coreDbUseIntegratedAuthCbx.Checked = !enabled;
            logDbUseIntegratedAuthCbx.Checked = !enabled;
            documentArchiveDbUseIntegratedAuthCbx.Checked = !enabled;
            coreDbUseIntegratedAuthCbx.Visible = !enabled;
            logDbUseIntegratedAuthCbx.Visible = !enabled;
            documentArchiveDbUseIntegratedAuthCbx.Visible = !enabled;
        }

        private void SaveInitialPanelLayout()
        {
            SavePanelLayout(panelCoreDB);
            SavePanelLayout(panelDocumentArchiveDB);
            SavePanelLayout(panelLogDB);
        }

        /// <summary>
        /// Records each control's position as placed in the designer. Later reflows always start
        /// from these saved points, so repeated switching doesn't shift controls further each time.
        /// </summary>
        private void SavePanelLayout(Panel panel)
        {
            foreach (Control control in panel.Controls)
            {
                _originalLocations[control] = control.Location;
            }
        }

        private void UpdatePanelLayout()
        {
            RearrangeControls(panelCoreDB);
            RearrangeControls(panelLogDB);
            RearrangeControls(panelDocumentArchiveDB);
        }

        /// <summary>
        /// Hidden controls are collapsed by moving the visible controls below them up. Example:
        /// controls at Y 10, 40 (hidden, height 20) and 70. The offset becomes 20 plus the gap 70 -
        /// (40 + 20) = 10, so 30. The last control moves to 40.
        /// </summary>
        private void RearrangeControls(Panel panel)
        {
            // Sorting by saved Y rather than current Y keeps the top-to-bottom order stable across
            // reflows.
            var orderedControls = panel.Controls.Cast<Control>().OrderBy(c => _originalLocations[c].Y).ToList();
            int yOffset = 0;

            foreach (var control in orderedControls)
            {
                var originalLocation = _originalLocations[control];

                if (!control.Visible)
                {
                    // When the hidden control is the last one, there is no next control, so only
                    // its height is added to the offset.
                    var nextControl = orderedControls.SkipWhile(c => c != control).Skip(1).FirstOrDefault();
                    yOffset += control.Height;

                    if (nextControl != null)
                    {
                        yOffset += _originalLocations[nextControl].Y - (originalLocation.Y + control.Height);
                    }
                }
                else
                {
                    control.Location = new Point(originalLocation.X, originalLocation.Y - yOffset);
                }
            }

            var visibleControls = orderedControls.Where(c => c.Visible).ToList();

            if (visibleControls.Count > 0)
            {
                // The panel shrinks or grows to fit its lowest visible control plus a 5-pixel
                // margin. With the example above, bottom 60 gives a height of 65.
                panel.Height = visibleControls.Max(c => c.Bottom) + 5;
            }
        }

        /// <summary>
        /// The three database panels and the LocalDB test button are always in opposite enabled
        /// states.
        /// </summary>
        private void SetSqlServerValues(bool enabled)
        {
            panelCoreDB.Enabled       = enabled;
            panelLogDB.Enabled        = enabled; 
            panelDocumentArchiveDB.Enabled  = enabled;
            btnTestLocalDB.Enabled          = !enabled;
        }

        /// <summary>
        /// Tests the connection string stored under LocalConnectionStrings.CoreEntitiesContext in
        /// the configurator settings, with no values taken from the form.
        /// </summary>
        private void btnTestLocalDB_Click(object sender, EventArgs e)
        {
            var configuratorAppSettings = configuratorService.GetConfiguratorAppSettings();

            TestConnectionAndShowInfo(new ConnectionStringDto(), configuratorAppSettings.LocalConnectionStrings.CoreEntitiesContext);
        }

        /// <summary>
        /// Runs the service check only when the service option is checked. Answering Yes cancels
        /// the close, starts the service and returns before base.OnFormClosing, so the window stays
        /// open.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if(runAsServiceCbx.Checked)
            {
                try
                {
                    // The async call runs on the thread pool while the UI thread blocks on Result,
                    // so its continuations don't need the blocked UI thread.
                    Task<bool> isRunTask = Task.Run(async () => await configuratorService.CheckServiceIsRunning());

                    if(!isRunTask.Result)
                    { 
                        var result = MessageBox.Show(Resources.IsRunService, String.Empty, MessageBoxButtons.YesNo);

                        if (result == DialogResult.Yes)
                        {
                            e.Cancel = true;

                            var task = Task.Run(async () =>
                            {
                                await configuratorService.RunServiceAsync();
                            });

                            task.Wait();
                            
                            MessageBox.Show(Resources.ServiceHasStarted, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);

                            return;
                        }
                    }
                }
                catch(Exception exception)
                {
                    // Errors from the check or the start arrive wrapped by Result or Wait. After
                    // handling, closing continues normally.
                    HandleException(exception);
                }
            }

            // Only informs the user. It never cancels the close.
            if(!IsWebSocketProtocolEnabled())
            {
                MessageBox.Show(Resources.EnableWebsocketInfo, String.Empty, MessageBoxButtons.OK);
            }

            base.OnFormClosing(e);
        }

        /// <summary>
        /// Returns true only when the registry key exists and its WebSockets value is present with
        /// non-empty text. Any error is handled and counts as disabled.
        /// </summary>
        private bool IsWebSocketProtocolEnabled()
        {
            try
            {
                RegistryKey? installationPath = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\InetStp\Components", false);

                object? iisWebSocketSetting = null;

                if (installationPath != null)
                {
                    iisWebSocketSetting = installationPath.GetValue("WebSockets");
                }

                if(installationPath == null || iisWebSocketSetting == null || String.IsNullOrEmpty(iisWebSocketSetting.ToString()))
                {
                    return false;
                }
            }
            catch(Exception exception)
            {
                HandleException(exception);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Like the log directory picker, the dialog opens at the current text, and a cancel leaves
        /// the text unchanged.
        /// </summary>
        private void offlineMapsServerBasePathTxt_MouseClick(object sender, MouseEventArgs e)
        {
            using var openFileDialog = new FolderBrowserDialog
            {
                SelectedPath = offlineMapsServerBasePathTxt.Text
            };

            var result = openFileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                offlineMapsServerBasePathTxt.Text = openFileDialog.SelectedPath;
            }
        }

        private void offlineMapsServerBaseTempPathTxt_MouseClick(object sender, MouseEventArgs e)
        {
            using var openFileDialog = new FolderBrowserDialog
            {
                SelectedPath = offlineMapsServerBaseTempPathTxt.Text
            };

            var result = openFileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                offlineMapsServerBaseTempPathTxt.Text = openFileDialog.SelectedPath;
            }
        }

        private void reportsTempPathTxt_MouseClick(object sender, MouseEventArgs e)
        {
            using var openFileDialog = new FolderBrowserDialog
            {
                SelectedPath = reportsTempPathTxt.Text
            };

            var result = openFileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                reportsTempPathTxt.Text = openFileDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Writes nothing when there are no stored settings or FrontendUrl is empty. Otherwise it
        /// passes the executing assembly's build date and the startup folder to SecurityHelper.
        /// </summary>
        private async Task CreateSecurityFile()
        {
            var settings = await configuratorService.GetCommandXSettingsAsync();

            if (settings is not null && !String.IsNullOrEmpty(settings.FrontendUrl))
            {
                DateTime buildDate = Common.EnvironmentHelper.GetBuildDate(Assembly.GetExecutingAssembly());

                await SecurityHelper.CreateSecurityFile(Application.StartupPath, buildDate, settings.FrontendUrl);
            }
        }

        #endregion Form events

        #region Settings events
        #endregion Settings events

        #endregion Event handlers

        /// <summary>
        /// Sets the captions first and then applies the enable state, so the state logic sees
        /// labelled controls.
        /// </summary>
        private void SetGenerateSelfSignedCertificateResources()
        {
            labelSelfSignedCertificateDnsName.Text = Resources.SelfSignedCertificateDnsName;
            labelSelfSignedCertificatePassword.Text = Resources.SelfSignedCertificatePassword;
            btnGenerateSelfSignedCertificate.Text = Resources.Generate;
            checkBoxGenerateSelfSignedCertificate.Text = Resources.GenerateSelfSignedCertificate;

            SetStateForGenerateSelfSignedCertificateResources();
        }

        private void SetUseProxyWhenConnectionLicenseServer()
        {
            labelProxyAddressWhenConnectingLicenseServer.Text = Resources.ProxyAddressWhenConnectingLicenseServer;
            labelProxyPortWhenConnectingLicenseServer.Text = Resources.ProxyPortWhenConnectingLicenseServer;
            checkBoxUseProxyWhenConnectingLicenseServer.Text = Resources.UseProxyWhenConnectingLicenseServer;
            // These two captions are fixed strings, not taken from Resources.
            labelLicensingProxyUsername.Text = "Benutzername (optional)";
            labelLicensingProxyPassword.Text = "Passwort (optional)";

            SetStateForUseProxyWhenConnectingLicenseServer();
        }

        private void SetSyncProxyResources()
        {
            groupBoxSyncProxy.Text = "Sync-Proxy (RabbitMQ / STOMP/WSS)";
            groupBoxLicensingProxy.Text = "Lizenz-Server-Proxy";
            proxyPage.Text = "Proxy";

            checkBoxUseSyncProxy.Text = "Proxy für Sync-Verbindung (STOMP/WSS) verwenden";
            labelSyncProxyAddress.Text = "Proxy-Adresse";
            labelSyncProxyPort.Text = "Port";

            labelSyncProxyAuthScheme.Text = "Proxy-Authentifizierung";
            checkBoxSyncProxyUseRabbitMqCredentials.Text = "RabbitMQ-Anmeldedaten als Proxy-Auth verwenden\r\n(Credentials aus CX-Datenbank)";
            labelSyncProxyUsername.Text = "Benutzername";
            labelSyncProxyPassword.Text = "Passwort";
        }

        /// <summary>
        /// The integer values 0 to 3 are the scheme identifiers stored as the combo's values, and
        /// the default selection is 0, no authentication.
        /// </summary>
        private void InitSyncProxyAuthSchemeCombo()
        {
            TextValueDto<int>[] schemes = new[]
            {
                new TextValueDto<int>(
                    "Keine Authentifizierung", 0),
                new TextValueDto<int>(
                    "Windows-Anmeldedaten (Kerberos/NTLM)", 1),
                new TextValueDto<int>(
                    "NTLM (explizite Credentials)", 2),
                new TextValueDto<int>(
                    "Basic (explizite Credentials)", 3),
            };

            // The member names are set before DataSource so binding uses them. SelectedValue is
            // set last because it only matches items that are already bound.
            comboBoxSyncProxyAuthScheme.DisplayMember = radioDefaultDisplayMember;
            comboBoxSyncProxyAuthScheme.ValueMember = radioDefaultValueMember;
            comboBoxSyncProxyAuthScheme.DataSource = schemes;
            comboBoxSyncProxyAuthScheme.SelectedValue = 0;
        }

        /// <summary>
        /// All three sync proxy inputs recompute the control state the same way, so any change to
        /// the checkbox, scheme or credentials option refreshes all dependent controls.
        /// </summary>
        private void checkBoxUseSyncProxy_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSyncProxyControlStates();
        }

        private void comboBoxSyncProxyAuthScheme_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateSyncProxyControlStates();
        }

        private void checkBoxSyncProxyUseRabbitMqCredentials_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSyncProxyControlStates();
        }
    }
}
