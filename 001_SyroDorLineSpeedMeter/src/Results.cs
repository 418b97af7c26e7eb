/*
 * Dialog that reports a finished test: callers construct it with a window title, set
 * DownloadSpeed, UploadSpeed and the interference flag, then show it. On Load, SetupText replaces
 * the designer text with localized resources and builds the speed lines, so property changes made
 * after Load are not displayed. The My Results button and the Donate link hand off to the shared
 * TestingEngine, and OK closes the form.
 */
using System;
using System.Windows.Forms;
using SyroDor.LineSpeedMeter.ResultsUI;

namespace SyroDor.LineSpeedMeter
{
    public partial class Results : Form
    {
        /// <summary>
        /// Null means no measurement, and SetupText then shows the data-not-available text instead
        /// of a number.
        /// </summary>
        double? downloadSpeed;

        public double? DownloadSpeed
        {
            get { return downloadSpeed; }
            set { downloadSpeed = value; }
        }

        double? uploadSpeed;

        public double? UploadSpeed
        {
            get { return uploadSpeed; }
            set { uploadSpeed = value; }
        }

        string title;

        public Results(string title)
        {
            InitializeComponent();

            this.title = title;
        }

        /// <summary>
        /// When true, SetupText shows the footnote label and marks the upload line with an
        /// asterisk.
        /// </summary>
        bool uploadResultAffectedByInterferingProcesses;

        public bool UploadResultAffectedByInterferingProcesses
        {
            get { return uploadResultAffectedByInterferingProcesses; }
            set { uploadResultAffectedByInterferingProcesses = value; }
        }

        private void Results_Load(object sender, EventArgs e)
        {
            SetupText();
        }

        private void SetupText()
        {
            this.Text = title;

            lblTheTestIsComplete.Text = ResultsUI.ResultsRes.TheTestIsComplete;
            lblClickOnMyResults.Text = ResultsUI.ResultsRes.ClickOnMyResultsTo;
            lblMyResultsDescription.Text = ResultsUI.ResultsRes.TestCompleted;
            cmdMyResults.Text = ResultsUI.ResultsRes.MyResults;
            cmdOK.Text = ResultsUI.ResultsRes.OK;
            lblThanks.Text = ResultsUI.ResultsRes.Thanks;
            lblDonate.Text = ResultsUI.ResultsRes.Donate;
            lblInterferringProcess.Text = ResultsUI.ResultsRes.InterferringProcess;

            if (uploadResultAffectedByInterferingProcesses)
            {
                lblInterferringProcess.Visible = true;
            }
            else
            {
                lblInterferringProcess.Visible = false;
            }

            string downloadSpeedString;

            // Each speed is formatted in two stages: a missing value becomes the not-available
            // text, a present one fills the TestCompletedDownloadSpeed format, and that result
            // then fills the DownloadSpeed label format.
            if (!downloadSpeed.HasValue)
                downloadSpeedString = ResultsUI.ResultsRes.TestCompletedDataNotAvailable;
            else
                downloadSpeedString = string.Format(ResultsUI.ResultsRes.TestCompletedDownloadSpeed, downloadSpeed);

            string uploadSpeedString;

            if (!uploadSpeed.HasValue)
                uploadSpeedString = ResultsUI.ResultsRes.TestCompletedDataNotAvailable;
            else
                uploadSpeedString = string.Format(ResultsUI.ResultsRes.TestCompletedUploadSpeed, uploadSpeed);

            lblDownloadSpeed.Text = string.Format(ResultsUI.ResultsRes.DownloadSpeed ,downloadSpeedString);

            // The UploadSpeed format takes a second argument for the footnote marker; the asterisk
            // is added whenever the flag is set, even when uploadSpeed is null and the
            // not-available text is shown.
            if (uploadResultAffectedByInterferingProcesses)
                lblUploadSpeed.Text = string.Format(ResultsUI.ResultsRes.UploadSpeed, uploadSpeedString, "*");
            else
                lblUploadSpeed.Text = string.Format(ResultsUI.ResultsRes.UploadSpeed, uploadSpeedString, "");
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // cmdOK is also the form's AcceptButton and CancelButton, so pressing Enter or Escape
            // ends up here as well.
            Close();
        }

        private void cmdMyResults_Click(object sender, EventArgs e)
        {
            TestingEngine.Instance.GoToResultsPage();
        }

        private void lblDonate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TestingEngine.Instance.GoToDonationPage();
        }
    }
}
