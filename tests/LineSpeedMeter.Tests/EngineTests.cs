/*
 * Exercises the client engine against a SoapListener on the loopback: the SOAP proxy, the DNS
 * test, exception logging, the disk store's loader, the one-at-a-time connection gate, the
 * call-home handler, the version 3 upgrade, the uninstall switch, the user id and version rules,
 * the browser choice and the window title. Many tests reach non-public members by reflection and
 * work on the static singletons TestingEngine.Instance and DiskStore.Instance. They therefore
 * restore shared state in finally blocks or with MainWindow.ResetEngineState, which writes a fixed
 * user id and pushes scheduled work an hour out.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using SyroDor.LineSpeedMeter;
using SyroDor.LineSpeedMeter.LsmServer;
using SyroDor.LineSpeedMeter.Store;
using Xunit;

namespace LineSpeedMeter.Tests
{
    public class EngineTests
    {
        /// <summary>
        /// The MD5 of no bytes at all, as sent in SOAP.
        /// </summary>
        internal const string EmptyMd5 = "<md5>1B2M2Y8AsgTpgAmY7PhCfg==</md5>";

        [Fact]
        public void SoapProxySendsVersionAndTimingsAndReadsTestingParameters()
        {
            using (SoapListener server = new SoapListener())
            {
                // The listener is set to answer with these three values, and the asserts at the
                // end expect them back in the TestingParameters the proxy returns, so the reply is
                // checked as well as the request.
                server.Parameters.generalParameters.soapRetryCount = 3;
                server.Parameters.speedStatus.uploadSize = 4096;
                server.Parameters.speedStatus.lastDownloadSpeedResultKBitsPerSec = 512.5;
                LsmSoapApi api = new LsmSoapApi();
                api.Url = server.Url;
                SpeedResult result = new SpeedResult();
                result.resultTimings = new ResultTiming[] { new ResultTiming() };
                result.resultTimings[0].eventId = 21;
                result.resultTimings[0].bytes = 777;
                result.resultTimings[0].timeIndexTicks = 123456;

                // Only the download results are given, one result holding one timing; the other
                // result arrays and the interfering processes are passed as null.
                TestingParameters parameters = api.GetSpeedStatus("2009-5-14-8-30-0-1-2", SyroDor.LineSpeedMeter.Version.GetCurrentVersionForLsmServer(),
                    new SpeedResult[] { result }, null, null, null, null, null, null, new HostInfo(), new byte[16], true);

                string request = server.Requests("GetSpeedStatus")[0];
                // The request is matched as raw text, so these asserts also fix the order of the
                // elements and that nothing is written between them; the expected 4, 0 and 1110
                // are what GetCurrentVersionForLsmServer sends.
                Assert.Contains("<majorVersion>4</majorVersion><minorVersion>0</minorVersion><build>1110</build>", request);
                Assert.Contains("<timeIndexTicks>123456</timeIndexTicks><eventId>21</eventId><bytes>777</bytes>", request);
                Assert.Equal(3, parameters.generalParameters.soapRetryCount);
                Assert.Equal(4096, parameters.speedStatus.uploadSize);
                Assert.Equal(512.5, parameters.speedStatus.lastDownloadSpeedResultKBitsPerSec);
            }
        }

        [Fact]
        public void DnsTestLooksUpTheServersDomainsAndSendsTheResults()
        {
            using (SoapListener server = new SoapListener())
            {
                // soapEndPoint is static, so this setting stays for later tests; MainWindow.Server
                // points it back to the window's own listener.
                TestingEngine.soapEndPoint = server.Url;
                // As at start: the first status call gets no status, so there are no domains yet.
                typeof(TestingEngine).Assembly.GetType("SyroDor.LineSpeedMeter.DnsTest").GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
                TestingEngine.Instance.PerformDNSTest();
                // With no status from the listener, one PerformDNSTest is expected to make exactly
                // two GetDnsStatus calls.
                Assert.Equal(2, server.Requests("GetDnsStatus").Count);

                // From here the listener hands out a status that enables the test for the single
                // domain localhost, with a period of 3600000 ms, one hour.
                server.Dns = new DnsStatus();
                server.Dns.dnsTestEnabled = true;
                server.Dns.domains = new string[] { "localhost" };
                server.Dns.dnsTestPeriodMSecs = 3600000;
                // Two runs follow and only the last request is checked, so the lookup results need
                // only be sent by the second run.
                TestingEngine.Instance.PerformDNSTest();
                TestingEngine.Instance.PerformDNSTest();

                System.Collections.Generic.List<string> requests = server.Requests("GetDnsStatus");
                Assert.Contains("<domain>localhost</domain>", requests[requests.Count - 1]);
                Assert.Contains("<successfulLookup>true</successfulLookup>", requests[requests.Count - 1]);
            }
        }

        [Fact]
        public void LoggedExceptionsAreWrittenDownAndSentWithTheNextStatusCall()
        {
            using (SoapListener server = new SoapListener())
            {
                TestingEngine.soapEndPoint = server.Url;
                // A fresh GUID in the marker stops entries that earlier runs left in
                // Exceptions.txt from satisfying the asserts.
                string marker = "Logged for the server " + Guid.NewGuid();
                TestingEngine.Instance.LogException(new InvalidOperationException(marker));
                // The log is read from the current directory right after the call, so the engine
                // must write Exceptions.txt there at once, before any status call is made.
                Assert.Contains(marker, File.ReadAllText(Path.Combine(Environment.CurrentDirectory, "Exceptions.txt")));

                // RunSpeedTest starts a manual test, waits up to 20 seconds for TestFinished and
                // then for the connection to be released; the listener is new, so index 0 is the
                // first status call it received.
                MainWindow.RunSpeedTest();
                Assert.Contains(marker, server.Requests("GetSpeedStatus")[0]);
                // The host info is hashed, not an empty stream.
                Assert.Contains("<md5>", server.Requests("GetSpeedStatus")[0]);
                Assert.DoesNotContain(EmptyMd5, server.Requests("GetSpeedStatus")[0]);
            }
        }

        [Fact]
        public void DataStoreLoadsOnlyTheTypesAStoreHoldsAndKeepsALoadedStoreWhenNoBackupCanBeWritten()
        {
            // The values set below on the singleton store are the ones the private Load is
            // expected to bring back.
            MainWindow.ResetEngineState();
            DiskStore store = DiskStore.Instance;
            Metric metric = new Metric { MetricId = 3, Question = "Kept?" };
            metric.Options.Add(new Option { OptionId = 31, Text = "Yes" });
            store.Metrics = new MetricCollection { metric };
            store.Messages = new MessageCollection { new SyroDor.LineSpeedMeter.Message { MessageId = 5, Text = "Kept" } };
            store.ServerScheduledTestTimeOfDayMSecs = new[] { 3600000 };
            store.ProxyPort = 3128;
            store.SetCustomSetting("Kept", "yes");
            // Passing Type.EmptyTypes picks the overload with no parameters, since a second Load
            // takes a path string.
            MethodInfo load = typeof(DiskStore).GetMethod("Load", BindingFlags.Static | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            string backup = Path.Combine(DiskStore.GetStorePath(), "LastKnownGoodVersion.dat");
            string foreign = Path.Combine(DiskStore.GetStorePath(), "Foreign.dat");
            // The backup copy is refused, as for a user who may not write there: a folder stands
            // where it goes, with one inside, since Mono copies onto a folder into it.
            File.Delete(backup);
            Directory.CreateDirectory(Path.Combine(backup, "LineSpeedMeter.dat"));
            try
            {
                // Even though the backup copy fails, Load must still return a store holding every
                // value set above, down to the metric's option and the scheduled time of day.
                DiskStore loaded = (DiskStore)load.Invoke(null, null);
                Assert.Equal("yes", loaded.GetCustomSetting("Kept"));
                Assert.Equal(3128, loaded.ProxyPort);
                Assert.Equal("Kept", loaded.Messages[0].Text);
                Assert.Equal("Yes", loaded.Metrics[0].Options[0].Text);
                Assert.Equal(new[] { 3600000 }, loaded.ServerScheduledTestTimeOfDayMSecs);

                using (FileStream file = File.Create(foreign))
                {
                    // A StringCollection written with BinaryFormatter is a well-formed stream of a
                    // type the store does not hold, so Load has to refuse it by its type, not
                    // because the stream is corrupt.
                    new BinaryFormatter().Serialize(file, new System.Collections.Specialized.StringCollection { "not a store" });
                }
                // Reflection wraps whatever Load throws in a TargetInvocationException; its
                // InnerException is the exception Load threw, and that one must in turn wrap the
                // SerializationException.
                Exception refused = Assert.Throws<TargetInvocationException>(() => typeof(DiskStore).GetMethod("Load", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(string) }, null)
                    .Invoke(null, new object[] { foreign })).InnerException;
                Assert.IsType<SerializationException>(refused.InnerException);
            }
            finally
            {
                // The recursive delete removes the folder and the one inside it; ProxyPort and
                // Metrics are reset by hand because ResetEngineState does not touch them.
                Directory.Delete(backup, true);
                File.Delete(foreign);
                store.ProxyPort = null;
                store.Metrics = new MetricCollection();
                MainWindow.ResetEngineState();
            }
        }

        [Fact]
        public void InternetConnectionGateLetsOneWaitingWorkerThroughAtATime()
        {
            // The test takes the connection itself first, so all eight workers start out blocked
            // at the gate.
            TestingEngine.WaitForConnection();
            int through = 0;
            for (int i = 0; i < 8; i++)
            {
                new Thread(() =>
                {
                    TestingEngine.WaitForConnection();
                    Interlocked.Increment(ref through);
                }) { IsBackground = true }.Start();
            }
            // The half-second sleeps give the workers time to reach the gate and then to pass it;
            // after a single release, exactly one may have passed.
            Thread.Sleep(500);
            TestingEngine.FinishedWithConnection();
            Thread.Sleep(500);
            Assert.Equal(1, through);
            // Workers never release the connection, so each release lets exactly one more through.
            // WaitFor polls on the main window's UI thread, starting that window if no earlier
            // test has, and it returns before the loop moves on, so the lambda reads the current
            // i.
            for (int i = 2; i <= 8; i++)
            {
                TestingEngine.FinishedWithConnection();
                MainWindow.WaitFor(() => through == i, "next worker through");
            }
            // Releases the connection still held by the eighth worker, leaving the gate free for
            // later tests.
            TestingEngine.FinishedWithConnection();
        }

        [Fact]
        public void CallHomeAfterAnAddressChangeCatchesAFailedCall()
        {
            Type notification = typeof(TestingEngine).Assembly.GetType("SyroDor.LineSpeedMeter.NetworkChangeNotification");
            // The static timer is fetched before the call so that it can be disarmed afterwards.
            Timer timer = (Timer)notification.GetField("timer", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // A proxy server stored without a port makes the call fail before it is sent.
            DiskStore.Instance.ProxyServer = "proxy.example";
            DiskStore.Instance.ProxyPort = null;
            try
            {
                // There is no assert: the test passes only if CallHome returns normally, since
                // Invoke would surface any exception it throws as a TargetInvocationException.
                notification.GetMethod("CallHome", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { null });
            }
            finally
            {
                // Change with Infinite for both times stops the timer from firing during later
                // tests, whatever the call left it set to; ProxyPort is already null, so only
                // ProxyServer needs restoring.
                timer.Change(Timeout.Infinite, Timeout.Infinite);
                DiskStore.Instance.ProxyServer = string.Empty;
            }
        }

        [Fact]
        public void UpgradeFromVersion3ImportsTheSettingsAndRemovesTheOldFiles()
        {
            // Start sits in the same assembly as UserInterface and is not public, so its members
            // are reached by reflection.
            Type start = typeof(UserInterface).Assembly.GetType("SyroDor.LineSpeedMeter.Start");
            PropertyInfo isUpgrade = start.GetProperty("IsUpgradeFromVersion3", BindingFlags.Static | BindingFlags.NonPublic);
            string folder = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            MainWindow.ResetEngineState();
            // The upgrade is expected to find Settings.txt in the executable's folder, written in
            // the version 3 layout of key=value lines under a fixed prefix, together with DNS.dat.
            File.WriteAllLines(Path.Combine(folder, "Settings.txt"), new string[]
            {
                @"Line Speed Meter V3.0\UI\Line Speed Meter Id=2008-3-4-5-6-7-8-9",
                @"Line Speed Meter V3.0\UI\Testing Regularity=6",
                @"Line Speed Meter V3.0\UI\Use A Proxy=1",
                @"Line Speed Meter V3.0\UI\Proxy=http://proxy.example",
                @"Line Speed Meter V3.0\UI\HTTPPort=8080",
            });
            File.WriteAllText(Path.Combine(folder, "DNS.dat"), "version 3");
            try
            {
                // IsUpgradeFromVersion3 must read true with these files in place and false once
                // UpgradeFromVersion3 has run and returned true.
                Assert.True((bool)isUpgrade.GetValue(null));
                Assert.True((bool)start.GetMethod("UpgradeFromVersion3", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null));

                TestingEngine engine = TestingEngine.Instance;
                Assert.Equal("2008-3-4-5-6-7-8-9", engine.LineSpeedMeterUserId);
                Assert.Equal(6, engine.TestFrequency);
                Assert.Equal("proxy.example", engine.ProxyServer);
                Assert.Equal(8080, engine.ProxyPort);
                // The old settings are kept under a backup name, and DNS.dat is deleted.
                Assert.True(File.Exists(Path.Combine(folder, "Backup of Version 3 Settings.txt")));
                Assert.False(File.Exists(Path.Combine(folder, "DNS.dat")));
                Assert.False((bool)isUpgrade.GetValue(null));
            }
            finally
            {
                // Only the two settings files are removed here; ResetEngineState puts back the
                // engine state that the upgrade wrote.
                File.Delete(Path.Combine(folder, "Settings.txt"));
                File.Delete(Path.Combine(folder, "Backup of Version 3 Settings.txt"));
                MainWindow.ResetEngineState();
            }
        }

        [Fact]
        public void UninstallSwitchRemovesTheAutoStartEntry()
        {
            UserInterface.InstallAutoStart();
            Assert.True(UserInterface.IsAutoStartInstalled);
            // The switch is passed with spaces around it, so Main must accept it padded; the test
            // checks only that the auto-start entry is gone afterwards.
            typeof(UserInterface).Assembly.GetType("SyroDor.LineSpeedMeter.Start").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { new string[] { " -Uninstall " } });
            Assert.False(UserInterface.IsAutoStartInstalled);
        }

        [Fact]
        public void PublicUserIdRules()
        {
            TestingEngine engine = TestingEngine.Instance;
            // The first id, at the top of each field, is accepted; ids with seven fields, a first
            // field of 1999, a second field of 13, a last field of 1000 or a non-numeric field are
            // refused.
            Assert.True(engine.IsValidPublicUserId("2009-12-31-23-59-59-999-999"));
            Assert.False(engine.IsValidPublicUserId("2009-5-14-8-30-0-1"));
            Assert.False(engine.IsValidPublicUserId("1999-5-14-8-30-0-1-2"));
            Assert.False(engine.IsValidPublicUserId("2009-13-14-8-30-0-1-2"));
            Assert.False(engine.IsValidPublicUserId("2009-5-14-8-30-0-1-1000"));
            Assert.False(engine.IsValidPublicUserId("2009-5-x-8-30-0-1-2"));
        }

        [Fact]
        public void VersionComparisonOrdersMajorMinorBuild()
        {
            // Each version is one step above the one before it, each at a different level;
            // newerMinor has build 0, below 1111, yet compares greater, so minor outranks build,
            // and in the same way major outranks minor.
            SyroDor.LineSpeedMeter.Version older = new SyroDor.LineSpeedMeter.Version { MajorVersion = 4, MinorVersion = 0, BuildNumber = 1110 };
            SyroDor.LineSpeedMeter.Version newerBuild = new SyroDor.LineSpeedMeter.Version { MajorVersion = 4, MinorVersion = 0, BuildNumber = 1111 };
            SyroDor.LineSpeedMeter.Version newerMinor = new SyroDor.LineSpeedMeter.Version { MajorVersion = 4, MinorVersion = 1, BuildNumber = 0 };
            SyroDor.LineSpeedMeter.Version newerMajor = new SyroDor.LineSpeedMeter.Version { MajorVersion = 5, MinorVersion = 0, BuildNumber = 0 };
            Assert.True(newerBuild > older);
            Assert.True(newerMinor > newerBuild);
            Assert.True(newerMajor > newerMinor);
            Assert.True(older < newerMajor);
            // Being neither greater nor less than 4.0.1110 means the current version compares
            // equal to it, and ToString confirms this in the major.minor.build form.
            Assert.False(older > SyroDor.LineSpeedMeter.Version.GetCurrentVersion());
            Assert.False(older < SyroDor.LineSpeedMeter.Version.GetCurrentVersion());
            Assert.Equal("4.0.1110", SyroDor.LineSpeedMeter.Version.GetCurrentVersion().ToString());
        }

        [Fact]
        public void WithNoBrowserChosenPagesOpenWithTheSystemOpener()
        {
            // UseFakeBrowser puts a script named xdg-open first on the PATH and makes it the
            // chosen browser; SetBrowser(true, null) then drops that choice, so the page can reach
            // the script only through the system opener found on the PATH.
            string opened = MainWindow.UseFakeBrowser();
            TestingEngine.Instance.SetBrowser(true, null);
            TestingEngine.Instance.GoToHelpPage();
            // The script echoes its first argument into the file, so the expected text is the help
            // page address with the user id, followed by one newline; OpenedPages waits up to 20
            // seconds for it.
            Assert.Equal("http://www.linetest.example/portal/LineSpeed/Resources/Help/Program/?Id=" + TestingEngine.Instance.LineSpeedMeterUserId + "\n", MainWindow.OpenedPages(opened));
        }

        [Fact]
        public void WindowTitleReplacesTokens()
        {
            // The four tokens are replaced by the company, the application name, the version and
            // the build; an empty template gives the same title without the build.
            WindowTitle.Instance.WindowTitleAvailable("[Company] [Application] [Version] [Build]");
            Assert.Equal("syroDor Line Speed Checker 4.0 1110", TestingEngine.Instance.WindowTitle);
            WindowTitle.Instance.WindowTitleAvailable(string.Empty);
            Assert.Equal("syroDor Line Speed Checker 4.0", TestingEngine.Instance.WindowTitle);
        }
    }
}
