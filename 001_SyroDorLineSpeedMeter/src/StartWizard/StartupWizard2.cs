/*
 * Asks for a user id and keeps Next enabled only while TestingEngine.Instance.IsValidPublicUserId
 * accepts the box's text, re-checked on every TextChanged. On load it swaps the designer
 * placeholder texts for StartupWizard strings, remembers any clipboard text, and starts a 500 ms
 * timer that copies a newly copied valid id into the box. Each button sets closeRequested before
 * closing, and FormClosing refuses any other close except a Windows shutdown. The dialog therefore
 * ends with Yes after Next (the id is stored on TestingEngine first), No after Back, or Cancel
 * after a confirmed Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace SyroDor.LineSpeedMeter.StartWizard
{
    /// <summary>
    /// The second page of the setup wizard.
    /// </summary>
    public class StartupWizard2 : Form
    {
        /// <summary>
        /// Set by each button handler before it closes the form; while it is false, FormClosing
        /// cancels every close except a Windows shutdown.
        /// </summary>
        bool closeRequested = false;
        /// <summary>
        /// Clipboard text seen at load, later the last id taken from the clipboard; the timer
        /// ignores clipboard text equal to this, so text already copied before the form opened is
        /// never pulled in.
        /// </summary>
        string initialClipboard = string.Empty;

        /// <summary>
        /// Owns the clipboard timer, so disposing the form also disposes the timer.
        /// </summary>
        private IContainer components;
        private Label lblStep2Message;
        private PictureBox pictureBox4;
        private LinkLabel lblGetNewProfile;
        private Label lblLineSpeedMeterId;
        private TextBox txtLineSpeedUserId;
        private LinkLabel lblPrivacyPolicy;
        private Timer tmrCheckClipboard;
        private Label lblIdInvalid;
        private Label lblHeader;
        private Button cmdCancel;
        private Button cmdNext;
        private Button cmdBack;

        /// <summary>
        /// dispose controls
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is null until InitializeComponent runs, hence the check before disposing
            // it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Next starts disabled and the invalid-id warning hidden, until TextChanged validates; the
        /// timer interval is set here but the timer is only enabled in Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartupWizard2));
            this.lblStep2Message = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.lblGetNewProfile = new System.Windows.Forms.LinkLabel();
            this.lblLineSpeedMeterId = new System.Windows.Forms.Label();
            this.txtLineSpeedUserId = new System.Windows.Forms.TextBox();
            this.lblPrivacyPolicy = new System.Windows.Forms.LinkLabel();
            this.tmrCheckClipboard = new System.Windows.Forms.Timer(this.components);
            this.lblIdInvalid = new System.Windows.Forms.Label();
            this.lblHeader = new System.Windows.Forms.Label();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdNext = new System.Windows.Forms.Button();
            this.cmdBack = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.SuspendLayout();
            // 
            // lblStep2Message
            // 
            this.lblStep2Message.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStep2Message.BackColor = System.Drawing.Color.Transparent;
            this.lblStep2Message.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStep2Message.Location = new System.Drawing.Point(12, 113);
            this.lblStep2Message.Name = "lblStep2Message";
            this.lblStep2Message.Size = new System.Drawing.Size(477, 101);
            this.lblStep2Message.TabIndex = 1;
            this.lblStep2Message.Text = resources.GetString("lblStep2Message.Text");
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox4.Image = global::SyroDor.LineSpeedMeter.UI.UserInterfaceRes.LineSpeedMeterImage;
            this.pictureBox4.Location = new System.Drawing.Point(16, 24);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(31, 31);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox4.TabIndex = 19;
            this.pictureBox4.TabStop = false;
            // 
            // lblGetNewProfile
            // 
            this.lblGetNewProfile.AutoSize = true;
            this.lblGetNewProfile.BackColor = System.Drawing.Color.Transparent;
            this.lblGetNewProfile.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGetNewProfile.Location = new System.Drawing.Point(13, 223);
            this.lblGetNewProfile.Name = "lblGetNewProfile";
            this.lblGetNewProfile.Size = new System.Drawing.Size(291, 16);
            this.lblGetNewProfile.TabIndex = 2;
            this.lblGetNewProfile.TabStop = true;
            this.lblGetNewProfile.Text = "[[[Go to the syroDor Line Speed Meter web site...]]]";
            this.lblGetNewProfile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblGetNewProfile_LinkClicked);
            // 
            // lblLineSpeedMeterId
            // 
            this.lblLineSpeedMeterId.AutoSize = true;
            this.lblLineSpeedMeterId.BackColor = System.Drawing.Color.Transparent;
            this.lblLineSpeedMeterId.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLineSpeedMeterId.Location = new System.Drawing.Point(13, 261);
            this.lblLineSpeedMeterId.Name = "lblLineSpeedMeterId";
            this.lblLineSpeedMeterId.Size = new System.Drawing.Size(179, 16);
            this.lblLineSpeedMeterId.TabIndex = 3;
            this.lblLineSpeedMeterId.Text = "[[[Line speed meter user Id:]]]";
            // 
            // txtLineSpeedUserId
            // 
            this.txtLineSpeedUserId.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLineSpeedUserId.Location = new System.Drawing.Point(198, 258);
            this.txtLineSpeedUserId.Name = "txtLineSpeedUserId";
            this.txtLineSpeedUserId.Size = new System.Drawing.Size(288, 22);
            this.txtLineSpeedUserId.TabIndex = 4;
            this.txtLineSpeedUserId.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtLineSpeedUserId.TextChanged += new System.EventHandler(this.txtLineSpeedUserId_TextChanged);
            // 
            // lblPrivacyPolicy
            // 
            this.lblPrivacyPolicy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPrivacyPolicy.AutoSize = true;
            this.lblPrivacyPolicy.BackColor = System.Drawing.Color.Transparent;
            this.lblPrivacyPolicy.Location = new System.Drawing.Point(387, 312);
            this.lblPrivacyPolicy.Name = "lblPrivacyPolicy";
            this.lblPrivacyPolicy.Size = new System.Drawing.Size(99, 13);
            this.lblPrivacyPolicy.TabIndex = 6;
            this.lblPrivacyPolicy.TabStop = true;
            this.lblPrivacyPolicy.Text = "[[[Privacy policy...]]]";
            this.lblPrivacyPolicy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblPrivacyPolicy_LinkClicked);
            // 
            // tmrCheckClipboard
            // 
            this.tmrCheckClipboard.Interval = 500;
            this.tmrCheckClipboard.Tick += new System.EventHandler(this.tmrCheckClipboard_Tick);
            // 
            // lblIdInvalid
            // 
            this.lblIdInvalid.AutoSize = true;
            this.lblIdInvalid.BackColor = System.Drawing.Color.Transparent;
            this.lblIdInvalid.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIdInvalid.ForeColor = System.Drawing.Color.Red;
            this.lblIdInvalid.Location = new System.Drawing.Point(198, 281);
            this.lblIdInvalid.Name = "lblIdInvalid";
            this.lblIdInvalid.Size = new System.Drawing.Size(272, 16);
            this.lblIdInvalid.TabIndex = 5;
            this.lblIdInvalid.Text = "[[[(This Line Speed Meter User Id is invalid.)]]]";
            this.lblIdInvalid.Visible = false;
            // 
            // lblHeader
            // 
            this.lblHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(60, 27);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(426, 36);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "[[[Welcome to the Line Speed Meter V4.0]]]";
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.YellowButton;
            this.cmdCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdCancel.FlatAppearance.BorderSize = 0;
            this.cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdCancel.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdCancel.ForeColor = System.Drawing.Color.Black;
            this.cmdCancel.Location = new System.Drawing.Point(11, 352);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(144, 28);
            this.cmdCancel.TabIndex = 7;
            this.cmdCancel.Text = "[[[Cancel]]]";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdNext
            // 
            this.cmdNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdNext.BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.YellowButton;
            this.cmdNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdNext.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdNext.Enabled = false;
            this.cmdNext.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdNext.FlatAppearance.BorderSize = 0;
            this.cmdNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdNext.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdNext.ForeColor = System.Drawing.Color.Black;
            this.cmdNext.Location = new System.Drawing.Point(349, 352);
            this.cmdNext.Name = "cmdNext";
            this.cmdNext.Size = new System.Drawing.Size(144, 28);
            this.cmdNext.TabIndex = 9;
            this.cmdNext.Text = "[[[Next >>]]]";
            this.cmdNext.UseVisualStyleBackColor = true;
            this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
            // 
            // cmdBack
            // 
            this.cmdBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdBack.BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.YellowButton;
            this.cmdBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdBack.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdBack.FlatAppearance.BorderSize = 0;
            this.cmdBack.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdBack.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdBack.ForeColor = System.Drawing.Color.Black;
            this.cmdBack.Location = new System.Drawing.Point(199, 352);
            this.cmdBack.Name = "cmdBack";
            this.cmdBack.Size = new System.Drawing.Size(144, 28);
            this.cmdBack.TabIndex = 8;
            this.cmdBack.Text = "[[[<< Back]]]";
            this.cmdBack.UseVisualStyleBackColor = true;
            this.cmdBack.Click += new System.EventHandler(this.cmdBack_Click);
            // 
            // StartupWizard2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.Results;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(502, 397);
            this.ControlBox = false;
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdNext);
            this.Controls.Add(this.cmdBack);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.lblIdInvalid);
            this.Controls.Add(this.lblPrivacyPolicy);
            this.Controls.Add(this.txtLineSpeedUserId);
            this.Controls.Add(this.lblLineSpeedMeterId);
            this.Controls.Add(this.lblGetNewProfile);
            this.Controls.Add(this.lblStep2Message);
            this.Controls.Add(this.pictureBox4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "StartupWizard2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "[[[Line Speed Meter Step 2 of 3]]]";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StartupWizard2_FormClosing);
            this.Load += new System.EventHandler(this.StartupWizard2_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        /// <summary>
        /// constructor
        /// </summary>

        public StartupWizard2()
        {
            // All controls and event handlers are created and wired here, so the Load handler can
            // rely on them.
            InitializeComponent();
        }

        /// <summary>
        /// activated when cancel button pressed
        /// confirm exit and if yes then return cancel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Answering No leaves the form open with closeRequested still false.
            if (MessageBox.Show(StartupWizard.ConfirmExit, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The flag is set before DialogResult and Close, because either can raise
                // FormClosing, which refuses the close while the flag is false.
                closeRequested = true;
                this.DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        /// <summary>
        /// handle cmdnext clicked
        /// stash away the id and return yes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdNext_Click(object sender, EventArgs e)
        {
            // Next is enabled only while the current text validates, so the id stored here has
            // passed IsValidPublicUserId; it is stored before closing so the caller can read it
            // after a Yes result.
            TestingEngine.Instance.LineSpeedMeterUserId = txtLineSpeedUserId.Text;
            closeRequested = true;
            this.DialogResult = DialogResult.Yes;
            Close();
        }

        /// <summary>
        /// handle back button clicked
        /// return no
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdBack_Click(object sender, EventArgs e)
        {
            closeRequested = true;
            // No is the result that marks Back on this page.
            this.DialogResult = DialogResult.No;
            Close();
        }

        /// <summary>
        /// privacy policy requested 
        /// show privacy policy
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblPrivacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TestingEngine.Instance.GoToPrivacyPage();
        }

        /// <summary>
        /// localise the text on screen from values in startup wizard
        /// </summary>
        private void SetupText()
        {
            // Called from Load, replacing the bracketed designer texts with the StartupWizard
            // strings.
            this.Text = StartupWizard.Step2Title;
            lblStep2Message.Text = StartupWizard.Step2Message;
            lblPrivacyPolicy.Text = StartupWizard.PrivacyPolicy;
            cmdCancel.Text = StartupWizard.Cancel;
            cmdBack.Text = StartupWizard.Back;
            cmdNext.Text = StartupWizard.Next;
            lblLineSpeedMeterId.Text = StartupWizard.LineSpeedMeterUserId;
            lblGetNewProfile.Text = StartupWizard.GetNewProfileHyperlink;
            lblIdInvalid.Text = StartupWizard.InvalidLineSpeedMeterUserId;
            lblHeader.Text = StartupWizard.Title;
        }

        /// <summary>
        /// form loaded - set up
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartupWizard2_Load(object sender, EventArgs e)
        {
            SetupText();
            // A Windows Forms timer ticks through the message loop, so the first tick comes after
            // this handler has set initialClipboard.
            tmrCheckClipboard.Enabled = true;
            // With no text on the clipboard, initialClipboard stays empty, so any text copied
            // later counts as new.
            if (Clipboard.ContainsText())
                initialClipboard = Clipboard.GetText();
        }

        /// <summary>
        /// get new profile requested 
        /// launch the get new profile page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblGetNewProfile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TestingEngine.Instance.GoToGetNewUserAndProfilePage();
        }

        /// <summary>
        /// if the user has copied a valid user id into the clipboard then 
        /// automatically place it in the line speed meter user id text box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmrCheckClipboard_Tick(object sender, EventArgs e)
        {
            // make sure clipboard has text and is different from the contents when the form loaded 
            // (sometimes the user already has something on the clipboard - doesnt mean we want it though)
            if (Clipboard.ContainsText() && Clipboard.GetText() != initialClipboard)
            {
                // check the clipboard holds a valid id
                if (TestingEngine.Instance.IsValidPublicUserId(Clipboard.GetText()))
                {
                    // load up text box and clean if needed
                    txtLineSpeedUserId.Text = Clipboard.GetText();
                    // Taken once: later ticks leave the box alone until the clipboard changes again,
                    // so the user can still edit the id.
                    initialClipboard = Clipboard.GetText();
                    // Validation ran on the raw clipboard text. Line breaks are removed here
                    // because the box is single line, and TextChanged validates again on the
                    // cleaned text.
                    txtLineSpeedUserId.Text = txtLineSpeedUserId.Text.Replace("\r", "").Replace("\n", "");
                }
            }
        }

        /// <summary>
        /// handle form closing event
        /// only allow if the close is requested by a button - other wise cancel it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartupWizard2_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (closeRequested)
            {
                // Stopping the timer keeps it from writing into the text box once the form has
                // been told to close.
                tmrCheckClipboard.Enabled = false;
            }
            else if (e.CloseReason != CloseReason.WindowsShutDown)
            {
                // Covers every other reason, such as Alt+F4 or the owner closing the form, so the
                // wizard cannot be left without a result from a button.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// line speed meter id validation activities
        /// if the id is invalid then disable the next button and show a warning
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtLineSpeedUserId_TextChanged(object sender, EventArgs e)
        {
            // Runs for typed, pasted and timer-filled text alike, so the Next button always tracks
            // the box's current contents.
            if (TestingEngine.Instance.IsValidPublicUserId(txtLineSpeedUserId.Text))
            {
                cmdNext.Enabled = true;
                lblIdInvalid.Visible = false;
            }
            else
            {
                cmdNext.Enabled = false;
                // Blank or whitespace-only text disables Next without showing the warning; for
                // example "   " hides the warning, while any non-blank text the check rejects
                // shows it.
                if (!string.IsNullOrEmpty(txtLineSpeedUserId.Text.Trim()))
                    lblIdInvalid.Visible = true;
                else
                    lblIdInvalid.Visible = false;
            }
        }
    } // class
} // namespace
