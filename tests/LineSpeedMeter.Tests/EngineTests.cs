using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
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
            int port = FreePort();
            string requestXml = null;
            string soapAction = null;
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Thread server = new Thread(() =>
            {
                HttpListenerContext context = listener.GetContext();
                soapAction = context.Request.Headers["SOAPAction"];
                using (StreamReader reader = new StreamReader(context.Request.InputStream))
                {
                    requestXml = reader.ReadToEnd();
                }
                byte[] reply = Encoding.UTF8.GetBytes(
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                    "<GetSpeedStatusResponse xmlns=\"http://syroDor.com/LineSpeedMeter/WebServices/V401106\"><GetSpeedStatusResult>" +
                    "<generalParameters><soapRetryCount>3</soapRetryCount><windowTitle>[Application]</windowTitle></generalParameters>" +
                    "<speedStatus><uploadSize>4096</uploadSize><lastDownloadSpeedResultKBitsPerSec>512.5</lastDownloadSpeedResultKBitsPerSec></speedStatus>" +
                    "</GetSpeedStatusResult></GetSpeedStatusResponse></soap:Body></soap:Envelope>");
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            });
            server.Start();

            LsmSoapApi api = new LsmSoapApi();
            api.Url = "http://127.0.0.1:" + port + "/LsmSoapApi.asmx";
            SpeedResult result = new SpeedResult();
            result.resource = "http://127.0.0.1/file";
            result.resultTimings = new ResultTiming[] { new ResultTiming() };
            result.resultTimings[0].eventId = 21;
            result.resultTimings[0].bytes = 777;
            result.resultTimings[0].timeIndexTicks = 123456;
            TestingParameters parameters = api.GetSpeedStatus("2009-5-14-8-30-0-1-2", SyroDor.LineSpeedMeter.Version.GetCurrentVersionForLsmServer(),
                new SpeedResult[] { result }, null, null, null, null, null, null, new HostInfo(), new byte[16], true);
            server.Join();
            listener.Stop();

            Assert.Contains("GetSpeedStatus", soapAction);
            Assert.Contains("<majorVersion>4</majorVersion>", requestXml);
            Assert.Contains("<minorVersion>0</minorVersion>", requestXml);
            Assert.Contains("<build>1110</build>", requestXml);
            Assert.Contains("<timeIndexTicks>123456</timeIndexTicks>", requestXml);
            Assert.Contains("<bytes>777</bytes>", requestXml);
            Assert.Equal(3, parameters.generalParameters.soapRetryCount);
            Assert.Equal(4096, parameters.speedStatus.uploadSize);
            Assert.Equal(512.5, parameters.speedStatus.lastDownloadSpeedResultKBitsPerSec);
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

        internal static int FreePort()
        {
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
