/*
 * The main window of a program that runs line speed tests through the singleton TestingEngine,
 * showing progress in a bottom status strip and in an animated system tray icon. On Load it
 * registers itself as a message filter, creates the options window, stacks a set of notice panels
 * inside panContainer, subscribes to the engine's events and only then starts the engine. Engine
 * events can arrive on other threads, so each handler first re-invokes itself on the UI thread
 * through Invoke before it touches controls. SetupUI re-stacks the visible panels, sizes the form
 * and picks the tray icon, and it runs again whenever a panel changes size or visibility. Closing
 * the window only hides it to the tray unless applicationClosing has been set by a session-end
 * query, a custom shutdown message or the Exit menu. Static helpers add, remove and detect a Run
 * value under HKLM so the program starts minimized at logon.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Diagnostics;
using System.Drawing;
using System.Security.Permissions;
using Microsoft.Win32;
using SyroDor.LineSpeedMeter.Controls;
using SyroDor.LineSpeedMeter.UI;


namespace SyroDor.LineSpeedMeter
{
	/// <summary>
	/// Implementing IMessageFilter lets PreFilterMessage see this thread's queued messages before
	/// dispatch, which is how ShutdownNowMessage ends the program.
	/// </summary>
	public class UserInterface : System.Windows.Forms.Form, IMessageFilter
	{
		private const int BottomBorder = 2;
		/// <summary>
		/// Form height with no notice panel shown; SetupUI adds the stacked panel height and one
		/// status strip height to it.
		/// </summary>
		private const int EmptyHeight = 210;
		/// <summary>
		/// Form width while no notice panel is visible; ExpandedWidth is used as soon as at least
		/// one is.
		/// </summary>
		private const int StandardWidth = 486;
		private const int ExpandedWidth = 540;
		/// <summary>
		/// Vertical gap in pixels between stacked notice panels.
		/// </summary>
		private const int ControlSpacing = 5;
		/// <summary>
		/// Window message number that PreFilterMessage treats as an order to exit at once; public,
		/// so it is visible outside this class.
		/// </summary>
		public const int ShutdownNowMessage = 29000;
		/// <summary>
		/// Top position the form is moved to whenever a notice panel becomes visible.
		/// </summary>
		private const int OffsetFromTopAfterVisibilityChange = 10;

		private const string AutoRunRoot = @"HKEY_LOCAL_MACHINE";
		/// <summary>
		/// Registry key used for autostart; the program's entry is written under AutoRunValueName,
		/// and the entry under AutoRunOldValueName is deleted on install.
		/// </summary>
		private const string AutoRunKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
		private const string AutoRunValueName = "Line Speed Meter";
		private const string AutoRunOldValueName = "Line Speed Meter V3.0";

		/// <summary>
		/// Prefix removed by StripHttpFromProxy; it is matched case-insensitively.
		/// </summary>
		private const string HttpPrefix = "http://";

		/// <summary>
		/// Set through StartupMinimized before the form loads; when true, Load hides the form so
		/// only the tray icon remains.
		/// </summary>
		private bool startupMinimized;
		/// <summary>
		/// Passed to TestingEngine.StartEngine on Load; only writable through SoapEndPoint.
		/// </summary>
		private string soapEndPoint = String.Empty;

		/// <summary>
		/// Tray icon modes applied by SetIconState; RunningTest is the only one that starts the
		/// animation timer.
		/// </summary>
		private enum NotifyIconState { Stationary, Disabled, RunningTest, UserIntervention};

		/// <summary>
		/// Holds the engine's thread in Instance_FirstTestEverAboutToRun until the UI thread has
		/// shown its first-test message box; being auto-reset, each Set releases one wait.
		/// </summary>
		private AutoResetEvent waitForUserConfirmation = new AutoResetEvent(false);

		/// <summary>
		/// Notice panels hosted in panContainer; testingDisabled is handed to the constructors of
		/// the others.
		/// </summary>
		private TestingDisabled testingDisabled;
		private Messages messages;
		private ConfirmationAfterIPChange confirmationAfterIPChange;
		private ConfirmationPeriodic confirmationPeriodic;
		private NewVersion newVersion;
		private PerceptionSurvey perceptionSurvey;
		/// <summary>
		/// Debounce timer for the frequency box: each edit restarts it as a 200 ms one-shot, so
		/// only the last edit in a burst reaches UpDownRefreshThread.
		/// </summary>
		private System.Threading.Timer upDownRefreshTimer;

		/// <summary>
		/// Both statics are assigned during Load; ExitProgram closes the options window and main
		/// form through them.
		/// </summary>
		private static OptionUI options;
		private static  UserInterface userInterface;

		/// <summary>
		/// True from TestStarted until TestFinished; RunTest_Click uses it to choose between
		/// starting and cancelling.
		/// </summary>
		private bool testRunning;
		/// <summary>
		/// Set when the user asks to cancel; it blocks a second cancel request and makes
		/// Instance_TestSucceeded drop the results, and TestStarted and TestFinished clear it.
		/// </summary>
		private bool cancellingTest;
		/// <summary>
		/// While false, FormClosing cancels the close and hides the form; WndProc, PreFilterMessage
		/// and ExitProgram set it so a real exit can proceed.
		/// </summary>
		internal static bool applicationClosing;
		/// <summary>
		/// Frame counter for the tray animation, reset to 0 each time the RunningTest state is
		/// entered.
		/// </summary>
		private int animationTickCount;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblTestFrequency;
		private System.Windows.Forms.NumericUpDown txtTestFrequency;
		private System.Windows.Forms.Label lblTimesPerDay;
		private System.Windows.Forms.Panel panContainer;
		private System.Windows.Forms.NotifyIcon notifyIcon;
		private System.Windows.Forms.Timer notifyIconAnimation;
		private System.Windows.Forms.Panel panTimeUntilNextTest;
		private System.Windows.Forms.Label lblTimeUntilNextTest;
		private System.Windows.Forms.Label lblLastResult;
		private System.Windows.Forms.Panel panContactingServer;
		private System.Windows.Forms.Label lblContactingServer;
		private System.Windows.Forms.Panel panTestProgress;
		private System.Windows.Forms.ProgressBar barTestProgress;
		private System.Windows.Forms.Label lblPhaseXofY;
		private System.Windows.Forms.Panel panTestingFrequency;
		private System.Windows.Forms.ContextMenuStrip sysTrayMenu;
		private System.Windows.Forms.ToolStripMenuItem mnuRunTestNow;
		private System.Windows.Forms.ToolStripSeparator mnuSep1;
		private System.Windows.Forms.ToolStripMenuItem mnuOpen;
		private System.Windows.Forms.ToolStripSeparator mnuSep2;
		private System.Windows.Forms.ToolStripMenuItem mnuExit;
		private System.Windows.Forms.ToolStripMenuItem mnuResults;
		private System.Windows.Forms.ToolStripMenuItem mnuProfile;
		private System.Windows.Forms.ToolStripSeparator mnuSep3;
		private System.Windows.Forms.Button cmdResultsPage;
		private System.Windows.Forms.Button cmdProfilePage;
		private System.Windows.Forms.Button cmdOptions;
		private System.Windows.Forms.Button cmdRunTest;
		private System.Windows.Forms.Label lblHelp;
		private System.Windows.Forms.PictureBox pgrContactingServer;


		#region constructor

		/// <summary>
		/// Only builds the controls; engine wiring and startup wait for the Load event.
		/// </summary>
		public UserInterface()
		{
			InitializeComponent();
		}

		#endregion

		#region UserInterface events
		private void UserInterface_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Registers PreFilterMessage for the messages of this thread's loop, so
				// ShutdownNowMessage is watched for from now on.
				Application.AddMessageFilter(this);
				// Must exist before InitialSetupUI, which forces its window handle and, through
				// SetupButtonVisibility, calls its Show methods.
				options = new OptionUI(this);

				Trace.WriteLine("Main form loading"); 
				Trace.WriteLine("Options loaded"); 

				// Localized texts are applied before the layout code runs, since label and button
				// texts are replaced here.
				SetupText();
				InitialSetupUI();

				// ExitProgram closes the form through this static reference.
				userInterface = this;
				Trace.WriteLine("UI configured"); 

				// Started only after InitialSetupUI has subscribed every handler, so no engine
				// event is raised without one listening.
				TestingEngine.Instance.StartEngine(soapEndPoint);
				Trace.WriteLine("LSM engine started");

				// A form started minimized is hidden once its first showing is done (Mono shows it
				// after Load), which keeps it out of view and off the taskbar; only the tray icon
				// remains. The taskbar setting is left alone: changing it recreates the handle,
				// which under Mono hangs inside Load and, on opening, runs Load a second time.
				if (startupMinimized)
				{
					this.BeginInvoke(new MethodInvoker(this.Hide));
					this.WindowState = FormWindowState.Minimized;
					this.Visible = false;
				}

				MemoryManagement.FlushMemory();
			}
			#region exception handling
			catch (Exception ex)
			{
				// Any startup failure is logged, shown to the user and ends this thread's message
				// loop.
				TestingEngine.Instance.LogException(ex);
				MessageBox.Show(UserInterfaceRes.StartupError, UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				Application.ExitThread();
			}
			#endregion
		}

		/// <summary>
		/// Restores the arrow cursor after a panel's StatusReport asked for the hourglass.
		/// </summary>
		private void StatusReportEnded(object sender, EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Only switches to the wait cursor when asked; otherwise the cursor is left as it is until
		/// StatusReportEnded.
		/// </summary>
		private void StatusReport(object sender, StatusReportEventArgs e)
		{
			if (e.ShowHourglass)
			{
				this.Cursor = Cursors.WaitCursor;
			}
		}

		/// <summary>
		/// Builds the notice panels and wires the form to the engine. Panels are added in a fixed
		/// order because SetupUI stacks them top to bottom in Controls order; each panel's
		/// VisibleChanged and SizeChanged rerun that layout.
		/// </summary>
		private void InitialSetupUI()
		{
			#region Controls
			this.Icon = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.LineSpeedMeter;
			SetIconState(NotifyIconState.Stationary);

			// Created first because every other panel receives it in its constructor.
			testingDisabled = new TestingDisabled();
			testingDisabled.VisibleChanged += new EventHandler(Control_VisibleChanged);
			testingDisabled.SizeChanged += new EventHandler(Control_SizeChanged);
			this.panContainer.Controls.Add(testingDisabled);

			messages = new Messages(testingDisabled);
			messages.VisibleChanged += new EventHandler(Control_VisibleChanged);
			messages.SizeChanged += new EventHandler(Control_SizeChanged);
			messages.StatusReport += new StatusReportEventHandler(StatusReport);
			messages.StatusReportEnded += new EventHandler(StatusReportEnded);
			this.panContainer.Controls.Add(messages);

			confirmationAfterIPChange = new ConfirmationAfterIPChange(testingDisabled);
			confirmationAfterIPChange.VisibleChanged += new EventHandler(Control_VisibleChanged);
			confirmationAfterIPChange.SizeChanged += new EventHandler(Control_SizeChanged);
			confirmationAfterIPChange.StatusReport += new StatusReportEventHandler(StatusReport);
			confirmationAfterIPChange.StatusReportEnded += new EventHandler(StatusReportEnded);
			this.panContainer.Controls.Add(confirmationAfterIPChange);

			confirmationPeriodic = new ConfirmationPeriodic(testingDisabled, confirmationAfterIPChange);
			confirmationPeriodic.VisibleChanged += new EventHandler(Control_VisibleChanged);
			confirmationPeriodic.SizeChanged += new EventHandler(Control_SizeChanged);
			confirmationPeriodic.StatusReport += new StatusReportEventHandler(StatusReport);
			confirmationPeriodic.StatusReportEnded += new EventHandler(StatusReportEnded);
			this.panContainer.Controls.Add(confirmationPeriodic);

			newVersion = new NewVersion(testingDisabled);
			newVersion.VisibleChanged += new EventHandler(Control_VisibleChanged);
			newVersion.SizeChanged += new EventHandler(Control_SizeChanged);
			this.panContainer.Controls.Add(newVersion);

			perceptionSurvey = new PerceptionSurvey(testingDisabled);
			perceptionSurvey.VisibleChanged += new EventHandler(Control_VisibleChanged);
			perceptionSurvey.SizeChanged += new EventHandler(Control_SizeChanged);
			perceptionSurvey.StatusReport += new StatusReportEventHandler(StatusReport);
			perceptionSurvey.StatusReportEnded += new EventHandler(StatusReportEnded);
			this.panContainer.Controls.Add(perceptionSurvey);

			// Mono marshals Invoke only to the thread that created a control's handle, and a
			// hidden control has none until it is first shown. The panels and the options window
			// get theirs here, on the UI thread, before the engine can raise events.
			foreach (Control control in this.panContainer.Controls)
			{
				// Reading Handle forces the handle to be created; the ToString result is
				// discarded.
				control.Handle.ToString();
			}
			options.Handle.ToString();
			#endregion

			#region wire up events

			TestingEngine.Instance.FirstTestEverAboutToRun += new EventHandler(Instance_FirstTestEverAboutToRun);
			TestingEngine.Instance.TestStarted += new EventHandler(Instance_TestStarted);
			TestingEngine.Instance.TestProgress += new EventHandler<TestProgressEventArgs>(Instance_TestProgress);
			TestingEngine.Instance.TestFinished += new EventHandler<TestFinishedEventArgs>(Instance_TestFinished);
			TestingEngine.Instance.TestFailed += new EventHandler<TestFailedEventArgs>(Instance_TestFailed);
			TestingEngine.Instance.TestSucceeded += new EventHandler<TestSucceededEventArgs>(Instance_TestSucceeded);
			TestingEngine.Instance.SoapCall +=new EventHandler<SoapCallEventArgs>(Instance_SoapCall);
			TestingEngine.Instance.SoapCallCompleted +=new EventHandler<SoapCallCompletedEventArgs>(Instance_SoapCallCompleted);
			TestingEngine.Instance.SoapCallFailed += new EventHandler<SoapCallFailedEventArgs>(Instance_SoapCallFailed);
			TestingEngine.Instance.NextTestCountdown +=new EventHandler<NextTestCountdownEventArgs>(Instance_NextTestCountDown);
			TestingEngine.Instance.UserInterfaceControlStatus +=new EventHandler<UserInterfaceControlStatusEventArgs>(UserInterfaceControlStatus);
			TestingEngine.Instance.WindowTitleChanged +=new EventHandler(WindowTitleChanged);
			TestingEngine.Instance.LastSpeedResultsAvailable +=new EventHandler<LastSpeedResultsAvailableEventArgs>(LastSpeedResultsAvailable);
			TestingEngine.Instance.TestingScheduleChanged +=new EventHandler(TestingScheduleChanged);
			TestingEngine.Instance.BackgroundImageChanged +=new EventHandler(Instance_BackgroundImageChanged);

			#endregion

			#region Status bars

			// The three status strips share one spot along the bottom of the client area, at full
			// width; for a 480 by 285 client area and a 24-high strip, Top is 285 - 24 = 261.
			// MakeStatusPanelVisible decides which one is on top.
			panContactingServer.Left = 0;
			panContactingServer.Width = this.ClientSize.Width;
			panContactingServer.Top = this.ClientSize.Height - panContactingServer.Height;
			panTestProgress.Left = 0;
			panTestProgress.Width = this.ClientSize.Width;
			panTestProgress.Top = this.ClientSize.Height - panTestProgress.Height;
			panTimeUntilNextTest.Left = 0;
			panTimeUntilNextTest.Width = this.ClientSize.Width;
			panTimeUntilNextTest.Top = this.ClientSize.Height - panTimeUntilNextTest.Height;

			panContactingServer.Visible = false;
			panTestProgress.Visible = false;
			panTimeUntilNextTest.Visible = true;

			// Only these two strips are watched: when both are hidden, the countdown strip is
			// brought back.
			panContactingServer.VisibleChanged += new EventHandler(StatusBar_VisibleChanged);
			panTestProgress.VisibleChanged += new EventHandler(StatusBar_VisibleChanged);

			#endregion

			// The single border set in the layout is removed at run time.
			this.panContainer.BorderStyle = BorderStyle.None;

			// Infinite due time and period keep the timer idle until the frequency box is edited.
			this.upDownRefreshTimer = new System.Threading.Timer(UpDownRefreshThread, null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);

			// When the server sets the frequency, the box keeps its layout value of 12 and its
			// panel is hidden by SetupButtonVisibility and SetupTestingSchedule.
			if (!TestingEngine.Instance.ServerControlledTestFrequency)
			{
				this.txtTestFrequency.Text = TestingEngine.Instance.TestFrequency.ToString(CultureInfo.CurrentCulture);
			}

			SetupUI();
			SetupButtonVisibility();
			SetupWindowTitle();
			SetupTestingSchedule();
			SetupBackgroundImage();

		}

		/// <summary>
		/// Replaces the bracketed placeholder texts from the layout with localized resource
		/// strings.
		/// </summary>
		private void SetupText()
		{
			lblTestFrequency.Text = UserInterfaceRes.TestFrequency;
			lblTimesPerDay.Text = UserInterfaceRes.TimesPerDay;

			cmdRunTest.Text = UserInterfaceRes.RunTestNow;
			cmdProfilePage.Text = UserInterfaceRes.MyProfile;
			cmdResultsPage.Text = UserInterfaceRes.MyResults;
			cmdOptions.Text = UserInterfaceRes.Options;

			mnuRunTestNow.Text = UserInterfaceRes.MenuRunTestNow;
			mnuOpen.Text = UserInterfaceRes.MenuOpen;
			mnuExit.Text = UserInterfaceRes.MenuExit;
			mnuResults.Text = UserInterfaceRes.MenuResults;
			mnuProfile.Text = UserInterfaceRes.MenuProfile;

			lblHelp.Text = UserInterfaceRes.HelpFAQs;
		}

		/// <summary>
		/// Stacks the visible notice panels from y = 0 with ControlSpacing between them, then sizes
		/// the form. Example: two visible panels 40 and 60 high get tops 0 and 45, y ends at 110,
		/// panContainer height is 105, form height is 210 + 110 + 24 = 344, and width is 540. With
		/// none visible, y stays 0, height is 234 and width is 486.
		/// </summary>
		private void SetupUI()
		{
			int y = 0;

			foreach (UserControl control in this.panContainer.Controls)
			{
				if (control.Visible)
				{
					control.Top = y;
					control.Left = 0;
					control.Width = this.panContainer.Width;
					y += control.Height + ControlSpacing;
				}
			}

			// Removes the gap added after the last stacked panel.
			this.panContainer.Height = y - ControlSpacing;

			//the total of the control heights might be negative because of the way the margings work
			this.Height = EmptyHeight + y + this.panContactingServer.Height;
			
			// Any visible notice panel, judged by y, widens the form to ExpandedWidth.
			if (y > 0)
				this.Width = ExpandedWidth;
			else
				this.Width = StandardWidth;

			//Reset the ArrowIconInTheSysTray
			if (testingDisabled.IsTestingDisabled)
				SetIconState(NotifyIconState.Disabled); //diable the system tray icon as testing is disabled
			else if (this.messages.IsUserInterventionRequired || this.confirmationAfterIPChange.IsUserInterventionRequired ||
				this.confirmationPeriodic.IsUserInterventionRequired || this.newVersion.IsUserInterventionRequired ||
				this.perceptionSurvey.IsUserInterventionRequired)
				SetIconState(NotifyIconState.UserIntervention); //User intervention is required
			else
				SetIconState(NotifyIconState.Stationary); //No user interventio required

			//set the width for each visible control as we could have childrean in here
			foreach (UserControl control in this.panContainer.Controls)
			{
				if (control.Visible)
				{
					control.Width = this.panContainer.Width;
				}
			}

			//the test frequency can only be changed when the settings can be saved
			this.txtTestFrequency.Enabled = TestingEngine.Instance.CanWriteToDiskStore();

		}

		/// <summary>
		/// Applies the engine's flags for hiding the run, results and profile commands on both the
		/// buttons and the tray menu, plus the log and analysis windows in options.
		/// </summary>
		private void SetupButtonVisibility()
		{
			cmdRunTest.Visible = !TestingEngine.Instance.DisableManualTestButton;
			mnuRunTestNow.Visible = !TestingEngine.Instance.DisableManualTestButton;
			// This separator sits just below the run-test menu item, so it follows that item's
			// visibility.
			mnuSep2.Visible = !TestingEngine.Instance.DisableManualTestButton;

			cmdProfilePage.Visible = (!TestingEngine.Instance.DisableProfilePageButton);
			mnuProfile.Visible = (!TestingEngine.Instance.DisableProfilePageButton);

			cmdResultsPage.Visible = (!TestingEngine.Instance.DisableResultsPageButton);
			mnuResults.Visible = (!TestingEngine.Instance.DisableResultsPageButton);

			// The separator before Exit stays only while the results or profile item is shown.
			mnuSep3.Visible = (this.mnuResults.Visible || this.mnuProfile.Visible);

			options.ShowLogWindow(!TestingEngine.Instance.HideLogWindow);
			options.ShowDetailedAnalysisWindow(!TestingEngine.Instance.HideDetailedAnalysisWindow);

			// The same rule is applied again by SetupTestingSchedule when the engine reports a
			// schedule change.
			this.panTestingFrequency.Visible = !TestingEngine.Instance.ServerControlledTestFrequency;

			//move the testing frequency panel up to the button row if the run test, results and profile buttons are disabled
			if (TestingEngine.Instance.DisableManualTestButton && TestingEngine.Instance.DisableResultsPageButton && TestingEngine.Instance.DisableProfilePageButton)
			{
				// With all three buttons hidden, the panel moves up to the upper button row (Top
				// 109 in the layout); otherwise it sits on the run-test row (Top 143).
				panTestingFrequency.Top = cmdProfilePage.Top;
			}
			else
			{
				panTestingFrequency.Top = cmdRunTest.Top;
			}
		}

		/// <summary>
		/// Stopping the animation first keeps a pending tick from overwriting a static icon that is
		/// set below.
		/// </summary>
		private void SetIconState(NotifyIconState notifyIconState)
		{
			notifyIconAnimation.Enabled = false;

			switch (notifyIconState)
			{
				case NotifyIconState.Stationary:
					this.notifyIcon.Icon = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.SystemTray;
					break;
				case NotifyIconState.Disabled:
					this.notifyIcon.Icon = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.TestingDisabled;
					break;
				case NotifyIconState.UserIntervention:
					this.notifyIcon.Icon = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.UserInterventionRequired;
					break;
				case NotifyIconState.RunningTest:
					animationTickCount = 0;
					this.notifyIcon.Icon = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.boil01;
					// 300 ms per frame overrides the 200 ms interval from the layout.
					this.notifyIconAnimation.Interval = 300;
					this.notifyIconAnimation.Enabled = true;
					break;
			}
		}

		/// <summary>
		/// The counter is incremented before the switch, so the first tick after a start shows
		/// boil02; at count 8 it wraps to boil01, giving one full cycle of eight frames every 2.4 s
		/// at 300 ms.
		/// </summary>
		private void notifyIconAnimation_Tick(object sender, System.EventArgs e)
		{
			animationTickCount++; 
			switch (animationTickCount % 8 )
			{
				case 0:
					this.notifyIcon.Icon = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.boil01;
					break;
				case 1:
					this.notifyIcon.Icon = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.boil02;
					break;
				case 2:
					this.notifyIcon.Icon = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.boil03;
					break;
				case 3:
					this.notifyIcon.Icon = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.boil04;
					break;
				case 4:
					this.notifyIcon.Icon = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.boil05;
					break;
				case 5:
					this.notifyIcon.Icon = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.boil06;
					break;
				case 6:
					this.notifyIcon.Icon = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.boil07;
					break;
				case 7:
					this.notifyIcon.Icon = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.boil08;
					break;
			}
		}

		/// <summary>
		/// Builds the tray tooltip from the result title plus whichever speeds are present; when
		/// both are null the tooltip keeps its earlier text, such as the window title from
		/// SetupWindowTitle.
		/// </summary>
		private void SetNotifyIconMessage(double? downloadSpeed, double? uploadSpeed) 
		{
			if (downloadSpeed != null || uploadSpeed != null)
			{
				//show the last speed results in the system tray
				notifyIcon.Text = UserInterfaceRes.NotifyIconResultTitle;

				if (downloadSpeed != null)
				{
					notifyIcon.Text += " " + string.Format(UserInterfaceRes.LastResultDownload, downloadSpeed.ToString());
				}

				if (uploadSpeed != null)
				{
					notifyIcon.Text += " " + string.Format(UserInterfaceRes.LastResultUpload, uploadSpeed.ToString());
				}
			}

		}
		#endregion

		#region UI to TestingEngine Events

		/// <summary>
		/// Every engine handler follows this pattern: off the UI thread it calls itself through
		/// Invoke, which blocks the engine's thread until the UI-thread call returns. A failure
		/// message is shown only for manual tests; scheduled failures are silent.
		/// </summary>
		private void Instance_TestFailed(object sender, TestFailedEventArgs e)
		{

			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler<TestFailedEventArgs>(Instance_TestFailed), new object[] { sender, e });
			}
			else
			{
				if (e.ManualSpeedTest)
				{
					MessageBox.Show(UserInterfaceRes.TestFailed, UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

			}
		}

		/// <summary>
		/// Results are saved, shown in the tray and, for manual tests, opened in a Results window
		/// titled like this form; all of this is skipped while a cancel is pending.
		/// </summary>
		private void Instance_TestSucceeded(object sender, TestSucceededEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler<TestSucceededEventArgs>(Instance_TestSucceeded), new object[] { sender, e });
			}
			else
			{
				if (!cancellingTest)
				{
					//Save the results in the detailed analysis file
					DetailedAnalysis.SaveResults(e.DownloadResult, e.UploadResult, e.ParallelDownloadResult, e.ParallelUploadResult);

					SetNotifyIconMessage(e.LastDownloadSpeedResultKBitsPerSec, e.LastUploadSpeedResultKBitsPerSec);

					//if it was a manual test we show the results
					if (e.ManualSpeedTest)
					{
						Results results = new Results(this.Text);
						results.DownloadSpeed = e.LastDownloadSpeedResultKBitsPerSec;
						results.UploadSpeed = e.LastUploadSpeedResultKBitsPerSec;
						results.UploadResultAffectedByInterferingProcesses = e.UploadResultAffectedByInterferingProcesses;
						results.Show();
					}

				}
			}
		}

		/// <summary>
		/// Clears both test flags, restores the run button, hides the progress strip (whose
		/// VisibleChanged brings back the countdown) and reruns SetupUI, which also replaces the
		/// animated tray icon.
		/// </summary>
		private void Instance_TestFinished(object sender, TestFinishedEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler<TestFinishedEventArgs>(Instance_TestFinished), new object[] { sender, e });
			}
			else
			{
				testRunning = false;
				cancellingTest = false;

				SetupUIAtEndOfTest();

				this.panTestProgress.Visible = false;

				SetupUI();
			}

			// Sits outside the if/else, so it runs on whichever thread called, after the UI work.
			MemoryManagement.FlushMemory();
		}

		/// <summary>
		/// OverallProgress must fall within the bar's Minimum and Maximum, 0 to 100 as the layout
		/// leaves them, or setting Value throws ArgumentOutOfRangeException.
		/// </summary>
		private void Instance_TestProgress(object sender, TestProgressEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler<TestProgressEventArgs>(Instance_TestProgress), new object[] { sender, e });
			}
			else
			{
				lblPhaseXofY.Text = e.Message;
				barTestProgress.Value = e.OverallProgress;
				MakeStatusPanelVisible(panTestProgress);
			}
		}

		/// <summary>
		/// Repeats the cancel-button setup that RunTest_Click applies for manual tests, so
		/// scheduled tests also show Cancel; Refresh paints the strip at once.
		/// </summary>
		private void Instance_TestStarted(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler(Instance_TestStarted), new object[] { sender, e });
			}
			else
			{
				testRunning = true;
				cancellingTest = false;

				SetupUIAtStartOfTest();

				MakeStatusPanelVisible(panTestProgress);

				lblPhaseXofY.Text = UserInterfaceRes.StartingTest;
				barTestProgress.Value = 0;
				SetIconState(NotifyIconState.RunningTest);

				this.panTestProgress.Refresh();
			}
		}

		/// <summary>
		/// From the engine's thread it invokes itself and then waits on waitForUserConfirmation.
		/// The UI-thread call shows a modal box and then calls Set; since Invoke returns only after
		/// that, WaitOne finds the event already signalled and consumes it.
		/// </summary>
		private void Instance_FirstTestEverAboutToRun(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler(Instance_FirstTestEverAboutToRun), new object[] { sender, e });
				waitForUserConfirmation.WaitOne();
			}
			else
			{
				MessageBox.Show(UserInterfaceRes.FirstTest, UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				waitForUserConfirmation.Set();
			}
		}

		/// <summary>
		/// Turns the run button and menu item into a cancel command; the font goes to regular here
		/// and back to bold at the end of the test.
		/// </summary>
		private void SetupUIAtStartOfTest()
		{
			cmdRunTest.Text = UserInterfaceRes.CancelTest;
			cmdRunTest.Font = new Font(cmdRunTest.Font, FontStyle.Regular);
			cmdRunTest.BackgroundImage = SyroDor.LineSpeedMeter.Properties.Resources.CancelButton;

			mnuRunTestNow.Text = UserInterfaceRes.MenuCancelTest;
			mnuRunTestNow.Image = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.StopTest;
		}

		private void SetupUIAtEndOfTest()
		{
			// Re-enables the menu item that RunTest_Click disabled while a cancel was pending.
			cmdRunTest.Enabled = true;
			cmdRunTest.Text = UserInterfaceRes.RunTestNow;
			cmdRunTest.Font = new Font(cmdRunTest.Font, FontStyle.Bold);
			cmdRunTest.BackgroundImage = SyroDor.LineSpeedMeter.Properties.Resources.BlueButton;

			mnuRunTestNow.Enabled = true;
			mnuRunTestNow.Text = UserInterfaceRes.MenuRunTestNow;
			mnuRunTestNow.Image = SyroDor.LineSpeedMeter.UI.UserInterfaceRes.RunTest;
		}

		#endregion

		#region run test now button
		/// <summary>
		/// Shared by the button and the tray menu item. The first click starts a test and shows
		/// Cancel before the engine raises TestStarted. A click during a test requests a cancel
		/// once, shows the Wait text and disables the menu item; further clicks do nothing until
		/// TestFinished clears cancellingTest.
		/// </summary>
		private void RunTest_Click(object sender, System.EventArgs e)
		{
			if (!testRunning)
			{
				SetupUIAtStartOfTest();

				TestingEngine.Instance.StartSpeedTest();
			}
			else
			{
				if (!cancellingTest)
				{
					cmdRunTest.Text = UserInterfaceRes.Wait;
					this.mnuRunTestNow.Enabled = false;
					cmdRunTest.BackgroundImage = SyroDor.LineSpeedMeter.Properties.Resources.BlueButton;

					cancellingTest = true;

					TestingEngine.Instance.CancelSpeedTest();
				}
			}
        }
		#endregion

		#region soap progress

		private void Instance_SoapCallFailed(object sender, SoapCallFailedEventArgs e)
		{

			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler<SoapCallFailedEventArgs>(Instance_SoapCallFailed), new object[] { sender, e });
			}
		}

		/// <summary>
		/// Hiding the strip raises StatusBar_VisibleChanged, which shows the countdown again unless
		/// test progress is visible.
		/// </summary>
		private void Instance_SoapCallCompleted(object sender, SoapCallCompletedEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler<SoapCallCompletedEventArgs>(Instance_SoapCallCompleted), new object[] { sender, e });
			}
			else
			{
				panContactingServer.Visible = false;
			}
		}

		/// <summary>
		/// The first attempt shows plain text; later ones fill in the attempt numbers, e.g. attempt
		/// 2 of 3 is formatted with 2 and 3. Refresh repaints the label at once.
		/// </summary>
		private void Instance_SoapCall(object sender, SoapCallEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler<SoapCallEventArgs>(Instance_SoapCall), new object[] { sender, e });
			}
			else
			{
				MakeStatusPanelVisible(panContactingServer);

				if (e.CurrentAttempt == 1)
				{
					lblContactingServer.Text = UserInterfaceRes.ContactingServer;
				}
				else
				{
					lblContactingServer.Text = String.Format(CultureInfo.CurrentCulture, UserInterfaceRes.ContactingServerWithProgress, e.CurrentAttempt , e.TotalAttempts);
				}
				
				lblContactingServer.Refresh();

			}
		}

		/// <summary>
		/// Runs on both show and hide of either strip; the countdown returns only when neither is
		/// visible.
		/// </summary>
		private void StatusBar_VisibleChanged(object sender, EventArgs e)
		{
			if (!panContactingServer.Visible && ! panTestProgress.Visible)
			{
				MakeStatusPanelVisible(panTimeUntilNextTest);
			}
		}

		/// <summary>
		/// Shows the given strip and brings it to the front of the shared spot; the other strips
		/// keep their Visible state underneath. Any panel other than these three throws.
		/// </summary>
		private void MakeStatusPanelVisible(Panel panel)
		{
			if (panel == panTimeUntilNextTest)
			{
				panTimeUntilNextTest.Visible = true;
				panTimeUntilNextTest.BringToFront();
				panTimeUntilNextTest.Refresh();
			}
			else if (panel == panTestProgress)
			{
				panTestProgress.Visible = true;
				panTestProgress.BringToFront();
				panTestProgress.Refresh();
			}
			else if (panel == panContactingServer)
			{
				panContactingServer.Visible = true;
				panContactingServer.BringToFront();
				panContactingServer.Refresh();
			}
			else
			{
				throw new InvalidOperationException("An invalid panel was passed in");
			}
		}
		#endregion

		#region next test countdown

		/// <summary>
		/// More than 3 minutes shows hours and minutes, e.g. 2:45:30 gives 2 and 45, and 27:10
		/// gives 27 because TotalHours is truncated. Exactly 3 minutes or less shows minutes and
		/// seconds, e.g. 0:02:15 gives 2 and 15, and 0:03:00 gives 3 and 0.
		/// </summary>
		private void Instance_NextTestCountDown(object sender, NextTestCountdownEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler<NextTestCountdownEventArgs>(Instance_NextTestCountDown), new object[] { sender, e });
			}
			else
			{
				if (e.TimeUntilNextTest > new TimeSpan(0, 3, 0))
				{
					lblTimeUntilNextTest.Text = String.Format(CultureInfo.CurrentCulture, UserInterfaceRes.NextTestTimeHrMin, (int)e.TimeUntilNextTest.TotalHours, e.TimeUntilNextTest.Minutes);
				}
				else
				{
					lblTimeUntilNextTest.Text = String.Format(CultureInfo.CurrentCulture,   UserInterfaceRes.NextTestTimeMinSec, (int)e.TimeUntilNextTest.TotalMinutes, e.TimeUntilNextTest.Seconds);
				}

				lblTimeUntilNextTest.Visible = true;
			}
		}
		#endregion

		#region last results label

		/// <summary>
		/// Builds the last-result label from the title plus whichever speeds are present, formatted
		/// with the current culture; with neither present the label is cleared but still shown.
		/// </summary>
		private void LastSpeedResultsAvailable(object sender, LastSpeedResultsAvailableEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler<LastSpeedResultsAvailableEventArgs>(LastSpeedResultsAvailable), new object[] { sender, e });
			}
			else
			{              
                if (e.LastDownloadSpeedResultKBitsPerSec != null || e.LastUploadSpeedResultKBitsPerSec != null)
                {
                    lblLastResult.Text = UserInterfaceRes.LastResultTitle;

                    if (e.LastDownloadSpeedResultKBitsPerSec != null)
                    {
                        lblLastResult.Text += " " + String.Format(CultureInfo.CurrentCulture, UserInterfaceRes.LastResultDownload, e.LastDownloadSpeedResultKBitsPerSec);
                    }

                    if (e.LastUploadSpeedResultKBitsPerSec != null)
                    {
                        lblLastResult.Text += " " + String.Format(CultureInfo.CurrentCulture, UserInterfaceRes.LastResultUpload, e.LastUploadSpeedResultKBitsPerSec);
                    }
                }
                else
                {
                    lblLastResult.Text = "";
                }

                lblLastResult.Visible = true;
			}
        }
        #endregion

        #region resizing form

        private void flowLayout_ClientSizeChanged(object sender, System.EventArgs e)
		{
			 SetupUI();
		}

		private void Control_SizeChanged(object sender, EventArgs e)
		{
			SetupUI();
		}

		/// <summary>
		/// Pumps queued messages, which can run other handlers first, before laying out; when a
		/// panel appears, the form is also moved near the top of the screen.
		/// </summary>
		private void Control_VisibleChanged(object sender, EventArgs e)
		{
			Application.DoEvents();

			SetupUI();

			if (((UserControl)sender).Visible)
			{
				this.Top = OffsetFromTopAfterVisibilityChange; //ensure that the top of the form is visible
			}
		}

		#endregion

		#region controls

		/// <summary>
		/// Each edit restarts the one-shot debounce timer at 200 ms; KeyUp also restarts it so
		/// typed digits are picked up, not only committed values.
		/// </summary>
		private void txtTestFrequency_ValueChanged(object sender, EventArgs e)
		{
			this.upDownRefreshTimer.Change((int)new TimeSpan(0, 0, 0, 0, 200).TotalMilliseconds, System.Threading.Timeout.Infinite);
		}

		private void txtTestFrequency_KeyUp(object sender, KeyEventArgs e)
		{
			this.upDownRefreshTimer.Change((int)new TimeSpan(0, 0, 0, 0, 200).TotalMilliseconds, System.Threading.Timeout.Infinite);
		}

		/// <summary>
		/// Runs on a thread-pool thread when the debounce timer fires and marshals to the UI
		/// thread. The engine is updated only when the text differs from its current value and
		/// parses to 1..48, the same range as the box; e.g. "12" against a current 12 is skipped
		/// and "60" is rejected.
		/// </summary>
		private void UpDownRefreshThread(object state)
		{
			if (this.InvokeRequired)
			{ 
				//get on the main thread
				this.Invoke(new TimerCallback(UpDownRefreshThread), new object[] { null });
			}
			else
			{
				int frequency;

				if (TestingEngine.Instance.TestFrequency.ToString(CultureInfo.CurrentCulture) != this.txtTestFrequency.Text 
					&& Int32.TryParse(this.txtTestFrequency.Text, out frequency) 
					&& frequency >= 1 && frequency <= 48 )
				{
					TestingEngine.Instance.TestFrequency = Int32.Parse(this.txtTestFrequency.Text, CultureInfo.CurrentCulture);
				}
			}
		}

		private void cmdResultsPage_Click(object sender, EventArgs e)
		{
			TestingEngine.Instance.GoToResultsPage();
		}

		private void cmdProfilePage_Click(object sender, EventArgs e)
		{
			TestingEngine.Instance.GoToProfilePage();
		}

		/// <summary>
		/// The engine reports changed button flags; they are reapplied on the UI thread.
		/// </summary>
		private void UserInterfaceControlStatus(object sender, UserInterfaceControlStatusEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler<UserInterfaceControlStatusEventArgs>(UserInterfaceControlStatus), new object[] { sender, e });
			}
			else
			{
				SetupButtonVisibility();
			}
		}

		private void WindowTitleChanged(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler(WindowTitleChanged), new object[] { sender, e });
			}
			else
			{
				SetupWindowTitle();
			}
		}

		/// <summary>
		/// The same options window is reused; BringToFront raises it if it is already open.
		/// </summary>
		private void cmdOptions_Click(object sender, EventArgs e)
		{
			options.Show();
            options.BringToFront();
		}
		#endregion

		#region notify icon (sys tray)
		#region context menu click
		private void mnuOpen_Click(object sender, EventArgs e)
		{
			ActivateApplication();
		}

		private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			ActivateApplication();
		}

		/// <summary>
		/// Exit asks for confirmation, then ExitProgram(false) cancels any test and closes the
		/// windows.
		/// </summary>
		private void mnuExit_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(UserInterfaceRes.ExitMessage, UserInterfaceRes.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				ExitProgram(false);
			}
		}
		#endregion

		#region balloon tip
		/// <summary>
		/// Unless a real exit is under way, closing is cancelled and the form is hidden to the
		/// tray. The 3 second balloon tip appears only the first time, recorded by storing "True"
		/// in the custom setting. During a real exit, ExitProgram(true) ends the message loop.
		/// </summary>
		private void UserInterface_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!applicationClosing)
			{
				e.Cancel = true;
				DeactivateApplication();

				if (string.IsNullOrEmpty(TestingEngine.Instance.GetCustomSetting("HasMessageAppearedInSystemTray")))
				{
					this.notifyIcon.ShowBalloonTip((int)new TimeSpan(0, 0, 3).TotalMilliseconds, UserInterfaceRes.BaloonToolTipTitle, UserInterfaceRes.BaloonToolTipMessage, ToolTipIcon.Info);
					TestingEngine.Instance.SetCustomSetting("HasMessageAppearedInSystemTray", true.ToString());
				}
			}
			else
			{
				ExitProgram(true);
			}
		}
		#endregion
		#endregion

		#region button events
		private void mnuResults_Click(object sender, EventArgs e)
		{
			TestingEngine.Instance.GoToResultsPage();
		}

		private void mnuProfile_Click(object sender, EventArgs e)
		{
			TestingEngine.Instance.GoToProfilePage();
		}

		private void lblHelp_LinkClicked(object sender, EventArgs e)
		{
			TestingEngine.Instance.GoToHelpPage();
		}
		#endregion

		#region testing schedule
		void TestingScheduleChanged(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler(TestingScheduleChanged), new object[] { sender, e });
			}
			else
			{
				SetupTestingSchedule();
			}

		}

		/// <summary>
		/// Shows the frequency panel only when the engine does not set the test frequency from the
		/// server.
		/// </summary>
		private void SetupTestingSchedule()
		{
			if (TestingEngine.Instance.ServerControlledTestFrequency)
			{
				panTestingFrequency.Visible = false;
			}
			else
			{
				panTestingFrequency.Visible = true;
			}
		}
		#endregion

		private void Instance_BackgroundImageChanged(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler(Instance_BackgroundImageChanged), new object[] { sender, e });
			}
			else
			{
				SetupBackgroundImage();
			}
		}

		#region Windows Shutdown

		//Listen for windows shutdown messages
		protected override void WndProc(ref System.Windows.Forms.Message m) 
		{ 
			// WM_QUERYENDSESSION asks whether the session may end; setting the flag lets the
			// coming FormClosing close the form instead of hiding it.
			int WM_QUERYENDSESSION = 0x11;

			try
			{
				if(m.Msg == WM_QUERYENDSESSION) 
				{
					Trace.Write("************************************************");
					Trace.Write("*** Request for windows shut down received.  ***");
					Trace.Write("************************************************");
					applicationClosing = true;
				} 
			}
			finally
			{
				// In finally so the message always reaches the base handler even if tracing
				// throws.
				base.WndProc(ref m); 
			} 
		} 

		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.UnmanagedCode)]  
		public bool PreFilterMessage(ref System.Windows.Forms.Message m)
		{
			// Returning true removes the message from dispatch. ExitProgram(true) skips the cancel
			// and close steps and calls Application.Exit, whose FormClosing then sees the flag
			// already set.
			if (m.Msg == ShutdownNowMessage)
			{
				applicationClosing = true;
				ExitProgram(true);
				return true;
			}
			else
			{
				return false;
			}
		}


		#endregion

		#region autostart

		/// <summary>
		/// Writes the executable path followed by " -minimize" under the HKLM Run key, which needs
		/// write access to that hive or the registry call throws. The older entry is then deleted;
		/// passing false keeps a missing value from throwing.
		/// </summary>
		internal static void InstallAutoStart()
		{
			Registry.SetValue(AutoRunRoot + @"\" + AutoRunKey, AutoRunValueName , GetApplicationFileName() + " -minimize", RegistryValueKind.String);

			//clean up old version
			RegistryKey runKey = Registry.LocalMachine.OpenSubKey(AutoRunKey, true);

			if (runKey != null) 
			{
				runKey.DeleteValue(AutoRunOldValueName, false);
				runKey.Close();
			}
		}

		/// <summary>
		/// DeleteValue without a second argument throws ArgumentException when the value is
		/// missing.
		/// </summary>
		internal static void UninstallAutoStart()
		{
			RegistryKey runKey = Registry.LocalMachine.OpenSubKey(AutoRunKey, true);

			if (runKey != null) 
			{
				runKey.DeleteValue(AutoRunValueName);
			}

		}

		/// <summary>
		/// True only when the Run key opens and holds a value named AutoRunValueName; the key is
		/// opened read-only.
		/// </summary>
		internal static bool IsAutoStartInstalled
		{
			get
			{
				RegistryKey runKey = Registry.LocalMachine.OpenSubKey(AutoRunKey, false);

				if (runKey != null) 
				{
					if (runKey.GetValue(AutoRunValueName, null) != null)
					{
						return true; 
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
		}

		private static string GetApplicationFileName()
		{
			return Application.ExecutablePath;
		}
		#endregion

		#region Window Title

		/// <summary>
		/// The engine's title is used for both the window and the tray tooltip; a later successful
		/// test replaces the tooltip through SetNotifyIconMessage.
		/// </summary>
		private void SetupWindowTitle()
		{
			this.Text = TestingEngine.Instance.WindowTitle;
			this.notifyIcon.Text = TestingEngine.Instance.WindowTitle;
		}

		#endregion

		#region Application Exit/Activation/Deactivation
		/// <summary>
		/// Restores the hidden form to a normal, active window with a taskbar button.
		/// </summary>
		private void ActivateApplication()
		{
			this.Visible = true;
			this.Activate();
			this.ShowInTaskbar = true;  
			this.WindowState = FormWindowState.Normal;
		}

		private void DeactivateApplication()
		{
			this.Visible = false;
		}

		/// <summary>
		/// With false, a test is cancelled, options is closed, the flag is set and the main form is
		/// closed; its FormClosing sees the flag and calls ExitProgram(true), which calls
		/// Application.Exit, before this call reaches Application.Exit itself. With true, only
		/// Application.Exit runs.
		/// </summary>
		internal void ExitProgram(bool exitImmediately)
		{
			if (!exitImmediately)
			{
				TestingEngine.Instance.CancelSpeedTest();
				options.Close();
                applicationClosing = true;
                userInterface.Close();
			}

			Application.Exit();
		}
		#endregion

		#region Utility Functions

		internal static string StripHttpFromProxy(string proxyServer)
		{
			// Make sure the proxy server doesn't have the prefix http:// - remove it if it does
			if (proxyServer.Length>HttpPrefix.Length)
			{
				if (String.Compare(proxyServer.Substring(0, HttpPrefix.Length), HttpPrefix, true, CultureInfo.InvariantCulture)==0)
					proxyServer= proxyServer.Substring(HttpPrefix.Length, proxyServer.Length-HttpPrefix.Length);
			}

			return proxyServer;
		}
		#endregion

		#region Public Variables

		/// <summary>
		/// Must be set before the form loads; Load reads it once.
		/// </summary>
		public bool StartupMinimized
		{
			get {return startupMinimized;}
			set {startupMinimized = value;}
		}

		/// <summary>
		/// Write-only; the value is read on Load when the engine starts.
		/// </summary>
		internal string SoapEndPoint
		{
			set{soapEndPoint = value;}
		}
		#endregion

		private void SetupBackgroundImage()
		{
			this.BackgroundImage = TestingEngine.Instance.BackgroundImage;
		}

		#region Dispose and Initialise Component
		/// <summary>
		/// components owns the notify icon, tray menu and animation timer created in
		/// InitializeComponent, so disposing it removes the tray icon.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the controls and their fixed positions; bracketed texts are placeholders replaced
		/// by SetupText, and everything that depends on the engine is set up later in Load.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserInterface));
			this.lblTestFrequency = new System.Windows.Forms.Label();
			this.txtTestFrequency = new System.Windows.Forms.NumericUpDown();
			this.lblTimesPerDay = new System.Windows.Forms.Label();
			this.panContainer = new System.Windows.Forms.Panel();
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.sysTrayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuRunTestNow = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuResults = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuProfile = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.notifyIconAnimation = new System.Windows.Forms.Timer(this.components);
			this.panTimeUntilNextTest = new System.Windows.Forms.Panel();
			this.lblTimeUntilNextTest = new System.Windows.Forms.Label();
			this.lblLastResult = new System.Windows.Forms.Label();
			this.panContactingServer = new System.Windows.Forms.Panel();
			this.pgrContactingServer = new System.Windows.Forms.PictureBox();
			this.lblContactingServer = new System.Windows.Forms.Label();
			this.panTestProgress = new System.Windows.Forms.Panel();
			this.barTestProgress = new System.Windows.Forms.ProgressBar();
			this.lblPhaseXofY = new System.Windows.Forms.Label();
			this.panTestingFrequency = new System.Windows.Forms.Panel();
			this.cmdResultsPage = new System.Windows.Forms.Button();
			this.cmdProfilePage = new System.Windows.Forms.Button();
			this.cmdOptions = new System.Windows.Forms.Button();
			this.cmdRunTest = new System.Windows.Forms.Button();
			this.lblHelp = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.txtTestFrequency)).BeginInit();
			this.sysTrayMenu.SuspendLayout();
			this.panTimeUntilNextTest.SuspendLayout();
			this.panContactingServer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pgrContactingServer)).BeginInit();
			this.panTestProgress.SuspendLayout();
			this.panTestingFrequency.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblTestFrequency
			// 
			this.lblTestFrequency.AutoSize = true;
			this.lblTestFrequency.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTestFrequency.Location = new System.Drawing.Point(3, 4);
			this.lblTestFrequency.Name = "lblTestFrequency";
			this.lblTestFrequency.Size = new System.Drawing.Size(102, 15);
			this.lblTestFrequency.TabIndex = 0;
			this.lblTestFrequency.Text = "[[Test frequency:]]";
			// 
			// txtTestFrequency
			// 
			this.txtTestFrequency.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtTestFrequency.Location = new System.Drawing.Point(118, 2);
			this.txtTestFrequency.Maximum = new decimal(new int[] {
            48,
            0,
            0,
            0});
			this.txtTestFrequency.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.txtTestFrequency.Name = "txtTestFrequency";
			this.txtTestFrequency.Size = new System.Drawing.Size(52, 21);
			this.txtTestFrequency.TabIndex = 1;
			this.txtTestFrequency.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
			this.txtTestFrequency.ValueChanged += new System.EventHandler(this.txtTestFrequency_ValueChanged);
			this.txtTestFrequency.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtTestFrequency_KeyUp);
			// 
			// lblTimesPerDay
			// 
			this.lblTimesPerDay.AutoSize = true;
			this.lblTimesPerDay.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTimesPerDay.Location = new System.Drawing.Point(177, 4);
			this.lblTimesPerDay.Name = "lblTimesPerDay";
			this.lblTimesPerDay.Size = new System.Drawing.Size(96, 15);
			this.lblTimesPerDay.TabIndex = 2;
			this.lblTimesPerDay.Text = "[[times per day.]]";
			// 
			// panContainer
			// 
			this.panContainer.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			this.panContainer.BackColor = System.Drawing.Color.Transparent;
			this.panContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panContainer.Location = new System.Drawing.Point(5, 179);
			this.panContainer.Name = "panContainer";
			this.panContainer.Size = new System.Drawing.Size(471, 19);
			this.panContainer.TabIndex = 6;
			// 
			// notifyIcon
			// 
			this.notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.notifyIcon.ContextMenuStrip = this.sysTrayMenu;
			this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
			this.notifyIcon.Visible = true;
			this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
			// 
			// sysTrayMenu
			// 
			this.sysTrayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpen,
            this.mnuSep1,
            this.mnuRunTestNow,
            this.mnuSep2,
            this.mnuResults,
            this.mnuProfile,
            this.mnuSep3,
            this.mnuExit});
			this.sysTrayMenu.Name = "sysTrayMenu";
			this.sysTrayMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.sysTrayMenu.Size = new System.Drawing.Size(166, 154);
			// 
			// mnuOpen
			// 
			this.mnuOpen.Image = ((System.Drawing.Image)(SyroDor.LineSpeedMeter.UI.UserInterfaceRes.LineSpeedMeterImage));
			this.mnuOpen.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.mnuOpen.Name = "mnuOpen";
			this.mnuOpen.Size = new System.Drawing.Size(165, 22);
			this.mnuOpen.Text = "[[Open...]]";
			this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
			// 
			// mnuSep1
			// 
			this.mnuSep1.Name = "mnuSep1";
			this.mnuSep1.Size = new System.Drawing.Size(162, 6);
			// 
			// mnuRunTestNow
			// 
			this.mnuRunTestNow.Image = ((System.Drawing.Image)(resources.GetObject("mnuRunTestNow.Image")));
			this.mnuRunTestNow.ImageTransparentColor = System.Drawing.Color.Black;
			this.mnuRunTestNow.Name = "mnuRunTestNow";
			this.mnuRunTestNow.Size = new System.Drawing.Size(165, 22);
			this.mnuRunTestNow.Text = "[[Run test now]]";
			this.mnuRunTestNow.Click += new System.EventHandler(this.RunTest_Click);
			// 
			// mnuSep2
			// 
			this.mnuSep2.Name = "mnuSep2";
			this.mnuSep2.Size = new System.Drawing.Size(162, 6);
			// 
			// mnuResults
			// 
			this.mnuResults.Name = "mnuResults";
			this.mnuResults.Size = new System.Drawing.Size(165, 22);
			this.mnuResults.Text = "[[Results...]]";
			this.mnuResults.Click += new System.EventHandler(this.mnuResults_Click);
			// 
			// mnuProfile
			// 
			this.mnuProfile.Name = "mnuProfile";
			this.mnuProfile.Size = new System.Drawing.Size(165, 22);
			this.mnuProfile.Text = "[[Profile...]]";
			this.mnuProfile.Click += new System.EventHandler(this.mnuProfile_Click);
			// 
			// mnuSep3
			// 
			this.mnuSep3.Name = "mnuSep3";
			this.mnuSep3.Size = new System.Drawing.Size(162, 6);
			// 
			// mnuExit
			// 
			this.mnuExit.Name = "mnuExit";
			this.mnuExit.Size = new System.Drawing.Size(165, 22);
			this.mnuExit.Text = "[[Exit]]";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// notifyIconAnimation
			// 
			this.notifyIconAnimation.Interval = 200;
			this.notifyIconAnimation.Tick += new System.EventHandler(this.notifyIconAnimation_Tick);
			// 
			// panTimeUntilNextTest
			// 
			this.panTimeUntilNextTest.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
			this.panTimeUntilNextTest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(230)))), ((int)(((byte)(235)))));
			this.panTimeUntilNextTest.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panTimeUntilNextTest.Controls.Add(this.lblTimeUntilNextTest);
			this.panTimeUntilNextTest.Controls.Add(this.lblLastResult);
			this.panTimeUntilNextTest.Location = new System.Drawing.Point(0, 205);
			this.panTimeUntilNextTest.Name = "panTimeUntilNextTest";
			this.panTimeUntilNextTest.Size = new System.Drawing.Size(480, 24);
			this.panTimeUntilNextTest.TabIndex = 7;
			this.panTimeUntilNextTest.Visible = false;
			// 
			// lblTimeUntilNextTest
			// 
			this.lblTimeUntilNextTest.BackColor = System.Drawing.Color.Transparent;
			this.lblTimeUntilNextTest.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTimeUntilNextTest.Location = new System.Drawing.Point(0, 0);
			this.lblTimeUntilNextTest.Name = "lblTimeUntilNextTest";
			this.lblTimeUntilNextTest.Size = new System.Drawing.Size(172, 18);
			this.lblTimeUntilNextTest.TabIndex = 0;
			this.lblTimeUntilNextTest.Text = "[[Next test: xxx hr yy min]]";
			this.lblTimeUntilNextTest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTimeUntilNextTest.Visible = false;
			// 
			// lblLastResult
			// 
			this.lblLastResult.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.lblLastResult.BackColor = System.Drawing.Color.Transparent;
			this.lblLastResult.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblLastResult.Location = new System.Drawing.Point(125, 0);
			this.lblLastResult.Name = "lblLastResult";
			this.lblLastResult.Size = new System.Drawing.Size(351, 18);
			this.lblLastResult.TabIndex = 1;
			this.lblLastResult.Text = "[[Last result: xxx kbits/sec down, yyy kbits/sec up]]";
			this.lblLastResult.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblLastResult.Visible = false;
			// 
			// panContactingServer
			// 
			this.panContactingServer.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
			this.panContactingServer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(230)))), ((int)(((byte)(235)))));
			this.panContactingServer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panContactingServer.Controls.Add(this.pgrContactingServer);
			this.panContactingServer.Controls.Add(this.lblContactingServer);
			this.panContactingServer.Location = new System.Drawing.Point(0, 234);
			this.panContactingServer.Name = "panContactingServer";
			this.panContactingServer.Size = new System.Drawing.Size(480, 24);
			this.panContactingServer.TabIndex = 8;
			this.panContactingServer.Visible = false;
			// 
			// pgrContactingServer
			// 
			this.pgrContactingServer.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.pgrContactingServer.Image = ((System.Drawing.Image)(SyroDor.LineSpeedMeter.Properties.Resources.ContactingServer));
			this.pgrContactingServer.Location = new System.Drawing.Point(425, 5);
			this.pgrContactingServer.Name = "pgrContactingServer";
			this.pgrContactingServer.Size = new System.Drawing.Size(45, 11);
			this.pgrContactingServer.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pgrContactingServer.TabIndex = 1;
			this.pgrContactingServer.TabStop = false;
			// 
			// lblContactingServer
			// 
			this.lblContactingServer.AutoSize = true;
			this.lblContactingServer.BackColor = System.Drawing.Color.Transparent;
			this.lblContactingServer.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblContactingServer.Location = new System.Drawing.Point(-1, 2);
			this.lblContactingServer.Name = "lblContactingServer";
			this.lblContactingServer.Size = new System.Drawing.Size(183, 14);
			this.lblContactingServer.TabIndex = 0;
			this.lblContactingServer.Text = "[[[Contacting server attempt x of y:]]]";
			this.lblContactingServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panTestProgress
			// 
			this.panTestProgress.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
			this.panTestProgress.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(230)))), ((int)(((byte)(235)))));
			this.panTestProgress.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panTestProgress.Controls.Add(this.barTestProgress);
			this.panTestProgress.Controls.Add(this.lblPhaseXofY);
			this.panTestProgress.Location = new System.Drawing.Point(0, 261);
			this.panTestProgress.Name = "panTestProgress";
			this.panTestProgress.Size = new System.Drawing.Size(480, 24);
			this.panTestProgress.TabIndex = 9;
			this.panTestProgress.Visible = false;
			// 
			// barTestProgress
			// 
			this.barTestProgress.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.barTestProgress.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(230)))), ((int)(((byte)(235)))));
			this.barTestProgress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(111)))), ((int)(((byte)(131)))));
			this.barTestProgress.Location = new System.Drawing.Point(111, 3);
			this.barTestProgress.Name = "barTestProgress";
			this.barTestProgress.Size = new System.Drawing.Size(362, 14);
			this.barTestProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.barTestProgress.TabIndex = 1;
			this.barTestProgress.Value = 50;
			// 
			// lblPhaseXofY
			// 
			this.lblPhaseXofY.BackColor = System.Drawing.Color.Transparent;
			this.lblPhaseXofY.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPhaseXofY.Location = new System.Drawing.Point(-1, 0);
			this.lblPhaseXofY.Name = "lblPhaseXofY";
			this.lblPhaseXofY.Size = new System.Drawing.Size(117, 18);
			this.lblPhaseXofY.TabIndex = 0;
			this.lblPhaseXofY.Text = "[[[Phase x of y:]]]";
			this.lblPhaseXofY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panTestingFrequency
			// 
			this.panTestingFrequency.BackColor = System.Drawing.Color.Transparent;
			this.panTestingFrequency.Controls.Add(this.lblTestFrequency);
			this.panTestingFrequency.Controls.Add(this.txtTestFrequency);
			this.panTestingFrequency.Controls.Add(this.lblTimesPerDay);
			this.panTestingFrequency.Location = new System.Drawing.Point(12, 145);
			this.panTestingFrequency.Name = "panTestingFrequency";
			this.panTestingFrequency.Size = new System.Drawing.Size(306, 23);
			this.panTestingFrequency.TabIndex = 4;
			// 
			// cmdResultsPage
			// 
			this.cmdResultsPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdResultsPage.BackgroundImage")));
			this.cmdResultsPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.cmdResultsPage.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.cmdResultsPage.FlatAppearance.BorderSize = 0;
			this.cmdResultsPage.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cmdResultsPage.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			this.cmdResultsPage.ForeColor = System.Drawing.Color.Black;
			this.cmdResultsPage.Location = new System.Drawing.Point(12, 109);
			this.cmdResultsPage.Name = "cmdResultsPage";
			this.cmdResultsPage.Size = new System.Drawing.Size(144, 28);
			this.cmdResultsPage.TabIndex = 1;
			this.cmdResultsPage.Text = "[[[My Results...]]]";
			this.cmdResultsPage.UseVisualStyleBackColor = true;
			this.cmdResultsPage.Click += new System.EventHandler(this.cmdResultsPage_Click);
			// 
			// cmdProfilePage
			// 
			this.cmdProfilePage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdProfilePage.BackgroundImage")));
			this.cmdProfilePage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.cmdProfilePage.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.cmdProfilePage.FlatAppearance.BorderSize = 0;
			this.cmdProfilePage.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cmdProfilePage.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			this.cmdProfilePage.ForeColor = System.Drawing.Color.Black;
			this.cmdProfilePage.Location = new System.Drawing.Point(168, 109);
			this.cmdProfilePage.Name = "cmdProfilePage";
			this.cmdProfilePage.Size = new System.Drawing.Size(144, 28);
			this.cmdProfilePage.TabIndex = 2;
			this.cmdProfilePage.Text = "[[[My Profile...]]]";
			this.cmdProfilePage.UseVisualStyleBackColor = true;
			this.cmdProfilePage.Click += new System.EventHandler(this.cmdProfilePage_Click);
			// 
			// cmdOptions
			// 
			this.cmdOptions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdOptions.BackgroundImage")));
			this.cmdOptions.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.cmdOptions.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.cmdOptions.FlatAppearance.BorderSize = 0;
			this.cmdOptions.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cmdOptions.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			this.cmdOptions.ForeColor = System.Drawing.Color.Black;
			this.cmdOptions.Location = new System.Drawing.Point(324, 109);
			this.cmdOptions.Name = "cmdOptions";
			this.cmdOptions.Size = new System.Drawing.Size(144, 28);
			this.cmdOptions.TabIndex = 3;
			this.cmdOptions.Text = "[[[Options...]]]";
			this.cmdOptions.UseVisualStyleBackColor = true;
			this.cmdOptions.Click += new System.EventHandler(this.cmdOptions_Click);
			// 
			// cmdRunTest
			// 
			this.cmdRunTest.BackgroundImage = SyroDor.LineSpeedMeter.Properties.Resources.BlueButton;
			this.cmdRunTest.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.cmdRunTest.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.cmdRunTest.FlatAppearance.BorderSize = 0;
			this.cmdRunTest.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cmdRunTest.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			this.cmdRunTest.ForeColor = System.Drawing.Color.White;
			this.cmdRunTest.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdRunTest.Location = new System.Drawing.Point(324, 143);
			this.cmdRunTest.Name = "cmdRunTest";
			this.cmdRunTest.Size = new System.Drawing.Size(144, 28);
			this.cmdRunTest.TabIndex = 5;
			this.cmdRunTest.Text = "[[[Run test]]]";
			this.cmdRunTest.UseVisualStyleBackColor = true;
			this.cmdRunTest.Click += new System.EventHandler(this.RunTest_Click);
			// 
			// lblHelp
			// 
			this.lblHelp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.lblHelp.AutoSize = true;
			this.lblHelp.BackColor = System.Drawing.Color.Transparent;
			this.lblHelp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblHelp.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblHelp.Location = new System.Drawing.Point(407, 68);
			this.lblHelp.Name = "lblHelp";
			this.lblHelp.Size = new System.Drawing.Size(71, 15);
			this.lblHelp.TabIndex = 0;
			this.lblHelp.Text = "[[[?/FAQs]]]";
			this.lblHelp.Click += new System.EventHandler(this.lblHelp_LinkClicked);
			// 
			// UserInterface
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(230)))), ((int)(((byte)(235)))));
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ClientSize = new System.Drawing.Size(480, 285);
			this.Controls.Add(this.cmdResultsPage);
			this.Controls.Add(this.cmdRunTest);
			this.Controls.Add(this.lblHelp);
			this.Controls.Add(this.cmdOptions);
			this.Controls.Add(this.panTestProgress);
			this.Controls.Add(this.cmdProfilePage);
			this.Controls.Add(this.panTestingFrequency);
			this.Controls.Add(this.panContactingServer);
			this.Controls.Add(this.panTimeUntilNextTest);
			this.Controls.Add(this.panContainer);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserInterface";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "[[Line Speed Meter]]";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UserInterface_FormClosing);
			this.Load += new System.EventHandler(this.UserInterface_Load);
			((System.ComponentModel.ISupportInitialize)(this.txtTestFrequency)).EndInit();
			this.sysTrayMenu.ResumeLayout(false);
			this.panTimeUntilNextTest.ResumeLayout(false);
			this.panContactingServer.ResumeLayout(false);
			this.panContactingServer.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pgrContactingServer)).EndInit();
			this.panTestProgress.ResumeLayout(false);
			this.panTestingFrequency.ResumeLayout(false);
			this.panTestingFrequency.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
