/*
 * Backs the options window, where the user views and edits the meter's proxy, browser and logging
 * settings, sends feedback, reads messages, starts a detailed analysis and turns auto-start on or
 * off. Controls are filled from TestingEngine.Instance when the form is built and again on Cancel.
 * Proxy values are written back only on OK, while the browser choice and the log-visibility
 * setting are saved as soon as they change. Engine and trace events may arrive on other threads,
 * so every such handler first re-invokes itself on the UI thread. Closing only hides the form
 * unless UserInterface.applicationClosing has been set by a session-end or shutdown message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Security.Permissions;
using System.Windows.Forms;
using SyroDor.LineSpeedMeter.OptionsUI;

namespace SyroDor.LineSpeedMeter
{
    public partial class OptionUI : Form
    {
        /// <summary>
        /// Cap for the on-screen log. LogAvailable removes an entry only when the count is already
        /// above this, so the list holds at most 2001 entries.
        /// </summary>
        private const int MaxLogItems = 2000;
        /// <summary>
        /// Receives all Trace output once it is added to Trace.Listeners in the constructor, and
        /// raises Log for each entry.
        /// </summary>
        private LogTraceListener logTraceListener = new LogTraceListener();
        /// <summary>
        /// Kept for the exit paths: cmdExit_Click and PreFilterMessage both call ExitProgram on it.
        /// </summary>
        private UserInterface userInterface;

        public OptionUI(UserInterface userInterface)
        {
            // The designer controls must exist before SetupText and SetupUI overwrite their
            // placeholder text and values.
            this.InitializeComponent();

            this.SetupText();
            this.SetupUI();
            this.SetupEvents();

            // Assigned after SetupUI. The handlers fired while SetupUI sets controls do not read
            // this field.
            this.userInterface = userInterface;
            // This is a process-wide Trace setting, so it changes how every listener is locked,
            // not just this one.
            Trace.UseGlobalLock = false;
            // The listener is added and LogAvailable is attached only after SetupUI, so trace
            // output written while the form is being filled never reaches the on-screen log.
            Trace.Listeners.Add(this.logTraceListener);
            this.logTraceListener.Log += this.LogAvailable;

            TestingEngine.Instance.TestProgress += this.TestProgress;
            TestingEngine.Instance.TestFinished += this.TestFinished;
            TestingEngine.Instance.TestSucceeded += this.TestSucceeded;
        }

        private void Options_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unless the whole application is shutting down, the close is cancelled and the form
            // is hidden instead. The instance and its event subscriptions stay alive, so the same
            // form can be shown again later.
            if (!UserInterface.applicationClosing)
            {
                e.Cancel = true;
                this.Visible = false;
            }
        }

        /// <summary>
        /// Copies the engine's stored settings into the controls. Cancel calls it again to discard
        /// unsaved edits. Setting Checked and Text here fires the control handlers, so the proxy
        /// and browser controls end up enabled or disabled to match.
        /// </summary>
        private void SetupUI()
        {
            this.txtLineSpeedMeterUserId.Text = TestingEngine.Instance.LineSpeedMeterUserId;

            if (!string.IsNullOrEmpty(TestingEngine.Instance.ProxyServer))
            {
                // Checked is set before Text. Otherwise the TextChanged handler would tick the box
                // itself, and setting it here would do nothing new.
                this.chkProxyServer.Checked = true;
                this.txtProxyServer.Text = TestingEngine.Instance.ProxyServer;
                // A proxy server with no stored port keeps whatever the port box already shows,
                // which is the designer default of 8080 on first load.
                if (TestingEngine.Instance.ProxyPort != null)
                {
                    this.txtProxyPort.Value = (Decimal)TestingEngine.Instance.ProxyPort;
                }

                this.txtProxyPort.Enabled = true;
            }
            else
            {
                // Unticking fires chkProxyServer_CheckStateChanged, which disables the port box
                // and empties the server text. The following two lines repeat that for the case
                // where the box was already clear.
                this.chkProxyServer.Checked = false;
                this.txtProxyServer.Text = string.Empty;
                this.txtProxyPort.Enabled = false;
            }

            string showToLog = TestingEngine.Instance.GetCustomSetting("ShowLog");
            // The setting is stored as Boolean.ToString() output by chkLogToScreen_CheckedChanged,
            // so only "True" turns logging on. A missing or any other value leaves the box as it
            // is.
            if (showToLog == System.Boolean.TrueString)
            {
                this.chkLogToScreen.Checked = true;
                this.ShowHideLog();
            }

            string path = string.Empty;

            // The engine fills path only when a browser was chosen explicitly; otherwise path is
            // left empty.
            if (TestingEngine.Instance.OperatingSystemChoosesBrowser(ref path))
            {
                this.optOperatingSystem.Checked = true;

            }
            else
            {
                this.optExplicitlySetBrowser.Checked = true;
                this.txtBrowser.Text = path;
            }

            this.BindToMessages();

            this.SetupDetailedAnalysisPage();

            // When the engine cannot write its disk store, both groups are disabled and the
            // warning is shown in their place. The warning text is always formatted with the store
            // location, even when the warning is hidden.
            this.grpBrowser.Enabled = TestingEngine.Instance.CanWriteToDiskStore();
            this.grpProxyServer.Enabled = TestingEngine.Instance.CanWriteToDiskStore();

            this.lblSecurityWarning.Visible = !TestingEngine.Instance.CanWriteToDiskStore();
            this.lblSecurityWarning.Text = string.Format(OptionsRes.SecurityWarning, TestingEngine.Instance.DiskStoreLocation());
        }

        /// <summary>
        /// Rebuilds the list from scratch, with one row per message: the short received date, then
        /// the text. It sorts the engine's collection in place first, so rows follow that
        /// collection's sort order. Called on load, when a new message arrives and after clearing.
        /// </summary>
        private void BindToMessages()
        {
            MessageCollection messages = TestingEngine.Instance.Messages;
            messages.Sort();
            this.lvwMessages.Items.Clear();
            foreach (Message message in messages)
            {
                ListViewItem item = new ListViewItem();
                item.Text = message.ReceivedDate.ToShortDateString();
                item.SubItems.Add(message.Text);

                this.lvwMessages.Items.Add(item);
            }
        }

        private void SetupText()
        {
            this.Text = OptionsRes.OptionsTitle;
            this.tabAbout.Text = OptionsRes.AboutTab;
            this.tabContactUs.Text = OptionsRes.ContactUsTab;
            this.tabSettings.Text = OptionsRes.SettingsTab;
            this.tabUserId.Text = OptionsRes.UserIdTab;
            this.tabStartUp.Text = OptionsRes.StartupTab;
            this.tabLog.Text = OptionsRes.LogTab;
            this.tabAnalysis.Text = OptionsRes.AnalysisTab;

            this.lblUser.Text = OptionsRes.UserMessage;
            this.chkProxyServer.Text = OptionsRes.ConnectToAProxy;
            this.lblProxyServer.Text = OptionsRes.ProxyServer;
            this.lblPort.Text = OptionsRes.Port;

            this.grpProxyServer.Text = OptionsRes.ProxyServerGroup;
            this.grpBrowser.Text = OptionsRes.WebBrowserGroup;
            this.optExplicitlySetBrowser.Text = OptionsRes.UserChooses;
            this.optOperatingSystem.Text = OptionsRes.OSChooses;

            this.lblContact.Text = OptionsRes.ContactUsMessage;
            this.lblEmail.Text = OptionsRes.EmailAddress;
            this.lblName.Text = OptionsRes.YourName;
            this.lblMessage.Text = OptionsRes.Message;
            this.lblPrivacyPolicy1.Text = OptionsRes.PrivacyPolicy;
            this.cmdSend.Text = OptionsRes.Send;
            this.lblOptional1.Text = OptionsRes.Optional;
            this.lblOptional2.Text = OptionsRes.Optional;

            this.lblLineSpeedMeter.Text = UI.UserInterfaceRes.ApplicationName;
            this.lblVersion.Text = Version.GetCurrentVersion().ToString();
            this.lblPrivacyPolicy2.Text = OptionsRes.PrivacyPolicy;
            this.lblWhoWeAre.Text = OptionsRes.WhoWeAre;
            this.lblCopyright.Text = string.Format(CultureInfo.CurrentCulture, OptionsRes.Copyright, DateTime.Now.Year);
            this.lblDonate.Text = OptionsRes.Donate;

            this.tabMessages.Text = OptionsRes.MessageTab;
            this.lblMessageHistory.Text = OptionsRes.MessageHistory;
            this.colDateReceived.Text = OptionsRes.MessageDateCol;
            this.colMessage.Text = OptionsRes.MessageCol;
            this.cmdClearMessages.Text = OptionsRes.ClearMessages;

            this.lblPhaseComplete.Text = OptionsRes.PhaseComplete;
            this.chkLogToScreen.Text = OptionsRes.EnableLoggingToScreen;
            this.cmdCopyToClipboard.Text = OptionsRes.CopyToClipboard;
            this.cmdClearLog.Text = OptionsRes.ClearLog;

            this.lblDetailedAnalysis.Text = OptionsRes.DetailedAnalysis;
            this.lblInsufficientData.Text = OptionsRes.InsufficientData;
            this.lblUploadProgress.Text = OptionsRes.UploadProgress;
            this.cmdGoToDetailedAnalysis.Text = OptionsRes.GoToDetailedAnalysis;

            this.SetupTextForStartupTab();

            this.cmdOK.Text = OptionsRes.OK;
            this.cmdCancel.Text = OptionsRes.Cancel;
        }

        /// <summary>
        /// Also called after auto-start is toggled. The label and button text flip to match whether
        /// auto-start is now installed.
        /// </summary>
        private void SetupTextForStartupTab()
        {
            this.grpStartUp.Text = OptionsRes.StartupGroupBox;
            this.grpExit.Text = OptionsRes.ExitGroupBox;
            this.lblShutdownMessage.Text = OptionsRes.ShutdownMessage;
            this.cmdExit.Text = OptionsRes.Exit;

            if (UserInterface.IsAutoStartInstalled)
            {
                this.lblStartupMessage.Text = OptionsRes.AutoStartupDisableMessage;
                this.cmdConfigureAutoStartup.Text = OptionsRes.AutoStartupDisable;
            }
            else
            {
                this.lblStartupMessage.Text = OptionsRes.AutoStartupEnableMessage;
                this.cmdConfigureAutoStartup.Text = OptionsRes.AutoStartupEnable;
            }
        }

        private void SetupDetailedAnalysisPage()
        {
            // The analysis button is offered only once at least one history entry exists. With an
            // empty history the insufficient-data label is shown instead. The progress bar and
            // upload label start hidden in both cases.
            if (DetailedAnalysis.GetAllHistory().Length > 0)
            {
                this.lblInsufficientData.Visible = false;
                this.cmdGoToDetailedAnalysis.Visible = true;
            }
            else
            {
                this.lblInsufficientData.Visible = true;
                this.cmdGoToDetailedAnalysis.Visible = false;
            }

            this.pgrDetailedAnalysis.Visible = false;
            this.lblUploadProgress.Visible = false;
        }

        /// <summary>
        /// Engine events subscribed here can fire on other threads. Their handlers below marshal
        /// back to the UI thread before touching controls.
        /// </summary>
        private void SetupEvents()
        {
            TestingEngine.Instance.SendMessageCompleted += this.SendMessageCompleted;
            TestingEngine.Instance.MessageAvailable += this.MessageAvailable;
        }

        private void MessageAvailable(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Invoke runs the same handler again on the UI thread and blocks the raising
                // thread until it finishes. The return stops the off-thread call from touching
                // controls.
                this.Invoke(new EventHandler(this.MessageAvailable), sender, e);
                return;
            }

            this.BindToMessages();
        }

        private void SendMessageCompleted(object sender, SendMessageCompletedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<SendMessageCompletedEventArgs>(this.SendMessageCompleted), sender, e);
                return;
            }

            // Re-enables the button that cmdSend_Click disabled, whatever the outcome. The fields
            // are cleared only on success, so after a failure the user can send again without
            // retyping.
            this.cmdSend.Enabled = true;
            if (e.CompletedSuccessfully)
            {
                this.txtContactName.Text = "";
                this.txtEmailAddress.Text = "";
                this.txtMessage.Text = "";

                MessageBox.Show(OptionsRes.MessageSentSuccessfully, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            else
            {
                MessageBox.Show(OptionsRes.MessageSentFailed, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void lblPrivacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TestingEngine.Instance.GoToPrivacyPage();
        }

        private void lblWhoWeAre_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TestingEngine.Instance.GoToWhoWeArePage();
        }

        private void cmdSend_Click(object sender, EventArgs e)
        {
            // A message that is empty or only whitespace is rejected. Name and email are optional
            // and are passed untrimmed.
            if (string.IsNullOrEmpty(this.txtMessage.Text.Trim()))
            {
                MessageBox.Show(OptionsRes.MessageMustBeEntered, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            TestingEngine.Instance.SendFeedback(this.txtContactName.Text, this.txtEmailAddress.Text, this.txtMessage.Text);
            // Send stays disabled until SendMessageCompleted reports the outcome, which stops a
            // second send while one is pending.
            this.cmdSend.Enabled = false;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // With the box ticked, a blank server name keeps the form open. Otherwise the name is
            // passed through UserInterface.StripHttpFromProxy and stored together with the port.
            if (this.chkProxyServer.Checked)
            {
                if (string.IsNullOrEmpty(this.txtProxyServer.Text.Trim()))
                {
                    MessageBox.Show(OptionsRes.MissingProxyServer, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The stripped value is written back to the text box, so the box shows exactly
                // what was saved.
                this.txtProxyServer.Text = UserInterface.StripHttpFromProxy(this.txtProxyServer.Text);
                TestingEngine.Instance.ProxyServer = this.txtProxyServer.Text;
                // The port box allows 0 to 65535, so the cast to int always fits.
                TestingEngine.Instance.ProxyPort = (int)this.txtProxyPort.Value;
            }
            else
            {
                // An empty server and a null port are what SetupUI reads as "no proxy".
                TestingEngine.Instance.ProxyServer = string.Empty;
                TestingEngine.Instance.ProxyPort = null;
            }

            // The form stays open when an explicit browser is selected but no path is set. It is
            // hidden otherwise, since the browser choice was already saved by the selection
            // handlers.
            if (this.optExplicitlySetBrowser.Checked && string.IsNullOrEmpty(this.txtBrowser.Text.Trim()))
            {
                MessageBox.Show(OptionsRes.MissingBrowser, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            this.Hide();
        }

        /// <summary>
        /// Typing any non-blank text ticks the proxy box, and clearing the text unticks it.
        /// Unticking the box in turn empties the text, so the two controls keep each other in step.
        /// </summary>
        private void txtProxyServer_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtProxyServer.Text.Trim()))
            {
                this.chkProxyServer.Checked = true;
                this.txtProxyPort.Enabled = true;
            }
            else
            {
                this.chkProxyServer.Checked = false;
                this.txtProxyPort.Enabled = false;
            }
        }

        private void chkProxyServer_CheckStateChanged(object sender, EventArgs e)
        {
            if (this.chkProxyServer.Checked)
            {
                this.txtProxyPort.Enabled = true;
            }
            else
            {
                this.txtProxyPort.Enabled = false;
                // Setting Text fires txtProxyServer_TextChanged. With empty text that handler only
                // sets Checked to false again, which is no change, so the two handlers do not
                // loop.
                this.txtProxyServer.Text = string.Empty;
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Re-reading the engine's values throws away edits that were never saved. The browser
            // and log-visibility settings were already saved when changed, so Cancel does not undo
            // them.
            this.SetupUI();
            this.Hide();
        }

        private void cmdClearMessages_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(OptionsRes.ConfirmMessageClearing, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The list is rebuilt straight away so the cleared messages vanish from view.
                TestingEngine.Instance.ClearAllAcknowledgedMessages();
                this.BindToMessages();
            }
        }

        private void cmdConfigureAutoStartup_Click(object sender, EventArgs e)
        {
            // The outer catch deals with failures outside the install and uninstall calls, such as
            // reading IsAutoStartInstalled. It logs the exception and reports it. The finally
            // refreshes the tab text in every case, so the button always matches the actual state.
            try
            {
                if (UserInterface.IsAutoStartInstalled)
                {
                    try
                    {
                        UserInterface.UninstallAutoStart();
                        MessageBox.Show(OptionsRes.AutoStartDisabledConfirmation, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.SetupTextForStartupTab();
                    }
                    catch
                    {
                        MessageBox.Show(OptionsRes.AutoStartDisabledFailed, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    try
                    {
                        UserInterface.InstallAutoStart();
                        MessageBox.Show(OptionsRes.AutoStartEnabledConfirmation, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.SetupTextForStartupTab();
                    }
                    catch
                    {
                        MessageBox.Show(UI.UserInterfaceRes.CouldNotAutoRun, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception x)
            {
                TestingEngine.Instance.LogException(x);
                MessageBox.Show(UI.UserInterfaceRes.CantOpenStartupFolder, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.SetupTextForStartupTab();
            }
        }

        private void cmdExit_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(OptionsRes.ConfirmExit, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Runs only after the user confirms. This path passes false, while the
                // shutdown-message path in PreFilterMessage passes true.
                this.userInterface.ExitProgram(false);
            }
        }

        private void LogAvailable(object sender, LogEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<LogEventArgs>(this.LogAvailable), sender, e);
                return;
            }

            // Worked example: at 2000 entries nothing is removed and the count becomes 2001. From
            // then on each new entry first removes the oldest, so the count stays at 2001.
            if (this.lstLog.Items.Count > MaxLogItems)
            {
                this.lstLog.Items.RemoveAt(0);
            }

            // "HH" is a 24-hour clock, so 13:05 and 01:05 differ in the log.
            this.lstLog.Items.Add(DateTime.Now.ToString("HH:mm:ss.fff") + ": " + e.Message);
            // Selecting the last item scrolls the list so the newest entry is always in view.
            this.lstLog.SelectedIndex = this.lstLog.Items.Count - 1;
        }

        private void TestProgress(object sender, TestProgressEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<TestProgressEventArgs>(this.TestProgress), sender, e);
                return;
            }

            // Phase progress is shown only while logging to screen is enabled. Otherwise the label
            // is hidden on every progress event.
            if (this.chkLogToScreen.Checked)
            {
                this.lblPhaseComplete.Visible = true;
                this.lblPhaseComplete.Text = string.Format(OptionsRes.PhaseComplete, e.Phase, e.TestProgress);
            }
            else
            {
                this.lblPhaseComplete.Visible = false;
            }
        }

        private void TestFinished(object sender, TestFinishedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<TestFinishedEventArgs>(this.TestFinished), sender, e);
                return;
            }

            // Hides the progress label after each test, whether or not logging is on.
            this.lblPhaseComplete.Visible = false;
        }

        private void TestSucceeded(object sender, TestSucceededEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<TestSucceededEventArgs>(this.TestSucceeded), sender, e);
                return;
            }

            // A successful test adds history, so the analysis page is re-evaluated. After the
            // first success this swaps the insufficient-data label for the analysis button.
            this.SetupDetailedAnalysisPage();
        }

        private void chkLogToScreen_CheckedChanged(object sender, EventArgs e)
        {
            this.ShowHideLog();

            // The setting is saved the moment the box changes, as "True" or "False", which SetupUI
            // compares against Boolean.TrueString.
            TestingEngine.Instance.SetCustomSetting("ShowLog", this.chkLogToScreen.Checked.ToString());
        }

        /// <summary>
        /// The list and its two buttons are shown or hidden together. The phase label is handled
        /// separately by TestProgress.
        /// </summary>
        private void ShowHideLog()
        {
            this.lstLog.Visible = this.chkLogToScreen.Checked;
            this.cmdCopyToClipboard.Visible = this.chkLogToScreen.Checked;
            this.cmdClearLog.Visible = this.chkLogToScreen.Checked;
        }

        private void cmdCopyToClipboard_Click(object sender, EventArgs e)
        {
            string log = string.Empty;
            // Every entry is followed by CRLF, so "a" and "b" become "a\r\nb\r\n". An empty list
            // clears the clipboard instead, because Clipboard.SetText rejects an empty string.
            if (this.lstLog.Items.Count > 0)
            {
                for (int i = 0; i < this.lstLog.Items.Count; i++)
                {
                    log += this.lstLog.Items[i].ToString() + "\r\n";
                }

                Clipboard.SetText(log);
            }
            else
            {
                Clipboard.Clear();
            }

            MessageBox.Show(OptionsRes.CopiedToClipboard, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The log tab is always reinserted just before the Startup tab. If both optional tabs are
        /// hidden and then shown, the one shown last sits nearer to Startup. Showing Log then
        /// Analysis gives Log, Analysis, Startup.
        /// </summary>
        public void ShowLogWindow(bool visible)
        {
            if (!visible)
            {
                this.tabOptions.TabPages.Remove(this.tabLog);
            }
            else
            {
                // Only add if not already added
                if (!this.tabOptions.TabPages.Contains(this.tabLog))
                {
                    this.tabOptions.TabPages.Insert(this.tabOptions.TabPages.IndexOf(tabStartUp), this.tabLog);
                }
            }
        }

        /// <summary>
        /// Same placement rule as ShowLogWindow: the tab goes in directly before Startup. Showing
        /// Analysis before Log therefore gives Analysis, Log, Startup.
        /// </summary>
        public void ShowDetailedAnalysisWindow(bool visible)
        {
            if (!visible)
            {
                this.tabOptions.TabPages.Remove(this.tabAnalysis);
            }
            else
            {
                // Only add if not already added
                if (!this.tabOptions.TabPages.Contains(this.tabAnalysis))
                {
                    this.tabOptions.TabPages.Insert(this.tabOptions.TabPages.IndexOf(tabStartUp), this.tabAnalysis);
                }
            }
        }

        private void cmdClearLog_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(OptionsRes.ConfirmClearLog, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.lstLog.Items.Clear();
            }
        }

        private void cmdDetailedAnalysis_Click(object sender, EventArgs e)
        {
            // The button is disabled and the upload progress is shown while the analysis call
            // runs. The finally restores them even if the call throws.
            try
            {
                this.cmdGoToDetailedAnalysis.Enabled = false;
                this.lblUploadProgress.Visible = true;
                this.pgrDetailedAnalysis.Visible = true;

                // A false result means the analysis could not be done, and the user is told so.
                // The analysis page is opened only on success.
                if (!TestingEngine.Instance.PerformDetailedAnalysis(DetailedAnalysis.GetDownloadResults(), DetailedAnalysis.GetUploadResults()))
                {
                    MessageBox.Show(OptionsRes.CannotDoDetailedAnalysis, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    TestingEngine.Instance.GoToDetailedAnalysisPage();
                }
            }
            finally
            {
                this.cmdGoToDetailedAnalysis.Enabled = true;
                this.lblUploadProgress.Visible = false;
                this.pgrDetailedAnalysis.Visible = false;
            }
        }

        private void lblDonate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TestingEngine.Instance.GoToDonationPage();
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            const int WM_QUERYENDSESSION = 0x0011;

            try
            {
                if (m.Msg == WM_QUERYENDSESSION)
                {
                    // This message is received when the user requests a shut down, restart
                    // or log off of the windows machine.
                    Trace.Write("******************************************************************");
                    Trace.Write("*** Request for windows shut down received in Options window.  ***");
                    Trace.Write("******************************************************************");

                    // Setting the flag lets Options_FormClosing allow the close instead of
                    // cancelling it while the session ends.
                    UserInterface.applicationClosing = true;
                }
            }
            finally
            {
                // The base handler runs in the finally, so the message is still processed even if
                // tracing throws.
                base.WndProc(ref m);
            }
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public bool PreFilterMessage(ref System.Windows.Forms.Message m)
        {
            // Returns true only for UserInterface.ShutdownNowMessage, after marking the
            // application as closing and asking it to exit. Every other message returns false and
            // is left for normal handling.
            if (m.Msg == UserInterface.ShutdownNowMessage)
            {
                UserInterface.applicationClosing = true;

                this.userInterface.ExitProgram(true);

                return true;
            }

            return false;
        }

        private void cmdSelectBrowser_Click(object sender, EventArgs e)
        {
            // The filter limits the dialog to .exe files, and the dialog starts at the path
            // currently shown.
            this.dlgSelectBrowser.Filter = OptionsRes.ApplicationFilter + "|*.exe";
            this.dlgSelectBrowser.FileName = this.txtBrowser.Text;
            this.dlgSelectBrowser.RestoreDirectory = true;
            // The choice is written to the engine at once, not on OK. Cancelling the dialog
            // empties the path and reverts the engine to letting the operating system choose,
            // while the explicit option stays selected. OK then reports the missing browser until
            // a file is picked or the other option is chosen.
            if (this.dlgSelectBrowser.ShowDialog() == DialogResult.OK)
            {
                this.txtBrowser.Text = this.dlgSelectBrowser.FileName;
                TestingEngine.Instance.SetBrowser(false, this.dlgSelectBrowser.FileName);
            }
            else
            {
                this.txtBrowser.Text = "";
                TestingEngine.Instance.SetBrowser(true, string.Empty);
            }
        }

        /// <summary>
        /// Runs whenever the option is selected or cleared, and enables the path controls in both
        /// cases. Disabling them is left to optOperatingSystem_CheckedChanged, which fires whenever
        /// the pair changes.
        /// </summary>
        private void optExplicitlySetBrowser_CheckedChanged(object sender, EventArgs e)
        {
            this.txtBrowser.Enabled = true;
            this.cmdSelectBrowser.Enabled = true;
        }

        private void optOperatingSystem_CheckedChanged(object sender, EventArgs e)
        {
            this.txtBrowser.Enabled = false;
            this.cmdSelectBrowser.Enabled = false;
            // This handler runs both when the option is selected and when it is cleared, including
            // during SetupUI; only selecting it lets the operating system choose the browser.
            if (this.optOperatingSystem.Checked)
                TestingEngine.Instance.SetBrowser(true, string.Empty);
        }
    }
}
