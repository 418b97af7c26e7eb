/*
 * Shows an upgrade message with OK and Cancel buttons, its texts taken from StartupWizard strings
 * on load. OK tries to install auto start, shows a warning if that throws, and still closes with
 * DialogResult OK. Cancel asks for confirmation and then closes with Cancel. As in the other
 * wizard page, a closeRequested flag set by these buttons is the only way past FormClosing, apart
 * from a Windows shutdown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace SyroDor.LineSpeedMeter.StartWizard
{
    /// <summary>
    /// This is the upgrade form that the line speed meter version 3 users will see when
    /// upgrading to version 4.
    /// </summary>
    public class Upgrade : Form
    {
        /// <summary>
        /// Set only by OK or a confirmed Cancel; FormClosing refuses the close while it is false.
        /// </summary>
        bool closeRequested = false;

        private IContainer components;
        private LinkLabel lblPrivacyPolicy;
        private Label lblUpgradeMessage;
        private Label lblHeader;
        private Button cmdCancel;
        private Button cmdOK;
        private PictureBox pictureBox4;

        protected override void Dispose(bool disposing)
        {
            // Disposes components only when it was created, then lets the base form dispose its
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Cancel carries DialogResult.Cancel and OK carries none, so OK's result comes only from
        /// its Click handler.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Upgrade));
            this.lblPrivacyPolicy = new LinkLabel();
            this.lblUpgradeMessage = new Label();
            this.lblHeader = new Label();
            this.cmdCancel = new Button();
            this.cmdOK = new Button();
            this.pictureBox4 = new PictureBox();
            ((ISupportInitialize)(this.pictureBox4)).BeginInit();
            base.SuspendLayout();
            this.lblPrivacyPolicy.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblPrivacyPolicy.AutoSize = true;
            this.lblPrivacyPolicy.BackColor = Color.Transparent;
            this.lblPrivacyPolicy.Location = new Point(13, 358);
            this.lblPrivacyPolicy.Name = "lblPrivacyPolicy";
            this.lblPrivacyPolicy.Size = new Size(101, 14);
            this.lblPrivacyPolicy.TabIndex = 2;
            this.lblPrivacyPolicy.TabStop = true;
            this.lblPrivacyPolicy.Text = "[[[Privacy policy...]]]";
            this.lblPrivacyPolicy.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lblPrivacyPolicy_LinkClicked);
            this.lblUpgradeMessage.Anchor = AnchorStyles.Top | ((AnchorStyles.Left | AnchorStyles.Right));
            this.lblUpgradeMessage.BackColor = Color.Transparent;
            this.lblUpgradeMessage.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblUpgradeMessage.Location = new Point(12, 113);
            this.lblUpgradeMessage.Name = "lblUpgradeMessage";
            this.lblUpgradeMessage.Size = new Size(476, 166);
            this.lblUpgradeMessage.TabIndex = 1;
            this.lblUpgradeMessage.Text = resources.GetString("lblUpgradeMessage.Text");
            this.lblHeader.Anchor = AnchorStyles.Top | ((AnchorStyles.Left | AnchorStyles.Right));
            this.lblHeader.BackColor = Color.Transparent;
            this.lblHeader.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblHeader.Location = new Point(60, 27);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new Size(426, 36);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "[[[Welcome to the Line Speed Meter V4.0]]]";
            this.cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdCancel.BackgroundImage = SyroDor.LineSpeedMeter.Properties.Resources.YellowButton;
            this.cmdCancel.BackgroundImageLayout = ImageLayout.Stretch;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.FlatAppearance.BorderColor = Color.Black;
            this.cmdCancel.FlatAppearance.BorderSize = 0;
            this.cmdCancel.FlatStyle = FlatStyle.Popup;
            this.cmdCancel.Font = new Font("Arial", 8f, FontStyle.Bold);
            this.cmdCancel.ForeColor = Color.Black;
            this.cmdCancel.Location = new Point(345, 351);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(144, 28);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "[[[Cancel]]]";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            this.cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdOK.BackgroundImage = SyroDor.LineSpeedMeter.Properties.Resources.YellowButton;
            this.cmdOK.BackgroundImageLayout = ImageLayout.Stretch;
            this.cmdOK.FlatAppearance.BorderColor = Color.Black;
            this.cmdOK.FlatAppearance.BorderSize = 0;
            this.cmdOK.FlatStyle = FlatStyle.Popup;
            this.cmdOK.Font = new Font("Arial", 8f, FontStyle.Bold);
            this.cmdOK.ForeColor = Color.Black;
            this.cmdOK.Location = new Point(195, 351);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(144, 28);
            this.cmdOK.TabIndex = 3;
            this.cmdOK.Text = "[[[OK]]]";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            this.pictureBox4.BackColor = Color.Transparent;
            this.pictureBox4.Image = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.LineSpeedMeterImage;
            this.pictureBox4.Location = new Point(16, 24);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new Size(31, 31);
            this.pictureBox4.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox4.TabIndex = 24;
            this.pictureBox4.TabStop = false;
            base.AutoScaleDimensions = new SizeF(6f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = SyroDor.LineSpeedMeter.Properties.Resources.Results;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            base.ClientSize = new Size(502, 397);
            base.ControlBox = false;
            base.Controls.Add(this.pictureBox4);
            base.Controls.Add(this.cmdCancel);
            base.Controls.Add(this.cmdOK);
            base.Controls.Add(this.lblHeader);
            base.Controls.Add(this.lblPrivacyPolicy);
            base.Controls.Add(this.lblUpgradeMessage);
            this.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Name = "Upgrade";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "[[[Line Speed Meter - Upgrade from Version 3]]]";
            base.FormClosing += new FormClosingEventHandler(this.Upgrade_FormClosing);
            base.Load += new EventHandler(this.Upgrade_Load);
            ((ISupportInitialize)(this.pictureBox4)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Upgrade()
        {
            // calls to load the form
            InitializeComponent();
        }

        /// <summary>
        /// the ok button has been clicked - normal termination of the setup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            // try to install autorun, give a warning message if you cant
            try
            {
                // Any exception from the auto start install is caught and shown as a warning, and
                // the upgrade still finishes with OK.
                UserInterface.InstallAutoStart();
            }
            catch
            {
                MessageBox.Show(UI.UserInterfaceRes.CouldNotAutoRun, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // The flag must be true before DialogResult and Close, since either can raise
            // FormClosing, which would cancel the close.
            closeRequested = true;
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// the privacy policy requested - show privacy policy
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblPrivacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TestingEngine.Instance.GoToPrivacyPage();
        }

        /// <summary>
        /// cancel pressed - ask if they really want to cancel setup 
        /// if they do then cancel otherwise continue
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Choosing No leaves the form open and closeRequested false.
            if (MessageBox.Show(StartupWizard.ConfirmExit, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                closeRequested = true;
                this.DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        /// <summary>
        /// text in the culture - put the locale text defined in startup wizard into the screen labels and
        /// text strings
        /// </summary>
        private void SetupText()
        {
            // Replaces the bracketed designer texts with the StartupWizard strings; called once
            // from Load.
            lblUpgradeMessage.Text = StartupWizard.UpgradeMessage;
            lblPrivacyPolicy.Text = StartupWizard.PrivacyPolicy;
            lblHeader.Text = StartupWizard.Title;
            cmdCancel.Text = StartupWizard.Cancel;
            cmdOK.Text = StartupWizard.OK;
            this.Text = StartupWizard.UpgradeTitle;
        }

        /// <summary>
        /// Form loaded - set it up
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Upgrade_Load(object sender, EventArgs e)
        {
            SetupText();
        }

        /// <summary>
        /// only a requested close allows the form to close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Upgrade_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close not flagged by OK or a confirmed Cancel is refused, so the form can only
            // end through those two buttons or a logoff or shutdown.
            if (!closeRequested && e.CloseReason != CloseReason.WindowsShutDown)
                e.Cancel = true;
        }
    }
}
