using SyroDor.LineSpeedMeter.OptionsUI;

namespace SyroDor.LineSpeedMeter
{
    partial class OptionUI
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionUI));
            tabOptions = new System.Windows.Forms.TabControl();
            tabUserId = new System.Windows.Forms.TabPage();
            pictureBox4 = new System.Windows.Forms.PictureBox();
            txtLineSpeedMeterUserId = new System.Windows.Forms.TextBox();
            lblUser = new System.Windows.Forms.Label();
            tabSettings = new System.Windows.Forms.TabPage();
            grpBrowser = new System.Windows.Forms.GroupBox();
            cmdSelectBrowser = new System.Windows.Forms.Button();
            txtBrowser = new System.Windows.Forms.TextBox();
            optExplicitlySetBrowser = new System.Windows.Forms.RadioButton();
            optOperatingSystem = new System.Windows.Forms.RadioButton();
            grpProxyServer = new System.Windows.Forms.GroupBox();
            lblPort = new System.Windows.Forms.Label();
            lblProxyServer = new System.Windows.Forms.Label();
            txtProxyPort = new System.Windows.Forms.NumericUpDown();
            chkProxyServer = new System.Windows.Forms.CheckBox();
            txtProxyServer = new System.Windows.Forms.TextBox();
            pictureBox3 = new System.Windows.Forms.PictureBox();
            tabMessages = new System.Windows.Forms.TabPage();
            cmdClearMessages = new System.Windows.Forms.Button();
            lblMessageHistory = new System.Windows.Forms.Label();
            lvwMessages = new System.Windows.Forms.ListView();
            colDateReceived = new System.Windows.Forms.ColumnHeader();
            colMessage = new System.Windows.Forms.ColumnHeader();
            pictureBox5 = new System.Windows.Forms.PictureBox();
            tabContactUs = new System.Windows.Forms.TabPage();
            cmdSend = new System.Windows.Forms.Button();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            lblPrivacyPolicy1 = new System.Windows.Forms.LinkLabel();
            lblOptional2 = new System.Windows.Forms.Label();
            lblName = new System.Windows.Forms.Label();
            txtContactName = new System.Windows.Forms.TextBox();
            lblMessage = new System.Windows.Forms.Label();
            lblOptional1 = new System.Windows.Forms.Label();
            lblEmail = new System.Windows.Forms.Label();
            txtEmailAddress = new System.Windows.Forms.TextBox();
            txtMessage = new System.Windows.Forms.TextBox();
            lblContact = new System.Windows.Forms.Label();
            tabLog = new System.Windows.Forms.TabPage();
            cmdCopyToClipboard = new System.Windows.Forms.Button();
            cmdClearLog = new System.Windows.Forms.Button();
            lblPhaseComplete = new System.Windows.Forms.Label();
            lstLog = new System.Windows.Forms.ListBox();
            pictureBox7 = new System.Windows.Forms.PictureBox();
            chkLogToScreen = new System.Windows.Forms.CheckBox();
            tabAnalysis = new System.Windows.Forms.TabPage();
            cmdGoToDetailedAnalysis = new System.Windows.Forms.Button();
            lblUploadProgress = new System.Windows.Forms.Label();
            pgrDetailedAnalysis = new System.Windows.Forms.ProgressBar();
            lblDetailedAnalysis = new System.Windows.Forms.Label();
            pictureBox8 = new System.Windows.Forms.PictureBox();
            lblInsufficientData = new System.Windows.Forms.Label();
            tabStartUp = new System.Windows.Forms.TabPage();
            grpExit = new System.Windows.Forms.GroupBox();
            cmdExit = new System.Windows.Forms.Button();
            lblShutdownMessage = new System.Windows.Forms.Label();
            grpStartUp = new System.Windows.Forms.GroupBox();
            cmdConfigureAutoStartup = new System.Windows.Forms.Button();
            lblStartupMessage = new System.Windows.Forms.Label();
            pictureBox6 = new System.Windows.Forms.PictureBox();
            tabAbout = new System.Windows.Forms.TabPage();
            lblDonate = new System.Windows.Forms.LinkLabel();
            lblWhoWeAre = new System.Windows.Forms.LinkLabel();
            lblPrivacyPolicy2 = new System.Windows.Forms.LinkLabel();
            lblVersion = new System.Windows.Forms.Label();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            lblLineSpeedMeter = new System.Windows.Forms.Label();
            lblCopyright = new System.Windows.Forms.Label();
            cmdOK = new System.Windows.Forms.Button();
            cmdCancel = new System.Windows.Forms.Button();
            dlgSelectBrowser = new System.Windows.Forms.OpenFileDialog();
            lblSecurityWarning = new System.Windows.Forms.Label();
            tabOptions.SuspendLayout();
            tabUserId.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox4)).BeginInit();
            tabSettings.SuspendLayout();
            grpBrowser.SuspendLayout();
            grpProxyServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtProxyPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).BeginInit();
            tabMessages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox5)).BeginInit();
            tabContactUs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
            tabLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox7)).BeginInit();
            tabAnalysis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox8)).BeginInit();
            tabStartUp.SuspendLayout();
            grpExit.SuspendLayout();
            grpStartUp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox6)).BeginInit();
            tabAbout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabOptions
            // 
            tabOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            |System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
            tabOptions.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            tabOptions.Controls.Add(tabUserId);
            tabOptions.Controls.Add(tabSettings);
            tabOptions.Controls.Add(tabMessages);
            tabOptions.Controls.Add(tabContactUs);
            tabOptions.Controls.Add(tabLog);
            tabOptions.Controls.Add(tabAnalysis);
            tabOptions.Controls.Add(tabStartUp);
            tabOptions.Controls.Add(tabAbout);
            tabOptions.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tabOptions.Location = new System.Drawing.Point(0, 0);
            tabOptions.Name = "tabOptions";
            tabOptions.SelectedIndex = 0;
            tabOptions.Size = new System.Drawing.Size(647, 373);
            tabOptions.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            tabOptions.TabIndex = 0;
            // 
            // tabUserId
            // 
            tabUserId.BackColor = System.Drawing.Color.Transparent;
            tabUserId.BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.Options;
            tabUserId.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            tabUserId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            tabUserId.Controls.Add(pictureBox4);
            tabUserId.Controls.Add(txtLineSpeedMeterUserId);
            tabUserId.Controls.Add(lblUser);
            tabUserId.Location = new System.Drawing.Point(4, 26);
            tabUserId.Name = "tabUserId";
            tabUserId.Padding = new System.Windows.Forms.Padding(3);
            tabUserId.Size = new System.Drawing.Size(639, 343);
            tabUserId.TabIndex = 0;
            tabUserId.Text = "[[[User Id]]]";
            tabUserId.UseVisualStyleBackColor = true;
            // 
            // pictureBox4
            // 
            pictureBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pictureBox4.Image = global::SyroDor.LineSpeedMeter.UI.UserInterfaceRes.LineSpeedMeterImage;
            pictureBox4.Location = new System.Drawing.Point(15, 15);
            pictureBox4.Name = "pictureBox4";
            pictureBox4.Size = new System.Drawing.Size(33, 33);
            pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pictureBox4.TabIndex = 13;
            pictureBox4.TabStop = false;
            // 
            // txtLineSpeedMeterUserId
            // 
            txtLineSpeedMeterUserId.Location = new System.Drawing.Point(69, 105);
            txtLineSpeedMeterUserId.Name = "txtLineSpeedMeterUserId";
            txtLineSpeedMeterUserId.ReadOnly = true;
            txtLineSpeedMeterUserId.Size = new System.Drawing.Size(243, 20);
            txtLineSpeedMeterUserId.TabIndex = 1;
            txtLineSpeedMeterUserId.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblUser
            // 
            lblUser.Location = new System.Drawing.Point(66, 15);
            lblUser.Name = "lblUser";
            lblUser.Size = new System.Drawing.Size(381, 87);
            lblUser.TabIndex = 0;
            lblUser.Text = resources.GetString("lblUser.Text");
            // 
            // tabSettings
            // 
            tabSettings.BackColor = System.Drawing.Color.Transparent;
            tabSettings.BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.Options;
            tabSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            tabSettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            tabSettings.Controls.Add(lblSecurityWarning);
            tabSettings.Controls.Add(grpBrowser);
            tabSettings.Controls.Add(grpProxyServer);
            tabSettings.Controls.Add(pictureBox3);
            tabSettings.Location = new System.Drawing.Point(4, 26);
            tabSettings.Name = "tabSettings";
            tabSettings.Padding = new System.Windows.Forms.Padding(3);
            tabSettings.Size = new System.Drawing.Size(639, 343);
            tabSettings.TabIndex = 1;
            tabSettings.Text = "[[[Settings]]]";
            tabSettings.UseVisualStyleBackColor = true;
            // 
            // grpBrowser
            // 
            grpBrowser.Controls.Add(cmdSelectBrowser);
            grpBrowser.Controls.Add(txtBrowser);
            grpBrowser.Controls.Add(optExplicitlySetBrowser);
            grpBrowser.Controls.Add(optOperatingSystem);
            grpBrowser.Location = new System.Drawing.Point(69, 161);
            grpBrowser.Name = "grpBrowser";
            grpBrowser.Size = new System.Drawing.Size(391, 132);
            grpBrowser.TabIndex = 1;
            grpBrowser.TabStop = false;
            grpBrowser.Text = "[[Web browser]]]";
            // 
            // cmdSelectBrowser
            // 
            cmdSelectBrowser.Location = new System.Drawing.Point(332, 77);
            cmdSelectBrowser.Name = "cmdSelectBrowser";
            cmdSelectBrowser.Size = new System.Drawing.Size(37, 21);
            cmdSelectBrowser.TabIndex = 3;
            cmdSelectBrowser.Text = "...";
            cmdSelectBrowser.UseVisualStyleBackColor = true;
            cmdSelectBrowser.Click += cmdSelectBrowser_Click;
            // 
            // txtBrowser
            // 
            txtBrowser.Location = new System.Drawing.Point(34, 78);
            txtBrowser.Name = "txtBrowser";
            txtBrowser.ReadOnly = true;
            txtBrowser.Size = new System.Drawing.Size(296, 20);
            txtBrowser.TabIndex = 2;
            // 
            // optExplicitlySetBrowser
            // 
            optExplicitlySetBrowser.AutoSize = true;
            optExplicitlySetBrowser.Location = new System.Drawing.Point(15, 54);
            optExplicitlySetBrowser.Name = "optExplicitlySetBrowser";
            optExplicitlySetBrowser.Size = new System.Drawing.Size(172, 18);
            optExplicitlySetBrowser.TabIndex = 1;
            optExplicitlySetBrowser.TabStop = true;
            optExplicitlySetBrowser.Text = "[[Use the following browser:]]]";
            optExplicitlySetBrowser.UseVisualStyleBackColor = true;
            optExplicitlySetBrowser.CheckedChanged += optExplicitlySetBrowser_CheckedChanged;
            // 
            // optOperatingSystem
            // 
            optOperatingSystem.AutoSize = true;
            optOperatingSystem.Location = new System.Drawing.Point(15, 30);
            optOperatingSystem.Name = "optOperatingSystem";
            optOperatingSystem.Size = new System.Drawing.Size(297, 18);
            optOperatingSystem.TabIndex = 0;
            optOperatingSystem.TabStop = true;
            optOperatingSystem.Text = "[[Let the operating system choose the default browser.]]";
            optOperatingSystem.UseVisualStyleBackColor = true;
            optOperatingSystem.CheckedChanged += optOperatingSystem_CheckedChanged;
            // 
            // grpProxyServer
            // 
            grpProxyServer.Controls.Add(lblPort);
            grpProxyServer.Controls.Add(lblProxyServer);
            grpProxyServer.Controls.Add(txtProxyPort);
            grpProxyServer.Controls.Add(chkProxyServer);
            grpProxyServer.Controls.Add(txtProxyServer);
            grpProxyServer.Location = new System.Drawing.Point(69, 15);
            grpProxyServer.Name = "grpProxyServer";
            grpProxyServer.Size = new System.Drawing.Size(391, 129);
            grpProxyServer.TabIndex = 0;
            grpProxyServer.TabStop = false;
            grpProxyServer.Text = "[[Proxy Server]]]";
            // 
            // lblPort
            // 
            lblPort.AutoSize = true;
            lblPort.Location = new System.Drawing.Point(31, 81);
            lblPort.Name = "lblPort";
            lblPort.Size = new System.Drawing.Size(47, 14);
            lblPort.TabIndex = 3;
            lblPort.Text = "[[[Port:]]]";
            // 
            // lblProxyServer
            // 
            lblProxyServer.AutoSize = true;
            lblProxyServer.Location = new System.Drawing.Point(31, 57);
            lblProxyServer.Name = "lblProxyServer";
            lblProxyServer.Size = new System.Drawing.Size(91, 14);
            lblProxyServer.TabIndex = 1;
            lblProxyServer.Text = "[[[Proxy server:]]]";
            // 
            // txtProxyPort
            // 
            txtProxyPort.Location = new System.Drawing.Point(137, 79);
            txtProxyPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            txtProxyPort.Name = "txtProxyPort";
            txtProxyPort.Size = new System.Drawing.Size(73, 20);
            txtProxyPort.TabIndex = 4;
            txtProxyPort.Value = new decimal(new int[] { 8080, 0, 0, 0 });
            // 
            // chkProxyServer
            // 
            chkProxyServer.AutoSize = true;
            chkProxyServer.Location = new System.Drawing.Point(15, 28);
            chkProxyServer.Name = "chkProxyServer";
            chkProxyServer.Size = new System.Drawing.Size(199, 18);
            chkProxyServer.TabIndex = 0;
            chkProxyServer.Text = "[[[Connect through a proxy server]]]";
            chkProxyServer.UseVisualStyleBackColor = true;
            chkProxyServer.CheckStateChanged += chkProxyServer_CheckStateChanged;
            // 
            // txtProxyServer
            // 
            txtProxyServer.Location = new System.Drawing.Point(137, 57);
            txtProxyServer.Name = "txtProxyServer";
            txtProxyServer.Size = new System.Drawing.Size(184, 20);
            txtProxyServer.TabIndex = 2;
            txtProxyServer.TextChanged += txtProxyServer_TextChanged;
            // 
            // pictureBox3
            // 
            pictureBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pictureBox3.Image = global::SyroDor.LineSpeedMeter.UI.UserInterfaceRes.LineSpeedMeterImage;
            pictureBox3.Location = new System.Drawing.Point(15, 15);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new System.Drawing.Size(33, 33);
            pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pictureBox3.TabIndex = 12;
            pictureBox3.TabStop = false;
            // 
            // tabMessages
            // 
            tabMessages.BackColor = System.Drawing.Color.Transparent;
            tabMessages.BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.Options;
            tabMessages.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            tabMessages.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            tabMessages.Controls.Add(cmdClearMessages);
            tabMessages.Controls.Add(lblMessageHistory);
            tabMessages.Controls.Add(lvwMessages);
            tabMessages.Controls.Add(pictureBox5);
            tabMessages.Location = new System.Drawing.Point(4, 26);
            tabMessages.Name = "tabMessages";
            tabMessages.Size = new System.Drawing.Size(639, 343);
            tabMessages.TabIndex = 5;
            tabMessages.Text = "[[[Messages]]]";
            tabMessages.UseVisualStyleBackColor = true;
            // 
            // cmdClearMessages
            // 
            cmdClearMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            cmdClearMessages.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdClearMessages.BackgroundImage")));
            cmdClearMessages.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            cmdClearMessages.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            cmdClearMessages.FlatAppearance.BorderSize = 0;
            cmdClearMessages.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            cmdClearMessages.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            cmdClearMessages.ForeColor = System.Drawing.Color.Black;
            cmdClearMessages.Location = new System.Drawing.Point(484, 306);
            cmdClearMessages.Name = "cmdClearMessages";
            cmdClearMessages.Size = new System.Drawing.Size(144, 28);
            cmdClearMessages.TabIndex = 2;
            cmdClearMessages.Text = "[[[Clear messages...]]]";
            cmdClearMessages.UseVisualStyleBackColor = true;
            cmdClearMessages.Click += cmdClearMessages_Click;
            // 
            // lblMessageHistory
            // 
            lblMessageHistory.AutoSize = true;
            lblMessageHistory.Location = new System.Drawing.Point(62, 13);
            lblMessageHistory.Name = "lblMessageHistory";
            lblMessageHistory.Size = new System.Drawing.Size(105, 14);
            lblMessageHistory.TabIndex = 0;
            lblMessageHistory.Text = "[[Message history:]]]";
            // 
            // lvwMessages
            // 
            lvwMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            |System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
            lvwMessages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { colDateReceived, colMessage });
            lvwMessages.FullRowSelect = true;
            lvwMessages.Location = new System.Drawing.Point(65, 29);
            lvwMessages.Name = "lvwMessages";
            lvwMessages.Size = new System.Drawing.Size(563, 271);
            lvwMessages.TabIndex = 1;
            lvwMessages.UseCompatibleStateImageBehavior = false;
            lvwMessages.View = System.Windows.Forms.View.Details;
            // 
            // colDateReceived
            // 
            colDateReceived.Text = "[[[Date]]]";
            colDateReceived.Width = 89;
            // 
            // colMessage
            // 
            colMessage.Text = "[[[Message]]]";
            colMessage.Width = 355;
            // 
            // pictureBox5
            // 
            pictureBox5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pictureBox5.Image = global::SyroDor.LineSpeedMeter.UI.UserInterfaceRes.LineSpeedMeterImage;
            pictureBox5.Location = new System.Drawing.Point(15, 15);
            pictureBox5.Name = "pictureBox5";
            pictureBox5.Size = new System.Drawing.Size(33, 33);
            pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pictureBox5.TabIndex = 12;
            pictureBox5.TabStop = false;
            // 
            // tabContactUs
            // 
            tabContactUs.BackColor = System.Drawing.Color.Transparent;
            tabContactUs.BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.Options;
            tabContactUs.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            tabContactUs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            tabContactUs.Controls.Add(cmdSend);
            tabContactUs.Controls.Add(pictureBox2);
            tabContactUs.Controls.Add(lblPrivacyPolicy1);
            tabContactUs.Controls.Add(lblOptional2);
            tabContactUs.Controls.Add(lblName);
            tabContactUs.Controls.Add(txtContactName);
            tabContactUs.Controls.Add(lblMessage);
            tabContactUs.Controls.Add(lblOptional1);
            tabContactUs.Controls.Add(lblEmail);
            tabContactUs.Controls.Add(txtEmailAddress);
            tabContactUs.Controls.Add(txtMessage);
            tabContactUs.Controls.Add(lblContact);
            tabContactUs.Location = new System.Drawing.Point(4, 26);
            tabContactUs.Name = "tabContactUs";
            tabContactUs.Size = new System.Drawing.Size(639, 343);
            tabContactUs.TabIndex = 3;
            tabContactUs.Text = "[[[Contact us]]]";
            tabContactUs.UseVisualStyleBackColor = true;
            // 
            // cmdSend
            // 
            cmdSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            cmdSend.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdSend.BackgroundImage")));
            cmdSend.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            cmdSend.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            cmdSend.FlatAppearance.BorderSize = 0;
            cmdSend.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            cmdSend.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            cmdSend.ForeColor = System.Drawing.Color.Black;
            cmdSend.Location = new System.Drawing.Point(484, 305);
            cmdSend.Name = "cmdSend";
            cmdSend.Size = new System.Drawing.Size(144, 28);
            cmdSend.TabIndex = 10;
            cmdSend.Text = "[[[Send]]]";
            cmdSend.UseVisualStyleBackColor = true;
            cmdSend.Click += cmdSend_Click;
            // 
            // pictureBox2
            // 
            pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pictureBox2.Image = global::SyroDor.LineSpeedMeter.UI.UserInterfaceRes.LineSpeedMeterImage;
            pictureBox2.Location = new System.Drawing.Point(15, 15);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new System.Drawing.Size(33, 33);
            pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pictureBox2.TabIndex = 11;
            pictureBox2.TabStop = false;
            // 
            // lblPrivacyPolicy1
            // 
            lblPrivacyPolicy1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            lblPrivacyPolicy1.AutoSize = true;
            lblPrivacyPolicy1.Location = new System.Drawing.Point(106, 312);
            lblPrivacyPolicy1.Name = "lblPrivacyPolicy1";
            lblPrivacyPolicy1.Size = new System.Drawing.Size(101, 14);
            lblPrivacyPolicy1.TabIndex = 9;
            lblPrivacyPolicy1.TabStop = true;
            lblPrivacyPolicy1.Text = "[[[Privacy policy...]]]";
            lblPrivacyPolicy1.LinkClicked += lblPrivacyPolicy_LinkClicked;
            // 
            // lblOptional2
            // 
            lblOptional2.AutoSize = true;
            lblOptional2.Location = new System.Drawing.Point(301, 97);
            lblOptional2.Name = "lblOptional2";
            lblOptional2.Size = new System.Drawing.Size(72, 14);
            lblOptional2.TabIndex = 6;
            lblOptional2.Text = "[[[(Optional)]]]";
            // 
            // lblName
            // 
            lblName.AutoSize = true;
            lblName.Location = new System.Drawing.Point(10, 97);
            lblName.Name = "lblName";
            lblName.Size = new System.Drawing.Size(81, 14);
            lblName.TabIndex = 4;
            lblName.Text = "[[[Your name:]]]";
            // 
            // txtContactName
            // 
            txtContactName.Location = new System.Drawing.Point(109, 94);
            txtContactName.Name = "txtContactName";
            txtContactName.Size = new System.Drawing.Size(187, 20);
            txtContactName.TabIndex = 5;
            // 
            // lblMessage
            // 
            lblMessage.AutoSize = true;
            lblMessage.Location = new System.Drawing.Point(10, 120);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new System.Drawing.Size(72, 14);
            lblMessage.TabIndex = 7;
            lblMessage.Text = "[[[Message:]]]";
            // 
            // lblOptional1
            // 
            lblOptional1.AutoSize = true;
            lblOptional1.Location = new System.Drawing.Point(301, 71);
            lblOptional1.Name = "lblOptional1";
            lblOptional1.Size = new System.Drawing.Size(72, 14);
            lblOptional1.TabIndex = 3;
            lblOptional1.Text = "[[[(Optional)]]]";
            // 
            // lblEmail
            // 
            lblEmail.AutoSize = true;
            lblEmail.Location = new System.Drawing.Point(10, 71);
            lblEmail.Name = "lblEmail";
            lblEmail.Size = new System.Drawing.Size(95, 14);
            lblEmail.TabIndex = 1;
            lblEmail.Text = "[[[Email address:]]]";
            // 
            // txtEmailAddress
            // 
            txtEmailAddress.Location = new System.Drawing.Point(109, 68);
            txtEmailAddress.Name = "txtEmailAddress";
            txtEmailAddress.Size = new System.Drawing.Size(187, 20);
            txtEmailAddress.TabIndex = 2;
            // 
            // txtMessage
            // 
            txtMessage.AcceptsReturn = true;
            txtMessage.AcceptsTab = true;
            txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            |System.Windows.Forms.AnchorStyles.Bottom) 
            |System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right) 
            |System.Windows.Forms.AnchorStyles.Bottom)));
            txtMessage.Location = new System.Drawing.Point(109, 120);
            txtMessage.Multiline = true;
            txtMessage.Name = "txtMessage";
            txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            txtMessage.Size = new System.Drawing.Size(519, 179);
            txtMessage.TabIndex = 8;
            // 
            // lblContact
            // 
            lblContact.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
            lblContact.Location = new System.Drawing.Point(63, 13);
            lblContact.Name = "lblContact";
            lblContact.Size = new System.Drawing.Size(565, 52);
            lblContact.TabIndex = 0;
            lblContact.Text = "[[[Feel free to contact us about your experiences with the Line Speed Meter. We will attempt to respond to correspondance if you leave your email address.]]]";
            // 
            // tabLog
            // 
            tabLog.BackColor = System.Drawing.Color.Transparent;
            tabLog.BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.Options;
            tabLog.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            tabLog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            tabLog.Controls.Add(cmdCopyToClipboard);
            tabLog.Controls.Add(cmdClearLog);
            tabLog.Controls.Add(lblPhaseComplete);
            tabLog.Controls.Add(lstLog);
            tabLog.Controls.Add(pictureBox7);
            tabLog.Controls.Add(chkLogToScreen);
            tabLog.Location = new System.Drawing.Point(4, 26);
            tabLog.Name = "tabLog";
            tabLog.Padding = new System.Windows.Forms.Padding(3);
            tabLog.Size = new System.Drawing.Size(639, 343);
            tabLog.TabIndex = 7;
            tabLog.Text = "[[[Log]]]";
            tabLog.UseVisualStyleBackColor = true;
            // 
            // cmdCopyToClipboard
            // 
            cmdCopyToClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            cmdCopyToClipboard.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdCopyToClipboard.BackgroundImage")));
            cmdCopyToClipboard.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            cmdCopyToClipboard.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            cmdCopyToClipboard.FlatAppearance.BorderSize = 0;
            cmdCopyToClipboard.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            cmdCopyToClipboard.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            cmdCopyToClipboard.ForeColor = System.Drawing.Color.Black;
            cmdCopyToClipboard.Location = new System.Drawing.Point(484, 304);
            cmdCopyToClipboard.Name = "cmdCopyToClipboard";
            cmdCopyToClipboard.Size = new System.Drawing.Size(144, 28);
            cmdCopyToClipboard.TabIndex = 4;
            cmdCopyToClipboard.Text = "[[[Copy to clipboard]]]";
            cmdCopyToClipboard.UseVisualStyleBackColor = true;
            cmdCopyToClipboard.Click += cmdCopyToClipboard_Click;
            // 
            // cmdClearLog
            // 
            cmdClearLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            cmdClearLog.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdClearLog.BackgroundImage")));
            cmdClearLog.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            cmdClearLog.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            cmdClearLog.FlatAppearance.BorderSize = 0;
            cmdClearLog.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            cmdClearLog.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            cmdClearLog.ForeColor = System.Drawing.Color.Black;
            cmdClearLog.Location = new System.Drawing.Point(334, 304);
            cmdClearLog.Name = "cmdClearLog";
            cmdClearLog.Size = new System.Drawing.Size(144, 28);
            cmdClearLog.TabIndex = 3;
            cmdClearLog.Text = "[[[Clear log]]]";
            cmdClearLog.UseVisualStyleBackColor = true;
            cmdClearLog.Click += cmdClearLog_Click;
            // 
            // lblPhaseComplete
            // 
            lblPhaseComplete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            lblPhaseComplete.AutoSize = true;
            lblPhaseComplete.Location = new System.Drawing.Point(67, 311);
            lblPhaseComplete.Name = "lblPhaseComplete";
            lblPhaseComplete.Size = new System.Drawing.Size(152, 14);
            lblPhaseComplete.TabIndex = 2;
            lblPhaseComplete.Text = "[[[Phase %0: %1% complete]]]";
            lblPhaseComplete.Visible = false;
            // 
            // lstLog
            // 
            lstLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            |System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
            lstLog.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lstLog.FormattingEnabled = true;
            lstLog.HorizontalScrollbar = true;
            lstLog.ItemHeight = 14;
            lstLog.Location = new System.Drawing.Point(70, 38);
            lstLog.Name = "lstLog";
            lstLog.Size = new System.Drawing.Size(558, 242);
            lstLog.TabIndex = 1;
            lstLog.Visible = false;
            // 
            // pictureBox7
            // 
            pictureBox7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pictureBox7.Image = global::SyroDor.LineSpeedMeter.UI.UserInterfaceRes.LineSpeedMeterImage;
            pictureBox7.Location = new System.Drawing.Point(15, 15);
            pictureBox7.Name = "pictureBox7";
            pictureBox7.Size = new System.Drawing.Size(33, 33);
            pictureBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pictureBox7.TabIndex = 12;
            pictureBox7.TabStop = false;
            // 
            // chkLogToScreen
            // 
            chkLogToScreen.AutoSize = true;
            chkLogToScreen.Location = new System.Drawing.Point(70, 15);
            chkLogToScreen.Name = "chkLogToScreen";
            chkLogToScreen.Size = new System.Drawing.Size(156, 18);
            chkLogToScreen.TabIndex = 0;
            chkLogToScreen.Text = "[[Enable logging to screen]]";
            chkLogToScreen.UseVisualStyleBackColor = true;
            chkLogToScreen.CheckedChanged += chkLogToScreen_CheckedChanged;
            // 
            // tabAnalysis
            // 
            tabAnalysis.BackColor = System.Drawing.Color.Transparent;
            tabAnalysis.BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.Options;
            tabAnalysis.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            tabAnalysis.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            tabAnalysis.Controls.Add(cmdGoToDetailedAnalysis);
            tabAnalysis.Controls.Add(lblUploadProgress);
            tabAnalysis.Controls.Add(pgrDetailedAnalysis);
            tabAnalysis.Controls.Add(lblDetailedAnalysis);
            tabAnalysis.Controls.Add(pictureBox8);
            tabAnalysis.Controls.Add(lblInsufficientData);
            tabAnalysis.Location = new System.Drawing.Point(4, 26);
            tabAnalysis.Name = "tabAnalysis";
            tabAnalysis.Padding = new System.Windows.Forms.Padding(3);
            tabAnalysis.Size = new System.Drawing.Size(639, 343);
            tabAnalysis.TabIndex = 8;
            tabAnalysis.Text = "[[Analysis]]";
            tabAnalysis.UseVisualStyleBackColor = true;
            // 
            // cmdGoToDetailedAnalysis
            // 
            cmdGoToDetailedAnalysis.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdGoToDetailedAnalysis.BackgroundImage")));
            cmdGoToDetailedAnalysis.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            cmdGoToDetailedAnalysis.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            cmdGoToDetailedAnalysis.FlatAppearance.BorderSize = 0;
            cmdGoToDetailedAnalysis.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            cmdGoToDetailedAnalysis.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            cmdGoToDetailedAnalysis.ForeColor = System.Drawing.Color.Black;
            cmdGoToDetailedAnalysis.Location = new System.Drawing.Point(230, 132);
            cmdGoToDetailedAnalysis.Name = "cmdGoToDetailedAnalysis";
            cmdGoToDetailedAnalysis.Size = new System.Drawing.Size(144, 28);
            cmdGoToDetailedAnalysis.TabIndex = 2;
            cmdGoToDetailedAnalysis.Text = "[[[Detailed analysis...]]]";
            cmdGoToDetailedAnalysis.UseVisualStyleBackColor = true;
            cmdGoToDetailedAnalysis.Click += cmdDetailedAnalysis_Click;
            // 
            // lblUploadProgress
            // 
            lblUploadProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
            lblUploadProgress.Location = new System.Drawing.Point(66, 196);
            lblUploadProgress.Name = "lblUploadProgress";
            lblUploadProgress.Size = new System.Drawing.Size(89, 19);
            lblUploadProgress.TabIndex = 3;
            lblUploadProgress.Text = "[[[Uploading...]]]";
            // 
            // pgrDetailedAnalysis
            // 
            pgrDetailedAnalysis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
            pgrDetailedAnalysis.Location = new System.Drawing.Point(69, 218);
            pgrDetailedAnalysis.Name = "pgrDetailedAnalysis";
            pgrDetailedAnalysis.Size = new System.Drawing.Size(502, 23);
            pgrDetailedAnalysis.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            pgrDetailedAnalysis.TabIndex = 4;
            // 
            // lblDetailedAnalysis
            // 
            lblDetailedAnalysis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
            lblDetailedAnalysis.Location = new System.Drawing.Point(66, 15);
            lblDetailedAnalysis.Name = "lblDetailedAnalysis";
            lblDetailedAnalysis.Size = new System.Drawing.Size(515, 102);
            lblDetailedAnalysis.TabIndex = 0;
            lblDetailedAnalysis.Text = resources.GetString("lblDetailedAnalysis.Text");
            // 
            // pictureBox8
            // 
            pictureBox8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pictureBox8.Image = global::SyroDor.LineSpeedMeter.UI.UserInterfaceRes.LineSpeedMeterImage;
            pictureBox8.Location = new System.Drawing.Point(15, 15);
            pictureBox8.Name = "pictureBox8";
            pictureBox8.Size = new System.Drawing.Size(33, 33);
            pictureBox8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pictureBox8.TabIndex = 14;
            pictureBox8.TabStop = false;
            // 
            // lblInsufficientData
            // 
            lblInsufficientData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
            lblInsufficientData.Location = new System.Drawing.Point(66, 139);
            lblInsufficientData.Name = "lblInsufficientData";
            lblInsufficientData.Size = new System.Drawing.Size(480, 40);
            lblInsufficientData.TabIndex = 1;
            lblInsufficientData.Text = "[[[(You presently have not completed enough tests to do a detailed analysis.)]]]";
            // 
            // tabStartUp
            // 
            tabStartUp.BackColor = System.Drawing.Color.Transparent;
            tabStartUp.BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.Options;
            tabStartUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            tabStartUp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            tabStartUp.Controls.Add(grpExit);
            tabStartUp.Controls.Add(grpStartUp);
            tabStartUp.Controls.Add(pictureBox6);
            tabStartUp.Location = new System.Drawing.Point(4, 26);
            tabStartUp.Name = "tabStartUp";
            tabStartUp.Size = new System.Drawing.Size(639, 343);
            tabStartUp.TabIndex = 6;
            tabStartUp.Text = "[[Startup]]";
            tabStartUp.UseVisualStyleBackColor = true;
            // 
            // grpExit
            // 
            grpExit.Controls.Add(cmdExit);
            grpExit.Controls.Add(lblShutdownMessage);
            grpExit.Location = new System.Drawing.Point(68, 187);
            grpExit.Name = "grpExit";
            grpExit.Size = new System.Drawing.Size(410, 135);
            grpExit.TabIndex = 1;
            grpExit.TabStop = false;
            grpExit.Text = "[[Exit]]]";
            // 
            // cmdExit
            // 
            cmdExit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdExit.BackgroundImage")));
            cmdExit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            cmdExit.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            cmdExit.FlatAppearance.BorderSize = 0;
            cmdExit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            cmdExit.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            cmdExit.ForeColor = System.Drawing.Color.Black;
            cmdExit.Location = new System.Drawing.Point(218, 101);
            cmdExit.Name = "cmdExit";
            cmdExit.Size = new System.Drawing.Size(179, 28);
            cmdExit.TabIndex = 1;
            cmdExit.Text = "[[[Exit]]]";
            cmdExit.UseVisualStyleBackColor = true;
            cmdExit.Click += cmdExit_Click;
            // 
            // lblShutdownMessage
            // 
            lblShutdownMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
            lblShutdownMessage.Location = new System.Drawing.Point(6, 23);
            lblShutdownMessage.Name = "lblShutdownMessage";
            lblShutdownMessage.Size = new System.Drawing.Size(398, 61);
            lblShutdownMessage.TabIndex = 0;
            lblShutdownMessage.Text = "[[[To exit the Line Speed Meter, right click on the Line Speed Meter icon in the system notification area and select Exit.\r\n\r\nAlternatively, select the Exit button below.]]]";
            // 
            // grpStartUp
            // 
            grpStartUp.Controls.Add(cmdConfigureAutoStartup);
            grpStartUp.Controls.Add(lblStartupMessage);
            grpStartUp.Location = new System.Drawing.Point(68, 15);
            grpStartUp.Name = "grpStartUp";
            grpStartUp.Size = new System.Drawing.Size(410, 166);
            grpStartUp.TabIndex = 0;
            grpStartUp.TabStop = false;
            grpStartUp.Text = "[[[Startup]]]";
            // 
            // cmdConfigureAutoStartup
            // 
            cmdConfigureAutoStartup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdConfigureAutoStartup.BackgroundImage")));
            cmdConfigureAutoStartup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            cmdConfigureAutoStartup.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            cmdConfigureAutoStartup.FlatAppearance.BorderSize = 0;
            cmdConfigureAutoStartup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            cmdConfigureAutoStartup.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            cmdConfigureAutoStartup.ForeColor = System.Drawing.Color.Black;
            cmdConfigureAutoStartup.Location = new System.Drawing.Point(218, 132);
            cmdConfigureAutoStartup.Name = "cmdConfigureAutoStartup";
            cmdConfigureAutoStartup.Size = new System.Drawing.Size(179, 28);
            cmdConfigureAutoStartup.TabIndex = 1;
            cmdConfigureAutoStartup.Text = "[[[Disable auto startup]]]";
            cmdConfigureAutoStartup.UseVisualStyleBackColor = true;
            cmdConfigureAutoStartup.Click += cmdConfigureAutoStartup_Click;
            // 
            // lblStartupMessage
            // 
            lblStartupMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
            lblStartupMessage.Location = new System.Drawing.Point(6, 23);
            lblStartupMessage.Name = "lblStartupMessage";
            lblStartupMessage.Size = new System.Drawing.Size(398, 111);
            lblStartupMessage.TabIndex = 0;
            lblStartupMessage.Text = resources.GetString("lblStartupMessage.Text");
            // 
            // pictureBox6
            // 
            pictureBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pictureBox6.Image = global::SyroDor.LineSpeedMeter.UI.UserInterfaceRes.LineSpeedMeterImage;
            pictureBox6.Location = new System.Drawing.Point(15, 15);
            pictureBox6.Name = "pictureBox6";
            pictureBox6.Size = new System.Drawing.Size(33, 33);
            pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pictureBox6.TabIndex = 12;
            pictureBox6.TabStop = false;
            // 
            // tabAbout
            // 
            tabAbout.BackColor = System.Drawing.Color.Transparent;
            tabAbout.BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.Options;
            tabAbout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            tabAbout.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            tabAbout.Controls.Add(lblDonate);
            tabAbout.Controls.Add(lblWhoWeAre);
            tabAbout.Controls.Add(lblPrivacyPolicy2);
            tabAbout.Controls.Add(lblVersion);
            tabAbout.Controls.Add(pictureBox1);
            tabAbout.Controls.Add(lblLineSpeedMeter);
            tabAbout.Controls.Add(lblCopyright);
            tabAbout.Location = new System.Drawing.Point(4, 26);
            tabAbout.Name = "tabAbout";
            tabAbout.Size = new System.Drawing.Size(639, 343);
            tabAbout.TabIndex = 4;
            tabAbout.Text = "[[[About]]]";
            tabAbout.UseVisualStyleBackColor = true;
            // 
            // lblDonate
            // 
            lblDonate.AutoSize = true;
            lblDonate.Location = new System.Drawing.Point(68, 155);
            lblDonate.Name = "lblDonate";
            lblDonate.Size = new System.Drawing.Size(68, 14);
            lblDonate.TabIndex = 9;
            lblDonate.TabStop = true;
            lblDonate.Text = "[[[Donate...]]]";
            lblDonate.LinkClicked += lblDonate_LinkClicked;
            // 
            // lblWhoWeAre
            // 
            lblWhoWeAre.AutoSize = true;
            lblWhoWeAre.Location = new System.Drawing.Point(68, 130);
            lblWhoWeAre.Name = "lblWhoWeAre";
            lblWhoWeAre.Size = new System.Drawing.Size(94, 14);
            lblWhoWeAre.TabIndex = 4;
            lblWhoWeAre.TabStop = true;
            lblWhoWeAre.Text = "[[[Who we are...]]]";
            lblWhoWeAre.LinkClicked += lblWhoWeAre_LinkClicked;
            // 
            // lblPrivacyPolicy2
            // 
            lblPrivacyPolicy2.AutoSize = true;
            lblPrivacyPolicy2.Location = new System.Drawing.Point(68, 105);
            lblPrivacyPolicy2.Name = "lblPrivacyPolicy2";
            lblPrivacyPolicy2.Size = new System.Drawing.Size(101, 14);
            lblPrivacyPolicy2.TabIndex = 3;
            lblPrivacyPolicy2.TabStop = true;
            lblPrivacyPolicy2.Text = "[[[Privacy policy...]]]";
            lblPrivacyPolicy2.LinkClicked += lblPrivacyPolicy_LinkClicked;
            // 
            // lblVersion
            // 
            lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
            lblVersion.AutoSize = true;
            lblVersion.Location = new System.Drawing.Point(68, 33);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new System.Drawing.Size(63, 14);
            lblVersion.TabIndex = 1;
            lblVersion.Text = "[[[Version]]]";
            // 
            // pictureBox1
            // 
            pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pictureBox1.Image = global::SyroDor.LineSpeedMeter.UI.UserInterfaceRes.LineSpeedMeterImage;
            pictureBox1.Location = new System.Drawing.Point(15, 15);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(33, 33);
            pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 8;
            pictureBox1.TabStop = false;
            // 
            // lblLineSpeedMeter
            // 
            lblLineSpeedMeter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
            lblLineSpeedMeter.AutoSize = true;
            lblLineSpeedMeter.Location = new System.Drawing.Point(68, 13);
            lblLineSpeedMeter.Name = "lblLineSpeedMeter";
            lblLineSpeedMeter.Size = new System.Drawing.Size(109, 14);
            lblLineSpeedMeter.TabIndex = 0;
            lblLineSpeedMeter.Text = "[[[Line Speed Meter]]]";
            // 
            // lblCopyright
            // 
            lblCopyright.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
            lblCopyright.AutoSize = true;
            lblCopyright.Location = new System.Drawing.Point(68, 52);
            lblCopyright.Name = "lblCopyright";
            lblCopyright.Size = new System.Drawing.Size(258, 14);
            lblCopyright.TabIndex = 2;
            lblCopyright.Text = "[[[(c) Copyright 2006 Example Software Ltd]]]";
            // 
            // cmdOK
            // 
            cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            cmdOK.BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.YellowButton;
            cmdOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            cmdOK.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            cmdOK.FlatAppearance.BorderSize = 0;
            cmdOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            cmdOK.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            cmdOK.ForeColor = System.Drawing.Color.Black;
            cmdOK.Location = new System.Drawing.Point(339, 389);
            cmdOK.Name = "cmdOK";
            cmdOK.Size = new System.Drawing.Size(144, 28);
            cmdOK.TabIndex = 1;
            cmdOK.Text = "[[[OK]]]";
            cmdOK.UseVisualStyleBackColor = true;
            cmdOK.Click += cmdOK_Click;
            // 
            // cmdCancel
            // 
            cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            cmdCancel.BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.YellowButton;
            cmdCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cmdCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            cmdCancel.FlatAppearance.BorderSize = 0;
            cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            cmdCancel.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            cmdCancel.ForeColor = System.Drawing.Color.Black;
            cmdCancel.Location = new System.Drawing.Point(489, 389);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new System.Drawing.Size(144, 28);
            cmdCancel.TabIndex = 2;
            cmdCancel.Text = "[[[Cancel]]]";
            cmdCancel.UseVisualStyleBackColor = true;
            cmdCancel.Click += cmdCancel_Click;
            // 
            // dlgSelectBrowser
            // 
            dlgSelectBrowser.FileName = "openFileDialog1";
            // 
            // lblSecurityWarning
            // 
            lblSecurityWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            |System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
            lblSecurityWarning.Location = new System.Drawing.Point(466, 15);
            lblSecurityWarning.Name = "lblSecurityWarning";
            lblSecurityWarning.Size = new System.Drawing.Size(162, 296);
            lblSecurityWarning.TabIndex = 13;
            lblSecurityWarning.Text = "[[[These settings are not available because the Line Speed Meter does not have permission to write to its own data store file located at '{0}' while logged on as this user.:]]]";
            // 
            // OptionUI
            // 
            AcceptButton = cmdOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.YellowFeather;
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            CancelButton = cmdCancel;
            ClientSize = new System.Drawing.Size(645, 429);
            Controls.Add(cmdCancel);
            Controls.Add(cmdOK);
            Controls.Add(tabOptions);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(653, 463);
            Name = "OptionUI";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "[[[Options]]]";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(Options_FormClosing);
            tabOptions.ResumeLayout(false);
            tabUserId.ResumeLayout(false);
            tabUserId.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox4)).EndInit();
            tabSettings.ResumeLayout(false);
            tabSettings.PerformLayout();
            grpBrowser.ResumeLayout(false);
            grpBrowser.PerformLayout();
            grpProxyServer.ResumeLayout(false);
            grpProxyServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(txtProxyPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).EndInit();
            tabMessages.ResumeLayout(false);
            tabMessages.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox5)).EndInit();
            tabContactUs.ResumeLayout(false);
            tabContactUs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
            tabLog.ResumeLayout(false);
            tabLog.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox7)).EndInit();
            tabAnalysis.ResumeLayout(false);
            tabAnalysis.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox8)).EndInit();
            tabStartUp.ResumeLayout(false);
            tabStartUp.PerformLayout();
            grpExit.ResumeLayout(false);
            grpStartUp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pictureBox6)).EndInit();
            tabAbout.ResumeLayout(false);
            tabAbout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabOptions;
        private System.Windows.Forms.TabPage tabUserId;
        private System.Windows.Forms.TextBox txtLineSpeedMeterUserId;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.TabPage tabSettings;
        private System.Windows.Forms.TabPage tabContactUs;
        private System.Windows.Forms.TabPage tabAbout;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.CheckBox chkProxyServer;
        private System.Windows.Forms.Label lblProxyServer;
        private System.Windows.Forms.NumericUpDown txtProxyPort;
        private System.Windows.Forms.TextBox txtProxyServer;
        private System.Windows.Forms.Label lblContact;
        private System.Windows.Forms.Label lblOptional2;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtContactName;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblOptional1;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox txtEmailAddress;
        private System.Windows.Forms.TextBox txtMessage;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblLineSpeedMeter;
        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.LinkLabel lblPrivacyPolicy1;
        private System.Windows.Forms.LinkLabel lblWhoWeAre;
        private System.Windows.Forms.LinkLabel lblPrivacyPolicy2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.TabPage tabMessages;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.ListView lvwMessages;
        private System.Windows.Forms.ColumnHeader colDateReceived;
        private System.Windows.Forms.ColumnHeader colMessage;
        private System.Windows.Forms.Label lblMessageHistory;
        private System.Windows.Forms.TabPage tabStartUp;
        private System.Windows.Forms.Label lblStartupMessage;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.GroupBox grpExit;
        private System.Windows.Forms.Label lblShutdownMessage;
        private System.Windows.Forms.GroupBox grpStartUp;
        private System.Windows.Forms.TabPage tabLog;
        private System.Windows.Forms.ListBox lstLog;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.CheckBox chkLogToScreen;
        private System.Windows.Forms.Label lblPhaseComplete;
        private System.Windows.Forms.TabPage tabAnalysis;
        private System.Windows.Forms.Label lblDetailedAnalysis;
        private System.Windows.Forms.PictureBox pictureBox8;
        private System.Windows.Forms.Label lblUploadProgress;
        private System.Windows.Forms.ProgressBar pgrDetailedAnalysis;
        private System.Windows.Forms.Label lblInsufficientData;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdClearMessages;
        private System.Windows.Forms.Button cmdSend;
        private System.Windows.Forms.Button cmdCopyToClipboard;
        private System.Windows.Forms.Button cmdClearLog;
        private System.Windows.Forms.Button cmdGoToDetailedAnalysis;
        private System.Windows.Forms.Button cmdExit;
        private System.Windows.Forms.Button cmdConfigureAutoStartup;
        private System.Windows.Forms.LinkLabel lblDonate;
        private System.Windows.Forms.GroupBox grpBrowser;
        private System.Windows.Forms.TextBox txtBrowser;
        private System.Windows.Forms.RadioButton optExplicitlySetBrowser;
        private System.Windows.Forms.RadioButton optOperatingSystem;
        private System.Windows.Forms.GroupBox grpProxyServer;
        private System.Windows.Forms.Button cmdSelectBrowser;
        private System.Windows.Forms.OpenFileDialog dlgSelectBrowser;
        private System.Windows.Forms.Label lblSecurityWarning;
    }
}
