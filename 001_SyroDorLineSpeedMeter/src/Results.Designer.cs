using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using SyroDor.LineSpeedMeter.ResultsUI;

namespace SyroDor.LineSpeedMeter
{
    partial class Results
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private Label lblTheTestIsComplete;
        private Label lblDownloadSpeed;
        private Label lblUploadSpeed;
        private Label lblClickOnMyResults;
        private Label lblMyResultsDescription;
        private Label lblThanks;
        private Button cmdMyResults;
        private Button cmdOK;
        private PictureBox pictureBox4;
        private LinkLabel lblDonate;
        private Label lblInterferringProcess;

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
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Results));
            this.lblTheTestIsComplete = new System.Windows.Forms.Label();
            this.lblDownloadSpeed = new System.Windows.Forms.Label();
            this.lblUploadSpeed = new System.Windows.Forms.Label();
            this.lblClickOnMyResults = new System.Windows.Forms.Label();
            this.lblMyResultsDescription = new System.Windows.Forms.Label();
            this.lblThanks = new System.Windows.Forms.Label();
            this.cmdMyResults = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.lblDonate = new System.Windows.Forms.LinkLabel();
            this.lblInterferringProcess = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTheTestIsComplete
            // 
            this.lblTheTestIsComplete.AutoSize = true;
            this.lblTheTestIsComplete.BackColor = System.Drawing.Color.Transparent;
            this.lblTheTestIsComplete.Font = new System.Drawing.Font("Arial", 12.5F, System.Drawing.FontStyle.Bold);
            this.lblTheTestIsComplete.Location = new System.Drawing.Point(55, 11);
            this.lblTheTestIsComplete.Name = "lblTheTestIsComplete";
            this.lblTheTestIsComplete.Size = new System.Drawing.Size(337, 19);
            this.lblTheTestIsComplete.TabIndex = 1;
            this.lblTheTestIsComplete.Text = "[[[The test is complete. The results are:]]]";
            // 
            // lblDownloadSpeed
            // 
            this.lblDownloadSpeed.AutoSize = true;
            this.lblDownloadSpeed.BackColor = System.Drawing.Color.Transparent;
            this.lblDownloadSpeed.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblDownloadSpeed.Location = new System.Drawing.Point(55, 37);
            this.lblDownloadSpeed.Name = "lblDownloadSpeed";
            this.lblDownloadSpeed.Size = new System.Drawing.Size(151, 16);
            this.lblDownloadSpeed.TabIndex = 2;
            this.lblDownloadSpeed.Text = "Download speed: {0}";
            // 
            // lblUploadSpeed
            // 
            this.lblUploadSpeed.AutoSize = true;
            this.lblUploadSpeed.BackColor = System.Drawing.Color.Transparent;
            this.lblUploadSpeed.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblUploadSpeed.Location = new System.Drawing.Point(55, 59);
            this.lblUploadSpeed.Name = "lblUploadSpeed";
            this.lblUploadSpeed.Size = new System.Drawing.Size(149, 16);
            this.lblUploadSpeed.TabIndex = 3;
            this.lblUploadSpeed.Text = "Upload speed: {0}{1}";
            // 
            // lblClickOnMyResults
            // 
            this.lblClickOnMyResults.AutoSize = true;
            this.lblClickOnMyResults.BackColor = System.Drawing.Color.Transparent;
            this.lblClickOnMyResults.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.lblClickOnMyResults.Location = new System.Drawing.Point(12, 114);
            this.lblClickOnMyResults.Name = "lblClickOnMyResults";
            this.lblClickOnMyResults.Size = new System.Drawing.Size(158, 15);
            this.lblClickOnMyResults.TabIndex = 4;
            this.lblClickOnMyResults.Text = "[[[Click on My Results to:]]]";
            // 
            // lblMyResultsDescription
            // 
            this.lblMyResultsDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblMyResultsDescription.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMyResultsDescription.Location = new System.Drawing.Point(15, 140);
            this.lblMyResultsDescription.Name = "lblMyResultsDescription";
            this.lblMyResultsDescription.Size = new System.Drawing.Size(569, 120);
            this.lblMyResultsDescription.TabIndex = 5;
            this.lblMyResultsDescription.Text = resources.GetString("lblMyResultsDescription.Text");
            // 
            // lblThanks
            // 
            this.lblThanks.AutoSize = true;
            this.lblThanks.BackColor = System.Drawing.Color.Transparent;
            this.lblThanks.Font = new System.Drawing.Font("Arial", 12.5F, System.Drawing.FontStyle.Bold);
            this.lblThanks.Location = new System.Drawing.Point(14, 353);
            this.lblThanks.Name = "lblThanks";
            this.lblThanks.Size = new System.Drawing.Size(354, 19);
            this.lblThanks.TabIndex = 0;
            this.lblThanks.Text = "[[[Thanks for using the Line Speed Meter!]]]";
            // 
            // cmdMyResults
            // 
            this.cmdMyResults.BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.BlueButton;
            this.cmdMyResults.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdMyResults.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdMyResults.FlatAppearance.BorderSize = 0;
            this.cmdMyResults.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdMyResults.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdMyResults.ForeColor = System.Drawing.Color.White;
            this.cmdMyResults.Location = new System.Drawing.Point(287, 288);
            this.cmdMyResults.Name = "cmdMyResults";
            this.cmdMyResults.Size = new System.Drawing.Size(144, 28);
            this.cmdMyResults.TabIndex = 7;
            this.cmdMyResults.Text = "[[[My Results...]]]";
            this.cmdMyResults.UseVisualStyleBackColor = true;
            this.cmdMyResults.Click += new System.EventHandler(this.cmdMyResults_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.BlueButton;
            this.cmdOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdOK.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdOK.FlatAppearance.BorderSize = 0;
            this.cmdOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdOK.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdOK.ForeColor = System.Drawing.Color.White;
            this.cmdOK.Location = new System.Drawing.Point(437, 288);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(144, 28);
            this.cmdOK.TabIndex = 6;
            this.cmdOK.Text = "[[[OK]]]";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox4.Image = global::SyroDor.LineSpeedMeter.UI.UserInterfaceRes.LineSpeedMeterImage;
            this.pictureBox4.Location = new System.Drawing.Point(12, 11);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(31, 31);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox4.TabIndex = 25;
            this.pictureBox4.TabStop = false;
            // 
            // lblDonate
            // 
            this.lblDonate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDonate.BackColor = System.Drawing.Color.Transparent;
            this.lblDonate.Location = new System.Drawing.Point(473, 372);
            this.lblDonate.Name = "lblDonate";
            this.lblDonate.Size = new System.Drawing.Size(108, 13);
            this.lblDonate.TabIndex = 26;
            this.lblDonate.TabStop = true;
            this.lblDonate.Text = "[[[Donate...]]]";
            this.lblDonate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblDonate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblDonate_LinkClicked);
            // 
            // lblInterferringProcess
            // 
            this.lblInterferringProcess.BackColor = System.Drawing.Color.Transparent;
            this.lblInterferringProcess.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInterferringProcess.Location = new System.Drawing.Point(9, 265);
            this.lblInterferringProcess.Name = "lblInterferringProcess";
            this.lblInterferringProcess.Size = new System.Drawing.Size(583, 20);
            this.lblInterferringProcess.TabIndex = 27;
            this.lblInterferringProcess.Text = "[[[* The upload may be inaccurate since security software was detected that may " +
                "affect the result.]]]";
            this.lblInterferringProcess.Visible = false;
            // 
            // Results
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this.cmdOK;
            this.ClientSize = new System.Drawing.Size(596, 394);
            this.Controls.Add(this.lblInterferringProcess);
            this.Controls.Add(this.lblDonate);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdMyResults);
            this.Controls.Add(this.lblThanks);
            this.Controls.Add(this.lblMyResultsDescription);
            this.Controls.Add(this.lblClickOnMyResults);
            this.Controls.Add(this.lblUploadSpeed);
            this.Controls.Add(this.lblDownloadSpeed);
            this.Controls.Add(this.lblTheTestIsComplete);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Results";
            this.ShowInTaskbar = false;
            this.Text = "[[[Line Speed Meter]]]";
            this.Load += new System.EventHandler(this.Results_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
