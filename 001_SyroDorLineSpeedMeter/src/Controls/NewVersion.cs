/*
 * Shows a panel that announces a new version, with a download button and a choice of how long to
 * delay the reminder, keeping its visibility in step with the testing engine singleton and the
 * testing-disabled panel. The constructor, engine notices, sibling visibility changes, the
 * download click and delay completions all run SetupUI. SetupUI hides the panel while the sibling
 * is visible, and otherwise shows it exactly while the engine reports a new version.
 * Remind-me-later disables its button and asks the engine for a delay; the completion event
 * re-enables the button and shows a message box on failure.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SyroDor.LineSpeedMeter.Controls
{
    /// <summary>
    /// Tells the user that a new version can be downloaded. It is shown while the engine has a
    /// new version and the testing-disabled panel is hidden.
    /// </summary>
    public class NewVersion : UserControl
    {
        /// <summary>
        /// Sibling panel whose visibility takes precedence; its VisibleChanged brings this panel
        /// back when the sibling hides.
        /// </summary>
        private TestingDisabled testingDisabled;
        const int ControlHeight = 150;

        private IContainer components = null;
        private Label lblNewVersion;
        private Label lblMessage;
        private Button cmdDownload;
        private ComboBox cboRemindMeLater;
        private Button cmdRemindMeLater;

        public bool IsUserInterventionRequired
        {
            get { return TestingEngine.Instance.IsNewVersionAvailable; }
        }

        /// <summary>
        /// InitializeComponent runs first because SetupText and SetupUI write to the controls it
        /// creates; the sibling must already exist, as its Visible is read at the end.
        /// </summary>
        public NewVersion(TestingDisabled testingDisabled)
        {
            this.InitializeComponent();
            this.testingDisabled = testingDisabled;
            this.testingDisabled.VisibleChanged += new EventHandler(this.testingDisabled_VisibleChanged);
            this.SetupText();
            this.SetupEvents();
            this.SetupUI();
        }

        /// <summary>
        /// Re-invokes itself on the control's thread when needed, then recomputes visibility.
        /// </summary>
        private void testingDisabled_VisibleChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(this.testingDisabled_VisibleChanged), sender, e);
                return;
            }
            this.SetupUI();
        }

        private void SetupText()
        {
            this.lblNewVersion.Text = NewVersionRes.Title;
            this.cmdDownload.Text = NewVersionRes.Download;
            this.cmdRemindMeLater.Text = NewVersionRes.RemindMeLater;

            // Item order matters, because cmdRemindMeLater_Click reads index 0 as one week and any
            // other index as 30 days.
            this.cboRemindMeLater.Items.Add(NewVersionRes.OneWeek);
            this.cboRemindMeLater.Items.Add(NewVersionRes.OneMonth);
            // Preselecting index 0 makes one week the default delay.
            this.cboRemindMeLater.SelectedIndex = 0;
        }

        private void SetupUI()
        {
            if (this.testingDisabled.Visible)
            {
                this.Visible = false;
                return;
            }

            if (TestingEngine.Instance.IsNewVersionAvailable)
            {
                // The message text is taken from the engine each time the panel is shown.
                this.lblMessage.Text = TestingEngine.Instance.NewVersionMessage;
                this.Visible = true;
            }
            else
            {
                this.Visible = false;
            }
        }

        private void SetupEvents()
        {
            TestingEngine.Instance.NewVersionAvailable += new EventHandler(this.NewVersionAvailable);
            TestingEngine.Instance.DelayDownloadOfNewVersionCompleted += new EventHandler<DelayDownloadOfNewVersionCompletedEventArgs>(this.DelayDownloadOfNewVersionCompleted);
        }

        private void NewVersionAvailable(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(this.NewVersionAvailable), sender, e);
                return;
            }
            this.SetupUI();
        }

        private void cmdDownload_Click(object sender, EventArgs e)
        {
            // Running SetupUI after opening the page hides the panel only if the engine has
            // cleared its new-version flag by then.
            TestingEngine.Instance.GoToDownloadNewVersionPage();
            this.SetupUI();
        }

        private void cmdRemindMeLater_Click(object sender, EventArgs e)
        {
            // Re-enabled by the completion event, so only one delay is in flight.
            this.cmdRemindMeLater.Enabled = false;
            // Example: the first item gives a span of 7 days; the second, or any other index,
            // gives 30 days.
            TestingEngine.Instance.DelayDownloadOfNewVersion(this.cboRemindMeLater.SelectedIndex == 0 ? new TimeSpan(7, 0, 0, 0) : new TimeSpan(30, 0, 0, 0));
        }

        private void DelayDownloadOfNewVersionCompleted(object sender, DelayDownloadOfNewVersionCompletedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<DelayDownloadOfNewVersionCompletedEventArgs>(this.DelayDownloadOfNewVersionCompleted), sender, e);
                return;
            }
            // The button is re-enabled before SetupUI, so a panel that is still shown after a
            // failed delay can be tried again.
            this.cmdRemindMeLater.Enabled = true;

            this.SetupUI();

            // The error box comes after SetupUI, so the panel state is already current while the
            // modal box waits.
            if (!e.CompletedSuccessfully)
            {
                MessageBox.Show(UI.UserInterfaceRes.CommsError, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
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
        /// Lays out the title and message at the top, download at bottom-left and the delay choice
        /// at bottom-right; the height comes from ControlHeight.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblNewVersion = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.cmdDownload = new System.Windows.Forms.Button();
            this.cboRemindMeLater = new System.Windows.Forms.ComboBox();
            this.cmdRemindMeLater = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // lblNewVersion
            this.lblNewVersion.AutoSize = true;
            this.lblNewVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblNewVersion.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblNewVersion.Location = new System.Drawing.Point(5, 5);
            this.lblNewVersion.Name = "lblNewVersion";
            this.lblNewVersion.TabIndex = 0;
            // lblMessage
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblMessage.Location = new System.Drawing.Point(8, 28);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(526, 76);
            this.lblMessage.TabIndex = 1;
            // cmdDownload
            this.cmdDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdDownload.BackgroundImage = Properties.Resources.YellowButton;
            this.cmdDownload.BackgroundImageLayout = ImageLayout.Stretch;
            this.cmdDownload.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdDownload.FlatAppearance.BorderSize = 0;
            this.cmdDownload.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdDownload.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdDownload.ForeColor = System.Drawing.Color.Black;
            this.cmdDownload.Location = new System.Drawing.Point(11, 110);
            this.cmdDownload.Name = "cmdDownload";
            this.cmdDownload.Size = new System.Drawing.Size(144, 28);
            this.cmdDownload.TabIndex = 2;
            this.cmdDownload.UseVisualStyleBackColor = true;
            this.cmdDownload.Click += new System.EventHandler(this.cmdDownload_Click);
            // cboRemindMeLater
            this.cboRemindMeLater.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cboRemindMeLater.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRemindMeLater.Location = new System.Drawing.Point(284, 114);
            this.cboRemindMeLater.Name = "cboRemindMeLater";
            this.cboRemindMeLater.Size = new System.Drawing.Size(100, 21);
            this.cboRemindMeLater.TabIndex = 3;
            // cmdRemindMeLater
            this.cmdRemindMeLater.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdRemindMeLater.BackgroundImage = Properties.Resources.YellowButton;
            this.cmdRemindMeLater.BackgroundImageLayout = ImageLayout.Stretch;
            this.cmdRemindMeLater.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdRemindMeLater.FlatAppearance.BorderSize = 0;
            this.cmdRemindMeLater.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdRemindMeLater.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdRemindMeLater.ForeColor = System.Drawing.Color.Black;
            this.cmdRemindMeLater.Location = new System.Drawing.Point(390, 110);
            this.cmdRemindMeLater.Name = "cmdRemindMeLater";
            this.cmdRemindMeLater.Size = new System.Drawing.Size(144, 28);
            this.cmdRemindMeLater.TabIndex = 4;
            this.cmdRemindMeLater.UseVisualStyleBackColor = true;
            this.cmdRemindMeLater.Click += new System.EventHandler(this.cmdRemindMeLater_Click);
            // NewVersion
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.YellowFeather;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.cmdRemindMeLater);
            this.Controls.Add(this.cboRemindMeLater);
            this.Controls.Add(this.cmdDownload);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblNewVersion);
            this.Name = "NewVersion";
            this.Size = new System.Drawing.Size(538, NewVersion.ControlHeight);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
