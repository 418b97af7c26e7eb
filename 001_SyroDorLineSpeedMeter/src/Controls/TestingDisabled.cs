/*
 * Shows a notice panel when the shared TestingEngine reports that testing is disabled for this
 * connection, and hides it otherwise. The constructor fills in localized text, fixes the height,
 * subscribes to the engine's TestDisabledStatus event and starts hidden; the designer's Dispose
 * unsubscribes. Each status event stores the flag and re-evaluates visibility, and the profile
 * button clears the flag.
 */
using System;
using System.Windows.Forms;

namespace SyroDor.LineSpeedMeter.Controls
{
    public partial class TestingDisabled : UserControl
    {
        /// <summary>
        /// Fixed height set by SetupSize; it replaces the designer's 101-pixel height with 100.
        /// </summary>
        const int ControlHeight = 100;

        public TestingDisabled()
        {
            InitializeComponent();

            SetupText();
            SetupSize();
            SetupEvents();
            // Passing true hides the control whatever the flag says, until the engine's first
            // status event arrives.
            SetupUI(true);
        }

        private void SetupText()
        {
            lblTestingDisabled.Text = TestingDisabledRes.Title;
            cmdProfile.Text = TestingDisabledRes.ProfilePage;
            lblMessage.Text = TestingDisabledRes.Message;
        }

        private void SetupUI(bool runningOnStartUp)
        {
            if (runningOnStartUp)
            {
                Visible = false;
                return;
            }

            if (testingDisabled)
                Visible = true;
            else
                Visible = false;
        }

        private void SetupEvents()
        {
            TestingEngine.Instance.TestDisabledStatus += TestDisabledStatus;
        }

        private void TestDisabledStatus(object sender, TestDisabledStatusEventArgs e)
        {
            // The engine may raise the event off the UI thread, so the call is re-run
            // synchronously on the control's thread before Visible is touched.
            if (InvokeRequired)
            {
                Invoke(new EventHandler<TestDisabledStatusEventArgs>(TestDisabledStatus),
                       sender,
                       e);
                return;
            }

            testingDisabled = e.TestingDisabled;
            SetupUI(false);
        }

        private void SetupSize()
        {
            Height = ControlHeight;
        }

        private void TestingDisabled_Resize(object sender, EventArgs e)
        {
            SetupSize();
        }

        public bool IsUserInterventionRequired
        {
            get { return false; }
        }

        bool testingDisabled = false;

        /// <summary>
        /// Setting this only changes the flag; visibility follows on the next status event or
        /// profile click.
        /// </summary>
        public bool IsTestingDisabled
        {
            get { return testingDisabled; }
            set { testingDisabled = value; }
        }

        private void cmdProfile_Click(object sender, EventArgs e)
        {
            TestingEngine.Instance.GoToProfilePage();
            testingDisabled = false;
            SetupUI(false);
        }

    }
}
