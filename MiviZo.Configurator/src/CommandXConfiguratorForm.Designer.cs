namespace MiviZo.Configurator
{
    partial class CommandXConfiguratorForm
    {
        private void InitializeComponent()
        {
            saveBtn = new System.Windows.Forms.Button();
            closeBtn = new System.Windows.Forms.Button();
            configuratorTlp = new System.Windows.Forms.TableLayoutPanel();
            buttonsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            configuratorTabs = new System.Windows.Forms.TabControl();
            urlsPage = new System.Windows.Forms.TabPage();
            urlsPanel = new System.Windows.Forms.Panel();
            txtbx_CorsOrigins = new System.Windows.Forms.TextBox();
            corsOriginsLbl = new System.Windows.Forms.Label();
            labelSelfSignedCertificateDnsName = new System.Windows.Forms.Label();
            textBoxSelfSignedCertificateDnsName = new System.Windows.Forms.TextBox();
            labelSelfSignedCertificatePassword = new System.Windows.Forms.Label();
            textBoxSelfSignedCertificatePassword = new System.Windows.Forms.TextBox();
            checkBoxGenerateSelfSignedCertificate = new System.Windows.Forms.CheckBox();
            btnGenerateSelfSignedCertificate = new System.Windows.Forms.Button();
            webPagesUrlLbl = new System.Windows.Forms.Label();
            dataApiUrlTxt = new System.Windows.Forms.TextBox();
            webPagesUrlTxt = new System.Windows.Forms.TextBox();
            dataApiUrlLbl = new System.Windows.Forms.Label();
            databaseTabPage = new System.Windows.Forms.TabPage();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            lblLogDatabase = new System.Windows.Forms.Label();
            lblDocumentArchiveDB = new System.Windows.Forms.Label();
            panel1 = new System.Windows.Forms.Panel();
            rbPostgreSQL = new System.Windows.Forms.RadioButton();
            btnTestLocalDB = new System.Windows.Forms.Button();
            rbLocalDB = new System.Windows.Forms.RadioButton();
            rbSqlServer = new System.Windows.Forms.RadioButton();
            lblCoreDB = new System.Windows.Forms.Label();
            panelDocumentArchiveDB = new System.Windows.Forms.Panel();
            documentArchiveDbPortLbl = new System.Windows.Forms.Label();
            documentArchiveDbPortTxt = new System.Windows.Forms.TextBox();
            documentArchiveDbSSLModeCbx = new System.Windows.Forms.CheckBox();
            testDocumentArchiveDbBtn = new System.Windows.Forms.Button();
            documentArchiveDbPasswordLbl = new System.Windows.Forms.Label();
            documentArchiveDbPasswordTxt = new System.Windows.Forms.TextBox();
            documentArchiveDbUserTxt = new System.Windows.Forms.TextBox();
            documentArchiveDbNameTxt = new System.Windows.Forms.TextBox();
            documentArchiveDbServerTxt = new System.Windows.Forms.TextBox();
            documentArchiveDbUserLbl = new System.Windows.Forms.Label();
            documentArchiveDbUseIntegratedAuthCbx = new System.Windows.Forms.CheckBox();
            documentArchiveDbNameLbl = new System.Windows.Forms.Label();
            documentArchiveDbSeverLbl = new System.Windows.Forms.Label();
            panelLogDB = new System.Windows.Forms.Panel();
            logDbPortLbl = new System.Windows.Forms.Label();
            logDbPortTxt = new System.Windows.Forms.TextBox();
            logDbSSLModeCbx = new System.Windows.Forms.CheckBox();
            testLogDbBtn = new System.Windows.Forms.Button();
            logDbServerLbl = new System.Windows.Forms.Label();
            logDbPasswordTxt = new System.Windows.Forms.TextBox();
            logDbPasswordLbl = new System.Windows.Forms.Label();
            logDbServerTxt = new System.Windows.Forms.TextBox();
            logDbNameLbl = new System.Windows.Forms.Label();
            logDbUserTxt = new System.Windows.Forms.TextBox();
            logDbNameTxt = new System.Windows.Forms.TextBox();
            logDbUserLbl = new System.Windows.Forms.Label();
            logDbUseIntegratedAuthCbx = new System.Windows.Forms.CheckBox();
            panelCoreDB = new System.Windows.Forms.Panel();
            coreDbSSLModeCbx = new System.Windows.Forms.CheckBox();
            coreDbPortTxt = new System.Windows.Forms.TextBox();
            coreDbPortLbl = new System.Windows.Forms.Label();
            TestCoreDbButton = new System.Windows.Forms.Button();
            coreDbServerLbl = new System.Windows.Forms.Label();
            coreDbPasswordTxt = new System.Windows.Forms.TextBox();
            coreDbNameTxt = new System.Windows.Forms.TextBox();
            coreDbUserTxt = new System.Windows.Forms.TextBox();
            coreDbServerTxt = new System.Windows.Forms.TextBox();
            coreDbNameLbl = new System.Windows.Forms.Label();
            coreDbPasswordLbl = new System.Windows.Forms.Label();
            coreDbUseIntegratedAuthCbx = new System.Windows.Forms.CheckBox();
            coreDbUserLbl = new System.Windows.Forms.Label();
            executionModePage = new System.Windows.Forms.TabPage();
            txtbox_DistributedServerName = new System.Windows.Forms.TextBox();
            lbl_DistributedSystemName = new System.Windows.Forms.Label();
            runAsDistributedSystemCbx = new System.Windows.Forms.CheckBox();
            certificatePasswordLbl = new System.Windows.Forms.Label();
            certificatePasswordTxt = new System.Windows.Forms.TextBox();
            certificatePathTxt = new System.Windows.Forms.TextBox();
            serviceAccountNameTxt = new System.Windows.Forms.TextBox();
            certificatePathBrowseBtn = new System.Windows.Forms.Button();
            certificatePathLbl = new System.Windows.Forms.Label();
            certificateFromDiscRadio = new System.Windows.Forms.RadioButton();
            certificateListCombo = new System.Windows.Forms.ComboBox();
            certificateLocationCombo = new System.Windows.Forms.ComboBox();
            certificateStoreCombo = new System.Windows.Forms.ComboBox();
            certificateFromStoreRadio = new System.Windows.Forms.RadioButton();
            serviceAccountPasswordLbl = new System.Windows.Forms.Label();
            serviceAccountPasswordTxt = new System.Windows.Forms.TextBox();
            serviceAccountNameLbl = new System.Windows.Forms.Label();
            runAsServiceCbx = new System.Windows.Forms.CheckBox();
            runServiceBtn = new System.Windows.Forms.Button();
            proxyPage = new System.Windows.Forms.TabPage();
            groupBoxLicensingProxy = new System.Windows.Forms.GroupBox();
            checkBoxUseProxyWhenConnectingLicenseServer = new System.Windows.Forms.CheckBox();
            labelProxyAddressWhenConnectingLicenseServer = new System.Windows.Forms.Label();
            textBoxProxyAddressWhenConnectingLicenseServer = new System.Windows.Forms.TextBox();
            labelProxyPortWhenConnectingLicenseServer = new System.Windows.Forms.Label();
            textBoxProxyPortWhenConnectingLicenseServer = new System.Windows.Forms.TextBox();
            labelLicensingProxyUsername = new System.Windows.Forms.Label();
            textBoxLicensingProxyUsername = new System.Windows.Forms.TextBox();
            labelLicensingProxyPassword = new System.Windows.Forms.Label();
            textBoxLicensingProxyPassword = new System.Windows.Forms.TextBox();
            groupBoxSyncProxy = new System.Windows.Forms.GroupBox();
            checkBoxUseSyncProxy = new System.Windows.Forms.CheckBox();
            labelSyncProxyAddress = new System.Windows.Forms.Label();
            textBoxSyncProxyAddress = new System.Windows.Forms.TextBox();
            labelSyncProxyPort = new System.Windows.Forms.Label();
            textBoxSyncProxyPort = new System.Windows.Forms.TextBox();
            labelSyncProxyAuthScheme = new System.Windows.Forms.Label();
            comboBoxSyncProxyAuthScheme = new System.Windows.Forms.ComboBox();
            checkBoxSyncProxyUseRabbitMqCredentials = new System.Windows.Forms.CheckBox();
            labelSyncProxyUsername = new System.Windows.Forms.Label();
            textBoxSyncProxyUsername = new System.Windows.Forms.TextBox();
            labelSyncProxyPassword = new System.Windows.Forms.Label();
            textBoxSyncProxyPassword = new System.Windows.Forms.TextBox();
            otherSettingsPage = new System.Windows.Forms.TabPage();
            logsCleanerAgentMaxNumberOfEntriesToBeDeletedTxt = new System.Windows.Forms.TextBox();
            logsCleanerAgentMaxNumberOfEntriesToBeDeletedLbl = new System.Windows.Forms.Label();
            logsCleanerAgentDeleteAfterTimeInDaysTxt = new System.Windows.Forms.TextBox();
            logsCleanerAgentDeleteAfterTimeInDaysLbl = new System.Windows.Forms.Label();
            txtbx_AuthorizationHeader = new System.Windows.Forms.TextBox();
            authorizationHeaderLbl = new System.Windows.Forms.Label();
            btnOAuthHelp = new System.Windows.Forms.Button();
            cbOAuthOnlyLogin = new System.Windows.Forms.CheckBox();
            txtbx_CustomDateTime = new System.Windows.Forms.TextBox();
            lbl_CustomDateTime = new System.Windows.Forms.Label();
            offlineMapsServerBaseTempPathTxt = new System.Windows.Forms.TextBox();
            offlineMapsServerBaseTempPathLbl = new System.Windows.Forms.Label();
            offlineMapsServerBasePathTxt = new System.Windows.Forms.TextBox();
            offlineMapsServerBasePathLbl = new System.Windows.Forms.Label();
            reportsTempPathTxt = new System.Windows.Forms.TextBox();
            reportsTempPathLbl = new System.Windows.Forms.Label();
            useActiveDirectoryAuthenticationCbx = new System.Windows.Forms.CheckBox();
            nLogLogDirectoryTxt = new System.Windows.Forms.TextBox();
            nLogLogDirectoryLbl = new System.Windows.Forms.Label();
            administratorPasswordTxt = new System.Windows.Forms.TextBox();
            administratorPasswordLbl = new System.Windows.Forms.Label();
            mobileSettingsTabPage = new System.Windows.Forms.TabPage();
            txtMobileClientId = new System.Windows.Forms.TextBox();
            mobileClientIdLbl = new System.Windows.Forms.Label();
            txtMobileMetaAddress = new System.Windows.Forms.TextBox();
            mobileMetadataLbl = new System.Windows.Forms.Label();
            txtMobileAuthority = new System.Windows.Forms.TextBox();
            mobileAuthorityLbl = new System.Windows.Forms.Label();
            configuratorTlp.SuspendLayout();
            buttonsFlowLayoutPanel.SuspendLayout();
            configuratorTabs.SuspendLayout();
            urlsPage.SuspendLayout();
            urlsPanel.SuspendLayout();
            databaseTabPage.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            panelDocumentArchiveDB.SuspendLayout();
            panelLogDB.SuspendLayout();
            panelCoreDB.SuspendLayout();
            executionModePage.SuspendLayout();
            proxyPage.SuspendLayout();
            groupBoxLicensingProxy.SuspendLayout();
            groupBoxSyncProxy.SuspendLayout();
            otherSettingsPage.SuspendLayout();
            mobileSettingsTabPage.SuspendLayout();
            SuspendLayout();
            // 
            // saveBtn
            // 
            saveBtn.Location = new System.Drawing.Point(606, 1);
            saveBtn.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            saveBtn.Name = "saveBtn";
            saveBtn.Size = new System.Drawing.Size(67, 22);
            saveBtn.TabIndex = 1;
            saveBtn.Text = "Save";
            saveBtn.UseVisualStyleBackColor = true;
            saveBtn.Click += saveBtn_Click;
            // 
            // closeBtn
            // 
            closeBtn.Location = new System.Drawing.Point(677, 1);
            closeBtn.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new System.Drawing.Size(67, 22);
            closeBtn.TabIndex = 0;
            closeBtn.Text = "Close";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += closeBtn_Click;
            // 
            // configuratorTlp
            // 
            configuratorTlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            configuratorTlp.Controls.Add(buttonsFlowLayoutPanel, 0, 1);
            configuratorTlp.Controls.Add(configuratorTabs, 0, 0);
            configuratorTlp.Dock = System.Windows.Forms.DockStyle.Fill;
            configuratorTlp.Location = new System.Drawing.Point(0, 0);
            configuratorTlp.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            configuratorTlp.Name = "configuratorTlp";
            configuratorTlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            configuratorTlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            configuratorTlp.Size = new System.Drawing.Size(750, 566);
            configuratorTlp.TabIndex = 0;
            // 
            // buttonsFlowLayoutPanel
            // 
            buttonsFlowLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            buttonsFlowLayoutPanel.Controls.Add(closeBtn);
            buttonsFlowLayoutPanel.Controls.Add(saveBtn);
            buttonsFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            buttonsFlowLayoutPanel.Location = new System.Drawing.Point(2, 523);
            buttonsFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            buttonsFlowLayoutPanel.Name = "buttonsFlowLayoutPanel";
            buttonsFlowLayoutPanel.Size = new System.Drawing.Size(746, 42);
            buttonsFlowLayoutPanel.TabIndex = 0;
            // 
            // configuratorTabs
            // 
            configuratorTabs.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            configuratorTabs.Controls.Add(urlsPage);
            configuratorTabs.Controls.Add(databaseTabPage);
            configuratorTabs.Controls.Add(executionModePage);
            configuratorTabs.Controls.Add(proxyPage);
            configuratorTabs.Controls.Add(otherSettingsPage);
            configuratorTabs.Controls.Add(mobileSettingsTabPage);
            configuratorTabs.Location = new System.Drawing.Point(2, 1);
            configuratorTabs.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            configuratorTabs.Name = "configuratorTabs";
            configuratorTabs.SelectedIndex = 0;
            configuratorTabs.Size = new System.Drawing.Size(746, 520);
            configuratorTabs.TabIndex = 1;
            // 
            // urlsPage
            // 
            urlsPage.Controls.Add(urlsPanel);
            urlsPage.Location = new System.Drawing.Point(4, 24);
            urlsPage.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            urlsPage.Name = "urlsPage";
            urlsPage.Size = new System.Drawing.Size(738, 492);
            urlsPage.TabIndex = 0;
            urlsPage.Text = "Urls";
            urlsPage.UseVisualStyleBackColor = true;
            // 
            // urlsPanel
            // 
            urlsPanel.Controls.Add(txtbx_CorsOrigins);
            urlsPanel.Controls.Add(corsOriginsLbl);
            urlsPanel.Controls.Add(labelSelfSignedCertificateDnsName);
            urlsPanel.Controls.Add(textBoxSelfSignedCertificateDnsName);
            urlsPanel.Controls.Add(labelSelfSignedCertificatePassword);
            urlsPanel.Controls.Add(textBoxSelfSignedCertificatePassword);
            urlsPanel.Controls.Add(checkBoxGenerateSelfSignedCertificate);
            urlsPanel.Controls.Add(btnGenerateSelfSignedCertificate);
            urlsPanel.Controls.Add(webPagesUrlLbl);
            urlsPanel.Controls.Add(dataApiUrlTxt);
            urlsPanel.Controls.Add(webPagesUrlTxt);
            urlsPanel.Controls.Add(dataApiUrlLbl);
            urlsPanel.Location = new System.Drawing.Point(0, 0);
            urlsPanel.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            urlsPanel.Name = "urlsPanel";
            urlsPanel.Size = new System.Drawing.Size(735, 406);
            urlsPanel.TabIndex = 0;
            // 
            // txtbx_CorsOrigins
            // 
            txtbx_CorsOrigins.Location = new System.Drawing.Point(9, 135);
            txtbx_CorsOrigins.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            txtbx_CorsOrigins.Name = "txtbx_CorsOrigins";
            txtbx_CorsOrigins.Size = new System.Drawing.Size(719, 23);
            txtbx_CorsOrigins.TabIndex = 15;
            // 
            // corsOriginsLbl
            // 
            corsOriginsLbl.Location = new System.Drawing.Point(8, 122);
            corsOriginsLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            corsOriginsLbl.Name = "corsOriginsLbl";
            corsOriginsLbl.Size = new System.Drawing.Size(275, 12);
            corsOriginsLbl.TabIndex = 16;
            corsOriginsLbl.Text = "CORS Origins (Space seperated)";
            // 
            // labelSelfSignedCertificateDnsName
            // 
            labelSelfSignedCertificateDnsName.Location = new System.Drawing.Point(9, 250);
            labelSelfSignedCertificateDnsName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            labelSelfSignedCertificateDnsName.Name = "labelSelfSignedCertificateDnsName";
            labelSelfSignedCertificateDnsName.Size = new System.Drawing.Size(76, 19);
            labelSelfSignedCertificateDnsName.TabIndex = 3;
            labelSelfSignedCertificateDnsName.Text = "Dns name";
            // 
            // textBoxSelfSignedCertificateDnsName
            // 
            textBoxSelfSignedCertificateDnsName.Location = new System.Drawing.Point(9, 269);
            textBoxSelfSignedCertificateDnsName.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            textBoxSelfSignedCertificateDnsName.Name = "textBoxSelfSignedCertificateDnsName";
            textBoxSelfSignedCertificateDnsName.Size = new System.Drawing.Size(253, 23);
            textBoxSelfSignedCertificateDnsName.TabIndex = 5;
            textBoxSelfSignedCertificateDnsName.TextChanged += textBoxSelfSignedCertificateDnsName_TextChanged;
            // 
            // labelSelfSignedCertificatePassword
            // 
            labelSelfSignedCertificatePassword.Location = new System.Drawing.Point(9, 202);
            labelSelfSignedCertificatePassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            labelSelfSignedCertificatePassword.Name = "labelSelfSignedCertificatePassword";
            labelSelfSignedCertificatePassword.Size = new System.Drawing.Size(76, 18);
            labelSelfSignedCertificatePassword.TabIndex = 7;
            labelSelfSignedCertificatePassword.Text = "Password";
            // 
            // textBoxSelfSignedCertificatePassword
            // 
            textBoxSelfSignedCertificatePassword.Location = new System.Drawing.Point(9, 220);
            textBoxSelfSignedCertificatePassword.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            textBoxSelfSignedCertificatePassword.Name = "textBoxSelfSignedCertificatePassword";
            textBoxSelfSignedCertificatePassword.Size = new System.Drawing.Size(253, 23);
            textBoxSelfSignedCertificatePassword.TabIndex = 8;
            textBoxSelfSignedCertificatePassword.TextChanged += textBoxSelfSignedCertificatePassword_TextChanged;
            // 
            // checkBoxGenerateSelfSignedCertificate
            // 
            checkBoxGenerateSelfSignedCertificate.Location = new System.Drawing.Point(9, 160);
            checkBoxGenerateSelfSignedCertificate.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            checkBoxGenerateSelfSignedCertificate.Name = "checkBoxGenerateSelfSignedCertificate";
            checkBoxGenerateSelfSignedCertificate.Size = new System.Drawing.Size(230, 41);
            checkBoxGenerateSelfSignedCertificate.TabIndex = 9;
            checkBoxGenerateSelfSignedCertificate.Text = "Generate self-signed certificate";
            checkBoxGenerateSelfSignedCertificate.UseVisualStyleBackColor = true;
            checkBoxGenerateSelfSignedCertificate.CheckedChanged += checkBoxGenerateSelfSignedCertificate_CheckedChanged;
            // 
            // btnGenerateSelfSignedCertificate
            // 
            btnGenerateSelfSignedCertificate.Location = new System.Drawing.Point(9, 296);
            btnGenerateSelfSignedCertificate.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            btnGenerateSelfSignedCertificate.Name = "btnGenerateSelfSignedCertificate";
            btnGenerateSelfSignedCertificate.Size = new System.Drawing.Size(78, 26);
            btnGenerateSelfSignedCertificate.TabIndex = 10;
            btnGenerateSelfSignedCertificate.Text = "Generate";
            btnGenerateSelfSignedCertificate.UseVisualStyleBackColor = true;
            btnGenerateSelfSignedCertificate.Click += btnGenerateSelfSignedCertificate_Click;
            // 
            // webPagesUrlLbl
            // 
            webPagesUrlLbl.Location = new System.Drawing.Point(9, 8);
            webPagesUrlLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            webPagesUrlLbl.Name = "webPagesUrlLbl";
            webPagesUrlLbl.Size = new System.Drawing.Size(127, 18);
            webPagesUrlLbl.TabIndex = 11;
            webPagesUrlLbl.Text = "Web pages url";
            // 
            // dataApiUrlTxt
            // 
            dataApiUrlTxt.Location = new System.Drawing.Point(9, 88);
            dataApiUrlTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            dataApiUrlTxt.Name = "dataApiUrlTxt";
            dataApiUrlTxt.Size = new System.Drawing.Size(719, 23);
            dataApiUrlTxt.TabIndex = 12;
            dataApiUrlTxt.TextChanged += dataApiUrlTxt_TextChanged;
            // 
            // webPagesUrlTxt
            // 
            webPagesUrlTxt.Location = new System.Drawing.Point(9, 31);
            webPagesUrlTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            webPagesUrlTxt.Name = "webPagesUrlTxt";
            webPagesUrlTxt.Size = new System.Drawing.Size(719, 23);
            webPagesUrlTxt.TabIndex = 13;
            webPagesUrlTxt.TextChanged += webPagesUrlTxt_TextChanged;
            // 
            // dataApiUrlLbl
            // 
            dataApiUrlLbl.Location = new System.Drawing.Point(9, 64);
            dataApiUrlLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            dataApiUrlLbl.Name = "dataApiUrlLbl";
            dataApiUrlLbl.Size = new System.Drawing.Size(90, 23);
            dataApiUrlLbl.TabIndex = 14;
            dataApiUrlLbl.Text = "Data Api url";
            // 
            // databaseTabPage
            // 
            databaseTabPage.Controls.Add(tableLayoutPanel1);
            databaseTabPage.Location = new System.Drawing.Point(4, 24);
            databaseTabPage.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            databaseTabPage.Name = "databaseTabPage";
            databaseTabPage.Size = new System.Drawing.Size(738, 492);
            databaseTabPage.TabIndex = 1;
            databaseTabPage.Text = "tabPage1";
            databaseTabPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 229F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 268F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 236F));
            tableLayoutPanel1.Controls.Add(lblLogDatabase, 2, 1);
            tableLayoutPanel1.Controls.Add(lblDocumentArchiveDB, 1, 1);
            tableLayoutPanel1.Controls.Add(panel1, 0, 0);
            tableLayoutPanel1.Controls.Add(lblCoreDB, 0, 1);
            tableLayoutPanel1.Controls.Add(panelDocumentArchiveDB, 1, 2);
            tableLayoutPanel1.Controls.Add(panelLogDB, 2, 2);
            tableLayoutPanel1.Controls.Add(panelCoreDB, 0, 2);
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            tableLayoutPanel1.Size = new System.Drawing.Size(733, 438);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // lblLogDatabase
            // 
            lblLogDatabase.Location = new System.Drawing.Point(499, 37);
            lblLogDatabase.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblLogDatabase.Name = "lblLogDatabase";
            lblLogDatabase.Size = new System.Drawing.Size(128, 19);
            lblLogDatabase.TabIndex = 0;
            lblLogDatabase.Text = "Log database";
            // 
            // lblDocumentArchiveDB
            // 
            lblDocumentArchiveDB.Location = new System.Drawing.Point(231, 37);
            lblDocumentArchiveDB.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblDocumentArchiveDB.Name = "lblDocumentArchiveDB";
            lblDocumentArchiveDB.Size = new System.Drawing.Size(185, 20);
            lblDocumentArchiveDB.TabIndex = 1;
            lblDocumentArchiveDB.Text = "Document archive database";
            // 
            // panel1
            // 
            tableLayoutPanel1.SetColumnSpan(panel1, 3);
            panel1.Controls.Add(rbPostgreSQL);
            panel1.Controls.Add(btnTestLocalDB);
            panel1.Controls.Add(rbLocalDB);
            panel1.Controls.Add(rbSqlServer);
            panel1.Location = new System.Drawing.Point(2, 1);
            panel1.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(729, 35);
            panel1.TabIndex = 2;
            // 
            // rbPostgreSQL
            // 
            rbPostgreSQL.Location = new System.Drawing.Point(185, 6);
            rbPostgreSQL.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            rbPostgreSQL.Name = "rbPostgreSQL";
            rbPostgreSQL.Size = new System.Drawing.Size(100, 19);
            rbPostgreSQL.TabIndex = 3;
            rbPostgreSQL.TabStop = true;
            rbPostgreSQL.Text = "PostgreSQL";
            rbPostgreSQL.UseVisualStyleBackColor = true;
            rbPostgreSQL.CheckedChanged += rbPostgreSQL_CheckedChanged;
            // 
            // btnTestLocalDB
            // 
            btnTestLocalDB.Location = new System.Drawing.Point(297, 2);
            btnTestLocalDB.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            btnTestLocalDB.Name = "btnTestLocalDB";
            btnTestLocalDB.Size = new System.Drawing.Size(164, 29);
            btnTestLocalDB.TabIndex = 0;
            btnTestLocalDB.Text = "Test Local DB connection";
            btnTestLocalDB.UseVisualStyleBackColor = true;
            btnTestLocalDB.Click += btnTestLocalDB_Click;
            // 
            // rbLocalDB
            // 
            rbLocalDB.Location = new System.Drawing.Point(91, 3);
            rbLocalDB.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            rbLocalDB.Name = "rbLocalDB";
            rbLocalDB.Size = new System.Drawing.Size(90, 23);
            rbLocalDB.TabIndex = 1;
            rbLocalDB.TabStop = true;
            rbLocalDB.Text = "Local DB";
            rbLocalDB.UseVisualStyleBackColor = true;
            rbLocalDB.CheckedChanged += rbLocalDB_CheckedChanged;
            // 
            // rbSqlServer
            // 
            rbSqlServer.Location = new System.Drawing.Point(2, 6);
            rbSqlServer.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            rbSqlServer.Name = "rbSqlServer";
            rbSqlServer.Size = new System.Drawing.Size(100, 19);
            rbSqlServer.TabIndex = 2;
            rbSqlServer.TabStop = true;
            rbSqlServer.Text = "SQL Server";
            rbSqlServer.UseVisualStyleBackColor = true;
            rbSqlServer.CheckedChanged += rbSqlServer_CheckedChanged;
            // 
            // lblCoreDB
            // 
            lblCoreDB.Location = new System.Drawing.Point(2, 37);
            lblCoreDB.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblCoreDB.Name = "lblCoreDB";
            lblCoreDB.Size = new System.Drawing.Size(100, 20);
            lblCoreDB.TabIndex = 3;
            lblCoreDB.Text = "Core database";
            // 
            // panelDocumentArchiveDB
            // 
            panelDocumentArchiveDB.Controls.Add(documentArchiveDbPortLbl);
            panelDocumentArchiveDB.Controls.Add(documentArchiveDbPortTxt);
            panelDocumentArchiveDB.Controls.Add(documentArchiveDbSSLModeCbx);
            panelDocumentArchiveDB.Controls.Add(testDocumentArchiveDbBtn);
            panelDocumentArchiveDB.Controls.Add(documentArchiveDbPasswordLbl);
            panelDocumentArchiveDB.Controls.Add(documentArchiveDbPasswordTxt);
            panelDocumentArchiveDB.Controls.Add(documentArchiveDbUserTxt);
            panelDocumentArchiveDB.Controls.Add(documentArchiveDbNameTxt);
            panelDocumentArchiveDB.Controls.Add(documentArchiveDbServerTxt);
            panelDocumentArchiveDB.Controls.Add(documentArchiveDbUserLbl);
            panelDocumentArchiveDB.Controls.Add(documentArchiveDbUseIntegratedAuthCbx);
            panelDocumentArchiveDB.Controls.Add(documentArchiveDbNameLbl);
            panelDocumentArchiveDB.Controls.Add(documentArchiveDbSeverLbl);
            panelDocumentArchiveDB.Location = new System.Drawing.Point(231, 58);
            panelDocumentArchiveDB.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            panelDocumentArchiveDB.Name = "panelDocumentArchiveDB";
            panelDocumentArchiveDB.Size = new System.Drawing.Size(263, 350);
            panelDocumentArchiveDB.TabIndex = 5;
            // 
            // documentArchiveDbPortLbl
            // 
            documentArchiveDbPortLbl.Location = new System.Drawing.Point(3, 60);
            documentArchiveDbPortLbl.Name = "documentArchiveDbPortLbl";
            documentArchiveDbPortLbl.Size = new System.Drawing.Size(80, 16);
            documentArchiveDbPortLbl.TabIndex = 12;
            documentArchiveDbPortLbl.Text = "Port";
            // 
            // documentArchiveDbPortTxt
            // 
            documentArchiveDbPortTxt.Location = new System.Drawing.Point(2, 77);
            documentArchiveDbPortTxt.Name = "documentArchiveDbPortTxt";
            documentArchiveDbPortTxt.Size = new System.Drawing.Size(259, 23);
            documentArchiveDbPortTxt.TabIndex = 11;
            // 
            // documentArchiveDbSSLModeCbx
            // 
            documentArchiveDbSSLModeCbx.Location = new System.Drawing.Point(3, 255);
            documentArchiveDbSSLModeCbx.Name = "documentArchiveDbSSLModeCbx";
            documentArchiveDbSSLModeCbx.Size = new System.Drawing.Size(197, 18);
            documentArchiveDbSSLModeCbx.TabIndex = 10;
            documentArchiveDbSSLModeCbx.Text = "SSL Mode";
            documentArchiveDbSSLModeCbx.UseVisualStyleBackColor = true;
            // 
            // testDocumentArchiveDbBtn
            // 
            testDocumentArchiveDbBtn.Location = new System.Drawing.Point(3, 305);
            testDocumentArchiveDbBtn.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            testDocumentArchiveDbBtn.Name = "testDocumentArchiveDbBtn";
            testDocumentArchiveDbBtn.Size = new System.Drawing.Size(66, 23);
            testDocumentArchiveDbBtn.TabIndex = 0;
            testDocumentArchiveDbBtn.Text = "Test";
            testDocumentArchiveDbBtn.UseVisualStyleBackColor = true;
            testDocumentArchiveDbBtn.Click += testDocumentArchiveDbBtn_Click;
            // 
            // documentArchiveDbPasswordLbl
            // 
            documentArchiveDbPasswordLbl.Location = new System.Drawing.Point(0, 210);
            documentArchiveDbPasswordLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            documentArchiveDbPasswordLbl.Name = "documentArchiveDbPasswordLbl";
            documentArchiveDbPasswordLbl.Size = new System.Drawing.Size(75, 18);
            documentArchiveDbPasswordLbl.TabIndex = 1;
            documentArchiveDbPasswordLbl.Text = "Password";
            // 
            // documentArchiveDbPasswordTxt
            // 
            documentArchiveDbPasswordTxt.Location = new System.Drawing.Point(0, 225);
            documentArchiveDbPasswordTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            documentArchiveDbPasswordTxt.Name = "documentArchiveDbPasswordTxt";
            documentArchiveDbPasswordTxt.Size = new System.Drawing.Size(261, 23);
            documentArchiveDbPasswordTxt.TabIndex = 2;
            documentArchiveDbPasswordTxt.UseSystemPasswordChar = true;
            // 
            // documentArchiveDbUserTxt
            // 
            documentArchiveDbUserTxt.Location = new System.Drawing.Point(0, 182);
            documentArchiveDbUserTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            documentArchiveDbUserTxt.Name = "documentArchiveDbUserTxt";
            documentArchiveDbUserTxt.Size = new System.Drawing.Size(261, 23);
            documentArchiveDbUserTxt.TabIndex = 3;
            // 
            // documentArchiveDbNameTxt
            // 
            documentArchiveDbNameTxt.Location = new System.Drawing.Point(0, 122);
            documentArchiveDbNameTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            documentArchiveDbNameTxt.Name = "documentArchiveDbNameTxt";
            documentArchiveDbNameTxt.Size = new System.Drawing.Size(261, 23);
            documentArchiveDbNameTxt.TabIndex = 4;
            // 
            // documentArchiveDbServerTxt
            // 
            documentArchiveDbServerTxt.Location = new System.Drawing.Point(2, 32);
            documentArchiveDbServerTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            documentArchiveDbServerTxt.Name = "documentArchiveDbServerTxt";
            documentArchiveDbServerTxt.Size = new System.Drawing.Size(259, 23);
            documentArchiveDbServerTxt.TabIndex = 5;
            // 
            // documentArchiveDbUserLbl
            // 
            documentArchiveDbUserLbl.Location = new System.Drawing.Point(3, 167);
            documentArchiveDbUserLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            documentArchiveDbUserLbl.Name = "documentArchiveDbUserLbl";
            documentArchiveDbUserLbl.Size = new System.Drawing.Size(66, 19);
            documentArchiveDbUserLbl.TabIndex = 6;
            documentArchiveDbUserLbl.Text = "User";
            // 
            // documentArchiveDbUseIntegratedAuthCbx
            // 
            documentArchiveDbUseIntegratedAuthCbx.Location = new System.Drawing.Point(3, 147);
            documentArchiveDbUseIntegratedAuthCbx.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            documentArchiveDbUseIntegratedAuthCbx.Name = "documentArchiveDbUseIntegratedAuthCbx";
            documentArchiveDbUseIntegratedAuthCbx.Size = new System.Drawing.Size(178, 19);
            documentArchiveDbUseIntegratedAuthCbx.TabIndex = 7;
            documentArchiveDbUseIntegratedAuthCbx.Text = "Integrated authentication";
            documentArchiveDbUseIntegratedAuthCbx.UseVisualStyleBackColor = true;
            documentArchiveDbUseIntegratedAuthCbx.CheckedChanged += documentArchiveDbUseIntegratedAuthCbx_CheckedChanged;
            // 
            // documentArchiveDbNameLbl
            // 
            documentArchiveDbNameLbl.Location = new System.Drawing.Point(3, 103);
            documentArchiveDbNameLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            documentArchiveDbNameLbl.Name = "documentArchiveDbNameLbl";
            documentArchiveDbNameLbl.Size = new System.Drawing.Size(107, 18);
            documentArchiveDbNameLbl.TabIndex = 8;
            documentArchiveDbNameLbl.Text = "Database Name";
            // 
            // documentArchiveDbSeverLbl
            // 
            documentArchiveDbSeverLbl.Location = new System.Drawing.Point(2, 14);
            documentArchiveDbSeverLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            documentArchiveDbSeverLbl.Name = "documentArchiveDbSeverLbl";
            documentArchiveDbSeverLbl.Size = new System.Drawing.Size(75, 20);
            documentArchiveDbSeverLbl.TabIndex = 9;
            documentArchiveDbSeverLbl.Text = "Server";
            // 
            // panelLogDB
            // 
            panelLogDB.Controls.Add(logDbPortLbl);
            panelLogDB.Controls.Add(logDbPortTxt);
            panelLogDB.Controls.Add(logDbSSLModeCbx);
            panelLogDB.Controls.Add(testLogDbBtn);
            panelLogDB.Controls.Add(logDbServerLbl);
            panelLogDB.Controls.Add(logDbPasswordTxt);
            panelLogDB.Controls.Add(logDbPasswordLbl);
            panelLogDB.Controls.Add(logDbServerTxt);
            panelLogDB.Controls.Add(logDbNameLbl);
            panelLogDB.Controls.Add(logDbUserTxt);
            panelLogDB.Controls.Add(logDbNameTxt);
            panelLogDB.Controls.Add(logDbUserLbl);
            panelLogDB.Controls.Add(logDbUseIntegratedAuthCbx);
            panelLogDB.Location = new System.Drawing.Point(499, 58);
            panelLogDB.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            panelLogDB.Name = "panelLogDB";
            panelLogDB.Size = new System.Drawing.Size(232, 350);
            panelLogDB.TabIndex = 6;
            // 
            // logDbPortLbl
            // 
            logDbPortLbl.Location = new System.Drawing.Point(-1, 61);
            logDbPortLbl.Name = "logDbPortLbl";
            logDbPortLbl.Size = new System.Drawing.Size(80, 16);
            logDbPortLbl.TabIndex = 12;
            logDbPortLbl.Text = "Port";
            // 
            // logDbPortTxt
            // 
            logDbPortTxt.Location = new System.Drawing.Point(2, 77);
            logDbPortTxt.Name = "logDbPortTxt";
            logDbPortTxt.Size = new System.Drawing.Size(227, 23);
            logDbPortTxt.TabIndex = 11;
            // 
            // logDbSSLModeCbx
            // 
            logDbSSLModeCbx.Location = new System.Drawing.Point(3, 255);
            logDbSSLModeCbx.Name = "logDbSSLModeCbx";
            logDbSSLModeCbx.Size = new System.Drawing.Size(197, 18);
            logDbSSLModeCbx.TabIndex = 10;
            logDbSSLModeCbx.Text = "SSL Mode";
            logDbSSLModeCbx.UseVisualStyleBackColor = true;
            // 
            // testLogDbBtn
            // 
            testLogDbBtn.Location = new System.Drawing.Point(3, 305);
            testLogDbBtn.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            testLogDbBtn.Name = "testLogDbBtn";
            testLogDbBtn.Size = new System.Drawing.Size(66, 22);
            testLogDbBtn.TabIndex = 0;
            testLogDbBtn.Text = "Test";
            testLogDbBtn.UseVisualStyleBackColor = true;
            testLogDbBtn.Click += testLogDbBtn_Click;
            // 
            // logDbServerLbl
            // 
            logDbServerLbl.Location = new System.Drawing.Point(2, 14);
            logDbServerLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            logDbServerLbl.Name = "logDbServerLbl";
            logDbServerLbl.Size = new System.Drawing.Size(85, 16);
            logDbServerLbl.TabIndex = 1;
            logDbServerLbl.Text = "Server";
            // 
            // logDbPasswordTxt
            // 
            logDbPasswordTxt.Location = new System.Drawing.Point(-1, 225);
            logDbPasswordTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            logDbPasswordTxt.Name = "logDbPasswordTxt";
            logDbPasswordTxt.Size = new System.Drawing.Size(229, 23);
            logDbPasswordTxt.TabIndex = 2;
            logDbPasswordTxt.UseSystemPasswordChar = true;
            // 
            // logDbPasswordLbl
            // 
            logDbPasswordLbl.Location = new System.Drawing.Point(1, 211);
            logDbPasswordLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            logDbPasswordLbl.Name = "logDbPasswordLbl";
            logDbPasswordLbl.Size = new System.Drawing.Size(85, 17);
            logDbPasswordLbl.TabIndex = 3;
            logDbPasswordLbl.Text = "Password";
            // 
            // logDbServerTxt
            // 
            logDbServerTxt.Location = new System.Drawing.Point(2, 32);
            logDbServerTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            logDbServerTxt.Name = "logDbServerTxt";
            logDbServerTxt.Size = new System.Drawing.Size(226, 23);
            logDbServerTxt.TabIndex = 4;
            // 
            // logDbNameLbl
            // 
            logDbNameLbl.Location = new System.Drawing.Point(1, 103);
            logDbNameLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            logDbNameLbl.Name = "logDbNameLbl";
            logDbNameLbl.Size = new System.Drawing.Size(106, 18);
            logDbNameLbl.TabIndex = 5;
            logDbNameLbl.Text = "Database Name";
            // 
            // logDbUserTxt
            // 
            logDbUserTxt.Location = new System.Drawing.Point(0, 182);
            logDbUserTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            logDbUserTxt.Name = "logDbUserTxt";
            logDbUserTxt.Size = new System.Drawing.Size(229, 23);
            logDbUserTxt.TabIndex = 6;
            // 
            // logDbNameTxt
            // 
            logDbNameTxt.Location = new System.Drawing.Point(2, 122);
            logDbNameTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            logDbNameTxt.Name = "logDbNameTxt";
            logDbNameTxt.Size = new System.Drawing.Size(229, 23);
            logDbNameTxt.TabIndex = 7;
            // 
            // logDbUserLbl
            // 
            logDbUserLbl.Location = new System.Drawing.Point(-1, 166);
            logDbUserLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            logDbUserLbl.Name = "logDbUserLbl";
            logDbUserLbl.Size = new System.Drawing.Size(57, 18);
            logDbUserLbl.TabIndex = 8;
            logDbUserLbl.Text = "User";
            // 
            // logDbUseIntegratedAuthCbx
            // 
            logDbUseIntegratedAuthCbx.Location = new System.Drawing.Point(1, 147);
            logDbUseIntegratedAuthCbx.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            logDbUseIntegratedAuthCbx.Name = "logDbUseIntegratedAuthCbx";
            logDbUseIntegratedAuthCbx.Size = new System.Drawing.Size(196, 22);
            logDbUseIntegratedAuthCbx.TabIndex = 9;
            logDbUseIntegratedAuthCbx.Text = "Integrated authentication";
            logDbUseIntegratedAuthCbx.UseVisualStyleBackColor = true;
            logDbUseIntegratedAuthCbx.CheckedChanged += logDbUseIntegratedAuthCbx_CheckedChanged;
            // 
            // panelCoreDB
            // 
            panelCoreDB.Controls.Add(coreDbSSLModeCbx);
            panelCoreDB.Controls.Add(coreDbPortTxt);
            panelCoreDB.Controls.Add(coreDbPortLbl);
            panelCoreDB.Controls.Add(TestCoreDbButton);
            panelCoreDB.Controls.Add(coreDbServerLbl);
            panelCoreDB.Controls.Add(coreDbPasswordTxt);
            panelCoreDB.Controls.Add(coreDbNameTxt);
            panelCoreDB.Controls.Add(coreDbUserTxt);
            panelCoreDB.Controls.Add(coreDbServerTxt);
            panelCoreDB.Controls.Add(coreDbNameLbl);
            panelCoreDB.Controls.Add(coreDbPasswordLbl);
            panelCoreDB.Controls.Add(coreDbUseIntegratedAuthCbx);
            panelCoreDB.Controls.Add(coreDbUserLbl);
            panelCoreDB.Location = new System.Drawing.Point(2, 58);
            panelCoreDB.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            panelCoreDB.Name = "panelCoreDB";
            panelCoreDB.Size = new System.Drawing.Size(225, 350);
            panelCoreDB.TabIndex = 4;
            // 
            // coreDbSSLModeCbx
            // 
            coreDbSSLModeCbx.Location = new System.Drawing.Point(1, 255);
            coreDbSSLModeCbx.Name = "coreDbSSLModeCbx";
            coreDbSSLModeCbx.Size = new System.Drawing.Size(197, 18);
            coreDbSSLModeCbx.TabIndex = 12;
            coreDbSSLModeCbx.Text = "SSL Mode";
            coreDbSSLModeCbx.UseVisualStyleBackColor = true;
            // 
            // coreDbPortTxt
            // 
            coreDbPortTxt.Location = new System.Drawing.Point(0, 77);
            coreDbPortTxt.Name = "coreDbPortTxt";
            coreDbPortTxt.Size = new System.Drawing.Size(225, 23);
            coreDbPortTxt.TabIndex = 11;
            // 
            // coreDbPortLbl
            // 
            coreDbPortLbl.Location = new System.Drawing.Point(2, 58);
            coreDbPortLbl.Name = "coreDbPortLbl";
            coreDbPortLbl.Size = new System.Drawing.Size(80, 16);
            coreDbPortLbl.TabIndex = 10;
            coreDbPortLbl.Text = "Port";
            // 
            // TestCoreDbButton
            // 
            TestCoreDbButton.Location = new System.Drawing.Point(3, 305);
            TestCoreDbButton.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            TestCoreDbButton.Name = "TestCoreDbButton";
            TestCoreDbButton.Size = new System.Drawing.Size(66, 23);
            TestCoreDbButton.TabIndex = 0;
            TestCoreDbButton.Text = "Test";
            TestCoreDbButton.UseVisualStyleBackColor = true;
            TestCoreDbButton.Click += TestDbButton_Click;
            // 
            // coreDbServerLbl
            // 
            coreDbServerLbl.Location = new System.Drawing.Point(2, 14);
            coreDbServerLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            coreDbServerLbl.Name = "coreDbServerLbl";
            coreDbServerLbl.Size = new System.Drawing.Size(66, 16);
            coreDbServerLbl.TabIndex = 1;
            coreDbServerLbl.Text = "Server";
            // 
            // coreDbPasswordTxt
            // 
            coreDbPasswordTxt.Location = new System.Drawing.Point(2, 225);
            coreDbPasswordTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            coreDbPasswordTxt.Name = "coreDbPasswordTxt";
            coreDbPasswordTxt.Size = new System.Drawing.Size(220, 23);
            coreDbPasswordTxt.TabIndex = 2;
            coreDbPasswordTxt.UseSystemPasswordChar = true;
            // 
            // coreDbNameTxt
            // 
            coreDbNameTxt.Location = new System.Drawing.Point(2, 122);
            coreDbNameTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            coreDbNameTxt.Name = "coreDbNameTxt";
            coreDbNameTxt.Size = new System.Drawing.Size(223, 23);
            coreDbNameTxt.TabIndex = 3;
            // 
            // coreDbUserTxt
            // 
            coreDbUserTxt.Location = new System.Drawing.Point(2, 182);
            coreDbUserTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            coreDbUserTxt.Name = "coreDbUserTxt";
            coreDbUserTxt.Size = new System.Drawing.Size(223, 23);
            coreDbUserTxt.TabIndex = 4;
            // 
            // coreDbServerTxt
            // 
            coreDbServerTxt.Location = new System.Drawing.Point(2, 32);
            coreDbServerTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            coreDbServerTxt.Name = "coreDbServerTxt";
            coreDbServerTxt.Size = new System.Drawing.Size(220, 23);
            coreDbServerTxt.TabIndex = 5;
            // 
            // coreDbNameLbl
            // 
            coreDbNameLbl.Location = new System.Drawing.Point(1, 103);
            coreDbNameLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            coreDbNameLbl.Name = "coreDbNameLbl";
            coreDbNameLbl.Size = new System.Drawing.Size(100, 18);
            coreDbNameLbl.TabIndex = 6;
            coreDbNameLbl.Text = "Database Name";
            // 
            // coreDbPasswordLbl
            // 
            coreDbPasswordLbl.Location = new System.Drawing.Point(0, 206);
            coreDbPasswordLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            coreDbPasswordLbl.Name = "coreDbPasswordLbl";
            coreDbPasswordLbl.Size = new System.Drawing.Size(80, 18);
            coreDbPasswordLbl.TabIndex = 7;
            coreDbPasswordLbl.Text = "Password";
            // 
            // coreDbUseIntegratedAuthCbx
            // 
            coreDbUseIntegratedAuthCbx.Location = new System.Drawing.Point(3, 147);
            coreDbUseIntegratedAuthCbx.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            coreDbUseIntegratedAuthCbx.Name = "coreDbUseIntegratedAuthCbx";
            coreDbUseIntegratedAuthCbx.Size = new System.Drawing.Size(197, 18);
            coreDbUseIntegratedAuthCbx.TabIndex = 8;
            coreDbUseIntegratedAuthCbx.Text = "Integrated authentication";
            coreDbUseIntegratedAuthCbx.UseVisualStyleBackColor = true;
            coreDbUseIntegratedAuthCbx.CheckedChanged += coreDbUseIntegratedAuthCbx_CheckedChanged;
            // 
            // coreDbUserLbl
            // 
            coreDbUserLbl.Location = new System.Drawing.Point(1, 166);
            coreDbUserLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            coreDbUserLbl.Name = "coreDbUserLbl";
            coreDbUserLbl.Size = new System.Drawing.Size(50, 19);
            coreDbUserLbl.TabIndex = 9;
            coreDbUserLbl.Text = "User";
            // 
            // executionModePage
            // 
            executionModePage.Controls.Add(txtbox_DistributedServerName);
            executionModePage.Controls.Add(lbl_DistributedSystemName);
            executionModePage.Controls.Add(runAsDistributedSystemCbx);
            executionModePage.Controls.Add(certificatePasswordLbl);
            executionModePage.Controls.Add(certificatePasswordTxt);
            executionModePage.Controls.Add(certificatePathTxt);
            executionModePage.Controls.Add(serviceAccountNameTxt);
            executionModePage.Controls.Add(certificatePathBrowseBtn);
            executionModePage.Controls.Add(certificatePathLbl);
            executionModePage.Controls.Add(certificateFromDiscRadio);
            executionModePage.Controls.Add(certificateListCombo);
            executionModePage.Controls.Add(certificateLocationCombo);
            executionModePage.Controls.Add(certificateStoreCombo);
            executionModePage.Controls.Add(certificateFromStoreRadio);
            executionModePage.Controls.Add(serviceAccountPasswordLbl);
            executionModePage.Controls.Add(serviceAccountPasswordTxt);
            executionModePage.Controls.Add(serviceAccountNameLbl);
            executionModePage.Controls.Add(runAsServiceCbx);
            executionModePage.Controls.Add(runServiceBtn);
            executionModePage.Location = new System.Drawing.Point(4, 24);
            executionModePage.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            executionModePage.Name = "executionModePage";
            executionModePage.Size = new System.Drawing.Size(738, 492);
            executionModePage.TabIndex = 2;
            executionModePage.Text = "Execution mode";
            executionModePage.UseVisualStyleBackColor = true;
            // 
            // txtbox_DistributedServerName
            // 
            txtbox_DistributedServerName.Location = new System.Drawing.Point(252, 10);
            txtbox_DistributedServerName.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            txtbox_DistributedServerName.Name = "txtbox_DistributedServerName";
            txtbox_DistributedServerName.Size = new System.Drawing.Size(178, 23);
            txtbox_DistributedServerName.TabIndex = 18;
            // 
            // lbl_DistributedSystemName
            // 
            lbl_DistributedSystemName.Location = new System.Drawing.Point(162, 10);
            lbl_DistributedSystemName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lbl_DistributedSystemName.Name = "lbl_DistributedSystemName";
            lbl_DistributedSystemName.Size = new System.Drawing.Size(87, 18);
            lbl_DistributedSystemName.TabIndex = 17;
            lbl_DistributedSystemName.Text = "Server Name";
            // 
            // runAsDistributedSystemCbx
            // 
            runAsDistributedSystemCbx.Location = new System.Drawing.Point(11, 6);
            runAsDistributedSystemCbx.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            runAsDistributedSystemCbx.Name = "runAsDistributedSystemCbx";
            runAsDistributedSystemCbx.Size = new System.Drawing.Size(196, 24);
            runAsDistributedSystemCbx.TabIndex = 16;
            runAsDistributedSystemCbx.Text = "Is distributed system";
            runAsDistributedSystemCbx.UseVisualStyleBackColor = true;
            runAsDistributedSystemCbx.CheckedChanged += runAsDistributedSystemCbx_CheckedChanged;
            // 
            // certificatePasswordLbl
            // 
            certificatePasswordLbl.Location = new System.Drawing.Point(11, 290);
            certificatePasswordLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            certificatePasswordLbl.Name = "certificatePasswordLbl";
            certificatePasswordLbl.Size = new System.Drawing.Size(281, 20);
            certificatePasswordLbl.TabIndex = 0;
            certificatePasswordLbl.Text = "label1";
            // 
            // certificatePasswordTxt
            // 
            certificatePasswordTxt.Location = new System.Drawing.Point(11, 311);
            certificatePasswordTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            certificatePasswordTxt.Name = "certificatePasswordTxt";
            certificatePasswordTxt.Size = new System.Drawing.Size(419, 23);
            certificatePasswordTxt.TabIndex = 1;
            // 
            // certificatePathTxt
            // 
            certificatePathTxt.Location = new System.Drawing.Point(11, 262);
            certificatePathTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            certificatePathTxt.Name = "certificatePathTxt";
            certificatePathTxt.Size = new System.Drawing.Size(419, 23);
            certificatePathTxt.TabIndex = 2;
            // 
            // serviceAccountNameTxt
            // 
            serviceAccountNameTxt.Location = new System.Drawing.Point(11, 81);
            serviceAccountNameTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            serviceAccountNameTxt.Name = "serviceAccountNameTxt";
            serviceAccountNameTxt.Size = new System.Drawing.Size(419, 23);
            serviceAccountNameTxt.TabIndex = 3;
            // 
            // certificatePathBrowseBtn
            // 
            certificatePathBrowseBtn.Location = new System.Drawing.Point(440, 262);
            certificatePathBrowseBtn.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            certificatePathBrowseBtn.Name = "certificatePathBrowseBtn";
            certificatePathBrowseBtn.Size = new System.Drawing.Size(75, 22);
            certificatePathBrowseBtn.TabIndex = 4;
            certificatePathBrowseBtn.Text = "button1";
            certificatePathBrowseBtn.UseVisualStyleBackColor = true;
            certificatePathBrowseBtn.Click += certificatePathBrowseBtn_Click;
            // 
            // certificatePathLbl
            // 
            certificatePathLbl.Location = new System.Drawing.Point(11, 239);
            certificatePathLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            certificatePathLbl.Name = "certificatePathLbl";
            certificatePathLbl.Size = new System.Drawing.Size(281, 22);
            certificatePathLbl.TabIndex = 5;
            certificatePathLbl.Text = "label1";
            // 
            // certificateFromDiscRadio
            // 
            certificateFromDiscRadio.Location = new System.Drawing.Point(11, 211);
            certificateFromDiscRadio.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            certificateFromDiscRadio.Name = "certificateFromDiscRadio";
            certificateFromDiscRadio.Size = new System.Drawing.Size(281, 27);
            certificateFromDiscRadio.TabIndex = 6;
            certificateFromDiscRadio.TabStop = true;
            certificateFromDiscRadio.Text = "radioButton2";
            certificateFromDiscRadio.UseVisualStyleBackColor = true;
            certificateFromDiscRadio.CheckedChanged += certificateFromDiscRadio_CheckedChanged;
            // 
            // certificateListCombo
            // 
            certificateListCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            certificateListCombo.FormattingEnabled = true;
            certificateListCombo.Location = new System.Drawing.Point(240, 182);
            certificateListCombo.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            certificateListCombo.Name = "certificateListCombo";
            certificateListCombo.Size = new System.Drawing.Size(189, 23);
            certificateListCombo.TabIndex = 7;
            // 
            // certificateLocationCombo
            // 
            certificateLocationCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            certificateLocationCombo.FormattingEnabled = true;
            certificateLocationCombo.Location = new System.Drawing.Point(126, 182);
            certificateLocationCombo.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            certificateLocationCombo.Name = "certificateLocationCombo";
            certificateLocationCombo.Size = new System.Drawing.Size(103, 23);
            certificateLocationCombo.TabIndex = 8;
            certificateLocationCombo.SelectedIndexChanged += certificateLocationCombo_SelectedIndexChanged;
            // 
            // certificateStoreCombo
            // 
            certificateStoreCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            certificateStoreCombo.FormattingEnabled = true;
            certificateStoreCombo.Location = new System.Drawing.Point(11, 182);
            certificateStoreCombo.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            certificateStoreCombo.Name = "certificateStoreCombo";
            certificateStoreCombo.Size = new System.Drawing.Size(103, 23);
            certificateStoreCombo.TabIndex = 9;
            certificateStoreCombo.SelectedIndexChanged += certificateStoreCombo_SelectedIndexChanged;
            // 
            // certificateFromStoreRadio
            // 
            certificateFromStoreRadio.Location = new System.Drawing.Point(11, 155);
            certificateFromStoreRadio.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            certificateFromStoreRadio.Name = "certificateFromStoreRadio";
            certificateFromStoreRadio.Size = new System.Drawing.Size(221, 25);
            certificateFromStoreRadio.TabIndex = 10;
            certificateFromStoreRadio.TabStop = true;
            certificateFromStoreRadio.Text = "radioButton1";
            certificateFromStoreRadio.UseVisualStyleBackColor = true;
            certificateFromStoreRadio.CheckedChanged += certificateFromStoreRadio_CheckedChanged;
            // 
            // serviceAccountPasswordLbl
            // 
            serviceAccountPasswordLbl.Location = new System.Drawing.Point(11, 110);
            serviceAccountPasswordLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            serviceAccountPasswordLbl.Name = "serviceAccountPasswordLbl";
            serviceAccountPasswordLbl.Size = new System.Drawing.Size(181, 21);
            serviceAccountPasswordLbl.TabIndex = 11;
            serviceAccountPasswordLbl.Text = "Service account password";
            // 
            // serviceAccountPasswordTxt
            // 
            serviceAccountPasswordTxt.Location = new System.Drawing.Point(11, 128);
            serviceAccountPasswordTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            serviceAccountPasswordTxt.Name = "serviceAccountPasswordTxt";
            serviceAccountPasswordTxt.Size = new System.Drawing.Size(419, 23);
            serviceAccountPasswordTxt.TabIndex = 12;
            serviceAccountPasswordTxt.UseSystemPasswordChar = true;
            // 
            // serviceAccountNameLbl
            // 
            serviceAccountNameLbl.Location = new System.Drawing.Point(11, 62);
            serviceAccountNameLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            serviceAccountNameLbl.Name = "serviceAccountNameLbl";
            serviceAccountNameLbl.Size = new System.Drawing.Size(155, 18);
            serviceAccountNameLbl.TabIndex = 13;
            serviceAccountNameLbl.Text = "Service account name";
            // 
            // runAsServiceCbx
            // 
            runAsServiceCbx.Checked = true;
            runAsServiceCbx.CheckState = System.Windows.Forms.CheckState.Checked;
            runAsServiceCbx.Location = new System.Drawing.Point(11, 32);
            runAsServiceCbx.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            runAsServiceCbx.Name = "runAsServiceCbx";
            runAsServiceCbx.Size = new System.Drawing.Size(141, 24);
            runAsServiceCbx.TabIndex = 14;
            runAsServiceCbx.Text = "Run as service";
            runAsServiceCbx.UseVisualStyleBackColor = true;
            runAsServiceCbx.CheckedChanged += runAsServiceCbx_CheckedChanged;
            // 
            // runServiceBtn
            // 
            runServiceBtn.Location = new System.Drawing.Point(11, 336);
            runServiceBtn.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            runServiceBtn.Name = "runServiceBtn";
            runServiceBtn.Size = new System.Drawing.Size(101, 27);
            runServiceBtn.TabIndex = 15;
            runServiceBtn.Text = "RunService";
            runServiceBtn.UseVisualStyleBackColor = true;
            runServiceBtn.Click += runServiceBtn_Click;
            // 
            // proxyPage
            // 
            proxyPage.Controls.Add(groupBoxLicensingProxy);
            proxyPage.Controls.Add(groupBoxSyncProxy);
            proxyPage.Location = new System.Drawing.Point(4, 24);
            proxyPage.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            proxyPage.Name = "proxyPage";
            proxyPage.Size = new System.Drawing.Size(738, 492);
            proxyPage.TabIndex = 5;
            proxyPage.Text = "Proxy";
            proxyPage.UseVisualStyleBackColor = true;
            // 
            // groupBoxLicensingProxy
            // 
            groupBoxLicensingProxy.Controls.Add(checkBoxUseProxyWhenConnectingLicenseServer);
            groupBoxLicensingProxy.Controls.Add(labelProxyAddressWhenConnectingLicenseServer);
            groupBoxLicensingProxy.Controls.Add(textBoxProxyAddressWhenConnectingLicenseServer);
            groupBoxLicensingProxy.Controls.Add(labelProxyPortWhenConnectingLicenseServer);
            groupBoxLicensingProxy.Controls.Add(textBoxProxyPortWhenConnectingLicenseServer);
            groupBoxLicensingProxy.Controls.Add(labelLicensingProxyUsername);
            groupBoxLicensingProxy.Controls.Add(textBoxLicensingProxyUsername);
            groupBoxLicensingProxy.Controls.Add(labelLicensingProxyPassword);
            groupBoxLicensingProxy.Controls.Add(textBoxLicensingProxyPassword);
            groupBoxLicensingProxy.Location = new System.Drawing.Point(5, 5);
            groupBoxLicensingProxy.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            groupBoxLicensingProxy.Name = "groupBoxLicensingProxy";
            groupBoxLicensingProxy.Size = new System.Drawing.Size(355, 300);
            groupBoxLicensingProxy.TabIndex = 0;
            groupBoxLicensingProxy.TabStop = false;
            groupBoxLicensingProxy.Text = "Lizenz-Server-Proxy";
            // 
            // checkBoxUseProxyWhenConnectingLicenseServer
            // 
            checkBoxUseProxyWhenConnectingLicenseServer.Location = new System.Drawing.Point(8, 22);
            checkBoxUseProxyWhenConnectingLicenseServer.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            checkBoxUseProxyWhenConnectingLicenseServer.Name = "checkBoxUseProxyWhenConnectingLicenseServer";
            checkBoxUseProxyWhenConnectingLicenseServer.Size = new System.Drawing.Size(330, 24);
            checkBoxUseProxyWhenConnectingLicenseServer.TabIndex = 0;
            checkBoxUseProxyWhenConnectingLicenseServer.Text = "Proxy für Lizenz-Server verwenden";
            checkBoxUseProxyWhenConnectingLicenseServer.UseVisualStyleBackColor = true;
            checkBoxUseProxyWhenConnectingLicenseServer.CheckedChanged += checkBoxUseProxyWhenConnectingLicenseServer_CheckedChanged;
            // 
            // labelProxyAddressWhenConnectingLicenseServer
            // 
            labelProxyAddressWhenConnectingLicenseServer.Location = new System.Drawing.Point(8, 52);
            labelProxyAddressWhenConnectingLicenseServer.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            labelProxyAddressWhenConnectingLicenseServer.Name = "labelProxyAddressWhenConnectingLicenseServer";
            labelProxyAddressWhenConnectingLicenseServer.Size = new System.Drawing.Size(120, 18);
            labelProxyAddressWhenConnectingLicenseServer.TabIndex = 1;
            labelProxyAddressWhenConnectingLicenseServer.Text = "Proxy-Adresse";
            // 
            // textBoxProxyAddressWhenConnectingLicenseServer
            // 
            textBoxProxyAddressWhenConnectingLicenseServer.Location = new System.Drawing.Point(8, 72);
            textBoxProxyAddressWhenConnectingLicenseServer.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            textBoxProxyAddressWhenConnectingLicenseServer.Name = "textBoxProxyAddressWhenConnectingLicenseServer";
            textBoxProxyAddressWhenConnectingLicenseServer.Size = new System.Drawing.Size(335, 23);
            textBoxProxyAddressWhenConnectingLicenseServer.TabIndex = 2;
            // 
            // labelProxyPortWhenConnectingLicenseServer
            // 
            labelProxyPortWhenConnectingLicenseServer.Location = new System.Drawing.Point(8, 101);
            labelProxyPortWhenConnectingLicenseServer.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            labelProxyPortWhenConnectingLicenseServer.Name = "labelProxyPortWhenConnectingLicenseServer";
            labelProxyPortWhenConnectingLicenseServer.Size = new System.Drawing.Size(54, 18);
            labelProxyPortWhenConnectingLicenseServer.TabIndex = 3;
            labelProxyPortWhenConnectingLicenseServer.Text = "Port";
            // 
            // textBoxProxyPortWhenConnectingLicenseServer
            // 
            textBoxProxyPortWhenConnectingLicenseServer.Location = new System.Drawing.Point(8, 121);
            textBoxProxyPortWhenConnectingLicenseServer.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            textBoxProxyPortWhenConnectingLicenseServer.Name = "textBoxProxyPortWhenConnectingLicenseServer";
            textBoxProxyPortWhenConnectingLicenseServer.Size = new System.Drawing.Size(130, 23);
            textBoxProxyPortWhenConnectingLicenseServer.TabIndex = 4;
            // 
            // labelLicensingProxyUsername
            // 
            labelLicensingProxyUsername.Location = new System.Drawing.Point(8, 152);
            labelLicensingProxyUsername.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            labelLicensingProxyUsername.Name = "labelLicensingProxyUsername";
            labelLicensingProxyUsername.Size = new System.Drawing.Size(180, 18);
            labelLicensingProxyUsername.TabIndex = 5;
            labelLicensingProxyUsername.Text = "Benutzername (optional)";
            // 
            // textBoxLicensingProxyUsername
            // 
            textBoxLicensingProxyUsername.Location = new System.Drawing.Point(8, 172);
            textBoxLicensingProxyUsername.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            textBoxLicensingProxyUsername.Name = "textBoxLicensingProxyUsername";
            textBoxLicensingProxyUsername.Size = new System.Drawing.Size(335, 23);
            textBoxLicensingProxyUsername.TabIndex = 6;
            // 
            // labelLicensingProxyPassword
            // 
            labelLicensingProxyPassword.Location = new System.Drawing.Point(8, 202);
            labelLicensingProxyPassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            labelLicensingProxyPassword.Name = "labelLicensingProxyPassword";
            labelLicensingProxyPassword.Size = new System.Drawing.Size(180, 18);
            labelLicensingProxyPassword.TabIndex = 7;
            labelLicensingProxyPassword.Text = "Passwort (optional)";
            // 
            // textBoxLicensingProxyPassword
            // 
            textBoxLicensingProxyPassword.Location = new System.Drawing.Point(8, 222);
            textBoxLicensingProxyPassword.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            textBoxLicensingProxyPassword.Name = "textBoxLicensingProxyPassword";
            textBoxLicensingProxyPassword.Size = new System.Drawing.Size(335, 23);
            textBoxLicensingProxyPassword.TabIndex = 8;
            textBoxLicensingProxyPassword.UseSystemPasswordChar = true;
            // 
            // groupBoxSyncProxy
            // 
            groupBoxSyncProxy.Controls.Add(checkBoxUseSyncProxy);
            groupBoxSyncProxy.Controls.Add(labelSyncProxyAddress);
            groupBoxSyncProxy.Controls.Add(textBoxSyncProxyAddress);
            groupBoxSyncProxy.Controls.Add(labelSyncProxyPort);
            groupBoxSyncProxy.Controls.Add(textBoxSyncProxyPort);
            groupBoxSyncProxy.Controls.Add(labelSyncProxyAuthScheme);
            groupBoxSyncProxy.Controls.Add(comboBoxSyncProxyAuthScheme);
            groupBoxSyncProxy.Controls.Add(checkBoxSyncProxyUseRabbitMqCredentials);
            groupBoxSyncProxy.Controls.Add(labelSyncProxyUsername);
            groupBoxSyncProxy.Controls.Add(textBoxSyncProxyUsername);
            groupBoxSyncProxy.Controls.Add(labelSyncProxyPassword);
            groupBoxSyncProxy.Controls.Add(textBoxSyncProxyPassword);
            groupBoxSyncProxy.Location = new System.Drawing.Point(368, 5);
            groupBoxSyncProxy.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            groupBoxSyncProxy.Name = "groupBoxSyncProxy";
            groupBoxSyncProxy.Size = new System.Drawing.Size(362, 395);
            groupBoxSyncProxy.TabIndex = 1;
            groupBoxSyncProxy.TabStop = false;
            groupBoxSyncProxy.Text = "Sync-Proxy (RabbitMQ / STOMP/WSS)";
            // 
            // checkBoxUseSyncProxy
            // 
            checkBoxUseSyncProxy.Location = new System.Drawing.Point(8, 22);
            checkBoxUseSyncProxy.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            checkBoxUseSyncProxy.Name = "checkBoxUseSyncProxy";
            checkBoxUseSyncProxy.Size = new System.Drawing.Size(340, 24);
            checkBoxUseSyncProxy.TabIndex = 0;
            checkBoxUseSyncProxy.Text = "Proxy für Sync-Verbindung (STOMP/WSS) verwenden";
            checkBoxUseSyncProxy.UseVisualStyleBackColor = true;
            checkBoxUseSyncProxy.CheckedChanged += checkBoxUseSyncProxy_CheckedChanged;
            // 
            // labelSyncProxyAddress
            // 
            labelSyncProxyAddress.Location = new System.Drawing.Point(8, 54);
            labelSyncProxyAddress.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            labelSyncProxyAddress.Name = "labelSyncProxyAddress";
            labelSyncProxyAddress.Size = new System.Drawing.Size(120, 18);
            labelSyncProxyAddress.TabIndex = 1;
            labelSyncProxyAddress.Text = "Proxy-Adresse";
            // 
            // textBoxSyncProxyAddress
            // 
            textBoxSyncProxyAddress.Location = new System.Drawing.Point(8, 74);
            textBoxSyncProxyAddress.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            textBoxSyncProxyAddress.Name = "textBoxSyncProxyAddress";
            textBoxSyncProxyAddress.Size = new System.Drawing.Size(340, 23);
            textBoxSyncProxyAddress.TabIndex = 2;
            // 
            // labelSyncProxyPort
            // 
            labelSyncProxyPort.Location = new System.Drawing.Point(8, 104);
            labelSyncProxyPort.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            labelSyncProxyPort.Name = "labelSyncProxyPort";
            labelSyncProxyPort.Size = new System.Drawing.Size(54, 18);
            labelSyncProxyPort.TabIndex = 3;
            labelSyncProxyPort.Text = "Port";
            // 
            // textBoxSyncProxyPort
            // 
            textBoxSyncProxyPort.Location = new System.Drawing.Point(8, 124);
            textBoxSyncProxyPort.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            textBoxSyncProxyPort.Name = "textBoxSyncProxyPort";
            textBoxSyncProxyPort.Size = new System.Drawing.Size(130, 23);
            textBoxSyncProxyPort.TabIndex = 4;
            // 
            // labelSyncProxyAuthScheme
            // 
            labelSyncProxyAuthScheme.Location = new System.Drawing.Point(8, 156);
            labelSyncProxyAuthScheme.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            labelSyncProxyAuthScheme.Name = "labelSyncProxyAuthScheme";
            labelSyncProxyAuthScheme.Size = new System.Drawing.Size(220, 18);
            labelSyncProxyAuthScheme.TabIndex = 5;
            labelSyncProxyAuthScheme.Text = "Proxy-Authentifizierung";
            // 
            // comboBoxSyncProxyAuthScheme
            // 
            comboBoxSyncProxyAuthScheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxSyncProxyAuthScheme.FormattingEnabled = true;
            comboBoxSyncProxyAuthScheme.Location = new System.Drawing.Point(8, 176);
            comboBoxSyncProxyAuthScheme.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            comboBoxSyncProxyAuthScheme.Name = "comboBoxSyncProxyAuthScheme";
            comboBoxSyncProxyAuthScheme.Size = new System.Drawing.Size(300, 23);
            comboBoxSyncProxyAuthScheme.TabIndex = 6;
            comboBoxSyncProxyAuthScheme.SelectedIndexChanged += comboBoxSyncProxyAuthScheme_SelectedIndexChanged;
            // 
            // checkBoxSyncProxyUseRabbitMqCredentials
            // 
            checkBoxSyncProxyUseRabbitMqCredentials.Location = new System.Drawing.Point(8, 210);
            checkBoxSyncProxyUseRabbitMqCredentials.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            checkBoxSyncProxyUseRabbitMqCredentials.Name = "checkBoxSyncProxyUseRabbitMqCredentials";
            checkBoxSyncProxyUseRabbitMqCredentials.Size = new System.Drawing.Size(340, 38);
            checkBoxSyncProxyUseRabbitMqCredentials.TabIndex = 7;
            checkBoxSyncProxyUseRabbitMqCredentials.Text = "RabbitMQ-Anmeldedaten als Proxy-Auth verwenden\r\n(Credentials aus CX-Datenbank)";
            checkBoxSyncProxyUseRabbitMqCredentials.UseVisualStyleBackColor = true;
            checkBoxSyncProxyUseRabbitMqCredentials.CheckedChanged += checkBoxSyncProxyUseRabbitMqCredentials_CheckedChanged;
            // 
            // labelSyncProxyUsername
            // 
            labelSyncProxyUsername.Location = new System.Drawing.Point(8, 258);
            labelSyncProxyUsername.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            labelSyncProxyUsername.Name = "labelSyncProxyUsername";
            labelSyncProxyUsername.Size = new System.Drawing.Size(180, 18);
            labelSyncProxyUsername.TabIndex = 8;
            labelSyncProxyUsername.Text = "Benutzername";
            // 
            // textBoxSyncProxyUsername
            // 
            textBoxSyncProxyUsername.Location = new System.Drawing.Point(8, 278);
            textBoxSyncProxyUsername.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            textBoxSyncProxyUsername.Name = "textBoxSyncProxyUsername";
            textBoxSyncProxyUsername.Size = new System.Drawing.Size(340, 23);
            textBoxSyncProxyUsername.TabIndex = 9;
            // 
            // labelSyncProxyPassword
            // 
            labelSyncProxyPassword.Location = new System.Drawing.Point(8, 310);
            labelSyncProxyPassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            labelSyncProxyPassword.Name = "labelSyncProxyPassword";
            labelSyncProxyPassword.Size = new System.Drawing.Size(180, 18);
            labelSyncProxyPassword.TabIndex = 10;
            labelSyncProxyPassword.Text = "Passwort";
            // 
            // textBoxSyncProxyPassword
            // 
            textBoxSyncProxyPassword.Location = new System.Drawing.Point(8, 330);
            textBoxSyncProxyPassword.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            textBoxSyncProxyPassword.Name = "textBoxSyncProxyPassword";
            textBoxSyncProxyPassword.Size = new System.Drawing.Size(340, 23);
            textBoxSyncProxyPassword.TabIndex = 11;
            textBoxSyncProxyPassword.UseSystemPasswordChar = true;
            // 
            // otherSettingsPage
            // 
            otherSettingsPage.Controls.Add(logsCleanerAgentMaxNumberOfEntriesToBeDeletedTxt);
            otherSettingsPage.Controls.Add(logsCleanerAgentMaxNumberOfEntriesToBeDeletedLbl);
            otherSettingsPage.Controls.Add(logsCleanerAgentDeleteAfterTimeInDaysTxt);
            otherSettingsPage.Controls.Add(logsCleanerAgentDeleteAfterTimeInDaysLbl);
            otherSettingsPage.Controls.Add(txtbx_AuthorizationHeader);
            otherSettingsPage.Controls.Add(authorizationHeaderLbl);
            otherSettingsPage.Controls.Add(btnOAuthHelp);
            otherSettingsPage.Controls.Add(cbOAuthOnlyLogin);
            otherSettingsPage.Controls.Add(txtbx_CustomDateTime);
            otherSettingsPage.Controls.Add(lbl_CustomDateTime);
            otherSettingsPage.Controls.Add(offlineMapsServerBaseTempPathTxt);
            otherSettingsPage.Controls.Add(offlineMapsServerBaseTempPathLbl);
            otherSettingsPage.Controls.Add(offlineMapsServerBasePathTxt);
            otherSettingsPage.Controls.Add(offlineMapsServerBasePathLbl);
            otherSettingsPage.Controls.Add(reportsTempPathTxt);
            otherSettingsPage.Controls.Add(reportsTempPathLbl);
            otherSettingsPage.Controls.Add(useActiveDirectoryAuthenticationCbx);
            otherSettingsPage.Controls.Add(nLogLogDirectoryTxt);
            otherSettingsPage.Controls.Add(nLogLogDirectoryLbl);
            otherSettingsPage.Controls.Add(administratorPasswordTxt);
            otherSettingsPage.Controls.Add(administratorPasswordLbl);
            otherSettingsPage.Location = new System.Drawing.Point(4, 24);
            otherSettingsPage.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            otherSettingsPage.Name = "otherSettingsPage";
            otherSettingsPage.Size = new System.Drawing.Size(738, 492);
            otherSettingsPage.TabIndex = 3;
            otherSettingsPage.Text = "Other settings";
            otherSettingsPage.UseVisualStyleBackColor = true;
            // 
            // logsCleanerAgentMaxNumberOfEntriesToBeDeletedTxt
            // 
            logsCleanerAgentMaxNumberOfEntriesToBeDeletedTxt.Location = new System.Drawing.Point(13, 117);
            logsCleanerAgentMaxNumberOfEntriesToBeDeletedTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            logsCleanerAgentMaxNumberOfEntriesToBeDeletedTxt.Name = "logsCleanerAgentMaxNumberOfEntriesToBeDeletedTxt";
            logsCleanerAgentMaxNumberOfEntriesToBeDeletedTxt.Size = new System.Drawing.Size(411, 23);
            logsCleanerAgentMaxNumberOfEntriesToBeDeletedTxt.TabIndex = 9;
            // 
            // logsCleanerAgentMaxNumberOfEntriesToBeDeletedLbl
            // 
            logsCleanerAgentMaxNumberOfEntriesToBeDeletedLbl.Location = new System.Drawing.Point(13, 99);
            logsCleanerAgentMaxNumberOfEntriesToBeDeletedLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            logsCleanerAgentMaxNumberOfEntriesToBeDeletedLbl.Name = "logsCleanerAgentMaxNumberOfEntriesToBeDeletedLbl";
            logsCleanerAgentMaxNumberOfEntriesToBeDeletedLbl.Size = new System.Drawing.Size(409, 18);
            logsCleanerAgentMaxNumberOfEntriesToBeDeletedLbl.TabIndex = 20;
            logsCleanerAgentMaxNumberOfEntriesToBeDeletedLbl.Text = "Max deleted database log entries per run";
            // 
            // logsCleanerAgentDeleteAfterTimeInDaysTxt
            // 
            logsCleanerAgentDeleteAfterTimeInDaysTxt.Location = new System.Drawing.Point(13, 75);
            logsCleanerAgentDeleteAfterTimeInDaysTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            logsCleanerAgentDeleteAfterTimeInDaysTxt.Name = "logsCleanerAgentDeleteAfterTimeInDaysTxt";
            logsCleanerAgentDeleteAfterTimeInDaysTxt.Size = new System.Drawing.Size(411, 23);
            logsCleanerAgentDeleteAfterTimeInDaysTxt.TabIndex = 8;
            // 
            // logsCleanerAgentDeleteAfterTimeInDaysLbl
            // 
            logsCleanerAgentDeleteAfterTimeInDaysLbl.Location = new System.Drawing.Point(13, 57);
            logsCleanerAgentDeleteAfterTimeInDaysLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            logsCleanerAgentDeleteAfterTimeInDaysLbl.Name = "logsCleanerAgentDeleteAfterTimeInDaysLbl";
            logsCleanerAgentDeleteAfterTimeInDaysLbl.Size = new System.Drawing.Size(409, 18);
            logsCleanerAgentDeleteAfterTimeInDaysLbl.TabIndex = 18;
            logsCleanerAgentDeleteAfterTimeInDaysLbl.Text = "Days to keep database log entries";
            // 
            // txtbx_AuthorizationHeader
            // 
            txtbx_AuthorizationHeader.Location = new System.Drawing.Point(13, 455);
            txtbx_AuthorizationHeader.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            txtbx_AuthorizationHeader.Name = "txtbx_AuthorizationHeader";
            txtbx_AuthorizationHeader.Size = new System.Drawing.Size(411, 23);
            txtbx_AuthorizationHeader.TabIndex = 17;
            // 
            // authorizationHeaderLbl
            // 
            authorizationHeaderLbl.Location = new System.Drawing.Point(13, 437);
            authorizationHeaderLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            authorizationHeaderLbl.Name = "authorizationHeaderLbl";
            authorizationHeaderLbl.Size = new System.Drawing.Size(409, 18);
            authorizationHeaderLbl.TabIndex = 16;
            authorizationHeaderLbl.Text = "Authorization header";
            // 
            // btnOAuthHelp
            // 
            btnOAuthHelp.Location = new System.Drawing.Point(319, 167);
            btnOAuthHelp.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            btnOAuthHelp.Name = "btnOAuthHelp";
            btnOAuthHelp.Size = new System.Drawing.Size(26, 20);
            btnOAuthHelp.TabIndex = 14;
            btnOAuthHelp.Text = "?";
            btnOAuthHelp.UseVisualStyleBackColor = true;
            btnOAuthHelp.Click += btnOAuthHelp_Click;
            // 
            // cbOAuthOnlyLogin
            // 
            cbOAuthOnlyLogin.Location = new System.Drawing.Point(13, 167);
            cbOAuthOnlyLogin.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            cbOAuthOnlyLogin.Name = "cbOAuthOnlyLogin";
            cbOAuthOnlyLogin.Size = new System.Drawing.Size(304, 20);
            cbOAuthOnlyLogin.TabIndex = 11;
            cbOAuthOnlyLogin.Text = "Use OAuth-only authentication";
            cbOAuthOnlyLogin.UseVisualStyleBackColor = true;
            // 
            // txtbx_CustomDateTime
            // 
            txtbx_CustomDateTime.Location = new System.Drawing.Point(13, 403);
            txtbx_CustomDateTime.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            txtbx_CustomDateTime.Name = "txtbx_CustomDateTime";
            txtbx_CustomDateTime.Size = new System.Drawing.Size(411, 23);
            txtbx_CustomDateTime.TabIndex = 16;
            // 
            // lbl_CustomDateTime
            // 
            lbl_CustomDateTime.Location = new System.Drawing.Point(13, 385);
            lbl_CustomDateTime.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lbl_CustomDateTime.Name = "lbl_CustomDateTime";
            lbl_CustomDateTime.Size = new System.Drawing.Size(409, 18);
            lbl_CustomDateTime.TabIndex = 12;
            lbl_CustomDateTime.Text = "Custom DateTime";
            // 
            // offlineMapsServerBaseTempPathTxt
            // 
            offlineMapsServerBaseTempPathTxt.Location = new System.Drawing.Point(13, 263);
            offlineMapsServerBaseTempPathTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            offlineMapsServerBaseTempPathTxt.Name = "offlineMapsServerBaseTempPathTxt";
            offlineMapsServerBaseTempPathTxt.Size = new System.Drawing.Size(411, 23);
            offlineMapsServerBaseTempPathTxt.TabIndex = 13;
            offlineMapsServerBaseTempPathTxt.MouseClick += offlineMapsServerBaseTempPathTxt_MouseClick;
            // 
            // offlineMapsServerBaseTempPathLbl
            // 
            offlineMapsServerBaseTempPathLbl.Location = new System.Drawing.Point(13, 244);
            offlineMapsServerBaseTempPathLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            offlineMapsServerBaseTempPathLbl.Name = "offlineMapsServerBaseTempPathLbl";
            offlineMapsServerBaseTempPathLbl.Size = new System.Drawing.Size(409, 18);
            offlineMapsServerBaseTempPathLbl.TabIndex = 1;
            // 
            // offlineMapsServerBasePathTxt
            // 
            offlineMapsServerBasePathTxt.Location = new System.Drawing.Point(13, 214);
            offlineMapsServerBasePathTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            offlineMapsServerBasePathTxt.Name = "offlineMapsServerBasePathTxt";
            offlineMapsServerBasePathTxt.Size = new System.Drawing.Size(411, 23);
            offlineMapsServerBasePathTxt.TabIndex = 12;
            offlineMapsServerBasePathTxt.MouseClick += offlineMapsServerBasePathTxt_MouseClick;
            // 
            // offlineMapsServerBasePathLbl
            // 
            offlineMapsServerBasePathLbl.Location = new System.Drawing.Point(13, 197);
            offlineMapsServerBasePathLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            offlineMapsServerBasePathLbl.Name = "offlineMapsServerBasePathLbl";
            offlineMapsServerBasePathLbl.Size = new System.Drawing.Size(409, 17);
            offlineMapsServerBasePathLbl.TabIndex = 3;
            offlineMapsServerBasePathLbl.Text = "1235";
            // 
            // reportsTempPathTxt
            // 
            reportsTempPathTxt.Location = new System.Drawing.Point(13, 307);
            reportsTempPathTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            reportsTempPathTxt.Name = "reportsTempPathTxt";
            reportsTempPathTxt.Size = new System.Drawing.Size(411, 23);
            reportsTempPathTxt.TabIndex = 14;
            reportsTempPathTxt.MouseClick += reportsTempPathTxt_MouseClick;
            // 
            // reportsTempPathLbl
            // 
            reportsTempPathLbl.Location = new System.Drawing.Point(13, 289);
            reportsTempPathLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            reportsTempPathLbl.Name = "reportsTempPathLbl";
            reportsTempPathLbl.Size = new System.Drawing.Size(409, 17);
            reportsTempPathLbl.TabIndex = 5;
            // 
            // useActiveDirectoryAuthenticationCbx
            // 
            useActiveDirectoryAuthenticationCbx.Location = new System.Drawing.Point(13, 142);
            useActiveDirectoryAuthenticationCbx.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            useActiveDirectoryAuthenticationCbx.Name = "useActiveDirectoryAuthenticationCbx";
            useActiveDirectoryAuthenticationCbx.Size = new System.Drawing.Size(409, 24);
            useActiveDirectoryAuthenticationCbx.TabIndex = 10;
            useActiveDirectoryAuthenticationCbx.Text = "Active directory authorization";
            useActiveDirectoryAuthenticationCbx.UseVisualStyleBackColor = true;
            // 
            // nLogLogDirectoryTxt
            // 
            nLogLogDirectoryTxt.Location = new System.Drawing.Point(13, 33);
            nLogLogDirectoryTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            nLogLogDirectoryTxt.Name = "nLogLogDirectoryTxt";
            nLogLogDirectoryTxt.Size = new System.Drawing.Size(411, 23);
            nLogLogDirectoryTxt.TabIndex = 7;
            nLogLogDirectoryTxt.MouseClick += nLogLogDirectoryTxt_MouseClick;
            // 
            // nLogLogDirectoryLbl
            // 
            nLogLogDirectoryLbl.Location = new System.Drawing.Point(13, 14);
            nLogLogDirectoryLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            nLogLogDirectoryLbl.Name = "nLogLogDirectoryLbl";
            nLogLogDirectoryLbl.Size = new System.Drawing.Size(409, 18);
            nLogLogDirectoryLbl.TabIndex = 8;
            nLogLogDirectoryLbl.Text = "Log-Directory";
            // 
            // administratorPasswordTxt
            // 
            administratorPasswordTxt.Location = new System.Drawing.Point(13, 353);
            administratorPasswordTxt.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            administratorPasswordTxt.Name = "administratorPasswordTxt";
            administratorPasswordTxt.Size = new System.Drawing.Size(411, 23);
            administratorPasswordTxt.TabIndex = 15;
            administratorPasswordTxt.UseSystemPasswordChar = true;
            // 
            // administratorPasswordLbl
            // 
            administratorPasswordLbl.Location = new System.Drawing.Point(13, 335);
            administratorPasswordLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            administratorPasswordLbl.Name = "administratorPasswordLbl";
            administratorPasswordLbl.Size = new System.Drawing.Size(409, 18);
            administratorPasswordLbl.TabIndex = 10;
            // 
            // mobileSettingsTabPage
            // 
            mobileSettingsTabPage.Controls.Add(txtMobileClientId);
            mobileSettingsTabPage.Controls.Add(mobileClientIdLbl);
            mobileSettingsTabPage.Controls.Add(txtMobileMetaAddress);
            mobileSettingsTabPage.Controls.Add(mobileMetadataLbl);
            mobileSettingsTabPage.Controls.Add(txtMobileAuthority);
            mobileSettingsTabPage.Controls.Add(mobileAuthorityLbl);
            mobileSettingsTabPage.Location = new System.Drawing.Point(4, 24);
            mobileSettingsTabPage.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            mobileSettingsTabPage.Name = "mobileSettingsTabPage";
            mobileSettingsTabPage.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            mobileSettingsTabPage.Size = new System.Drawing.Size(738, 492);
            mobileSettingsTabPage.TabIndex = 4;
            mobileSettingsTabPage.Text = "CX-Mobile";
            mobileSettingsTabPage.UseVisualStyleBackColor = true;
            // 
            // txtMobileClientId
            // 
            txtMobileClientId.Location = new System.Drawing.Point(20, 146);
            txtMobileClientId.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            txtMobileClientId.Name = "txtMobileClientId";
            txtMobileClientId.Size = new System.Drawing.Size(411, 23);
            txtMobileClientId.TabIndex = 5;
            // 
            // mobileClientIdLbl
            // 
            mobileClientIdLbl.Location = new System.Drawing.Point(20, 125);
            mobileClientIdLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            mobileClientIdLbl.Name = "mobileClientIdLbl";
            mobileClientIdLbl.Size = new System.Drawing.Size(409, 18);
            mobileClientIdLbl.TabIndex = 4;
            mobileClientIdLbl.Text = "Client ID";
            // 
            // txtMobileMetaAddress
            // 
            txtMobileMetaAddress.Location = new System.Drawing.Point(20, 92);
            txtMobileMetaAddress.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            txtMobileMetaAddress.Name = "txtMobileMetaAddress";
            txtMobileMetaAddress.Size = new System.Drawing.Size(411, 23);
            txtMobileMetaAddress.TabIndex = 3;
            // 
            // mobileMetadataLbl
            // 
            mobileMetadataLbl.Location = new System.Drawing.Point(20, 72);
            mobileMetadataLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            mobileMetadataLbl.Name = "mobileMetadataLbl";
            mobileMetadataLbl.Size = new System.Drawing.Size(409, 18);
            mobileMetadataLbl.TabIndex = 2;
            mobileMetadataLbl.Text = "Metadata address";
            // 
            // txtMobileAuthority
            // 
            txtMobileAuthority.Location = new System.Drawing.Point(20, 40);
            txtMobileAuthority.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            txtMobileAuthority.Name = "txtMobileAuthority";
            txtMobileAuthority.Size = new System.Drawing.Size(411, 23);
            txtMobileAuthority.TabIndex = 1;
            // 
            // mobileAuthorityLbl
            // 
            mobileAuthorityLbl.Location = new System.Drawing.Point(20, 20);
            mobileAuthorityLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            mobileAuthorityLbl.Name = "mobileAuthorityLbl";
            mobileAuthorityLbl.Size = new System.Drawing.Size(409, 18);
            mobileAuthorityLbl.TabIndex = 0;
            mobileAuthorityLbl.Text = "Authority (https://...)";
            // 
            // CommandXConfiguratorForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(750, 566);
            Controls.Add(configuratorTlp);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            Text = "CommandX.Web configurator";
            Shown += CommandXConfiguratorForm_Shown;
            configuratorTlp.ResumeLayout(false);
            buttonsFlowLayoutPanel.ResumeLayout(false);
            configuratorTabs.ResumeLayout(false);
            urlsPage.ResumeLayout(false);
            urlsPanel.ResumeLayout(false);
            urlsPanel.PerformLayout();
            databaseTabPage.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panelDocumentArchiveDB.ResumeLayout(false);
            panelDocumentArchiveDB.PerformLayout();
            panelLogDB.ResumeLayout(false);
            panelLogDB.PerformLayout();
            panelCoreDB.ResumeLayout(false);
            panelCoreDB.PerformLayout();
            executionModePage.ResumeLayout(false);
            executionModePage.PerformLayout();
            proxyPage.ResumeLayout(false);
            groupBoxLicensingProxy.ResumeLayout(false);
            groupBoxLicensingProxy.PerformLayout();
            groupBoxSyncProxy.ResumeLayout(false);
            groupBoxSyncProxy.PerformLayout();
            otherSettingsPage.ResumeLayout(false);
            otherSettingsPage.PerformLayout();
            mobileSettingsTabPage.ResumeLayout(false);
            mobileSettingsTabPage.PerformLayout();
            ResumeLayout(false);
        }
    }
}
