using System;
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
            Assert.Equal(MainWindow.Server.Url, TestingEngine.soapEndPoint);
            MainWindow.WaitFor(() => MainWindow.Find<Label>("lblTimeUntilNextTest").Visible, "next test countdown");

            Assert.Empty(MainWindow.OnUi(() => EmptyTexts(window)));
            Assert.True(MainWindow.Find<Panel>("panTestingFrequency").Visible);
        }

        [Fact]
        public void PeriodicConfirmationShowsOnServerRequestAndSendsChosenPeriod()
        {
            SoapListener server = MainWindow.Server;
            ConfirmationPeriodic panel = MainWindow.Panel<ConfirmationPeriodic>();
            server.Parameters.generalParameters.requestPeriodicConnectionProfileConfirmation = true;
            server.Parameters.generalParameters.currentConnectionProfileDescription = "Home line";
            MainWindow.RunSpeedTest();
            server.Parameters.generalParameters.requestPeriodicConnectionProfileConfirmation = false;
            MainWindow.WaitFor(() => panel.Visible && MainWindow.Child<Label>(panel, "lblProfile").Text == "Home line", "periodic confirmation shown");

            MainWindow.OnUi(() =>
            {
                MainWindow.Child<ComboBox>(panel, "cboRemindMeAgainIn").SelectedIndex = 1;
                MainWindow.Child<Button>(panel, "cmdConfirm").PerformClick();
                return 0;
            });
            MainWindow.WaitFor(() => !panel.Visible, "periodic confirmation hidden");
            Assert.Contains("<timeToNextReminderMSecs>5356800000</timeToNextReminderMSecs>", server.Requests("ConfirmationPeriodicConnectionProfile")[0]);
        }

        [Fact]
        public void NewVersionShowsOnServerRequestAndDelaysForChosenPeriod()
        {
            SoapListener server = MainWindow.Server;
            NewVersion panel = MainWindow.Panel<NewVersion>();
            server.Parameters.newVersionInfo = new SyroDor.LineSpeedMeter.LsmServer.NewVersionInfo();
            server.Parameters.newVersionInfo.downloadUri = "http://localhost/LineSpeedMeter.exe";
            server.Parameters.newVersionInfo.messageToUser = "Version 4.1 can be downloaded.";
            MainWindow.RunSpeedTest();
            server.Parameters.newVersionInfo = null;
            MainWindow.WaitFor(() => panel.Visible && MainWindow.Child<Label>(panel, "lblMessage").Text == "Version 4.1 can be downloaded.", "new version shown");

            MainWindow.OnUi(() =>
            {
                MainWindow.Child<ComboBox>(panel, "cboRemindMeLater").SelectedIndex = 1;
                MainWindow.Child<Button>(panel, "cmdRemindMeLater").PerformClick();
                return 0;
            });
            MainWindow.WaitFor(() => !panel.Visible, "new version hidden");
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
            metric.Options.Add(new Option { OptionId = 71, DisplayOrder = 2, Text = "Fast" });
            metric.Options.Add(new Option { OptionId = 70, DisplayOrder = 1, Text = "Slow" });
            SyroDor.LineSpeedMeter.Store.DiskStore.Instance.Metrics = new MetricCollection { metric };
            SyroDor.LineSpeedMeter.Store.DiskStore.Instance.ShowPerceptionSurvey = true;
            // As the scheduler raises it after a GetPerceptionStatus reply that makes a survey due.
            TestingEngine.Instance.OnPerceptionSurveyToBeCompleted(EventArgs.Empty);
            MainWindow.WaitFor(() => panel.Visible, "survey shown");

            MetricControl control = MainWindow.OnUi(() => (MetricControl)MainWindow.Child<Panel>(panel, "panContainer").Controls[0]);
            ComboBox options = MainWindow.Child<ComboBox>(control, "cboOptions");
            Assert.Equal("How fast is your line?", MainWindow.OnUi(() => MainWindow.Child<Label>(control, "lblQuestion").Text));
            Assert.Equal("Slow Fast", MainWindow.OnUi(() => options.Items[0] + " " + options.Items[1]));
            Assert.Null(MainWindow.OnUi(() => control.SelectedOption));
            MainWindow.OnUi(() =>
            {
                options.SelectedIndex = 1;
                MainWindow.Child<Button>(panel, "cmdOK").PerformClick();
                return 0;
            });
            MainWindow.WaitFor(() => !panel.Visible, "survey hidden");
            Assert.Contains("<metricId>7</metricId><optionId>71</optionId>", server.Requests("GetPerceptionStatus")[0]);
        }

        [Fact]
        public void SetupWizardGoesThroughItsStepsInOrder()
        {
            MethodInfo wizard = typeof(UserInterface).Assembly.GetType("SyroDor.LineSpeedMeter.Start").GetMethod("NewUserSetupWizard", BindingFlags.Static | BindingFlags.NonPublic);
            bool completed = false;
            Thread thread = new Thread(() => completed = (bool)wizard.Invoke(null, null));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            string[] steps = { "StartupWizard1", "StartupWizard2", "StartupWizard1", "StartupWizard2", "StartupWizard3" };
            string[] buttons = { "cmdNext", "cmdBack", "cmdNext", "cmdNext", "cmdNext" };
            System.Collections.Generic.Dictionary<string, Form> seen = new System.Collections.Generic.Dictionary<string, Form>();
            for (int i = 0; i < steps.Length; i++)
            {
                Form step = WaitForVisibleForm(steps[i], seen);
                step.Invoke(new Action(() =>
                {
                    foreach (Control box in step.Controls.Find("txtLineSpeedUserId", true))
                    {
                        box.Text = "2010-1-2-3-4-5-6-7";
                    }
                    MainWindow.Child<Button>(step, buttons[i]).PerformClick();
                }));
                DateTime end = DateTime.Now.AddSeconds(20);
                while (step.Visible && DateTime.Now < end)
                {
                    Thread.Sleep(50);
                }
            }
            Assert.True(thread.Join(20000));
            Assert.True(completed);
            Assert.Equal("2010-1-2-3-4-5-6-7", TestingEngine.Instance.LineSpeedMeterUserId);
        }

        /// <summary>
        /// Waits for a shown form of that type. Mono lists a form in OpenForms only the first time
        /// it is shown, so forms seen before are kept and watched.
        /// </summary>
        static Form WaitForVisibleForm(string typeName, System.Collections.Generic.Dictionary<string, Form> seen)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < end)
            {
                foreach (Form form in Application.OpenForms)
                {
                    seen[form.GetType().Name] = form;
                }
                if (seen.ContainsKey(typeName) && seen[typeName].Visible)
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
                    if ((control is Label || control is ButtonBase) && string.IsNullOrEmpty(control.Text))
                    {
                        names.Add(control.Name);
                    }
                    names.AddRange(EmptyTexts(control));
                }
            }
            return names;
        }
    }
}
