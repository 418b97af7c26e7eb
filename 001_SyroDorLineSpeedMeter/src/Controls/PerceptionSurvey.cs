/*
 * Shows a survey panel that asks the user to rate each metric the testing engine supplies and to
 * pick how often to repeat the survey, then submits the answers through the engine. The
 * constructor sets the text, subscribes to engine events and builds one MetricControl per metric
 * inside panContainer. SetupUI then stacks those controls and sizes the panel, or hides it while
 * the testing-disabled control is visible. OK checks that every metric has an option, raises
 * StatusReport, disables itself and calls SavePerceptionResults. The completion event is
 * marshalled onto the UI thread, where it re-enables OK, reruns SetupUI, raises StatusReportEnded
 * and shows a message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using SyroDor.LineSpeedMeter.UI;

namespace SyroDor.LineSpeedMeter.Controls
{
  public class PerceptionSurvey : UserControl
  {
    /// <summary>
    /// Height the panel needs apart from the stacked metric controls; the designer also uses it as
    /// the starting height.
    /// </summary>
    private const int EmptyHeight = 150;
    /// <summary>
    /// Total horizontal inset for each metric control, split as 10 pixels per side.
    /// </summary>
    private const int Border = 20;

    private TestingDisabled testingDisabled;

    private IContainer components;
    private Label lblMessage;
    private ComboBox cboRepeatPeriod;
    private Label lblRepeatPeriod;
    private LinkLabel hyperlink;
    private Panel panBottomPanel;
    private Panel panContainer;
    private Button cmdOK;
    private Label lblSurvey;

    public event StatusReportEventHandler StatusReport;
    public event EventHandler StatusReportEnded;

    //*******************************************
    //*** Initializations                    ****
    //*******************************************

    public PerceptionSurvey(TestingDisabled testingDisabled)
    {
      InitializeComponent();

      this.testingDisabled = testingDisabled;
      testingDisabled.VisibleChanged += new EventHandler(testingDisabled_VisibleChanged);

      SetupText();
      SetupEvents();
      InitialSetupUI();

      // Index 1 is the second period, which NextReminder maps to 62 days, so that is the default.
      cboRepeatPeriod.SelectedIndex = 1;
    }

    private void testingDisabled_VisibleChanged(object sender, EventArgs e)
    {
      // VisibleChanged may be raised off the UI thread, so the handler re-invokes itself on the UI
      // thread before touching controls.
      if (InvokeRequired)
      {
        Invoke(new EventHandler(testingDisabled_VisibleChanged), sender, e);
        return;
      }

      SetupUI();
    }

    private void SetupText()
    {
      lblSurvey.Text = PerceptionSurveyRes.Title;
      cmdOK.Text = PerceptionSurveyRes.OK;
      lblRepeatPeriod.Text = PerceptionSurveyRes.RepeatThisSurvey;
      hyperlink.Text = PerceptionSurveyRes.ViewResults;

      // Clearing removes the designer's placeholder items, so the four entries sit at indexes 0 to
      // 3 as NextReminder expects.
      cboRepeatPeriod.Items.Clear();
      cboRepeatPeriod.Items.Add(PerceptionSurveyRes.OneMonth);
      cboRepeatPeriod.Items.Add(PerceptionSurveyRes.TwoMonths);
      cboRepeatPeriod.Items.Add(PerceptionSurveyRes.ThreeMonths);
      cboRepeatPeriod.Items.Add(PerceptionSurveyRes.SixMonths);
    }

    private void InitialSetupUI()
    {
      // Disposing a child removes it from the collection, so walking backwards keeps the remaining
      // indexes valid.
      for (int i = panContainer.Controls.Count - 1; i >= 0; i--)
        panContainer.Controls[i].Dispose();
      panContainer.Controls.Clear();

      if (TestingEngine.Instance.IsPerceptionSurveyToBeCompleted)
      {
        lblMessage.Text = string.Format(CultureInfo.CurrentCulture, PerceptionSurveyRes.Message, TestingEngine.Instance.NameOfIspAndTechnology);
        
        // One MetricControl per metric, in the engine's order; cmdOK_Click later builds the
        // Perceptions in this same order.
        MetricCollection metrics = TestingEngine.Instance.GetMetrics;
        foreach (Metric metric in metrics)
        {
          MetricControl metricControl = new MetricControl(metric);
          panContainer.Controls.Add(metricControl);
          metricControl.Visible = true;
          // Width and Left are set after the control is added, 10 pixels in from each side. The
          // Right anchor then keeps the right inset as the panel resizes.
          metricControl.Width = panContainer.Width - Border;
          metricControl.Left = 10;
          metricControl.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
        }

        SetupUI();
        // SetupUI shows or hides the survey while there is a testing-disabled control; it stays
        // hidden while testing is disabled.
        if (testingDisabled == null)
          Visible = true;
      }
      else
      {
        Visible = false;
      }
    }

    //// Setup the appearance of the UI based on the data that we have.
    private void SetupUI()
    {
      // Without a testing-disabled control, SetupUI leaves layout, height and visibility
      // unchanged.
      if (testingDisabled != null)
      {
        if (testingDisabled.Visible)
          Visible = false;
        else
        {
          if (TestingEngine.Instance.IsPerceptionSurveyToBeCompleted)
          {
            // Stacks the controls from the top. For example, three 40-pixel controls end at 120,
            // so Height becomes 270, leaving 150 for the title, message and bottom panel.
            int top = 0;
            foreach (UserControl control in panContainer.Controls)
            {
              control.Top = top;
              top += control.Height;
            }

            Height = top + EmptyHeight;
            Visible = true;
          }
          else
          {
            Visible = false;
          }
        }
      }
    }

    #region Events

    private void SetupEvents()
    {
      TestingEngine.Instance.PerceptionSurveyToBeCompleted +=
        new EventHandler(PerceptionSurveyToBeCompleted);

      TestingEngine.Instance.SavePerceptionResultsCompleted +=
        new EventHandler<SavePerceptionResultsCompletedEventArgs>(
          SavePerceptionResultsCompleted);
    }

    //// Needed for multi-threaded safety
    private void PerceptionSurveyToBeCompleted(object sender, EventArgs e)
    {
      if (InvokeRequired)
      {
        Invoke(new EventHandler(PerceptionSurveyToBeCompleted), sender, e);
        return;
      }
      InitialSetupUI();
    }

    #region Stuff re reporting status around this component
    protected void OnStatusReport(StatusReportEventArgs e)
    {
      // Raised on the calling thread.
      if (StatusReport != null)
        StatusReport(this, e);
    }

    protected void OnStatusReportEnded(EventArgs e)
    {
      if (StatusReportEnded != null)
        StatusReportEnded(this, e);
    }
    #endregion

    private TimeSpan NextReminder
    {
      get
      {
        // Maps the index to 30, 62, 93 or 186 days. Index -1 (no selection) or any other value
        // throws.
        switch (cboRepeatPeriod.SelectedIndex)
        {
          case 0:
            return new TimeSpan(30, 0, 0, 0);
          case 1:
            return new TimeSpan(62, 0, 0, 0);
          case 2:
            return new TimeSpan(93, 0, 0, 0);
          case 3:
            return new TimeSpan(186, 0, 0, 0);
          default:
            throw new InvalidOperationException("The remind period is not known.");
        }
      }
    }

    public bool IsUserInterventionRequired
    {
      get
      {
        // Reads the engine flag on every call rather than caching it.
        return TestingEngine.Instance.IsPerceptionSurveyToBeCompleted;
      }
    }

    //// OK button has been pressed, check the data entry then try to submit
    private void cmdOK_Click(object sender, EventArgs e)
    {
      if (CheckDataEntry())
      {
        OnStatusReport(new StatusReportEventArgs(PerceptionSurveyRes.StatusSavingPerception, true));

        PerceptionResult result = new PerceptionResult();
        // For example, 62 days gives 5,356,800,000 ms, which does not fit in an int.
        result.TimeToNextSurveyMSecs = (long)NextReminder.TotalMilliseconds;

        PerceptionCollection perceptions = new PerceptionCollection();
        // The cast holds because InitialSetupUI adds only MetricControls to panContainer.
        foreach (MetricControl metricControl in panContainer.Controls)
        {
          Perception perception = new Perception();
          perception.Option = metricControl.SelectedOption;
          perception.Metric = metricControl.Metric;
          perceptions.Add(perception);
        }

        result.Perceptions.AddRange(perceptions);

        // Stays disabled until SavePerceptionResultsCompleted re-enables it, so a second
        // submission can't start while one is pending.
        cmdOK.Enabled = false;
        TestingEngine.Instance.SavePerceptionResults(result);
      }
    }

    private void SavePerceptionResultsCompleted(
      object sender, SavePerceptionResultsCompletedEventArgs e)
    {
      if (InvokeRequired)
      {
        Invoke(new EventHandler<SavePerceptionResultsCompletedEventArgs>(
          SavePerceptionResultsCompleted), sender, e);
        return;
      }

      cmdOK.Enabled = true;

      // Rerunning SetupUI hides the panel if the engine no longer reports that a survey is due.
      SetupUI();

      // The status report ends before the modal message box, whether the save succeeded or failed.
      OnStatusReportEnded(EventArgs.Empty);

      if (!e.CompletedSuccessfully)
      {
        MessageBox.Show(UserInterfaceRes.CommsError,
          UserInterfaceRes.ApplicationName,
          MessageBoxButtons.OK,
          MessageBoxIcon.Information);
      }
      else
      {
        MessageBox.Show(PerceptionSurveyRes.Acknowledgement,
          UserInterfaceRes.ApplicationName,
          MessageBoxButtons.OK,
          MessageBoxIcon.Information);
      }
    }

    //// Check that all the metric options are selected
    private bool CheckDataEntry()
    {
      // Stops at the first unanswered metric after a warning. With no metric controls, the check
      // passes.
      foreach (MetricControl metricControl in panContainer.Controls)
      {
        if (metricControl.SelectedOption == null)
        {
          MessageBox.Show(PerceptionSurveyRes.IncompleteDataEntry,
            PerceptionSurveyRes.IncompleteDataEntryTitle,
            MessageBoxButtons.OK,
            MessageBoxIcon.Warning);
          return false;
        }
      }
      return true;
    }

    private void layoutPanel_ClientSizeChanged(object sender, EventArgs e)
    {
      panBottomPanel.Top = lblSurvey.Height - panBottomPanel.Height;
    }

    private void PerceptionSurvey_Resize(object sender, EventArgs e)
    {
      // Every resize restacks the metric controls and recomputes the height.
      SetupUI();
    }

    private void hyperlink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      TestingEngine.Instance.GoToPerceptionResultsPage();
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      if (disposing)
      {
        // The engine and the testing-disabled control outlive this control.
        TestingEngine.Instance.PerceptionSurveyToBeCompleted -= new EventHandler(PerceptionSurveyToBeCompleted);
        TestingEngine.Instance.SavePerceptionResultsCompleted -= new EventHandler<SavePerceptionResultsCompletedEventArgs>(SavePerceptionResultsCompleted);
        testingDisabled.VisibleChanged -= new EventHandler(testingDisabled_VisibleChanged);
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The bracketed placeholder texts and the rating items in cboRepeatPeriod are replaced by
    /// SetupText after this runs.
    /// </summary>
    private void InitializeComponent()
    {
      panBottomPanel = new Panel();
      cmdOK = new Button();
      cboRepeatPeriod = new ComboBox();
      lblRepeatPeriod = new Label();
      hyperlink = new LinkLabel();
      panContainer = new Panel();
      lblMessage = new Label();
      lblSurvey = new Label();
      panBottomPanel.SuspendLayout();
      SuspendLayout();
      //
      // panBottomPanel
      //
      panBottomPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      panBottomPanel.BackColor = Color.Transparent;
      panBottomPanel.Controls.Add(cmdOK);
      panBottomPanel.Controls.Add(cboRepeatPeriod);
      panBottomPanel.Controls.Add(lblRepeatPeriod);
      panBottomPanel.Controls.Add(hyperlink);
      panBottomPanel.Location = new Point(10, 84);
      panBottomPanel.Name = "panBottomPanel";
      panBottomPanel.Size = new Size(423, 63);
      panBottomPanel.TabIndex = 3;
      //
      // cmdOK
      //
      cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      cmdOK.BackgroundImage = Properties.Resources.YellowButton;
      cmdOK.BackgroundImageLayout = ImageLayout.Stretch;
      cmdOK.FlatAppearance.BorderColor = Color.Black;
      cmdOK.FlatAppearance.BorderSize = 0;
      cmdOK.FlatStyle = FlatStyle.Popup;
      cmdOK.Font = new Font("Arial", 8F, FontStyle.Bold);
      cmdOK.ForeColor = Color.Black;
      cmdOK.Location = new Point(274, 30);
      cmdOK.Name = "cmdOK";
      cmdOK.Size = new Size(144, 28);
      cmdOK.TabIndex = 3;
      cmdOK.Text = "[[[OK]]]";
      cmdOK.UseVisualStyleBackColor = true;
      cmdOK.Click += new EventHandler(cmdOK_Click);
      //
      // cboRepeatPeriod
      //
      cboRepeatPeriod.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      cboRepeatPeriod.DropDownStyle = ComboBoxStyle.DropDownList;
      cboRepeatPeriod.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      cboRepeatPeriod.FormattingEnabled = true;
      cboRepeatPeriod.Items.AddRange(new object[] {
        "Please select a rating for the speed of the connection",
        "1. Very poor",
        "2. Poor",
        "3. Average",
        "4. Good",
        "5. Very good"});
      cboRepeatPeriod.Location = new Point(271, 3);
      cboRepeatPeriod.Name = "cboRepeatPeriod";
      cboRepeatPeriod.Size = new Size(147, 22);
      cboRepeatPeriod.TabIndex = 1;
      //
      // lblRepeatPeriod
      //
      lblRepeatPeriod.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      lblRepeatPeriod.BackColor = Color.Transparent;
      lblRepeatPeriod.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      lblRepeatPeriod.Location = new Point(68, 4);
      lblRepeatPeriod.Name = "lblRepeatPeriod";
      lblRepeatPeriod.Size = new Size(196, 18);
      lblRepeatPeriod.TabIndex = 0;
      lblRepeatPeriod.Text = "[[[Repeat this survey every:]]]";
      lblRepeatPeriod.TextAlign = ContentAlignment.MiddleRight;
      //
      // hyperlink
      //
      hyperlink.AutoSize = true;
      hyperlink.BackColor = Color.Transparent;
      hyperlink.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      hyperlink.Location = new Point(4, 34);
      hyperlink.Name = "hyperlink";
      hyperlink.Size = new Size(96, 14);
      hyperlink.TabIndex = 2;
      hyperlink.TabStop = true;
      hyperlink.Text = "[[[View results...]]]";
      hyperlink.LinkClicked += new LinkLabelLinkClickedEventHandler(hyperlink_LinkClicked);
      //
      // panContainer
      //
      panContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      panContainer.BackColor = Color.Transparent;
      panContainer.Location = new Point(6, 71);
      panContainer.Name = "panContainer";
      panContainer.Size = new Size(427, 11);
      panContainer.TabIndex = 2;
      //
      // lblMessage
      //
      lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      lblMessage.BackColor = Color.Transparent;
      lblMessage.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      lblMessage.Location = new Point(10, 24);
      lblMessage.Name = "lblMessage";
      lblMessage.Size = new Size(410, 46);
      lblMessage.TabIndex = 1;
      lblMessage.Text = "[[[This is a periodic survey to get your views about the quality of service you think your ISP is providing. The results are available online. In regards to Telstra Bigpond xDSL:]]]";
      //
      // lblSurvey
      //
      lblSurvey.AutoSize = true;
      lblSurvey.BackColor = Color.Transparent;
      lblSurvey.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      lblSurvey.Location = new Point(5, 5);
      lblSurvey.Name = "lblSurvey";
      lblSurvey.Size = new Size(76, 16);
      lblSurvey.TabIndex = 0;
      lblSurvey.Text = "[[[Survey]]]";
      //
      // PerceptionSurvey
      //
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      BackgroundImage = Properties.Resources.YellowFeather;
      BackgroundImageLayout = ImageLayout.Stretch;
      BorderStyle = BorderStyle.FixedSingle;
      Controls.Add(lblSurvey);
      Controls.Add(panBottomPanel);
      Controls.Add(panContainer);
      Controls.Add(lblMessage);
      MinimumSize = new Size(300, 131);
      Name = "PerceptionSurvey";
      Size = new Size(437, EmptyHeight);
      Resize += new EventHandler(PerceptionSurvey_Resize);
      panBottomPanel.ResumeLayout(false);
      panBottomPanel.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
