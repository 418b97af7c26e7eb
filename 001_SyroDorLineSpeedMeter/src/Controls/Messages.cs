/*
 * Shows the first unacknowledged message held by TestingEngine.Instance, with an optional link and
 * an acknowledge button, and hides itself while the TestingDisabled control is visible or nothing
 * is pending. SetupUI recomputes that state from scratch and is rerun from the constructor, from
 * TestingDisabled visibility changes, from MessageAvailable and from AcknowledgeMessageCompleted.
 * Clicking acknowledge raises StatusReport and disables the button; the engine's completion event
 * re-enables it, raises StatusReportEnded and reports the outcome in a message box. The engine and
 * visibility handlers re-invoke themselves on the UI thread when they are called from another
 * thread.
 */
using System;
using System.Windows.Forms;

namespace SyroDor.LineSpeedMeter.Controls
{
    public partial class Messages : UserControl
    {
        public event StatusReportEventHandler StatusReport;

        protected void OnStatusReport(StatusReportEventArgs e)
        {
            if (StatusReport != null)
            {
                StatusReport(this, e);
            }
        }

        public event EventHandler StatusReportEnded;

        protected void OnStatusReportEnded(EventArgs e)
        {
            if (StatusReportEnded != null)
            {
                StatusReportEnded(this, e);
            }
        }

        //This is a workaround for a problem that the designer does not work if we inherit from
        //another user control (TastingDisabled in this case), so I created this class that uses
        //TestingDisbled so I can use the designer.
        TestingDisabled testingDisabled;

        public Messages(TestingDisabled testingDisabled)
        {

            // InitializeComponent must run first, because SetupText and SetupUI write to the
            // controls it creates.
            InitializeComponent();

            this.testingDisabled = testingDisabled;
            testingDisabled.VisibleChanged += new EventHandler(testingDisabled_VisibleChanged);

            SetupText();
            SetupUI();
            SetupEvents();
        }

        void testingDisabled_VisibleChanged(object sender, EventArgs e)
        {
            // Invoke reruns this handler on the UI thread, and the return stops the off-thread
            // call from touching any control.
            if (InvokeRequired)
            {
                Invoke(new EventHandler(testingDisabled_VisibleChanged), sender, e);
                return;
            }
            SetupUI();
        }

        void SetupText()
        {
            lblMessages.Text = MessageRes.Title;
            cmdAcknowledge.Text = MessageRes.Acknowledge;
            hyperlink.Text = MessageRes.ClickHere;
        }

        /// <summary>
        /// Shows only the first unacknowledged message. The link shows only when MessageUri, with
        /// the user id filled in, is a well-formed absolute URI; empty or relative values hide it.
        /// With no messages pending, the control hides itself.
        /// </summary>
        void SetupUI()
        {
            // TestingDisabled takes priority: while it is visible this control stays hidden even
            // when messages are pending.
            if (testingDisabled.Visible)
            {
                Visible = false;
                return;
            }

            if (TestingEngine.Instance.UnacknowledgedMessages.Count > 0)
            {
                Message message = TestingEngine.Instance.UnacknowledgedMessages[0];
                txtMessage.Text = message.Text;
                if (string.IsNullOrEmpty(message.MessageUri))
                {
                    hyperlink.Visible = false;
                }
                else if (Uri.IsWellFormedUriString(string.Format(message.MessageUri, TestingEngine.Instance.LineSpeedMeterUserId), UriKind.Absolute))
                {
                    hyperlink.Visible = true;
                }
                else
                {
                    hyperlink.Visible = false;
                }

                Visible = true;
            }
            else
            {
                Visible = false;
            }
        }

        void SetupEvents()
        {
            TestingEngine.Instance.MessageAvailable += new EventHandler(MessageAvailable);
            TestingEngine.Instance.AcknowledgeMessageCompleted += new EventHandler<AcknowledgeMessageCompletedEventArgs>(AcknowledgeMessageCompleted);
        }

        void MessageAvailable(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(MessageAvailable), sender, e);
                return;
            }

            SetupUI();
        }

        void cmdAcknowledge_Click(object sender, EventArgs e)
        {
            OnStatusReport(new StatusReportEventArgs(MessageRes.StatusBarAcknowledge, true));
            // Disabling the button stops a second click from sending another acknowledgement while
            // one is outstanding; index 0 is the message SetupUI is displaying.
            cmdAcknowledge.Enabled = false;
            TestingEngine.Instance.AcknowledgeMessage(TestingEngine.Instance.UnacknowledgedMessages[0]);
        }

        void AcknowledgeMessageCompleted(object sender, AcknowledgeMessageCompletedEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler<AcknowledgeMessageCompletedEventArgs>(AcknowledgeMessageCompleted), sender, e);
                return;
            }

            cmdAcknowledge.Enabled = true;
            OnStatusReportEnded(EventArgs.Empty);

            // SetupUI runs before the modal box, so the next pending message, or the hidden
            // control, is already in place while the user reads the result.
            SetupUI();

            if (!e.CompletedSuccessfully)
            {
                System.Windows.Forms.MessageBox.Show(UI.UserInterfaceRes.CommsError, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(MessageRes.Acknowledged, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Unlike SetupUI, this ignores TestingDisabled and is true whenever the engine holds any
        /// unacknowledged message.
        /// </summary>
        public bool IsUserInterventionRequired
        {
            get
            {
                return (TestingEngine.Instance.UnacknowledgedMessages.Count > 0);
            }
        }

        void hyperlink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string link = TestingEngine.Instance.UnacknowledgedMessages[0].MessageUri;
            // string.Format fills {0} in the stored template with the user id, the same way
            // SetupUI built the value it checked before showing the link.
            link = string.Format(link, TestingEngine.Instance.LineSpeedMeterUserId);
            if (Uri.IsWellFormedUriString(link, UriKind.Absolute))
            {
                TestingEngine.Instance.LaunchBrowser(link);
            }
        }
    }
}
