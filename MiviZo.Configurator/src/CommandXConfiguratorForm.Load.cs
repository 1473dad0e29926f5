/*
 * Fills the configurator form's controls from the stored CommandX settings when the form loads.
 * One async call through the configurator service fetches the settings; each setting is then
 * copied into its control, with helper methods for the grouped sections. Missing optional values
 * fall back to defaults, and the administrator password is shown only after it is decrypted.
 */
using Common;
using Common.Logging;
using MiviZo.Configurator.Interfaces;
using MiviZo.SettingsProcessor.Dto;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MiviZo.Configurator;

public partial class CommandXConfiguratorForm : Form
{
    private async Task CommandXConfiguratorForm_LoadAsync(object? sender, EventArgs e)
    {
        // When the service returns null the whole body is skipped, so every control keeps its
        // designer value.
        CommandXSettingsDto? settings = await configuratorService.GetCommandXSettingsAsync();

        if (settings != null)
        {
            // URLs
            webPagesUrlTxt.Text = settings.FrontendUrl;
            dataApiUrlTxt.Text = settings.BackendUrl;
            txtbx_CorsOrigins.Text =
                settings.CorsOrigins.Length == 0 ? settings.FrontendUrl : string.Join(' ', settings.CorsOrigins);

            txtbx_CustomDateTime.Text = settings.DefaultDateFormat;

            txtbx_AuthorizationHeader.Text = settings.AuthorizationHeader;

            txtMobileAuthority.Text = settings.BranemexMobile.Authority;
            txtMobileMetaAddress.Text = settings.BranemexMobile.MetadataAddress;
            txtMobileClientId.Text = settings.BranemexMobile.Audience;
            
            await FillDatabaseControlsWithDataAsync(settings);

            FillExecutionModeControlsWithData(settings.ExecutionModeSettings);

            // Certificate controls also receive the run-as-service flag, so this call reads the
            // same execution-mode settings passed on the line above.
            FillCertificateControlsWithData(settings.ExecutionModeSettings.RunAsService, settings.CertificateSettings);

            FillUseProxyWhenConnectingLicenseServerData(settings.Licensing);

            FillSyncProxyData(settings.SyncProxy);
            
            runAsDistributedSystemCbx.Checked = settings.IsDistributedSystem.GetValueOrDefault(false);
            txtbox_DistributedServerName.Text = settings.DistributedSystemName;

            useActiveDirectoryAuthenticationCbx.Checked = settings.UseActiveDirectoryAuthentication.GetValueOrDefault(false);
            cbOAuthOnlyLogin.Checked = settings.UseOAuthOnlyAuthentication.GetValueOrDefault(false);

            nLogLogDirectoryTxt.Text = settings.NLog.LogDirectory;

            // Each ?. stops the chain and leaves the box empty when Jobs, the processor entry or
            // its Extra map is absent. If the processor exists but lacks the key, the default 30
            // is turned into a token and read back as the string "30".
            logsCleanerAgentDeleteAfterTimeInDaysTxt.Text =
                settings.Jobs?.JobProcessors.GetValueOrDefault(LogsCleanerAgentSettingsKey)?.Extra
                    ?.GetValueOrDefault(LogsCleanerAgentDeleteAfterTimeInDaysSettingsKey, 30).Value<string>();

            // Same lookup as above, with 1000 as the default entry count.
            logsCleanerAgentMaxNumberOfEntriesToBeDeletedTxt.Text =
                settings.Jobs?.JobProcessors.GetValueOrDefault(LogsCleanerAgentSettingsKey)?.Extra
                    ?.GetValueOrDefault(LogsCleanerAgentMaxNumberOfEntriesToBeDeletedSettingsKey, 1000).Value<string>();

            FillOfflineMapsServer(settings.OfflineMapsServer);

            reportsTempPathTxt.Text = settings.ReportsTempPath;

            // Nothing is decrypted on first run or when no password is stored.
            if (!configuratorService.IsItFirstRun() && !string.IsNullOrEmpty(settings.PasswordForAdministratorUser))
            {
                // If decryption fails the box keeps its previous text.
                if (EncryptionSettingsHelper.TryDecrypt(settings.PasswordForAdministratorUser, logger, out var decryptedPassword))
                {
                    administratorPasswordTxt.Text = decryptedPassword;
                }
            }
        }
    }
}
