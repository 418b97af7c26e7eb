using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using SyroDor.LineSpeedMeter;
using SyroDor.LineSpeedMeter.Store;

namespace LineSpeedMeter.Tests
{
    /// <summary>
    /// The program's main window, run once on its own UI thread as Start.Main runs it, against a
    /// SoapListener. Message boxes and result windows that come up are closed and their texts kept.
    /// </summary>
    internal static class MainWindow
    {
        static UserInterface window;
        static SoapListener server;
        public static readonly List<string> ClosedMessages = new List<string>();

        public static UserInterface Window
        {
            get
            {
                Start();
                // Other tests may point the engine elsewhere.
                TestingEngine.soapEndPoint = server.Url;
                return window;
            }
        }

        public static SoapListener Server
        {
            get
            {
                Start();
                return server;
            }
        }

        static void Start()
        {
            if (window != null)
            {
                return;
            }
            DiskStore.Instance.HasVeryFirstTestBeenRun = true;
            DiskStore.Instance.PeriodAfterStartupFirstSpeedTestMSecs = 3600000;
            DiskStore.Instance.PeriodAfterStartupFirstDnsTestMSecs = 3600000;
            DiskStore.Instance.PeriodAfterStartupFirstPerceptionCheckMSecs = 3600000;
            DiskStore.Instance.ServerScheduledTestTimeOfDayMSecs = null;
            DiskStore.Instance.RequestPeriodicConnectionProfileConfirmation = false;
            DiskStore.Instance.NewVersionDownloadUri = string.Empty;
            DiskStore.Instance.ShowPerceptionSurvey = false;
            DiskStore.Instance.Messages = new MessageCollection();

            server = new SoapListener();
            ManualResetEvent loaded = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();
                closer.Interval = 100;
                closer.Tick += CloseDialogs;
                closer.Start();
                UserInterface main = new UserInterface();
                main.SoapEndPoint = server.Url;
                main.Load += (sender, e) => loaded.Set();
                window = main;
                Application.Run(main);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            loaded.WaitOne();
        }

        static void CloseDialogs(object sender, EventArgs e)
        {
            List<Form> forms = new List<Form>();
            foreach (Form form in Application.OpenForms)
            {
                forms.Add(form);
            }
            foreach (Form form in forms)
            {
                if (form is Results || form.GetType().Name.Contains("MessageBox"))
                {
                    lock (ClosedMessages)
                    {
                        ClosedMessages.Add(form.Text + ": " + string.Join(" ", AllTexts(form)));
                    }
                    form.Close();
                }
            }
        }

        public static List<string> AllTexts(Control root)
        {
            List<string> texts = new List<string>();
            foreach (Control control in root.Controls)
            {
                texts.Add(control.Text);
                texts.AddRange(AllTexts(control));
            }
            return texts;
        }

        /// <summary>
        /// The panel of this type in the main window.
        /// </summary>
        public static T Panel<T>() where T : Control
        {
            return OnUi(() =>
            {
                foreach (Control control in Window.Controls.Find("panContainer", false)[0].Controls)
                {
                    if (control is T)
                    {
                        return (T)control;
                    }
                }
                return null;
            });
        }

        public static T Child<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Runs a manual speed test cycle through the engine and waits for its end.
        /// </summary>
        public static void RunSpeedTest()
        {
            TestingEngine engine = TestingEngine.Instance;
            using (AutoResetEvent finished = new AutoResetEvent(false))
            {
                EventHandler<TestFinishedEventArgs> handler = (sender, e) => finished.Set();
                engine.TestFinished += handler;
                engine.StartSpeedTest();
                bool ended = finished.WaitOne(20000);
                engine.TestFinished -= handler;
                if (!ended)
                {
                    throw new TimeoutException("speed test");
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread and returns what the function gives.
        /// </summary>
        public static T OnUi<T>(Func<T> function)
        {
            return (T)Window.Invoke(function);
        }

        public static T Find<T>(string name) where T : Control
        {
            return OnUi(() => (T)Window.Controls.Find(name, true)[0]);
        }

        /// <summary>
        /// Waits up to 20 seconds for the condition, checked on the UI thread.
        /// </summary>
        public static void WaitFor(Func<bool> condition, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!OnUi(condition))
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException(what);
                }
                Thread.Sleep(50);
            }
        }
    }
}
