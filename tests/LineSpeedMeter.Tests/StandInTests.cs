using System;
using System.Threading;
using LsmServerStandIn;
using SyroDor.LineSpeedMeter;
using SyroDor.LineSpeedMeter.LsmServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LineSpeedMeter.Tests
{
    public class StandInTests
    {
        /// <summary>
        /// A whole speed test through the engine against the stand-in (SOAP on a free port, the
        /// transfers on port 80, so it needs root): the speeds the engine reports are those the
        /// stand-in computed from the timings it was sent.
        /// </summary>
        [Fact]
        public void SpeedTestThroughTheEngineReportsTheSpeedsTheStandInComputed()
        {
            MainWindow.ResetEngineState();
            int port = SoapListener.FreePort();
            StandIn standIn = StandIn.Start(port, StandIn.DefaultSettingsFile);
            try
            {
                string id = "2009-5-14-8-30-0-1-2";
                TestingEngine engine = TestingEngine.Instance;
                engine.LineSpeedMeterUserId = id;
                LastSpeedResultsAvailableEventArgs results = null;
                ManualResetEvent resultsArrived = new ManualResetEvent(false);
                ManualResetEvent testFinished = new ManualResetEvent(false);
                EventHandler<LastSpeedResultsAvailableEventArgs> onResults = (sender, e) =>
                {
                    // Result events without a download speed are ignored; only one that carries a
                    // download speed ends the wait.
                    if (e.LastDownloadSpeedResultKBitsPerSec != null)
                    {
                        results = e;
                        resultsArrived.Set();
                    }
                };
                EventHandler<TestFinishedEventArgs> onFinished = (sender, e) => testFinished.Set();
                // A second cycle asked for while this one transfers is refused.
                Exception second = null;
                bool secondAsked = false;
                // Only the first progress event, which comes while the first cycle runs, tries a
                // second RunTest. The exception it throws is kept for the assert.
                EventHandler<TestProgressEventArgs> onProgress = (sender, e) =>
                {
                    if (!secondAsked)
                    {
                        secondAsked = true;
                        try
                        {
                            SpeedTest.Instance.RunTest(() => { }, true);
                        }
                        catch (Exception exception)
                        {
                            second = exception;
                        }
                    }
                };
                engine.LastSpeedResultsAvailable += onResults;
                engine.TestFinished += onFinished;
                engine.TestProgress += onProgress;

                engine.StartEngine("http://127.0.0.1:" + port + "/LsmSoapApi.asmx");
                engine.StartSpeedTest();
                bool arrived = resultsArrived.WaitOne(60000);
                testFinished.WaitOne(30000);
                // The handlers come off the singleton engine before the asserts, so a failing
                // assert leaves none attached for later tests.
                engine.LastSpeedResultsAvailable -= onResults;
                engine.TestFinished -= onFinished;
                engine.TestProgress -= onProgress;

                Assert.True(arrived, "No speeds came back from the stand-in.");
                Assert.IsType<InvalidOperationException>(second);
                UserState user = standIn.Operations.User(id);
                Assert.True(user.LastDownloadKBitsPerSec > 0);
                Assert.True(user.LastUploadKBitsPerSec > 0);
                Assert.Equal(user.LastDownloadKBitsPerSec, results.LastDownloadSpeedResultKBitsPerSec.Value);
                Assert.Equal(user.LastUploadKBitsPerSec, results.LastUploadSpeedResultKBitsPerSec.Value);
            }
            finally
            {
                standIn.Stop();
            }
        }

        [Fact]
        public void ChangedConnectionIsAskedAboutUntilDisableTesting()
        {
            // Operations is used directly rather than through a started StandIn. The port value is
            // only passed to its constructor.
            Operations operations = new Operations(new Settings(StandIn.DefaultSettingsFile), 8080);
            string id = "2009-5-14-8-30-0-1-3";
            SyroDor.LineSpeedMeter.LsmServer.Version version = SyroDor.LineSpeedMeter.Version.GetCurrentVersionForLsmServer();
            // Each call sends GetSpeedStatus for the same id and version, with host info that
            // differs only in its single DNS server, and returns the general parameters of the
            // reply.
            Func<string, GeneralParameters> reply = dns => operations.GetSpeedStatus(id, version, null, null, null, null, null, null, null,
                new HostInfo { dnsServers = new[] { dns }, defaultGateways = new[] { "192.0.2.1" } }, null, false).generalParameters;

            // The first DNS server seen for this id raises no confirmation request.
            Assert.False(reply("192.0.2.53").requestConnectionProfileConfirmationAfterIPChange);
            GeneralParameters first = reply("198.51.100.53");
            Assert.True(first.requestConnectionProfileConfirmationAfterIPChange);
            Assert.Contains("192.0.2.53", first.currentConnectionProfileDescription);
            Assert.Contains("198.51.100.53", first.newConnectionProfileDescription);
            // The same changed DNS server is asked about again while the change stays unanswered.
            Assert.True(reply("198.51.100.53").requestConnectionProfileConfirmationAfterIPChange);

            // After DisableTesting, the changed connection no longer raises the request, on this
            // call or the next.
            operations.DisableTesting(id, version);
            Assert.False(reply("198.51.100.53").requestConnectionProfileConfirmationAfterIPChange);
            Assert.False(reply("198.51.100.53").requestConnectionProfileConfirmationAfterIPChange);
        }
    }
}
