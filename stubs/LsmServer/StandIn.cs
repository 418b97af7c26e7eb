// Stand-in for the LSM server: SOAP 1.1 (document/literal, wrapped) and the background image over
// HTTP on 127.0.0.1, and the speed-test endpoint on port 80.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SyroDor.LineSpeedMeter.LsmServer;
using LsmVersion = SyroDor.LineSpeedMeter.LsmServer.Version;

namespace LsmServerStandIn
{
    /// <summary>
    /// Answers the client's SOAP calls at http://127.0.0.1:PORT/LsmSoapApi.asmx, serves the
    /// background image at /background.png on the same port, and runs the speed-test endpoint.
    /// </summary>
    public class StandIn
    {
        public const string Namespace = "http://syroDor.com/LineSpeedMeter/WebServices/V401106";
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        private readonly HttpListener listener = new HttpListener();
        private readonly SpeedTestEndpoint speedTestEndpoint = new SpeedTestEndpoint();
        private readonly Dictionary<string, XmlSerializer> serializers = new Dictionary<string, XmlSerializer>();

        /// <summary>
        /// The operations and the state they keep per user id.
        /// </summary>
        public Operations Operations { get; }

        /// <summary>
        /// settings.txt in the folder of the program that runs the stand-in (beside the exe).
        /// </summary>
        public static string DefaultSettingsFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.txt"); }
        }

        private StandIn(int port, string settingsFile)
        {
            Operations = new Operations(new Settings(settingsFile), port);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        /// <summary>
        /// Reads the settings, starts listening on the SOAP port and on port 80, and returns.
        /// </summary>
        public static StandIn Start(int port, string settingsFile)
        {
            StandIn standIn = new StandIn(port, settingsFile);
            standIn.listener.Start();
            standIn.speedTestEndpoint.Start();
            Thread thread = new Thread(standIn.Serve);
            thread.IsBackground = true;
            thread.Start();
            return standIn;
        }

        /// <summary>
        /// Stops both listeners.
        /// </summary>
        public void Stop()
        {
            listener.Stop();
            speedTestEndpoint.Stop();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.WriteLine(context.Request.HttpMethod + " " + context.Request.RawUrl + " failed: " + e.Message);
                    context.Response.Abort();
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string call = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath;
            if (call == "GET /background.png")
            {
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " GET /background.png: sent " + Operations.BackgroundImage.Length + " bytes");
                Reply(context, 200, "image/png", Operations.BackgroundImage);
            }
            else if (call == "POST /LsmSoapApi.asmx")
            {
                XmlDocument request = new XmlDocument();
                request.Load(context.Request.InputStream);
                XmlElement operation = null;
                foreach (XmlNode node in request.DocumentElement["Body", SoapNamespace].ChildNodes)
                {
                    if (node is XmlElement)
                    {
                        operation = (XmlElement)node;
                        break;
                    }
                }
                try
                {
                    object result = Call(operation);
                    Reply(context, 200, "text/xml; charset=utf-8", Envelope(operation.LocalName + "Response", operation.LocalName + "Result", result));
                }
                catch (Exception e)
                {
                    Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + operation.LocalName + " failed: " + e);
                    Reply(context, 500, "text/xml; charset=utf-8", Envelope(null, null, e.Message));
                }
            }
            else
            {
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + call + ": not found");
                Reply(context, 404, "text/plain", new byte[0]);
            }
        }

        /// <summary>
        /// Reads the parameters of the operation from its wrapper element and calls it.
        /// </summary>
        private object Call(XmlElement operation)
        {
            string id = Read<string>(operation, "lineSpeedMeterId");
            LsmVersion version = Read<LsmVersion>(operation, "version");
            switch (operation.LocalName)
            {
                case "GetSpeedStatus":
                    return Operations.GetSpeedStatus(id, version,
                        Read<SpeedResult[]>(operation, "downloadResult"),
                        Read<SpeedResult[]>(operation, "uploadResult"),
                        Read<SpeedResult[]>(operation, "parallelDownloadResult"),
                        Read<SpeedResult[]>(operation, "parallelUploadResult"),
                        Read<LatencyResult[]>(operation, "latencyResult"),
                        Read<ExceptionInfo[]>(operation, "exceptionInfos"),
                        Read<string[]>(operation, "interferingProcesses"),
                        Read<HostInfo>(operation, "hostInfo"),
                        Read<byte[]>(operation, "md5"),
                        Read<bool>(operation, "scheduledTest"));
                case "GetDnsStatus":
                    return Operations.GetDnsStatus(id, version, Read<DnsResult[]>(operation, "dnsResult"), Read<HostInfo>(operation, "hostInfo"));
                case "GetPerceptionStatus":
                    return Operations.GetPerceptionStatus(id, version, Read<PerceptionResult>(operation, "perceptionResult"));
                case "AcknowledgedMessage":
                    return Operations.AcknowledgedMessage(id, version, Read<int>(operation, "messageId"));
                case "DelayGettingNewVersion":
                    return Operations.DelayGettingNewVersion(id, version, Read<long>(operation, "timeToNextReminderMSecs"));
                case "ConfirmationPeriodicConnectionProfile":
                    return Operations.ConfirmationPeriodicConnectionProfile(id, version, Read<long>(operation, "timeToNextReminderMSecs"));
                case "ConfirmProfileConfirmation":
                    return Operations.ConfirmProfileConfirmation(id, version, Read<long>(operation, "timeToNextProfileConfirmationMSecs"));
                case "DisableTesting":
                    return Operations.DisableTesting(id, version);
                case "SendFeedback":
                    return Operations.SendFeedback(id, version, Read<string>(operation, "name"), Read<string>(operation, "emailAddress"), Read<string>(operation, "message"));
                case "DetailedAnalysis":
                    return Operations.DetailedAnalysis(id, version,
                        Read<SpeedResult[][]>(operation, "downloadResult"),
                        Read<SpeedResult[][]>(operation, "uploadResult"),
                        Read<HostInfo>(operation, "hostInfo"),
                        Read<byte[]>(operation, "md5"));
                default:
                    throw new InvalidOperationException("No operation " + operation.LocalName);
            }
        }

        /// <summary>
        /// Deserializes the parameter element of that name; its type's default when it is absent.
        /// </summary>
        private T Read<T>(XmlElement operation, string name)
        {
            XmlElement element = operation[name, Namespace];
            if (element == null)
            {
                return default(T);
            }
            return (T)Serializer(typeof(T), name).Deserialize(new XmlNodeReader(element));
        }

        /// <summary>
        /// An XmlSerializer for the type with the given element name in the service namespace,
        /// made once.
        /// </summary>
        private XmlSerializer Serializer(Type type, string elementName)
        {
            string key = type.FullName + " " + elementName;
            XmlSerializer serializer;
            if (!serializers.TryGetValue(key, out serializer))
            {
                XmlRootAttribute root = new XmlRootAttribute(elementName);
                root.Namespace = Namespace;
                serializer = new XmlSerializer(type, root);
                serializers[key] = serializer;
            }
            return serializer;
        }

        /// <summary>
        /// A SOAP 1.1 envelope holding &lt;response&gt;&lt;result&gt;…, or a fault with the text
        /// when response is null.
        /// </summary>
        private byte[] Envelope(string response, string result, object value)
        {
            MemoryStream stream = new MemoryStream();
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.Encoding = new UTF8Encoding(false);
            // CR is written as &#xD; so that it survives the reader's line-end normalisation (the
            // header templates need their CR LF).
            writerSettings.NewLineHandling = NewLineHandling.Entitize;
            using (XmlWriter writer = XmlWriter.Create(stream, writerSettings))
            {
                writer.WriteStartElement("soap", "Envelope", SoapNamespace);
                writer.WriteStartElement("soap", "Body", SoapNamespace);
                if (response == null)
                {
                    writer.WriteStartElement("soap", "Fault", SoapNamespace);
                    writer.WriteElementString("faultcode", "soap:Server");
                    writer.WriteElementString("faultstring", (string)value);
                    writer.WriteEndElement();
                }
                else
                {
                    writer.WriteStartElement(response, Namespace);
                    Serializer(value.GetType(), result).Serialize(writer, value);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return stream.ToArray();
        }

        private static void Reply(HttpListenerContext context, int status, string contentType, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
