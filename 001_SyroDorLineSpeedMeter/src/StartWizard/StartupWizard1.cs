/*
 * Shows the first page of the start-up wizard: a header, an explanatory message and a privacy
 * link, with Cancel and Next buttons that close the form and leave the outcome in DialogResult.
 * The text is filled in on Load from the StartupWizard resources, not in the designer code.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SyroDor.LineSpeedMeter.StartWizard
{
    /// <summary>
    /// First wizard page. The caller reads DialogResult: Cancel quits the wizard, anything else
    /// goes on to step 2.
    /// </summary>
    public class StartupWizard1 : Form
    {
        private IContainer components = null;

        private LinkLabel lblPrivacyPolicy;
        private Label lblStep1Message;
        private PictureBox pictureBox4;

        private Button cmdCancel;
        private Button cmdNext;
        private Label lblHeader;

        public StartupWizard1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cancel asks for confirmation first; answering No leaves the form open with no result
        /// set.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(StartupWizard.ConfirmExit,
                                UI.UserInterfaceRes.ApplicationName,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        private void cmdNext_Click(object sender, EventArgs e)
        {
            // Any result but Cancel counts as going on, so Yes serves for Next.
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void lblPrivacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TestingEngine.Instance.GoToPrivacyPage();
        }

        /// <summary>
        /// Activate brings the form to the foreground once its text is in place.
        /// </summary>
        private void StartupWizard1_Load(object sender, EventArgs e)
        {
            this.SetupText();
            this.Activate();
        }

        private void SetupText()
        {
            this.Text = StartupWizard.Step1Title;
            this.lblHeader.Text = StartupWizard.Title;
            this.lblStep1Message.Text = StartupWizard.Step1Message;
            this.lblPrivacyPolicy.Text = StartupWizard.PrivacyPolicy;
            this.cmdCancel.Text = StartupWizard.Cancel;
            this.cmdNext.Text = StartupWizard.Next;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ControlBox is off, so the title bar offers no close button and the Cancel and Next
        /// buttons are the form's own ways out.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPrivacyPolicy = new System.Windows.Forms.LinkLabel();
            this.lblStep1Message = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdNext = new System.Windows.Forms.Button();
            this.lblHeader = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.SuspendLayout();
            // lblPrivacyPolicy
            this.lblPrivacyPolicy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPrivacyPolicy.AutoSize = true;
            this.lblPrivacyPolicy.BackColor = System.Drawing.Color.Transparent;
            this.lblPrivacyPolicy.Location = new System.Drawing.Point(387, 312);
            this.lblPrivacyPolicy.Name = "lblPrivacyPolicy";
            this.lblPrivacyPolicy.TabIndex = 2;
            this.lblPrivacyPolicy.TabStop = true;
            this.lblPrivacyPolicy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblPrivacyPolicy_LinkClicked);
            // lblStep1Message
            this.lblStep1Message.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStep1Message.BackColor = System.Drawing.Color.Transparent;
            this.lblStep1Message.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblStep1Message.Location = new System.Drawing.Point(12, 113);
            this.lblStep1Message.Name = "lblStep1Message";
            this.lblStep1Message.Size = new System.Drawing.Size(474, 167);
            this.lblStep1Message.TabIndex = 1;
            // pictureBox4
            this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox4.Image = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.LineSpeedMeterImage;
            this.pictureBox4.Location = new System.Drawing.Point(16, 24);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(31, 31);
            this.pictureBox4.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox4.TabStop = false;
            // cmdCancel
            this.cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdCancel.BackgroundImage = Properties.Resources.YellowButton;
            this.cmdCancel.BackgroundImageLayout = ImageLayout.Stretch;
            this.cmdCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdCancel.FlatAppearance.BorderSize = 0;
            this.cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdCancel.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdCancel.ForeColor = System.Drawing.Color.Black;
            this.cmdCancel.Location = new System.Drawing.Point(11, 352);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(144, 28);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // cmdNext
            this.cmdNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdNext.BackgroundImage = Properties.Resources.YellowButton;
            this.cmdNext.BackgroundImageLayout = ImageLayout.Stretch;
            this.cmdNext.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdNext.FlatAppearance.BorderSize = 0;
            this.cmdNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdNext.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdNext.ForeColor = System.Drawing.Color.Black;
            this.cmdNext.Location = new System.Drawing.Point(349, 352);
            this.cmdNext.Name = "cmdNext";
            this.cmdNext.Size = new System.Drawing.Size(144, 28);
            this.cmdNext.TabIndex = 4;
            this.cmdNext.UseVisualStyleBackColor = true;
            this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
            // lblHeader
            this.lblHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblHeader.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblHeader.Location = new System.Drawing.Point(60, 27);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(426, 36);
            this.lblHeader.TabIndex = 0;
            // StartupWizard1
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.Results;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(502, 397);
            this.ControlBox = false;
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdNext);
            this.Controls.Add(this.lblPrivacyPolicy);
            this.Controls.Add(this.lblStep1Message);
            this.Controls.Add(this.pictureBox4);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.LineSpeedMeter;
            this.Name = "StartupWizard1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.StartupWizard1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
