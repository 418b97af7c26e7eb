using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SyroDor.LineSpeedMeter;
using SyroDor.LineSpeedMeter.Store;

namespace LineSpeedMeter.Tests
{
    /// <summary>
    /// The program's main window, run once on its own UI thread as Start.Main runs it with
    /// -minimize, then opened from the tray menu, against a SoapListener. Message boxes and result
    /// windows that come up are closed.
    /// </summary>
    internal static class MainWindow
    {
        static UserInterface window;
        static SoapListener server;

        /// <summary>
        /// Whether the window was hidden within 20 seconds of loading.
        /// </summary>
        public static bool StartedHidden;

        public static UserInterface Window
        {
            get
            {
                Start();
                return window;
            }
        }

        /// <summary>
        /// The listener the main window's engine talks to; other tests may have pointed the engine
        /// elsewhere, so this points it back.
        /// </summary>
        public static SoapListener Server
        {
            get
            {
                Start();
                TestingEngine.soapEndPoint = server.Url;
                return server;
            }
        }

        static void Start()
        {
            if (window != null)
            {
                return;
            }
            ResetEngineState();
            server = new SoapListener();
            ManualResetEvent shown = new ManualResetEvent(false);
            UserInterface main = null;
            Thread thread = new Thread(() =>
            {
                System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();
                closer.Interval = 100;
                closer.Tick += CloseDialogs;
                closer.Start();
                main = new UserInterface();
                main.StartupMinimized = true;
                main.SoapEndPoint = server.Url;
                // Under Mono, Load runs before the handle is recorded, when Invoke would not
                // marshal; Shown comes after.
                main.Shown += (sender, e) => shown.Set();
                Application.Run(main);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            if (!shown.WaitOne(20000))
            {
                throw new TimeoutException("main window shown");
            }
            window = main;
            DateTime end = DateTime.Now.AddSeconds(20);
            while (OnUi(() => window.Visible) && DateTime.Now < end)
            {
                Thread.Sleep(50);
            }
            StartedHidden = !OnUi(() => window.Visible);
            OnUi(() =>
            {
                ((ToolStripMenuItem)typeof(UserInterface).GetField("mnuOpen", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(window)).PerformClick();
                return 0;
            });
        }

        /// <summary>
        /// Puts the engine's stored state, which this machine keeps between runs, back to a known
        /// start: no first-test notice, no scheduled work within the hour, nothing pending.
        /// </summary>
        public static void ResetEngineState()
        {
            DiskStore.Instance.LineSpeedMeterUserId = "2009-5-14-8-30-0-1-2";
            DiskStore.Instance.ProxyServer = string.Empty;
            DiskStore.Instance.UserProvidedBrowserFile = string.Empty;
            DiskStore.Instance.HasVeryFirstTestBeenRun = true;
            DiskStore.Instance.PeriodAfterStartupFirstSpeedTestMSecs = 3600000;
            DiskStore.Instance.PeriodAfterStartupFirstDnsTestMSecs = 3600000;
            DiskStore.Instance.PeriodAfterStartupFirstPerceptionCheckMSecs = 3600000;
            DiskStore.Instance.ServerScheduledTestTimeOfDayMSecs = null;
            DiskStore.Instance.RequestPeriodicConnectionProfileConfirmation = false;
            DiskStore.Instance.NewVersionDownloadUri = string.Empty;
            DiskStore.Instance.ShowPerceptionSurvey = false;
            DiskStore.Instance.Messages = new MessageCollection();
        }

        /// <summary>
        /// Makes a shell script the chosen browser, and the xdg-open first on the PATH; each page it
        /// is asked to open is appended to the file whose path is returned.
        /// </summary>
        public static string UseFakeBrowser()
        {
            string folder = Path.Combine(Path.GetTempPath(), "LineSpeedMeter.Tests");
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("PATH", folder + ":" + Environment.GetEnvironmentVariable("PATH"));
            string opened = Path.Combine(folder, "opened.txt");
            string browser = Path.Combine(folder, "xdg-open");
            File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" >> '" + opened + "'\n");
            File.Delete(opened);
            System.Diagnostics.Process.Start("chmod", "+x " + browser).WaitForExit();
            TestingEngine.Instance.SetBrowser(false, browser);
            return opened;
        }

        /// <summary>
        /// Waits up to 20 seconds for the fake browser to be asked for a page and returns them all.
        /// </summary>
        public static string OpenedPages(string opened)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!File.Exists(opened) && DateTime.Now < end)
            {
                Thread.Sleep(50);
            }
            Thread.Sleep(100);
            return File.ReadAllText(opened);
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
                    form.Close();
                }
            }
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
                // The cycle ends when the engine lets go of the connection, after the windows have
                // handled the results.
                TestingEngine.WaitForConnection();
                TestingEngine.FinishedWithConnection();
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
