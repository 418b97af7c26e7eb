/*
 * Runs a small HTTP server on a free loopback port that answers SOAP calls with fixed envelopes
 * and records each request body under its operation name. The constructor fills Parameters with
 * defaults, starts the HttpListener and starts a background thread whose Serve loop handles one
 * request at a time. Tests change Parameters or Dns between calls, and Serve reads them again for
 * each reply. Requests lets the test thread read the recorded bodies; it shares the list with
 * Serve under a lock. Dispose closes the listener, and that ends the Serve loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using SyroDor.LineSpeedMeter.LsmServer;

namespace LineSpeedMeter.Tests
{
    /// <summary>
    /// Answers the client's SOAP calls on 127.0.0.1 and keeps the body of each request it got.
    /// GetSpeedStatus gets Parameters, GetDnsStatus gets Dns (no status while it is null); every
    /// other operation gets true (or an empty result).
    /// </summary>
    internal class SoapListener : IDisposable
    {
        /// <summary>
        /// The namespace of every response element and of every serialized result root, so a
        /// serialized result sits in the same namespace as the response element around it.
        /// </summary>
        const string Namespace = "http://syroDor.com/LineSpeedMeter/WebServices/V401106";

        readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// The operation name and raw body of each request, in arrival order. The Serve thread
        /// writes this list and the test thread reads it through Requests, so both go through
        /// lock(requests).
        /// </summary>
        readonly List<KeyValuePair<string, string>> requests = new List<KeyValuePair<string, string>>();
        public readonly string Url;
        /// <summary>
        /// Sent back as the GetSpeedStatus result. Serve reads it on every such call, so a change a
        /// test makes shows in the next reply.
        /// </summary>
        public TestingParameters Parameters = new TestingParameters();
        public DnsStatus Dns;

        public SoapListener()
        {
            int port = FreePort();
            Url = "http://127.0.0.1:" + port + "/LsmSoapApi.asmx";

            Parameters.generalParameters = new GeneralParameters();
            // One try and a ten-second timeout for each SOAP call.
            Parameters.generalParameters.soapRetryCount = 1;
            Parameters.generalParameters.soapTimeoutMSecs = 10000;
            // Every startup and periodic delay is 3600000 ms, an hour, which keeps the engine's
            // own scheduled DNS, speed-test and perception calls an hour away from start.
            Parameters.generalParameters.periodAfterStartupDNSTestMSecs = 3600000;
            Parameters.generalParameters.periodAfterStartupFirstSpeedTestMSecs = 3600000;
            Parameters.generalParameters.periodAfterStartupPerceptionCallMSecs = 3600000;
            Parameters.generalParameters.periodOfSubsequentDnsTestMSecs = 3600000;
            Parameters.generalParameters.periodOfSubsequentPerceptionCheckMSecs = 3600000;
            // Tests are enabled for the profile but none is switched on, so a test cycle is one
            // GetSpeedStatus call.
            Parameters.speedStatus = new SpeedStatus();

            // HttpListener prefixes must end with a slash. This prefix takes every path on the
            // port, while Url names the path the client posts to.
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // A background thread, so a listener left running does not keep the test process
            // alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        internal static int FreePort()
        {
            // Binding to port 0 lets the OS pick a free loopback port. The probe is then stopped
            // so that another listener can bind the same port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        void Serve()
        {
            try
            {
                while (true)
                {
                    // GetContext blocks until a request arrives. Once Dispose closes the listener
                    // it throws, and the empty catches below end the thread quietly.
                    HttpListenerContext context = listener.GetContext();
                    string action = context.Request.Headers["SOAPAction"].Trim('"');
                    // The operation is the text after the last slash of the SOAPAction with its
                    // quotes trimmed; for example, "a/b/GetSpeedStatus" gives GetSpeedStatus. With
                    // no slash, LastIndexOf returns -1 and the whole action is used.
                    string operation = action.Substring(action.LastIndexOf('/') + 1);
                    using (StreamReader reader = new StreamReader(context.Request.InputStream))
                    {
                        lock (requests)
                        {
                            requests.Add(new KeyValuePair<string, string>(operation, reader.ReadToEnd()));
                        }
                    }
                    // The default reply is a Result element holding true. It stays for every
                    // operation the branches below do not match.
                    string result = "<" + operation + "Result>true</" + operation + "Result>";
                    if (operation == "GetSpeedStatus")
                    {
                        result = Serialize(Parameters, "GetSpeedStatusResult");
                    }
                    else if (operation == "GetDnsStatus" && Dns != null)
                    {
                        result = Serialize(Dns, "GetDnsStatusResult");
                    }
                    else if (operation == "GetDnsStatus")
                    {
                        // With no Dns set, the response element carries no result at all.
                        result = string.Empty;
                    }
                    else if (operation == "GetPerceptionStatus")
                    {
                        // An empty result element, so the client sees no perception data.
                        result = "<" + operation + "Result />";
                    }
                    byte[] reply = Encoding.UTF8.GetBytes(
                        "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                        "<" + operation + "Response xmlns=\"" + Namespace + "\">" + result + "</" + operation + "Response></soap:Body></soap:Envelope>");
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    // Closing the response sends it, and then the loop waits for the next request.
                    context.Response.Close();
                }
            }
            catch (HttpListenerException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        static string Serialize(object value, string element)
        {
            StringWriter writer = new StringWriter();
            // The root is renamed to the given result element in Namespace, so the object
            // serializes as the response's result. The XML declaration is left out because the
            // text is placed inside the envelope.
            new XmlSerializer(value.GetType(), new XmlRootAttribute(element) { Namespace = Namespace })
                .Serialize(System.Xml.XmlWriter.Create(writer, new System.Xml.XmlWriterSettings { OmitXmlDeclaration = true }), value);
            return writer.ToString();
        }

        /// <summary>
        /// The bodies of the requests for this operation so far.
        /// </summary>
        public List<string> Requests(string operation)
        {
            // A filtered copy taken under the lock, so callers can index it while Serve keeps
            // adding. Index 0 is the first request for that operation.
            List<string> bodies = new List<string>();
            lock (requests)
            {
                foreach (KeyValuePair<string, string> request in requests)
                {
                    if (request.Key == operation)
                    {
                        bodies.Add(request.Value);
                    }
                }
            }
            return bodies;
        }

        public void Dispose()
        {
            // Closing the listener makes the blocked GetContext in Serve throw, which ends the
            // serving thread.
            listener.Close();
        }
    }
}
