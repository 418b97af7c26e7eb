using System;
using SyroDor.LineSpeedMeter;
using SyroDor.LineSpeedMeter.LsmServer;
using Xunit;

namespace LineSpeedMeter.Tests
{
    public class EngineTests
    {
        [Fact]
        public void SoapProxySendsVersionAndTimingsAndReadsTestingParameters()
        {
            using (SoapListener server = new SoapListener())
            {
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

                TestingParameters parameters = api.GetSpeedStatus("2009-5-14-8-30-0-1-2", SyroDor.LineSpeedMeter.Version.GetCurrentVersionForLsmServer(),
                    new SpeedResult[] { result }, null, null, null, null, null, null, new HostInfo(), new byte[16], true);

                string request = server.Requests("GetSpeedStatus")[0];
                Assert.Contains("<majorVersion>4</majorVersion><minorVersion>0</minorVersion><build>1110</build>", request);
                Assert.Contains("<timeIndexTicks>123456</timeIndexTicks><eventId>21</eventId><bytes>777</bytes>", request);
                Assert.Equal(3, parameters.generalParameters.soapRetryCount);
                Assert.Equal(4096, parameters.speedStatus.uploadSize);
                Assert.Equal(512.5, parameters.speedStatus.lastDownloadSpeedResultKBitsPerSec);
            }
        }

        [Fact]
        public void PublicUserIdRules()
        {
            TestingEngine engine = TestingEngine.Instance;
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
            SyroDor.LineSpeedMeter.Version older = new SyroDor.LineSpeedMeter.Version { MajorVersion = 4, MinorVersion = 0, BuildNumber = 1110 };
            SyroDor.LineSpeedMeter.Version newerBuild = new SyroDor.LineSpeedMeter.Version { MajorVersion = 4, MinorVersion = 0, BuildNumber = 1111 };
            SyroDor.LineSpeedMeter.Version newerMinor = new SyroDor.LineSpeedMeter.Version { MajorVersion = 4, MinorVersion = 1, BuildNumber = 0 };
            SyroDor.LineSpeedMeter.Version newerMajor = new SyroDor.LineSpeedMeter.Version { MajorVersion = 5, MinorVersion = 0, BuildNumber = 0 };
            Assert.True(newerBuild > older);
            Assert.True(newerMinor > newerBuild);
            Assert.True(newerMajor > newerMinor);
            Assert.True(older < newerMajor);
            Assert.False(older > SyroDor.LineSpeedMeter.Version.GetCurrentVersion());
            Assert.False(older < SyroDor.LineSpeedMeter.Version.GetCurrentVersion());
            Assert.Equal("4.0.1110", SyroDor.LineSpeedMeter.Version.GetCurrentVersion().ToString());
        }

        [Fact]
        public void WindowTitleReplacesTokens()
        {
            WindowTitle.Instance.WindowTitleAvailable("[Company] [Application] [Version] [Build]");
            Assert.Equal("syroDor Line Speed Checker 4.0 1110", TestingEngine.Instance.WindowTitle);
            WindowTitle.Instance.WindowTitleAvailable(string.Empty);
            Assert.Equal("syroDor Line Speed Checker 4.0", TestingEngine.Instance.WindowTitle);
        }
    }
}
