/*
 * Final step of the start-up wizard, which reports the user's choice through DialogResult. Yes
 * means Finish, after an attempt to install auto-start. No means Back, and Cancel means the user
 * confirmed exiting. Placeholder texts are replaced from the StartupWizard resources when the form
 * loads.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SyroDor.LineSpeedMeter.StartWizard
{
    public class StartupWizard3 : Form
    {
        private IContainer components = null;

        private LinkLabel lblPrivacyPolicy;
        private Label lblStep3Message;
        private PictureBox pictureBox4;

        private Button cmdCancel;
        private Button cmdNext;
        private Button cmdBack;
        private Label lblHeader;

        public StartupWizard3()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closes only if the user answers Yes to the exit prompt; No leaves the wizard open on
        /// this step.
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

        /// <summary>
        /// A failed auto-start install is reported only as a warning, and the wizard still finishes
        /// with Yes. The designer gives this button DialogResult Cancel, but the handler sets Yes
        /// before closing.
        /// </summary>
        private void cmdNext_Click(object sender, EventArgs e)
        {
            try
            {
                UserInterface.InstallAutoStart();
            }
            catch
            {
                MessageBox.Show(UI.UserInterfaceRes.CouldNotAutoRun,
                                UI.UserInterfaceRes.ApplicationName,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }

            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void lblPrivacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TestingEngine.Instance.GoToPrivacyPage();
        }

        private void cmdBack_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        /// <summary>
        /// Texts are set on Load rather than in the constructor; Activate brings the form to the
        /// front.
        /// </summary>
        private void StartupWizard3_Load(object sender, EventArgs e)
        {
            this.SetupText();
            this.Activate();
        }

        private void SetupText()
        {
            this.Text = StartupWizard.Step3Title;
            this.lblStep3Message.Text = StartupWizard.Step3Message;
            this.lblPrivacyPolicy.Text = StartupWizard.PrivacyPolicy;
            this.cmdCancel.Text = StartupWizard.Cancel;
            this.cmdBack.Text = StartupWizard.Back;
            this.cmdNext.Text = StartupWizard.Finish;
            this.lblHeader.Text = StartupWizard.Title;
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
        /// ControlBox is false and the style is FixedToolWindow, so there is no close box and the
        /// three buttons are the ways to leave the form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartupWizard3));
            this.lblPrivacyPolicy = new System.Windows.Forms.LinkLabel();
            this.lblStep3Message = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdNext = new System.Windows.Forms.Button();
            this.cmdBack = new System.Windows.Forms.Button();
            this.lblHeader = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.SuspendLayout();
            // lblPrivacyPolicy
            this.lblPrivacyPolicy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPrivacyPolicy.AutoSize = true;
            this.lblPrivacyPolicy.BackColor = System.Drawing.Color.Transparent;
            this.lblPrivacyPolicy.Location = new System.Drawing.Point(387, 312);
            this.lblPrivacyPolicy.Name = "lblPrivacyPolicy";
            this.lblPrivacyPolicy.Size = new System.Drawing.Size(99, 13);
            this.lblPrivacyPolicy.TabIndex = 2;
            this.lblPrivacyPolicy.TabStop = true;
            this.lblPrivacyPolicy.Text = "[[[Privacy policy...]]]";
            this.lblPrivacyPolicy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(lblPrivacyPolicy_LinkClicked);
            // lblStep3Message
            this.lblStep3Message.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStep3Message.BackColor = System.Drawing.Color.Transparent;
            this.lblStep3Message.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblStep3Message.Location = new System.Drawing.Point(12, 113);
            this.lblStep3Message.Name = "lblStep3Message";
            this.lblStep3Message.Size = new System.Drawing.Size(474, 167);
            this.lblStep3Message.TabIndex = 1;
            this.lblStep3Message.Text = resources.GetString("lblStep3Message.Text");
            // pictureBox4
            this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox4.Image = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.LineSpeedMeterImage;
            this.pictureBox4.Location = new System.Drawing.Point(16, 24);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(31, 31);
            this.pictureBox4.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox4.TabIndex = 20;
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
            this.cmdCancel.Text = "[[[Cancel]]]";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // cmdNext
            this.cmdNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;          
            this.cmdNext.BackgroundImage = Properties.Resources.YellowButton;
            this.cmdNext.BackgroundImageLayout = ImageLayout.Stretch;            
            this.cmdNext.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdNext.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdNext.FlatAppearance.BorderSize = 0;
            this.cmdNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdNext.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdNext.ForeColor = System.Drawing.Color.Black;
            this.cmdNext.Location = new System.Drawing.Point(349, 352);
            this.cmdNext.Name = "cmdNext";
            this.cmdNext.Size = new System.Drawing.Size(144, 28);
            this.cmdNext.TabIndex = 5;
            this.cmdNext.Text = "[[[Next >>]]]";
            this.cmdNext.UseVisualStyleBackColor = true;
            this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
            // cmdBack
            this.cmdBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdBack.BackgroundImage = Properties.Resources.YellowButton;
            this.cmdBack.BackgroundImageLayout = ImageLayout.Stretch;     
            this.cmdBack.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdBack.FlatAppearance.BorderSize = 0;
            this.cmdBack.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdBack.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdBack.ForeColor = System.Drawing.Color.Black;
            this.cmdBack.Location = new System.Drawing.Point(199, 352);
            this.cmdBack.Name = "cmdBack";
            this.cmdBack.Size = new System.Drawing.Size(144, 28);
            this.cmdBack.TabIndex = 4;
            this.cmdBack.Text = "[[[<< Back]]]";
            this.cmdBack.UseVisualStyleBackColor = true;
            this.cmdBack.Click += new System.EventHandler(this.cmdBack_Click);
            // lblHeader
            this.lblHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblHeader.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblHeader.Location = new System.Drawing.Point(60, 27);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(426, 36);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "[[[Welcome to the Line Speed Meter V4.0]]]";
            // StartupWizard3
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.Results;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(502, 397);
            this.ControlBox = false;
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdNext);
            this.Controls.Add(this.cmdBack);
            this.Controls.Add(this.lblPrivacyPolicy);
            this.Controls.Add(this.lblStep3Message);
            this.Controls.Add(this.pictureBox4);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "StartupWizard3";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "[[[Line Speed Meter Step 3 of 3]]]";
            this.Load += new System.EventHandler(this.StartupWizard3_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
