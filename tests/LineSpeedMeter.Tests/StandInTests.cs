using System;
using System.Threading;
using LsmServerStandIn;
using SyroDor.LineSpeedMeter;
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
                    if (e.LastDownloadSpeedResultKBitsPerSec != null)
                    {
                        results = e;
                        resultsArrived.Set();
                    }
                };
                EventHandler<TestFinishedEventArgs> onFinished = (sender, e) => testFinished.Set();
                engine.LastSpeedResultsAvailable += onResults;
                engine.TestFinished += onFinished;

                engine.StartEngine("http://127.0.0.1:" + port + "/LsmSoapApi.asmx");
                engine.StartSpeedTest();
                bool arrived = resultsArrived.WaitOne(60000);
                testFinished.WaitOne(30000);
                engine.LastSpeedResultsAvailable -= onResults;
                engine.TestFinished -= onFinished;

                Assert.True(arrived, "No speeds came back from the stand-in.");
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
    }
}
