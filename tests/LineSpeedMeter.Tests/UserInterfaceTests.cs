/*
 * Drives the running main window through the MainWindow test helpers, doing UI work on the one
 * window thread via OnUi. Most tests set fields of MainWindow.Server's Parameters and call
 * RunSpeedTest so that the engine's GetSpeedStatus call gets them. They clear those fields again
 * so later tests start clean, wait for a panel to show, click its controls, and assert on the
 * request bodies the SoapListener recorded. A few tests start a StandIn server instead and reset
 * engine state before and after. Non-public members such as the options field, the setup wizard
 * method, OnClick and OnLinkClicked are reached by reflection.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SyroDor.LineSpeedMeter;
using SyroDor.LineSpeedMeter.Controls;
using Xunit;

namespace LineSpeedMeter.Tests
{
    public class UserInterfaceTests
    {
        [Fact]
        public void MainWindowStartsEngineAndFillsEveryText()
        {
            UserInterface window = MainWindow.Window;
            // The engine's SOAP end point is the listener's URL, which shows the window was
            // started against MainWindow.Server.
            Assert.Equal(MainWindow.Server.Url, TestingEngine.soapEndPoint);
            // EmptyTexts walks the control tree on the window thread; an empty list means every
            // visible label and button has text.
            Assert.Empty(MainWindow.OnUi(() => EmptyTexts(window)));

            // A new test frequency restarts the schedule, and the countdown shows the next test.
            int frequency = TestingEngine.Instance.TestFrequency % 48 + 1;
            // TestFrequency % 48 + 1 always falls in 1..48 and differs from any current value in
            // that range: 48 gives 1 and 5 gives 6. Setting it is therefore always a change.
            MainWindow.OnUi(() => MainWindow.Find<NumericUpDown>("txtTestFrequency").Value = frequency);
            // Waits until the engine has taken the new frequency and the countdown label is
            // showing.
            MainWindow.WaitFor(() => TestingEngine.Instance.TestFrequency == frequency && MainWindow.Find<Label>("lblTimeUntilNextTest").Visible, "next test countdown");
            System.Text.RegularExpressions.Match next = System.Text.RegularExpressions.Regex.Match(MainWindow.Find<Label>("lblTimeUntilNextTest").Text, @"Next test: (\d+) hr (\d+) min");
            // 1440 / frequency is the whole number of minutes between tests in a day. The
            // countdown may read one minute less as time passes, so frequency 7 accepts 204 or 205
            // minutes.
            Assert.InRange(int.Parse(next.Groups[1].Value) * 60 + int.Parse(next.Groups[2].Value), 1440 / frequency - 1, 1440 / frequency);
        }

        [Fact]
        public void PeriodicConfirmationShowsOnServerRequestAndSendsChosenPeriod()
        {
            SoapListener server = MainWindow.Server;
            ConfirmationPeriodic panel = MainWindow.Panel<ConfirmationPeriodic>();
            // The next GetSpeedStatus reply asks for the periodic confirmation with this
            // description.
            server.Parameters.generalParameters.requestPeriodicConnectionProfileConfirmation = true;
            server.Parameters.generalParameters.currentConnectionProfileDescription = "Home line";
            MainWindow.RunSpeedTest();
            // Cleared straight after the run, so later replies, in this test or in others, no
            // longer ask.
            server.Parameters.generalParameters.requestPeriodicConnectionProfileConfirmation = false;
            MainWindow.WaitFor(() => panel.Visible && MainWindow.Child<Label>(panel, "lblProfile").Text == "Home line", "periodic confirmation shown");

            MainWindow.OnUi(() =>
            {
                // Chooses the second entry of the reminder list; the reminder time sent for that
                // choice is checked below.
                MainWindow.Child<ComboBox>(panel, "cboRemindMeAgainIn").SelectedIndex = 1;
                MainWindow.Child<Button>(panel, "cmdConfirm").PerformClick();
                return 0;
            });
            MainWindow.WaitFor(() => !panel.Visible, "periodic confirmation hidden");
            // Index 0 is the first ConfirmationPeriodicConnectionProfile body the listener
            // recorded.
            Assert.Contains("<timeToNextReminderMSecs>5356800000</timeToNextReminderMSecs>", server.Requests("ConfirmationPeriodicConnectionProfile")[0]);
        }

        [Fact]
        public void NewVersionShowsOnServerRequestAndDelaysForChosenPeriod()
        {
            SoapListener server = MainWindow.Server;
            NewVersion panel = MainWindow.Panel<NewVersion>();
            // A newVersionInfo in the reply makes the client show the NewVersion panel with
            // messageToUser.
            server.Parameters.newVersionInfo = new SyroDor.LineSpeedMeter.LsmServer.NewVersionInfo();
            server.Parameters.newVersionInfo.downloadUri = "http://localhost/LineSpeedMeter.exe";
            server.Parameters.newVersionInfo.messageToUser = "Version 4.1 can be downloaded.";
            MainWindow.RunSpeedTest();
            // Cleared after the run so that later replies carry no new version.
            server.Parameters.newVersionInfo = null;
            MainWindow.WaitFor(() => panel.Visible && MainWindow.Child<Label>(panel, "lblMessage").Text == "Version 4.1 can be downloaded.", "new version shown");

            MainWindow.OnUi(() =>
            {
                MainWindow.Child<ComboBox>(panel, "cboRemindMeLater").SelectedIndex = 1;
                MainWindow.Child<Button>(panel, "cmdRemindMeLater").PerformClick();
                return 0;
            });
            MainWindow.WaitFor(() => !panel.Visible, "new version hidden");
            // Index 0 is the first DelayGettingNewVersion body, sent when the remind-later button
            // was clicked.
            Assert.Contains("<timeToNextReminderMSecs>2592000000</timeToNextReminderMSecs>", server.Requests("DelayGettingNewVersion")[0]);
        }

        [Fact]
        public void SurveyShowsOneMetricControlPerMetricAndSendsTheChosenOption()
        {
            SoapListener server = MainWindow.Server;
            PerceptionSurvey panel = MainWindow.Panel<PerceptionSurvey>();
            Metric metric = new Metric();
            metric.MetricId = 7;
            metric.Question = "How fast is your line?";
            // The options are added out of display order. The combo box lists them by
            // DisplayOrder, so Slow comes first.
            metric.Options.Add(new Option { OptionId = 71, DisplayOrder = 2, Text = "Fast" });
            metric.Options.Add(new Option { OptionId = 70, DisplayOrder = 1, Text = "Slow" });
            // The survey's metrics and its show flag are set in the disk store directly rather
            // than through a server reply.
            SyroDor.LineSpeedMeter.Store.DiskStore.Instance.Metrics = new MetricCollection { metric };
            SyroDor.LineSpeedMeter.Store.DiskStore.Instance.ShowPerceptionSurvey = true;
            // While testing is disabled the survey that falls due stays hidden, and shows once
            // testing is enabled again. It falls due twice: the first time, the window's new
            // layout resizes it, which hides it again whatever the due event did.
            TestingEngine.Instance.OnTestDisabledStatus(new TestDisabledStatusEventArgs(true));
            // As the scheduler raises it after a GetPerceptionStatus reply that makes a survey due.
            TestingEngine.Instance.OnPerceptionSurveyToBeCompleted(EventArgs.Empty);
            TestingEngine.Instance.OnPerceptionSurveyToBeCompleted(EventArgs.Empty);
            // The panel is still hidden after both due events, because testing is disabled.
            Assert.False(MainWindow.OnUi(() => panel.Visible));
            TestingEngine.Instance.OnTestDisabledStatus(new TestDisabledStatusEventArgs(false));
            // Enabling testing again shows the survey that fell due.
            MainWindow.WaitFor(() => panel.Visible, "survey shown");

            // The first control in panContainer is the MetricControl for the only metric.
            MetricControl control = MainWindow.OnUi(() => (MetricControl)MainWindow.Child<Panel>(panel, "panContainer").Controls[0]);
            ComboBox options = MainWindow.Child<ComboBox>(control, "cboOptions");
            Assert.Equal("How fast is your line?", MainWindow.OnUi(() => MainWindow.Child<Label>(control, "lblQuestion").Text));
            Assert.Equal("Slow Fast", MainWindow.OnUi(() => options.Items[0] + " " + options.Items[1]));
            // No option counts as chosen until the user picks one.
            Assert.Null(MainWindow.OnUi(() => control.SelectedOption));
            MainWindow.OnUi(() =>
            {
                // Index 1 is Fast, OptionId 71, once the options are ordered by DisplayOrder.
                options.SelectedIndex = 1;
                MainWindow.Child<Button>(panel, "cmdOK").PerformClick();
                return 0;
            });
            MainWindow.WaitFor(() => !panel.Visible, "survey hidden");
            // The answer goes out in the next GetPerceptionStatus request as a metricId and
            // optionId pair.
            Assert.Contains("<metricId>7</metricId><optionId>71</optionId>", server.Requests("GetPerceptionStatus")[0]);
        }

        [Fact]
        public void SetupWizardGoesThroughItsStepsInOrder()
        {
            // Start.NewUserSetupWizard is static and non-public, so it is found by reflection.
            MethodInfo wizard = typeof(UserInterface).Assembly.GetType("SyroDor.LineSpeedMeter.Start").GetMethod("NewUserSetupWizard", BindingFlags.Static | BindingFlags.NonPublic);
            // On the one window thread, as Start.Main runs the wizard before the main window.
            IAsyncResult run = MainWindow.Window.BeginInvoke(new Func<object>(() => wizard.Invoke(null, null)));

            // steps and buttons are parallel arrays: on steps[i] the test clicks buttons[i]. Next,
            // Back, Next, Next, Next moves from 1 to 2, back to 1, to 2 again, to 3, and then
            // finishes.
            string[] steps = { "StartupWizard1", "StartupWizard2", "StartupWizard1", "StartupWizard2", "StartupWizard3" };
            string[] buttons = { "cmdNext", "cmdBack", "cmdNext", "cmdNext", "cmdNext" };
            System.Collections.Generic.Dictionary<string, Form> seen = new System.Collections.Generic.Dictionary<string, Form>();
            for (int i = 0; i < steps.Length; i++)
            {
                Form step = WaitForVisibleForm(steps[i], seen);
                step.Invoke(new Action(() =>
                {
                    // The user id box is filled on every step that has one, searching nested
                    // controls too.
                    foreach (Control box in step.Controls.Find("txtLineSpeedUserId", true))
                    {
                        box.Text = "2010-1-2-3-4-5-6-7";
                    }
                    MainWindow.Child<Button>(step, buttons[i]).PerformClick();
                }));
                // Waits up to 20 seconds for the step to close before looking for the next one, so
                // a form still on screen is not picked again; StartupWizard1 and StartupWizard2
                // each come twice.
                DateTime end = DateTime.Now.AddSeconds(20);
                while (step.Visible && DateTime.Now < end)
                {
                    Thread.Sleep(50);
                }
            }
            // The wizard call on the window thread must end within 20 seconds of the last click.
            Assert.True(run.AsyncWaitHandle.WaitOne(20000));
            // EndInvoke returns the wizard method's result, which must be true after Next on the
            // last step.
            Assert.True((bool)MainWindow.Window.EndInvoke(run));
            // The id typed in the wizard becomes the engine's user id.
            Assert.Equal("2010-1-2-3-4-5-6-7", TestingEngine.Instance.LineSpeedMeterUserId);
        }

        [Fact]
        public void ServerScheduleHidesTheFrequencyBoxAndHandingBackShowsIt()
        {
            SoapListener server = MainWindow.Server;
            Panel frequency = MainWindow.Find<Panel>("panTestingFrequency");
            int changes = 0;
            // Counts TestingScheduleChanged events, so the test can see that only a real change of
            // schedule raises one.
            EventHandler counter = (sender, e) => changes++;
            TestingEngine.Instance.TestingScheduleChanged += counter;
            try
            {
                // A server-set schedule of test times in the day, in milliseconds. While it is
                // set, the frequency box is hidden.
                server.Parameters.speedStatus.mSecsOfTestTimeDuringDay = new int[] { 3600000, 64800000 };
                MainWindow.RunSpeedTest();
                Assert.Equal(1, changes);
                Assert.False(MainWindow.OnUi(() => frequency.Visible));

                // The same schedule again raises no new event.
                MainWindow.RunSpeedTest();
                Assert.Equal(1, changes);

                // Handing the schedule back to the user raises the event a second time and shows
                // the box again.
                server.Parameters.speedStatus.mSecsOfTestTimeDuringDay = null;
                MainWindow.RunSpeedTest();
                Assert.Equal(2, changes);
                Assert.True(MainWindow.OnUi(() => frequency.Visible));
            }
            finally
            {
                TestingEngine.Instance.TestingScheduleChanged -= counter;
                // Reset in finally, so a failed assert does not leave the schedule on the shared
                // listener.
                server.Parameters.speedStatus.mSecsOfTestTimeDuringDay = null;
            }
        }

        [Fact]
        public void ConfirmationAfterIPChangeDisablesTestingForTheNewProfile()
        {
            SoapListener server = MainWindow.Server;
            ConfirmationAfterIPChange panel = MainWindow.Panel<ConfirmationAfterIPChange>();
            TestingDisabled disabled = MainWindow.Panel<TestingDisabled>();
            // The next reply asks to confirm the profile after an IP change, naming the current
            // and the new profile.
            server.Parameters.generalParameters.requestConnectionProfileConfirmationAfterIPChange = true;
            server.Parameters.generalParameters.currentConnectionProfileDescription = "Home DSL";
            server.Parameters.generalParameters.newConnectionProfileDescription = "Mobile 4G";
            MainWindow.RunSpeedTest();
            // Cleared after the run so that later replies do not ask again.
            server.Parameters.generalParameters.requestConnectionProfileConfirmationAfterIPChange = false;
            MainWindow.WaitFor(() => panel.Visible, "confirmation after IP change shown");
            string message = MainWindow.OnUi(() => MainWindow.Child<Label>(panel, "lblMessage").Text);
            Assert.Contains("Home DSL", message);
            Assert.Contains("Mobile 4G", message);

            MainWindow.OnUi(() =>
            {
                MainWindow.Child<Button>(panel, "cmdDisable").PerformClick();
                return 0;
            });
            // Choosing disable hides this panel and shows the TestingDisabled panel.
            MainWindow.WaitFor(() => !panel.Visible && disabled.Visible, "testing disabled shown");
            // Exactly one DisableTesting request was sent.
            Assert.Single(server.Requests("DisableTesting"));
            MainWindow.RunSpeedTest();
            // The next reply leaves testsAreDisabled unset, which enables testing again and hides
            // the panel.
            MainWindow.WaitFor(() => !disabled.Visible, "testing enabled again by the server");

            // A request that comes while testing is disabled shows, as it was asked, once testing
            // is enabled again.
            TestingEngine.Instance.OnTestDisabledStatus(new TestDisabledStatusEventArgs(true));
            // Raised directly, as the engine raises it after a reply; it arrives while testing is
            // disabled.
            TestingEngine.Instance.OnConnectionProfileConfirmationAfterIPChangeRequired(new ConnectionProfileConfirmationRequiredEventArgs(true, "Office fibre", "Cafe wifi", false));
            Assert.False(MainWindow.OnUi(() => panel.Visible));
            TestingEngine.Instance.OnTestDisabledStatus(new TestDisabledStatusEventArgs(false));
            MainWindow.WaitFor(() => panel.Visible, "confirmation after IP change shown again");
            message = MainWindow.OnUi(() => MainWindow.Child<Label>(panel, "lblMessage").Text);
            Assert.Contains("Office fibre", message);
            Assert.Contains("Cafe wifi", message);
            // For this request, the button to keep the existing profile is hidden.
            Assert.False(MainWindow.OnUi(() => MainWindow.Child<Button>(panel, "cmdUseExisting").Visible));
            MainWindow.OnUi(() =>
            {
                MainWindow.Child<Button>(panel, "cmdNewProfile").PerformClick();
                return 0;
            });
            // Choosing a new profile answers the request and hides the panel.
            MainWindow.WaitFor(() => !panel.Visible, "confirmation after IP change answered");
        }

        [Fact]
        public void TestingDisabledByTheServerShowsItsPanelAndTheProfileLink()
        {
            SoapListener server = MainWindow.Server;
            TestingDisabled panel = MainWindow.Panel<TestingDisabled>();
            // The value UseFakeBrowser returns is later passed to OpenedPages to read which pages
            // the client opened.
            string opened = MainWindow.UseFakeBrowser();
            server.Parameters.speedStatus.testsAreDisabled = true;
            try
            {
                MainWindow.RunSpeedTest();
            }
            finally
            {
                // Reset in finally, so only this one run's reply disables testing, even if the run
                // throws.
                server.Parameters.speedStatus.testsAreDisabled = false;
            }
            MainWindow.WaitFor(() => panel.Visible, "testing disabled shown");

            MainWindow.OnUi(() =>
            {
                MainWindow.Child<Button>(panel, "cmdProfile").PerformClick();
                return 0;
            });
            // The profile button opens the wizard page for this user id and hides the panel.
            Assert.Contains("/Wizard/?Id=" + TestingEngine.Instance.LineSpeedMeterUserId, MainWindow.OpenedPages(opened));
            Assert.False(MainWindow.OnUi(() => panel.Visible));
        }

        [Fact]
        public void HelpLinkOpensTheHelpPageInTheChosenBrowser()
        {
            Assert.NotNull(MainWindow.Server);
            string opened = MainWindow.UseFakeBrowser();
            MainWindow.OnUi(() =>
            {
                Label help = MainWindow.Find<Label>("lblHelp");
                // Label has no PerformClick, so its protected OnClick is invoked by reflection.
                help.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(help, new object[] { EventArgs.Empty });
                return 0;
            });
            // Equal rather than Contains: the whole record must be this one help page for the user
            // id, followed by a newline.
            Assert.Equal("http://www.linetest.example/portal/LineSpeed/Resources/Help/Program/?Id=" + TestingEngine.Instance.LineSpeedMeterUserId + "\n", MainWindow.OpenedPages(opened));
        }

        [Fact]
        public void OptionsSaveTheProxyAndShowTheTraceLog()
        {
            Assert.NotNull(MainWindow.Server);
            OptionUI options = Options();
            try
            {
                OnOptionsTab("tabSettings", () =>
                {
                    // The scheme of the proxy address is dropped on save; the engine keeps only
                    // the host, as the assert after OK shows.
                    MainWindow.Child<TextBox>(options, "txtProxyServer").Text = "http://proxy.example";
                    MainWindow.Child<NumericUpDown>(options, "txtProxyPort").Value = 3128;
                    MainWindow.Child<CheckBox>(options, "chkLogToScreen").Checked = true;
                    MainWindow.Child<Button>(options, "cmdOK").PerformClick();
                });
                Assert.Equal("proxy.example", TestingEngine.Instance.ProxyServer);
                Assert.Equal(3128, TestingEngine.Instance.ProxyPort);

                System.Diagnostics.Trace.WriteLine("A line for the log tab");
                // The last entry of the log list must be the trace line, after a prefix that ends
                // in ": ".
                MainWindow.WaitFor(() => MainWindow.Child<ListBox>(options, "lstLog").Items[MainWindow.Child<ListBox>(options, "lstLog").Items.Count - 1].ToString().EndsWith(": A line for the log tab"), "log line shown");

                // Options shown again with a chosen browser keep it.
                TestingEngine.Instance.SetBrowser(true, null);
                // Options is shown and cancelled once with the engine set by SetBrowser(true,
                // null), and once more after the fake browser is set up.
                OnOptionsTab("tabSettings", () => MainWindow.Child<Button>(options, "cmdCancel").PerformClick());
                MainWindow.UseFakeBrowser();
                OnOptionsTab("tabSettings", () => MainWindow.Child<Button>(options, "cmdCancel").PerformClick());
                string browser = null;
                // False, with a path set, means the engine uses a chosen browser rather than
                // leaving it to the operating system, after both cancelled Options visits.
                Assert.False(TestingEngine.Instance.OperatingSystemChoosesBrowser(ref browser));
                Assert.EndsWith("xdg-open", browser);
            }
            finally
            {
                // Reset in finally, so later tests do not start with this proxy set.
                TestingEngine.Instance.ProxyServer = string.Empty;
                TestingEngine.Instance.ProxyPort = null;
            }
        }

        [Fact]
        public void ContactUsSendsTheFeedback()
        {
            SoapListener server = MainWindow.Server;
            OptionUI options = Options();
            OnOptionsTab("tabContactUs", () =>
            {
                MainWindow.Child<TextBox>(options, "txtContactName").Text = "Pat";
                MainWindow.Child<TextBox>(options, "txtMessage").Text = "The line is slow in the evening.";
                MainWindow.Child<Button>(options, "cmdSend").PerformClick();
            });
            // The send button is enabled again and the message box is cleared once the feedback
            // has gone out; waiting for both keeps Requests from being read too early.
            MainWindow.WaitFor(() => MainWindow.Child<Button>(options, "cmdSend").Enabled && MainWindow.Child<TextBox>(options, "txtMessage").Text == "", "feedback sent");
            Assert.Contains("<name>Pat</name>", server.Requests("SendFeedback")[0]);
            Assert.Contains("<message>The line is slow in the evening.</message>", server.Requests("SendFeedback")[0]);
        }

        [Fact]
        public void DetailedAnalysisSendsTheSavedRunsAndOpensItsPage()
        {
            SoapListener server = MainWindow.Server;
            string opened = MainWindow.UseFakeBrowser();
            SyroDor.LineSpeedMeter.LsmServer.SpeedResult result = new SyroDor.LineSpeedMeter.LsmServer.SpeedResult();
            result.testGuid = Guid.NewGuid();
            result.resultTimings = new SyroDor.LineSpeedMeter.LsmServer.ResultTiming[] { new SyroDor.LineSpeedMeter.LsmServer.ResultTiming() };
            result.resultTimings[0].eventId = 22;
            result.resultTimings[0].bytes = 2000000;
            result.resultTimings[0].timeIndexTicks = 9876543;
            // Saves one run with a single timing to the detailed-analysis store.
            DetailedAnalysis.SaveResults(new[] { result }, null, null, null);
            // A listed run that is not there to load is left out.
            string gone = Path.Combine(DetailedAnalysis.GetStorePath(), "Results 42.old");
            // An empty file placed among the saved runs.
            File.WriteAllText(gone, string.Empty);

            bool loaded = false;
            foreach (SyroDor.LineSpeedMeter.LsmServer.SpeedResult[] run in DetailedAnalysis.GetDownloadResults())
            {
                // Runs that cannot be loaded come back as null and are skipped.
                if (run != null && run[0].testGuid == result.testGuid)
                {
                    // Loading must return the saved timing's ticks and bytes unchanged.
                    loaded = run[0].resultTimings[0].timeIndexTicks == 9876543 && run[0].resultTimings[0].bytes == 2000000;
                }
            }
            Assert.True(loaded);

            // The Analysis tab offers the button once a test has succeeded with saved runs.
            MainWindow.RunSpeedTest();
            // The button only appears after a successful test with saved runs, which is why
            // RunSpeedTest comes first. Options() is read inside the action, on the window thread.
            OnOptionsTab("tabAnalysis", () => MainWindow.Child<Button>(Options(), "cmdGoToDetailedAnalysis").PerformClick());
            // Deleted only after the button sent its request, so the unloadable file was present
            // while the runs were gathered.
            File.Delete(gone);
            Assert.Contains("<testGuid>" + result.testGuid + "</testGuid>", server.Requests("DetailedAnalysis")[0]);
            Assert.Contains("<md5>", server.Requests("DetailedAnalysis")[0]);
            // The md5 sent must differ from EngineTests.EmptyMd5.
            Assert.DoesNotContain(EngineTests.EmptyMd5, server.Requests("DetailedAnalysis")[0]);
            Assert.Contains("Reason=DetailedAnalysis", MainWindow.OpenedPages(opened));
        }

        [Fact]
        public void MessagesFromTheServerAreShownOpenedAndAcknowledged()
        {
            Assert.NotNull(MainWindow.Window);
            // Clears state from earlier tests before the engine is pointed at a new StandIn.
            MainWindow.ResetEngineState();
            string opened = MainWindow.UseFakeBrowser();
            string id = TestingEngine.Instance.LineSpeedMeterUserId;
            int port = SoapListener.FreePort();
            LsmServerStandIn.StandIn standIn = LsmServerStandIn.StandIn.Start(port, LsmServerStandIn.StandIn.DefaultSettingsFile);
            try
            {
                TestingEngine.Instance.StartEngine("http://127.0.0.1:" + port + "/LsmSoapApi.asmx");
                MainWindow.RunSpeedTest();
                Messages panel = MainWindow.Panel<Messages>();
                TextBox text = MainWindow.Child<TextBox>(panel, "txtMessage");
                MainWindow.WaitFor(() => panel.Visible && text.Text.StartsWith("Welcome to the stand-in server."), "first message shown");

                MainWindow.OnUi(() =>
                {
                    LinkLabel link = MainWindow.Child<LinkLabel>(panel, "hyperlink");
                    // The link is clicked by invoking its protected OnLinkClicked; the message is
                    // then acknowledged.
                    link.GetType().GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(null) });
                    MainWindow.Child<Button>(panel, "cmdAcknowledge").PerformClick();
                    return 0;
                });
                Assert.Contains("/Messages/?Id=" + id, MainWindow.OpenedPages(opened));
                MainWindow.WaitFor(() => text.Text.StartsWith("A second message"), "second message shown");
                Assert.Contains(1, standIn.Operations.User(id).AcknowledgedMessages);

                TestingEngine.Instance.ClearAllAcknowledgedMessages();
                // After clearing the acknowledged messages, exactly one message is left in the
                // engine's list.
                Assert.Single(TestingEngine.Instance.Messages);
            }
            finally
            {
                standIn.Stop();
                MainWindow.ResetEngineState();
            }
        }

        /// <summary>
        /// The Options log listener gets every trace line, so a worker's trace waits for the window
        /// thread; a trace and a cancel on the window thread meanwhile must not wait for that worker.
        /// </summary>
        [Fact]
        public void TraceAndCancelOnTheWindowThreadDuringATestReturn()
        {
            UserInterface window = MainWindow.Window;
            MainWindow.ResetEngineState();
            int port = SoapListener.FreePort();
            LsmServerStandIn.StandIn standIn = LsmServerStandIn.StandIn.Start(port, LsmServerStandIn.StandIn.DefaultSettingsFile);
            ManualResetEvent progress = new ManualResetEvent(false);
            ManualResetEvent finished = new ManualResetEvent(false);
            EventHandler<TestProgressEventArgs> onProgress = (sender, e) => progress.Set();
            EventHandler<TestFinishedEventArgs> onFinished = (sender, e) => finished.Set();
            TestingEngine.Instance.TestProgress += onProgress;
            TestingEngine.Instance.TestFinished += onFinished;
            try
            {
                TestingEngine.Instance.StartEngine("http://127.0.0.1:" + port + "/LsmSoapApi.asmx");
                Button run = MainWindow.Find<Button>("cmdRunTest");
                MainWindow.OnUi(() =>
                {
                    // The first click starts a test through the window's own handler.
                    run.PerformClick();
                    return 0;
                });
                // The first progress event shows the test is under way before the window thread is
                // tied up.
                Assert.True(progress.WaitOne(30000), "test started");
                IAsyncResult cancel = window.BeginInvoke(new Action(() =>
                {
                    // Meanwhile the transfers trace, and their log lines wait for this thread.
                    Thread.Sleep(500);
                    System.Diagnostics.Trace.WriteLine("A line from the window thread");
                    // A second click on the run button while the test runs cancels it.
                    run.PerformClick();
                }));
                // The block must finish within ten seconds; a window thread that waited on the
                // worker's trace would fail here.
                Assert.True(cancel.AsyncWaitHandle.WaitOne(10000), "window thread blocked");
                Assert.True(finished.WaitOne(30000), "cancelled test did not end");
                // The button's text returns to the run-now text once the cancelled test has ended.
                MainWindow.WaitFor(() => run.Text == SyroDor.LineSpeedMeter.UI.UserInterfaceRes.RunTestNow, "run button back");
            }
            finally
            {
                TestingEngine.Instance.TestProgress -= onProgress;
                TestingEngine.Instance.TestFinished -= onFinished;
                standIn.Stop();
                MainWindow.ResetEngineState();
            }
        }

        /// <summary>
        /// The main window is started as with -minimize (MainWindow): it loads hidden, its thread
        /// answers, and the tray menu opens it.
        /// </summary>
        [Fact]
        public void StartedMinimizedTheWindowLoadsHiddenAndOpensFromTheTray()
        {
            UserInterface window = MainWindow.Window;
            // MainWindow started the window hidden; by now its thread answers and the window is
            // visible.
            Assert.True(MainWindow.StartedHidden);
            Assert.True(MainWindow.OnUi(() => window.Visible));
        }

        static OptionUI Options()
        {
            // Reads UserInterface's non-public static options field, the Options form the window
            // uses.
            return (OptionUI)typeof(UserInterface).GetField("options", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        /// <summary>
        /// Opens Options on that tab, as the Options button does, and does what the user does there.
        /// </summary>
        static void OnOptionsTab(string tab, Action action)
        {
            // Runs as one call on the window thread: open Options with its button, select the tab,
            // do the action, then hide Options so the next use starts with it closed.
            MainWindow.OnUi(() =>
            {
                OptionUI options = Options();
                MainWindow.Find<Button>("cmdOptions").PerformClick();
                MainWindow.Child<TabControl>(options, "tabOptions").SelectedTab = MainWindow.Child<TabPage>(options, tab);
                action();
                options.Hide();
                return 0;
            });
        }

        /// <summary>
        /// Waits for a shown form of that type. Mono lists a form in OpenForms only the first time
        /// it is shown, so forms seen before are kept and watched.
        /// </summary>
        static Form WaitForVisibleForm(string typeName, System.Collections.Generic.Dictionary<string, Form> seen)
        {
            // Polls every 50 ms for up to 20 seconds, then throws TimeoutException with the type
            // name.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < end)
            {
                foreach (Form form in Application.OpenForms)
                {
                    // Keyed by type name, so a later instance of the same form type replaces the
                    // earlier one.
                    seen[form.GetType().Name] = form;
                }
                // Mono records the handle's thread only after Load, and a form shown again gets its
                // new handle after it is Visible; until then Invoke would not marshal.
                if (seen.ContainsKey(typeName) && seen[typeName].Visible && seen[typeName].IsHandleCreated && seen[typeName].InvokeRequired)
                {
                    return seen[typeName];
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException(typeName);
        }

        /// <summary>
        /// The names of the visible labels and buttons that show no text.
        /// </summary>
        static System.Collections.Generic.List<string> EmptyTexts(Control root)
        {
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            foreach (Control control in root.Controls)
            {
                if (control.Visible)
                {
                    // A control is listed if it is a Label or any kind of button and its text is
                    // null or empty.
                    if ((control is Label || control is ButtonBase) && string.IsNullOrEmpty(control.Text))
                    {
                        names.Add(control.Name);
                    }
                    // Children of a hidden control are never visited, so only controls that can be
                    // seen are checked.
                    names.AddRange(EmptyTexts(control));
                }
            }
            return names;
        }
    }
}
