/*
 * Shows a panel that asks the user to confirm the current connection profile and to pick when to
 * be asked again, keeping its visibility in step with the testing engine singleton and two sibling
 * panels. Engine requests, sibling visibility changes and confirm completions all end in SetupUI.
 * SetupUI hides the panel while either sibling is visible, and otherwise shows it exactly while
 * the engine flag is set. Confirm disables its button, raises StatusReport and calls the engine
 * with the chosen reminder span. The engine's completion event re-enables the button, raises
 * StatusReportEnded and reports failure in a message box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SyroDor.LineSpeedMeter.Controls
{
    /// <summary>
    /// Asks the user, from time to time, to confirm that the connection profile still holds. It
    /// is shown while the engine says a confirmation is required and neither the
    /// testing-disabled panel nor the confirmation after an address change is showing.
    /// </summary>
    public class ConfirmationPeriodic : UserControl
    {
        /// <summary>
        /// Sibling panel whose visibility hides this one; its VisibleChanged is watched so this
        /// panel can reappear once the sibling hides.
        /// </summary>
        private TestingDisabled testingDisabled;
        /// <summary>
        /// Second sibling panel, with the same precedence over this one as testingDisabled.
        /// </summary>
        private ConfirmationAfterIPChange confirmationAfterIPChange;
        /// <summary>
        /// Height in pixels given to the control at the end of InitializeComponent; the buttons and
        /// combo box sit near its bottom edge, between y 174 and 202.
        /// </summary>
        const int ControlHeight = 220;

        private IContainer components = null;
        private Label lblConfirmationPeriodic;
        private Label lblMessage;
        private Label lblProfile;
        private Label lblRemindMeAgainIn;
        private ComboBox cboRemindMeAgainIn;
        private Button cmdConfirm;
        private Button cmdUpdateProfile;

        /// <summary>
        /// Reads the engine flag live, so it can be true while the panel is hidden because a
        /// sibling is showing.
        /// </summary>
        public bool IsUserInterventionRequired
        {
            get { return TestingEngine.Instance.IsPeriodicConnectionProfileConfirmationRequired; }
        }

        public event StatusReportEventHandler StatusReport;
        public event EventHandler StatusReportEnded;

        /// <summary>
        /// Both sibling panels must already exist, since their Visible is read in SetupUI at the
        /// end of this constructor; InitializeComponent runs first because the setup steps write to
        /// the controls it creates.
        /// </summary>
        public ConfirmationPeriodic(TestingDisabled testingDisabled, ConfirmationAfterIPChange confirmationAfterIPChange)
        {
            this.InitializeComponent();
            this.testingDisabled = testingDisabled;
            this.confirmationAfterIPChange = confirmationAfterIPChange;
            // Subscribing here lets a sibling that hides bring this panel back without any engine
            // event.
            this.testingDisabled.VisibleChanged += new EventHandler(this.Panel_VisibleChanged);
            this.confirmationAfterIPChange.VisibleChanged += new EventHandler(this.Panel_VisibleChanged);
            this.SetupText();
            this.SetupEvents();
            this.SetupUI();
        }

        /// <summary>
        /// Shared by both siblings; when raised off the control's thread it re-invokes itself
        /// through Invoke, which blocks the raising thread until SetupUI has run on the control's
        /// thread.
        /// </summary>
        private void Panel_VisibleChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(this.Panel_VisibleChanged), sender, e);
                return;
            }
            this.SetupUI();
        }

        private void SetupText()
        {
            this.lblConfirmationPeriodic.Text = ConfirmationPeriodicRes.Title;
            this.lblMessage.Text = ConfirmationPeriodicRes.Message;
            this.lblRemindMeAgainIn.Text = ConfirmationPeriodicRes.RemindMeAgainIn;
            this.cmdConfirm.Text = ConfirmationPeriodicRes.Confirm;
            this.cmdUpdateProfile.Text = ConfirmationPeriodicRes.UpdateProfile;

            // The item order fixes the indexes that the RemindMeAgainIn switch maps to spans: 0, 1
            // and 2.
            this.cboRemindMeAgainIn.Items.Add(ConfirmationPeriodicRes.OneMonth);
            this.cboRemindMeAgainIn.Items.Add(ConfirmationPeriodicRes.TwoMonths);
            this.cboRemindMeAgainIn.Items.Add(ConfirmationPeriodicRes.SixMonths);
            // Preselecting index 0 means the 30-day span is used if the user never opens the list.
            this.cboRemindMeAgainIn.SelectedIndex = 0;
        }

        private void SetupUI()
        {
            // The two other panels take precedence; the request stays stored and the panel comes
            // back once they are hidden.
            if (this.testingDisabled.Visible || this.confirmationAfterIPChange.Visible)
            {
                this.Visible = false;
                return;
            }

            // The profile text is refreshed on each pass, so the panel shows the engine's current
            // description whenever it appears.
            if (TestingEngine.Instance.IsPeriodicConnectionProfileConfirmationRequired)
            {
                this.lblProfile.Text = TestingEngine.Instance.CurrentProfileConnectionDescription;
                this.Visible = true;
            }
            else
            {
                this.Visible = false;
            }
        }

        private void SetupEvents()
        {
            // Each handler subscribed here checks InvokeRequired before touching controls.
            TestingEngine.Instance.PeriodicConnectionProfileConfirmationRequired += new EventHandler(this.PeriodicConnectionProfileConfirmationRequired);
            TestingEngine.Instance.ConfirmPeriodicConnectionProfileCompleted += new EventHandler<ConfirmPeriodicConnectionProfileCompletedEventArgs>(this.ConfirmPeriodicConnectionProfileCompleted);
        }

        private void PeriodicConnectionProfileConfirmationRequired(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(this.PeriodicConnectionProfileConfirmationRequired), sender, e);
                return;
            }
            this.SetupUI();
        }

        /// <summary>
        /// Months are counted as in the survey: 30 days, then 31 days beyond the first.
        /// </summary>
        private TimeSpan RemindMeAgainIn
        {
            get
            {
                // Index 0 gives 30 days, 1 gives 62 and 2 gives 186. SetupText preselects 0, and
                // the DropDownList style lets the user pick only one of the three items, so the
                // default branch is reached only if the selection is changed in code.
                switch (this.cboRemindMeAgainIn.SelectedIndex)
                {
                    case 0:
                        return new TimeSpan(30, 0, 0, 0);
                    case 1:
                        return new TimeSpan(62, 0, 0, 0);
                    case 2:
                        return new TimeSpan(186, 0, 0, 0);
                    default:
                        throw new InvalidOperationException("The remind period is not known.");
                }
            }
        }

        private void cmdConfirm_Click(object sender, EventArgs e)
        {
            // StatusReport is raised before the engine call so that listeners can show progress
            // while it runs; StatusReportEnded follows in the completion handler.
            this.OnStatusReport(new StatusReportEventArgs(ConfirmationPeriodicRes.ConfirmingConnection, true));
            // Re-enabled by the completion event, so only one confirmation is in flight.
            this.cmdConfirm.Enabled = false;
            TestingEngine.Instance.ConfirmPeriodicConnectionProfile(this.RemindMeAgainIn);
        }

        private void ConfirmPeriodicConnectionProfileCompleted(object sender, ConfirmPeriodicConnectionProfileCompletedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<ConfirmPeriodicConnectionProfileCompletedEventArgs>(this.ConfirmPeriodicConnectionProfileCompleted), sender, e);
                return;
            }
            // The button comes back and the status report ends before SetupUI, which hides the
            // panel if the engine no longer requires confirmation.
            this.cmdConfirm.Enabled = true;
            this.OnStatusReportEnded(EventArgs.Empty);

            this.SetupUI();

            // The error box comes after SetupUI, so the panel already reflects the engine state
            // while the modal box waits.
            if (!e.CompletedSuccessfully)
            {
                MessageBox.Show(UI.UserInterfaceRes.CommsError, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void cmdUpdateProfile_Click(object sender, EventArgs e)
        {
            // Only hands off to the engine; the panel stays as it is until the engine or a sibling
            // raises one of the watched events.
            TestingEngine.Instance.GoToProfilePage();
        }

        protected void OnStatusReport(StatusReportEventArgs e)
        {
            // Copying the delegate first stops a handler that is removed between the null check
            // and the call from causing a null reference.
            var handler = this.StatusReport;
            if (handler != null)
                handler(this, e);
        }

        protected void OnStatusReportEnded(EventArgs e)
        {
            var handler = this.StatusReportEnded;
            if (handler != null)
                handler(this, e);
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
        /// Lays out the title, message, profile text and reminder choice from top to bottom, with
        /// both buttons anchored bottom-right and wired to their click handlers; the height comes
        /// from ControlHeight.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblConfirmationPeriodic = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblProfile = new System.Windows.Forms.Label();
            this.lblRemindMeAgainIn = new System.Windows.Forms.Label();
            this.cboRemindMeAgainIn = new System.Windows.Forms.ComboBox();
            this.cmdConfirm = new System.Windows.Forms.Button();
            this.cmdUpdateProfile = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // lblConfirmationPeriodic
            this.lblConfirmationPeriodic.AutoSize = true;
            this.lblConfirmationPeriodic.BackColor = System.Drawing.Color.Transparent;
            this.lblConfirmationPeriodic.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblConfirmationPeriodic.Location = new System.Drawing.Point(5, 5);
            this.lblConfirmationPeriodic.Name = "lblConfirmationPeriodic";
            this.lblConfirmationPeriodic.TabIndex = 0;
            // lblMessage
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblMessage.Location = new System.Drawing.Point(8, 28);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(526, 82);
            this.lblMessage.TabIndex = 1;
            // lblProfile
            this.lblProfile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProfile.BackColor = System.Drawing.Color.Transparent;
            this.lblProfile.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblProfile.Location = new System.Drawing.Point(8, 112);
            this.lblProfile.Name = "lblProfile";
            this.lblProfile.Size = new System.Drawing.Size(526, 36);
            this.lblProfile.TabIndex = 2;
            // lblRemindMeAgainIn
            this.lblRemindMeAgainIn.AutoSize = true;
            this.lblRemindMeAgainIn.BackColor = System.Drawing.Color.Transparent;
            this.lblRemindMeAgainIn.Location = new System.Drawing.Point(8, 154);
            this.lblRemindMeAgainIn.Name = "lblRemindMeAgainIn";
            this.lblRemindMeAgainIn.TabIndex = 3;
            // cboRemindMeAgainIn
            this.cboRemindMeAgainIn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRemindMeAgainIn.Location = new System.Drawing.Point(11, 178);
            this.cboRemindMeAgainIn.Name = "cboRemindMeAgainIn";
            this.cboRemindMeAgainIn.Size = new System.Drawing.Size(144, 21);
            this.cboRemindMeAgainIn.TabIndex = 4;
            // cmdConfirm
            this.cmdConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdConfirm.BackgroundImage = Properties.Resources.YellowButton;
            this.cmdConfirm.BackgroundImageLayout = ImageLayout.Stretch;
            this.cmdConfirm.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdConfirm.FlatAppearance.BorderSize = 0;
            this.cmdConfirm.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdConfirm.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdConfirm.ForeColor = System.Drawing.Color.Black;
            this.cmdConfirm.Location = new System.Drawing.Point(240, 174);
            this.cmdConfirm.Name = "cmdConfirm";
            this.cmdConfirm.Size = new System.Drawing.Size(144, 28);
            this.cmdConfirm.TabIndex = 5;
            this.cmdConfirm.UseVisualStyleBackColor = true;
            this.cmdConfirm.Click += new System.EventHandler(this.cmdConfirm_Click);
            // cmdUpdateProfile
            this.cmdUpdateProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdUpdateProfile.BackgroundImage = Properties.Resources.YellowButton;
            this.cmdUpdateProfile.BackgroundImageLayout = ImageLayout.Stretch;
            this.cmdUpdateProfile.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdUpdateProfile.FlatAppearance.BorderSize = 0;
            this.cmdUpdateProfile.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdUpdateProfile.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdUpdateProfile.ForeColor = System.Drawing.Color.Black;
            this.cmdUpdateProfile.Location = new System.Drawing.Point(390, 174);
            this.cmdUpdateProfile.Name = "cmdUpdateProfile";
            this.cmdUpdateProfile.Size = new System.Drawing.Size(144, 28);
            this.cmdUpdateProfile.TabIndex = 6;
            this.cmdUpdateProfile.UseVisualStyleBackColor = true;
            this.cmdUpdateProfile.Click += new System.EventHandler(this.cmdUpdateProfile_Click);
            // ConfirmationPeriodic
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.YellowFeather;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.cmdUpdateProfile);
            this.Controls.Add(this.cmdConfirm);
            this.Controls.Add(this.cboRemindMeAgainIn);
            this.Controls.Add(this.lblRemindMeAgainIn);
            this.Controls.Add(this.lblProfile);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblConfirmationPeriodic);
            this.Name = "ConfirmationPeriodic";
            this.Size = new System.Drawing.Size(538, ConfirmationPeriodic.ControlHeight);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
