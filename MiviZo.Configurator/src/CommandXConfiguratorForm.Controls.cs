/*
 * Keeps the enabled, visible and text state of the form's proxy and self-signed certificate
 * controls in step with their checkboxes and inputs, and writes a new self-signed certificate to a
 * .pfx file. The checkbox and text-change handlers do no work of their own and hand off to shared
 * state methods. Each of those methods recomputes every dependent control from the current
 * checkbox state, so calling it repeatedly is harmless. The file also shows a fixed OAuth help
 * message and disposes the form's component container.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace MiviZo.Configurator
{
    public partial class CommandXConfiguratorForm : Form
    {
        /// <summary>
        /// Recomputes all sync-proxy controls from the use-proxy checkbox and the selected auth
        /// scheme. For example, with the proxy on, Basic selected and the RabbitMQ box unchecked,
        /// the username and password fields are enabled; ticking the RabbitMQ box disables them
        /// again.
        /// </summary>
        private void UpdateSyncProxyControlStates()
        {
            bool enabled = checkBoxUseSyncProxy.Checked;

            labelSyncProxyAddress.Enabled = enabled;
            textBoxSyncProxyAddress.Enabled = enabled;
            labelSyncProxyPort.Enabled = enabled;
            textBoxSyncProxyPort.Enabled = enabled;
            labelSyncProxyAuthScheme.Enabled = enabled;
            comboBoxSyncProxyAuthScheme.Enabled = enabled;
            checkBoxSyncProxyUseRabbitMqCredentials.Enabled = enabled;
            
            // Get selected auth scheme from combobox
            var selectedAuthScheme = (MiviZo.SettingsProcessor.Enums.ProxyAuthSchemeEnum)(comboBoxSyncProxyAuthScheme.SelectedValue is int selectedValue ? selectedValue : 0);
            // Credentials are needed only for Basic or Ntlm, and only when the RabbitMQ
            // credentials are not reused. When SelectedValue is not a boxed int, 0 is cast to the
            // enum instead.
            bool requiresCredentials = enabled && 
                (selectedAuthScheme == MiviZo.SettingsProcessor.Enums.ProxyAuthSchemeEnum.Basic || selectedAuthScheme == MiviZo.SettingsProcessor.Enums.ProxyAuthSchemeEnum.Ntlm) && 
                !checkBoxSyncProxyUseRabbitMqCredentials.Checked;
            bool useRabbitMqCredentialsVisible = enabled && (selectedAuthScheme == MiviZo.SettingsProcessor.Enums.ProxyAuthSchemeEnum.Basic || selectedAuthScheme == MiviZo.SettingsProcessor.Enums.ProxyAuthSchemeEnum.Ntlm);
            // This overrides the plain enabled value set above, so the RabbitMQ box stays disabled
            // for schemes other than Basic and Ntlm even while the proxy is on.
            checkBoxSyncProxyUseRabbitMqCredentials.Enabled = useRabbitMqCredentialsVisible;

            labelSyncProxyUsername.Enabled = requiresCredentials;
            textBoxSyncProxyUsername.Enabled = requiresCredentials;
            labelSyncProxyPassword.Enabled = requiresCredentials;
            textBoxSyncProxyPassword.Enabled = requiresCredentials;

            // Only address and port are cleared, so a later save sees no proxy endpoint.
            if (!enabled)
            {
                textBoxSyncProxyAddress.Text = string.Empty;
                textBoxSyncProxyPort.Text = string.Empty;
                // Keep auth scheme, RabbitMQ and credential text as-is so they can be re-enabled without losing data
            }

            // requiresCredentials is already false in this case, so clearing the box here cannot
            // leave the credential fields out of step.
            if (!useRabbitMqCredentialsVisible)
            {
                checkBoxSyncProxyUseRabbitMqCredentials.Checked = false;
            }
        }

        private void checkBoxGenerateSelfSignedCertificate_CheckedChanged(object sender, EventArgs e)
        {
            SetStateForGenerateSelfSignedCertificateResources();
        }

        private void textBoxSelfSignedCertificatePassword_TextChanged(object sender, EventArgs e)
        {
            SetStateForGenerateSelfSignedCertificateResources();
        }

        private void textBoxSelfSignedCertificateDnsName_TextChanged(object sender, EventArgs e)
        {
            SetStateForGenerateSelfSignedCertificateResources();
        }

        /// <summary>
        /// A single chained assignment ties every listed control's Enabled and Visible to the
        /// checkbox.
        /// </summary>
        private void SetStateForGenerateSelfSignedCertificateResources()
        {
            labelSelfSignedCertificatePassword.Enabled = labelSelfSignedCertificateDnsName.Enabled = textBoxSelfSignedCertificateDnsName.Enabled = textBoxSelfSignedCertificatePassword.Enabled = 
                btnGenerateSelfSignedCertificate.Visible = labelSelfSignedCertificateDnsName.Visible = labelSelfSignedCertificatePassword.Visible = textBoxSelfSignedCertificateDnsName.Visible = textBoxSelfSignedCertificatePassword.Visible = checkBoxGenerateSelfSignedCertificate.Checked;

            if (!checkBoxGenerateSelfSignedCertificate.Checked)
            {
                textBoxSelfSignedCertificatePassword.Text = string.Empty;
                textBoxSelfSignedCertificateDnsName.Text = string.Empty;
            }

            // Because the fields were just emptied when the box is off, the button can be enabled
            // only when the box is on and both the password and DNS name are non-empty.
            if (string.IsNullOrEmpty(textBoxSelfSignedCertificatePassword.Text) || string.IsNullOrEmpty(textBoxSelfSignedCertificateDnsName.Text))
            {
                btnGenerateSelfSignedCertificate.Enabled = false;
            }
            else
            {
                btnGenerateSelfSignedCertificate.Enabled = checkBoxGenerateSelfSignedCertificate.Checked;
            }
        }

        /// <summary>
        /// Address and port are cleared when the licensing proxy is turned off, but the username
        /// and password text is left in place.
        /// </summary>
        private void SetStateForUseProxyWhenConnectingLicenseServer()
        {
            labelProxyAddressWhenConnectingLicenseServer.Enabled = textBoxProxyAddressWhenConnectingLicenseServer.Enabled = labelProxyPortWhenConnectingLicenseServer.Enabled = 
                textBoxProxyPortWhenConnectingLicenseServer.Enabled = labelLicensingProxyUsername.Enabled = textBoxLicensingProxyUsername.Enabled = 
                    labelLicensingProxyPassword.Enabled = textBoxLicensingProxyPassword.Enabled = checkBoxUseProxyWhenConnectingLicenseServer.Checked;

            if (!checkBoxUseProxyWhenConnectingLicenseServer.Checked)
            {
                textBoxProxyAddressWhenConnectingLicenseServer.Text = string.Empty;
                textBoxProxyPortWhenConnectingLicenseServer.Text = string.Empty;
            }
        }

        /// <summary>
        /// Nothing is generated if the save dialog is cancelled.
        /// </summary>
        private void btnGenerateSelfSignedCertificate_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = Properties.Resources.GenerateSelfSignedCertificate;
            saveFileDialog.DefaultExt = "pfx";
            saveFileDialog.Filter = "Certificate File|*.pfx|All files|*.*";

            if(saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The DNS name is used both as a subject alternative name and as the subject
                    // CN.
                    SubjectAlternativeNameBuilder sanBuilder = new SubjectAlternativeNameBuilder();
                    sanBuilder.AddDnsName(textBoxSelfSignedCertificateDnsName.Text);

                    // A new 2048-bit RSA key is created for each certificate, and the export runs
                    // inside this block while the key is still open.
                    using (RSA rsa = RSA.Create(2048))
                    {
                        CertificateRequest request = new CertificateRequest($"CN={textBoxSelfSignedCertificateDnsName.Text}", rsa, System.Security.Cryptography.HashAlgorithmName.SHA256, System.Security.Cryptography.RSASignaturePadding.Pkcs1);

                        request.CertificateExtensions.Add(
                               sanBuilder.Build());

                        // The certificate is valid from the current local time for ten years.
                        var certificate = request.CreateSelfSigned(
                            DateTimeOffset.Now,
                            DateTimeOffset.Now.AddYears(10));

                        // The PFX contains the certificate and its key, protected by the password
                        // box text, and overwrites any existing file at that path.
                        File.WriteAllBytes(saveFileDialog.FileName, certificate.Export(X509ContentType.Pfx, textBoxSelfSignedCertificatePassword.Text));
                        MessageBox.Show(Properties.Resources.SelfSignedCertificateHasBeenSavedMessage, Properties.Resources.GenerateSelfSignedCertificate, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch(Exception ex)
                {
                    // Any failure during generation or writing is reported with its exception
                    // message instead of being rethrown.
                    MessageBox.Show(ex.Message, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }               
            }
        }

        private void checkBoxUseProxyWhenConnectingLicenseServer_CheckedChanged(object sender, EventArgs e)
        {
            SetStateForUseProxyWhenConnectingLicenseServer();
        }

        private void runAsDistributedSystemCbx_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows fixed help text on OAuth setup, with a placeholder redirect URI and a login URI
        /// that can be blocked.
        /// </summary>
        private void btnOAuthHelp_Click(object sender, EventArgs e)
        {
            MessageBox.Show(
                "To configure OAuth, you need a CX5 license with OAuth support.\r\n" +
                "Configuration of the OAuth Provider can be done in CX5 Administration Page.\r\n" +
                "Redirect URIs should be set as follows:\r\n" +
                "   - [Frontend URL]/oauth/login\r\n" +
                "To only block non-OAuth logins externaly, configure IIS or your reverse proxy to block calls to the URI:\r\n" +
                "   - [Backend URL]/api/login",
                "OAuth Configuration Help", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The components container is disposed only on an explicit dispose, while the base Dispose
        /// always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
