/*
 * Runs application startup: it hooks exception logging, handles the -uninstall switch, stops when
 * SingleApplication.ActivatePreviousInstance returns false, and, when TestingEngine holds no user
 * id, runs first-time setup before building and running the UserInterface form. Setup either
 * imports a version 3 Settings.txt found beside the executable, after the Upgrade dialog, or falls
 * back to the three-step new-user wizard; cancelling either one leaves Main without showing the
 * main form. The -minimize and -endpoint: switches configure the form before Application.Run. Any
 * exception escaping startup is appended to Exceptions.txt in the current directory and reported
 * with a startup-error box.
 */
using System;
using System.Windows.Forms;
using SyroDor;
using System.Runtime.CompilerServices;
using System.IO;
using System.Globalization;

namespace SyroDor.LineSpeedMeter
{
    static class Start
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // This has to be called before any window is created, so it comes first.
                Application.SetCompatibleTextRenderingDefault(false);
                // UI-thread exceptions and unhandled exceptions on any thread are passed to
                // TestingEngine.LogException by the two handlers below.
                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
                System.AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                
                foreach (string s in args)
                {
                    // Matching trims the argument and ignores case, so " -Uninstall" also triggers
                    // removal; the first match ends Main.
                    if (string.Compare(s.Trim(),"-uninstall",true,CultureInfo.InvariantCulture) == 0)
                    {
                        //This kills previous instance, so we don't need to bother calling the methods below
                        try
                        {
                            // A failure to remove auto-start is ignored so that the previous
                            // instance is still terminated.
                            UserInterface.UninstallAutoStart();
                        }
                        catch
                        {
                        }
                        SingleApplication.TerminatePreviousInstance();
                        return;
                    }
                }

                // When this returns false the process exits before any setup or main form.
                if (!SingleApplication.ActivatePreviousInstance())
                {
                    return;
                }
                
                // First-time setup runs only when no user id is stored; with an id, startup goes
                // straight to the main form.
                if (string.IsNullOrEmpty(TestingEngine.Instance.LineSpeedMeterUserId))
                {
                    // Upgrade path: cancelling the Upgrade dialog quits; if the import fails, the
                    // new-user wizard is offered instead, and cancelling that quits too.
                    if (IsUpgradeFromVersion3)
                    {
                        StartWizard.Upgrade frm = new StartWizard.Upgrade();
                        frm.ShowDialog();
                        if (frm.DialogResult == DialogResult.Cancel)
                        {
                            return;
                        }
                        else
                        {
                            if (!UpgradeFromVersion3())
                            {
                                if (!NewUserSetupWizard())
                                {
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!NewUserSetupWizard())
                        {
                            return;
                        }
                    }
                }
                
                UserInterface main = new UserInterface();
                foreach (string s in args)
                {
                    // Each argument is checked against both switches, and a later -endpoint:
                    // argument overwrites an earlier one.
                    if (string.Compare(s.Trim(), "-minimize", true, CultureInfo.InvariantCulture) == 0)
                    {
                        main.StartupMinimized = true;
                    }
                    if (s.ToLower().Contains("-endpoint:"))
                    {
                        // The value is everything after the first colon, cut from the original
                        // string so its case is kept: "-Endpoint:abc" lowers to "-endpoint:abc",
                        // the colon is at index 9, and Substring(10, 13 - 9 - 1) gives "abc".
                        main.SoapEndPoint = s.Substring(s.ToLower().IndexOf(":") + 1, s.Length - s.ToLower().IndexOf(":") - 1);
                    }
                }

                Application.Run(main);
            }
            catch (Exception ex)
            {
                try
                {
                    // The log is opened in append mode; any failure writing it is swallowed so the
                    // error box below still appears.
                    using (StreamWriter writer = new StreamWriter(Path.Combine(Environment.CurrentDirectory, "Exceptions.txt"), true))
                    {
                        writer.WriteLine("__Written in Main()__");
                        writer.WriteLine(DateTime.Now.ToString("dd MMM yyyy hh:mm:ss.fff"));
                        writer.WriteLine(ex.ToString());
                        writer.WriteLine("---");
                    }
                }
                catch
                {
                }
                MessageBox.Show(UI.UserInterfaceRes.StartupError, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            TestingEngine.Instance.LogException((Exception)e.ExceptionObject);
        }

        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            TestingEngine.Instance.LogException(e.Exception);
        }

        /// <summary>
        /// Returns true only when step 3 closes with a result other than Cancel or No. Cancel on
        /// any step returns false; No on step 2 goes back to step 1 and No on step 3 goes back to
        /// step 2. For example, step 1 accepted, No on step 2, step 1 accepted again, step 2
        /// accepted, then OK on step 3 returns true. The three forms are created once, so going
        /// back shows the same instances again.
        /// </summary>
        static bool NewUserSetupWizard()
        {
            StartWizard.StartupWizard1 step1 = new StartWizard.StartupWizard1();
            StartWizard.StartupWizard2 step2 = new StartWizard.StartupWizard2();
            StartWizard.StartupWizard3 step3 = new StartWizard.StartupWizard3();

            while (true)
            {
                step1.ShowDialog();
                if (step1.DialogResult == DialogResult.Cancel)
                {
                    return false;
                }

                while (true)
                {
                    step2.ShowDialog();
                    if (step2.DialogResult == DialogResult.Cancel)
                    {
                        return false;
                    }
                    if (step2.DialogResult == DialogResult.No)
                    {
                        break;
                    }

                    step3.ShowDialog();
                    if (step3.DialogResult == DialogResult.Cancel)
                    {
                        return false;
                    }
                    if (step3.DialogResult != DialogResult.No)
                    {
                        return true;
                    }
                }
            }
        }

        #region "Version 3 Upgrades"

        /// <summary>
        /// True only when Settings.txt exists beside the executable and holds a Line Speed Meter Id
        /// that the engine accepts as a valid public user id.
        /// </summary>
        static bool IsUpgradeFromVersion3
        {
            get
            {
                string v3InstallationDetailsFile = Version3SettingsFile;
                if (System.IO.File.Exists(v3InstallationDetailsFile) && DoesV3SettingIncludeLSMId())
                {
                    return true;
                }

                return false;
            }
        }

        static string Version3SettingsFile
        {
            get
            {
                // Resolved against the executable's folder, not the current directory used for
                // Exceptions.txt.
                return Path.Combine(ApplicationDirectory, @"Settings.txt");
            }
        }

        static string ApplicationDirectory
        {
            get
            {
                return Path.GetDirectoryName(Application.ExecutablePath);
            }
        }

        /// <summary>
        /// Returns false only when an exception escapes the import itself, which makes Main fall
        /// back to the new-user wizard; cleanup and auto-start failures are logged but still return
        /// true.
        /// </summary>
        static bool UpgradeFromVersion3()
        {
            try
            {
                bool useProxy = false;
                string proxyServer = string.Empty;
                int proxyPort = 0;

                string v3SettingFile = Version3SettingsFile;
                string[] parts;

                foreach (string keyValuePair in System.IO.File.ReadAllLines(v3SettingFile))
                {
                    // Only lines with exactly one "=" are read, and keys are compared exactly,
                    // including case; a later valid line for the same key overwrites an earlier
                    // one.
                    parts = keyValuePair.Split('=');
                    if (parts.Length == 2)
                    {
                        if (parts[0] == @"Line Speed Meter V3.0\UI\Line Speed Meter Id" && parts[1].Trim().Length > 0)
                        {
                            TestingEngine.Instance.LineSpeedMeterUserId = parts[1].Trim();
                        }
                        if (parts[0] == @"Line Speed Meter V3.0\UI\Testing Regularity" && int.TryParse(parts[1], out int freq))
                        {
                            TestingEngine.Instance.TestFrequency = freq;
                        }
                        // Any value other than exactly "0" turns the proxy on, including an empty
                        // value.
                        if (parts[0] == @"Line Speed Meter V3.0\UI\Use A Proxy" && parts[1] != "0")
                        {
                            useProxy = true;
                        }
                        if (parts[0] == @"Line Speed Meter V3.0\UI\Proxy")
                        {
                            proxyServer = parts[1];
                            proxyServer = UserInterface.StripHttpFromProxy(proxyServer);
                        }
                        if (parts[0] == @"Line Speed Meter V3.0\UI\HTTPPort")
                        {
                            // A port that fails to parse leaves proxyPort at 0, which keeps the
                            // proxy settings from being applied below.
                            int.TryParse(parts[1], out proxyPort);
                        }
                    }
                }

                // The proxy is copied only when all three settings agree: enabled, a non-empty
                // server and a positive port.
                if (useProxy && !string.IsNullOrEmpty(proxyServer) && proxyPort > 0)
                {
                    TestingEngine.Instance.ProxyServer = proxyServer;
                    TestingEngine.Instance.ProxyPort = proxyPort;
                }

                //move the V3 start settings file to remove future detection of V3 and so
                //the LSM Details can be read again next time around.
                try
                {
                    // An old backup is deleted first because File.Move throws when the destination
                    // already exists.
                    if (System.IO.File.Exists(Path.Combine(ApplicationDirectory,@"Backup of Version 3 Settings.txt")))
                    {
                        System.IO.File.Delete(Path.Combine(ApplicationDirectory, @"Backup of Version 3 Settings.txt"));
                    }      
                    System.IO.File.Move(Version3SettingsFile, Path.Combine(ApplicationDirectory, @"Backup of Version 3 Settings.txt"));

                    if (System.IO.File.Exists(Path.Combine(ApplicationDirectory, @"DNS.dat")))
                    {
                        System.IO.File.Delete(Path.Combine(ApplicationDirectory, @"DNS.dat"));
                    }
                    if (System.IO.File.Exists(Path.Combine(ApplicationDirectory, @"RandomData.dat")))
                    {
                        System.IO.File.Delete(Path.Combine(ApplicationDirectory, @"RandomData.dat"));
                    }
                    if (System.IO.File.Exists(Path.Combine(ApplicationDirectory, @"LineSpeedAnalysis.txt")))
                    {
                        System.IO.File.Delete(Path.Combine(ApplicationDirectory, @"LineSpeedAnalysis.txt"));
                    }
                    if (System.IO.File.Exists(Path.Combine(ApplicationDirectory, @"Log.txt")))
                    {
                        System.IO.File.Delete(Path.Combine(ApplicationDirectory, @"Log.txt"));
                    }
                    if (System.IO.Directory.Exists(Path.Combine(ApplicationDirectory, @"ExcelAnalysisTemplate")))
                    {
                        System.IO.Directory.Delete(Path.Combine(ApplicationDirectory, @"ExcelAnalysisTemplate"), true);
                    }
                    if (System.IO.Directory.Exists(Path.Combine(ApplicationDirectory, @"Res")))
                    {
                        System.IO.Directory.Delete(Path.Combine(ApplicationDirectory, @"Res"), true);
                    }
                    if (System.IO.Directory.Exists(Path.Combine(ApplicationDirectory, @"Log")))
                    {
                        System.IO.Directory.Delete(Path.Combine(ApplicationDirectory, @"Log"), true);
                    }
                }
                catch (Exception ex)
                {
                    TestingEngine.Instance.LogException(ex);
                }

                try
                {
                    UserInterface.InstallAutoStart();
                }
                catch (Exception ex)
                {
                    TestingEngine.Instance.LogException(ex);
                    // A failure to install auto-start only warns the user; the upgrade still
                    // counts as done.
                    System.Windows.Forms.MessageBox.Show(UI.UserInterfaceRes.CouldNotAutoRun, UI.UserInterfaceRes.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                return true;
            }
            catch (Exception ex)
            {
                TestingEngine.Instance.LogException(ex);
                return false;
            }
        }

        static bool DoesV3SettingIncludeLSMId()
        {
            try
            {
                string v3SettingFile = Version3SettingsFile;
                string[] parts;

                foreach (string keyValuePair in System.IO.File.ReadAllLines(v3SettingFile))
                {
                    parts = keyValuePair.Split('=');
                    // Stops at the first line with the id key whose trimmed value is non-empty and
                    // passes IsValidPublicUserId; a read error is logged and treated as no id.
                    if (parts.Length == 2 && parts[0] == @"Line Speed Meter V3.0\UI\Line Speed Meter Id" && parts[1].Trim().Length > 0 && TestingEngine.Instance.IsValidPublicUserId(parts[1].Trim()))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                TestingEngine.Instance.LogException(ex);
                return false;
            }
        }
        #endregion
    }
}
