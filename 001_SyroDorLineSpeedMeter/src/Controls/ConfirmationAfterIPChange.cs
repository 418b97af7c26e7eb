/*
 * Shows a panel that asks the user how to handle a connection change reported by TestingEngine:
 * make a new profile, keep the existing one, or disable testing for it. The engine's request event
 * sets connectionConfirmationRequired and stores the request in lastRequest. SetupUI then decides
 * visibility and message text from that state and the testingDisabled panel. Each button calls
 * into the engine and clears the flag. Disabling is asynchronous: it is bracketed by StatusReport
 * and StatusReportEnded and finishes in DisableTestingForThisProfileCompleted. Engine and
 * VisibleChanged handlers re-invoke themselves on the UI thread before touching controls.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Resources;

namespace SyroDor.LineSpeedMeter.Controls
{
    public class ConfirmationAfterIPChange : UserControl
    {
        /// <summary>
        /// Panel shared with the host; while it is visible this control stays hidden, and a
        /// successful disable makes it visible.
        /// </summary>
        private TestingDisabled testingDisabled;
        /// <summary>
        /// Set from the engine's request and cleared by each button choice or by a successful
        /// disable; SetupUI shows the control only while it is true.
        /// </summary>
        private bool connectionConfirmationRequired;
        /// <summary>
        /// SetupSize reapplies this on resize, so the height stays 345 while the width can change.
        /// </summary>
        const int ControlHeight = 345;
        /// <summary>
        /// The engine's last request, shown again when the testing-disabled panel is hidden.
        /// </summary>
        private ConnectionProfileConfirmationRequiredEventArgs lastRequest = new ConnectionProfileConfirmationRequiredEventArgs(false, string.Empty, string.Empty, true);

        private IContainer components = null;
        private Label lblMessage;
        private Label lblConfirmationAfterIPChange;
        private Button cmdNewProfile;
        private Button cmdUseExisting;
        private Button cmdDisable;
        private Button cmdHelp;
        private Label lblNewProfile;
        private Label lblUseExisting;
        private Label lblDisable;

        /// <summary>
        /// True while an engine request for user intervention has not yet been answered by a
        /// button.
        /// </summary>
        public bool IsUserInterventionRequired
        {
            get { return connectionConfirmationRequired; }
        }

        /// <summary>
        /// StatusReport is raised when a disable starts; StatusReportEnded is raised when its
        /// completion arrives, whether it succeeded or failed.
        /// </summary>
        public event StatusReportEventHandler StatusReport;
        public event EventHandler StatusReportEnded;                
        
        /// <summary>
        /// InitializeComponent must run before SetupText, which writes into the created controls;
        /// SetupUI(true, ...) keeps the control hidden at start-up whatever the flag holds.
        /// </summary>
        public ConfirmationAfterIPChange(TestingDisabled testingDisabled)
        {
            this.InitializeComponent();
            this.testingDisabled = testingDisabled;
            this.testingDisabled.VisibleChanged += new EventHandler(testingDisabled_VisibleChanged);
            this.SetupText();
            this.SetupSize();
            this.SetupEvents();
            this.SetupUI(true,string.Empty,string.Empty,true);
        }

        /// <summary>
        /// Re-evaluates with the stored request, so a pending confirmation reappears with its
        /// original texts once the testingDisabled panel is hidden again.
        /// </summary>
        private void testingDisabled_VisibleChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(this.testingDisabled_VisibleChanged), sender, e);
                return;
            }
            this.SetupUI(false, this.lastRequest.CurrentProfileDescription, this.lastRequest.NewProfileDescription, this.lastRequest.ShowUseExistingButtons);
        }

        private void SetupText()
        {
            this.lblConfirmationAfterIPChange.Text = ConfirmationAfterIPChangeRes.Title;
            this.cmdHelp.Text = ConfirmationAfterIPChangeRes.Help;
            this.cmdNewProfile.Text = ConfirmationAfterIPChangeRes.NewProfile;
            this.cmdUseExisting.Text = ConfirmationAfterIPChangeRes.UseExisting;
            this.cmdDisable.Text = ConfirmationAfterIPChangeRes.Disable;
            this.lblDisable.Text = ConfirmationAfterIPChangeRes.DisableDescription;
            this.lblNewProfile.Text = ConfirmationAfterIPChangeRes.NewProfileDescription;
            this.lblUseExisting.Text = ConfirmationAfterIPChangeRes.UseExistingDescription;
        }

        /// <summary>
        /// Checks in order: start-up hides, then a visible testingDisabled panel hides, then the
        /// flag decides. For example, with newProfile "" the MessageNoSuggestion format receives
        /// only currentProfile, while a non-empty newProfile selects MessageWithSuggestion with
        /// both names.
        /// </summary>
        private void SetupUI(bool runningOnStartUp, string currentProfile, string newProfile, bool showUseExistingButtons)
        {           
            if (runningOnStartUp)
            {
                this.Visible = false;
                return;
            }
            
            if (this.testingDisabled.Visible)
            {
                // User has disabled testing so dont show confirmation on ip changed.
                this.Visible = false;
                return;
            }
            
            if (this.connectionConfirmationRequired)
            {
                if (string.IsNullOrEmpty(newProfile))
                {
                    lblMessage.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, ConfirmationAfterIPChangeRes.MessageNoSuggestion, currentProfile);
                }
                else
                {
                    lblMessage.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, ConfirmationAfterIPChangeRes.MessageWithSuggestion, currentProfile, newProfile);
                }
                // The use-existing button and its description are shown or hidden together, as the
                // request asks.
                this.cmdUseExisting.Visible = showUseExistingButtons;
                this.lblUseExisting.Visible = showUseExistingButtons;
                this.Visible = true;
            }
            else
            {
                this.Visible = false;
            }
        }

        private void SetupEvents()
        {
            // Subscribes to the engine singleton; both handlers may be called off the UI thread
            // and marshal themselves.
            TestingEngine.Instance.ConnectionProfileConfirmationAfterIPChangeRequired += new EventHandler<ConnectionProfileConfirmationRequiredEventArgs>(this.ConnectionProfileConfirmationAfterIPChangeRequired);
            TestingEngine.Instance.DisableTestingForThisProfileCompleted += new EventHandler<DisableTestingForThisProfileCompletedEventArgs>(DisableTestingForThisProfileCompleted);

        }

        private void ConnectionProfileConfirmationAfterIPChangeRequired(object sender, ConnectionProfileConfirmationRequiredEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<ConnectionProfileConfirmationRequiredEventArgs>(this.ConnectionProfileConfirmationAfterIPChangeRequired), sender, e);
                return;
            }

            // The flag simply mirrors e.UserInterventionRequired; a request with false hides the
            // panel.
            if (e.UserInterventionRequired)
            {
                this.connectionConfirmationRequired = true;
            }
            else
            {
                this.connectionConfirmationRequired = false;
            }

            // Stored before SetupUI so a later VisibleChanged can redisplay the same profile
            // names.
            this.lastRequest = e;
            this.SetupUI(false, e.CurrentProfileDescription, e.NewProfileDescription,e.ShowUseExistingButtons);
        }

        private void SetupSize()
        {
            this.Height = ConfirmationAfterIPChange.ControlHeight;
        }

        /// <summary>
        /// Resets the height after any resize, keeping it at ControlHeight.
        /// </summary>
        private void ConfirmationAfterIPChange_Resize(object sender, EventArgs e)
        {
            this.SetupSize();
        }

        /// <summary>
        /// The engine is told first and then the flag is cleared; because the flag is false,
        /// SetupUI hides the control and the empty strings are never displayed.
        /// </summary>
        private void cmdNewProfile_Click(object sender, EventArgs e)
        {
            TestingEngine.Instance.CreateNewConnectionProfile();
            this.connectionConfirmationRequired = false;
            SetupUI(false, string.Empty, string.Empty,true);
        }

        private void cmdUseExisting_Click(object sender, EventArgs e)
        {
            TestingEngine.Instance.UseExistingConnectionProfile();
            this.connectionConfirmationRequired = false;
            SetupUI(false, string.Empty, string.Empty,true);
        }


        /// <summary>
        /// The button stays disabled until the completion handler runs, which blocks a second
        /// disable request while one is pending.
        /// </summary>
        private void cmdDisable_Click(object sender, EventArgs e)
        {
            this.OnStatusReport(new StatusReportEventArgs(ConfirmationAfterIPChangeRes.StatusDisable, true));
            this.cmdDisable.Enabled = false;
            TestingEngine.Instance.DisableTestingForThisProfile();
        }

        /// <summary>
        /// Re-enables the button and ends the status in both outcomes. On success, setting
        /// testingDisabled.Visible can raise VisibleChanged, which also hides this control. On
        /// failure the flag is kept, so the question stays on screen after the error box.
        /// </summary>
        private void DisableTestingForThisProfileCompleted(object sender, DisableTestingForThisProfileCompletedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<DisableTestingForThisProfileCompletedEventArgs>(this.DisableTestingForThisProfileCompleted), sender, e);
                return;
            }
            this.cmdDisable.Enabled = true;
            this.OnStatusReportEnded(EventArgs.Empty);            
           
            if (e.CompletedSuccessfully)
            {
                this.connectionConfirmationRequired = false;
                this.testingDisabled.Visible = true;
                SetupUI(false, string.Empty, string.Empty,true);
            }
            else
            {
                MessageBox.Show(UI.UserInterfaceRes.CommsError, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void cmdHelp_Click(object sender, EventArgs e)
        {
            TestingEngine.Instance.ConfirmationAfterIPChangeHelp();
        }

        /// <summary>
        /// Raises the <see cref="StatusReport"/> event.
        /// </summary>
        /// <param name="e">An <see cref="StatusReportEventArgs"/> containing the event data.</param>
        protected void OnStatusReport(StatusReportEventArgs e)
        {
            // Copying to a local means a handler removed between the null check and the call
            // cannot cause a null invocation.
            var handler = this.StatusReport;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises the <see cref="StatusReportEnded"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> containing the event data.</param>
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
        /// The bracketed texts are placeholders that SetupText overwrites. Buttons sit at x=11,
        /// with their descriptions at x=164, in rows at y=204 (use existing), 238 (new), 272
        /// (disable) and 306 (help).
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfirmationAfterIPChange));
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblConfirmationAfterIPChange = new System.Windows.Forms.Label();
            this.cmdNewProfile = new System.Windows.Forms.Button();
            this.cmdUseExisting = new System.Windows.Forms.Button();
            this.cmdDisable = new System.Windows.Forms.Button();
            this.cmdHelp = new System.Windows.Forms.Button();
            this.lblNewProfile = new System.Windows.Forms.Label();
            this.lblUseExisting = new System.Windows.Forms.Label();
            this.lblDisable = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // lblMessage
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblMessage.Location = new System.Drawing.Point(8, 28);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(526, 173);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = resources.GetString("lblMessage.Text");
            // lblConfirmationAfterIPChange
            this.lblConfirmationAfterIPChange.AutoSize = true;
            this.lblConfirmationAfterIPChange.BackColor = System.Drawing.Color.Transparent;
            this.lblConfirmationAfterIPChange.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblConfirmationAfterIPChange.Location = new System.Drawing.Point(5, 5);
            this.lblConfirmationAfterIPChange.Name = "lblConfirmationAfterIPChange";
            this.lblConfirmationAfterIPChange.Size = new System.Drawing.Size(160, 16);
            this.lblConfirmationAfterIPChange.TabIndex = 0;
            this.lblConfirmationAfterIPChange.Text = "[[[Profile Confirmation]]]";
            // cmdNewProfile
            this.cmdNewProfile.BackgroundImage = Properties.Resources.YellowButton;
            this.cmdNewProfile.BackgroundImageLayout = ImageLayout.Stretch;
            this.cmdNewProfile.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdNewProfile.FlatAppearance.BorderSize = 0;
            this.cmdNewProfile.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdNewProfile.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdNewProfile.ForeColor = System.Drawing.Color.Black;
            this.cmdNewProfile.Location = new System.Drawing.Point(11, 238);
            this.cmdNewProfile.Name = "cmdNewProfile";
            this.cmdNewProfile.Size = new System.Drawing.Size(144, 28);
            this.cmdNewProfile.TabIndex = 2;
            this.cmdNewProfile.Text = "[[[New profile...]]]";
            this.cmdNewProfile.UseVisualStyleBackColor = true;
            this.cmdNewProfile.Click += new System.EventHandler(this.cmdNewProfile_Click);
            // cmdUseExisting
            this.cmdUseExisting.BackgroundImage = Properties.Resources.YellowButton;
            this.cmdUseExisting.BackgroundImageLayout = ImageLayout.Stretch;
            this.cmdUseExisting.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdUseExisting.FlatAppearance.BorderSize = 0;
            this.cmdUseExisting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdUseExisting.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdUseExisting.ForeColor = System.Drawing.Color.Black;
            this.cmdUseExisting.Location = new System.Drawing.Point(11, 204);
            this.cmdUseExisting.Name = "cmdUseExisting";
            this.cmdUseExisting.Size = new System.Drawing.Size(144, 28);
            this.cmdUseExisting.TabIndex = 4;
            this.cmdUseExisting.Text = "[[[Use existing...]]]";
            this.cmdUseExisting.UseVisualStyleBackColor = true;
            this.cmdUseExisting.Click += new System.EventHandler(this.cmdUseExisting_Click);
            // cmdDisable
            this.cmdDisable.BackgroundImage = Properties.Resources.YellowButton;
            this.cmdDisable.BackgroundImageLayout = ImageLayout.Stretch;
            this.cmdDisable.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdDisable.FlatAppearance.BorderSize = 0;
            this.cmdDisable.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdDisable.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdDisable.ForeColor = System.Drawing.Color.Black;
            this.cmdDisable.Location = new System.Drawing.Point(11, 272);
            this.cmdDisable.Name = "cmdDisable";
            this.cmdDisable.Size = new System.Drawing.Size(144, 28);
            this.cmdDisable.TabIndex = 6;
            this.cmdDisable.Text = "[[[Disable]]]";
            this.cmdDisable.UseVisualStyleBackColor = true;
            this.cmdDisable.Click += new System.EventHandler(this.cmdDisable_Click);
            // cmdHelp
            this.cmdHelp.BackgroundImage = Properties.Resources.YellowButton;
            this.cmdHelp.BackgroundImageLayout = ImageLayout.Stretch;
            this.cmdHelp.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdHelp.FlatAppearance.BorderSize = 0;
            this.cmdHelp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdHelp.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdHelp.ForeColor = System.Drawing.Color.Black;
            this.cmdHelp.Location = new System.Drawing.Point(11, 306);
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(144, 28);
            this.cmdHelp.TabIndex = 8;
            this.cmdHelp.Text = "[[[Help...]]]";
            this.cmdHelp.UseVisualStyleBackColor = true;
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // lblNewProfile
            this.lblNewProfile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNewProfile.BackColor = System.Drawing.Color.Transparent;
            this.lblNewProfile.Location = new System.Drawing.Point(164, 238);
            this.lblNewProfile.Name = "lblNewProfile";
            this.lblNewProfile.Size = new System.Drawing.Size(370, 28);
            this.lblNewProfile.TabIndex = 3;
            this.lblNewProfile.Text = "[[[Create a profile for this new type of internet connection.]]]";
            // lblUseExisting
            this.lblUseExisting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUseExisting.BackColor = System.Drawing.Color.Transparent;
            this.lblUseExisting.Location = new System.Drawing.Point(164, 204);
            this.lblUseExisting.Name = "lblUseExisting";
            this.lblUseExisting.Size = new System.Drawing.Size(370, 28);
            this.lblUseExisting.TabIndex = 5;
            this.lblUseExisting.Text = "[[[My type of internet connection has not actually changed. I want to use the existing profile.]]]";
            // lblDisable
            this.lblDisable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDisable.BackColor = System.Drawing.Color.Transparent;
            this.lblDisable.Location = new System.Drawing.Point(164, 272);
            this.lblDisable.Name = "lblDisable";
            this.lblDisable.Size = new System.Drawing.Size(370, 28);
            this.lblDisable.TabIndex = 7;
            this.lblDisable.Text = "[[[Do not measure the speed of this new type of internet connection.  Disable testing while on this type of internet connection.]]]";
            // ConfirmationAfterIPChange
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.YellowFeather;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lblDisable);
            this.Controls.Add(this.lblUseExisting);
            this.Controls.Add(this.lblNewProfile);
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.cmdDisable);
            this.Controls.Add(this.cmdUseExisting);
            this.Controls.Add(this.cmdNewProfile);
            this.Controls.Add(this.lblConfirmationAfterIPChange);
            this.Controls.Add(this.lblMessage);
            this.MinimumSize = new System.Drawing.Size(495, 260);
            this.Name = "ConfirmationAfterIPChange";
            this.Size = new System.Drawing.Size(538, ConfirmationAfterIPChange.ControlHeight);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
