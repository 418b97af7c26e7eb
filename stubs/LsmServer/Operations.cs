// Stand-in for the LSM server: the ten SOAP operations, worked out from what they receive, the
// settings file and the state kept per user id.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using SyroDor.LineSpeedMeter.Comms;
using SyroDor.LineSpeedMeter.LsmServer;
using ClientVersion = SyroDor.LineSpeedMeter.Version;
using LsmVersion = SyroDor.LineSpeedMeter.LsmServer.Version;

namespace LsmServerStandIn
{
    /// <summary>
    /// The operations of the LSM server. Each writes one line to the console: the operation, the
    /// user id, and what it received and computed.
    /// </summary>
    public class Operations
    {
        private readonly Settings settings;
        private readonly Dictionary<string, UserState> users = new Dictionary<string, UserState>();
        private readonly byte[] backgroundImageMd5;
        private readonly string backgroundImageUrl;

        /// <summary>
        /// The PNG served at /background.png, drawn at start.
        /// </summary>
        public byte[] BackgroundImage { get; }

        public Operations(Settings settings, int soapPort)
        {
            this.settings = settings;
            BackgroundImage = DrawBackgroundImage();
            using (MD5 md5 = MD5.Create())
            {
                backgroundImageMd5 = md5.ComputeHash(BackgroundImage);
            }
            backgroundImageUrl = "http://127.0.0.1:" + soapPort + "/background.png";
        }

        /// <summary>
        /// The state of a user id, made on first use.
        /// </summary>
        public UserState User(string id)
        {
            lock (users)
            {
                UserState user;
                if (!users.TryGetValue(id ?? string.Empty, out user))
                {
                    user = new UserState();
                    users[id ?? string.Empty] = user;
                }
                return user;
            }
        }

        /// <summary>
        /// Computes the speeds from the results that came, keeps them, and answers the testing
        /// parameters for this user.
        /// </summary>
        public TestingParameters GetSpeedStatus(string id, LsmVersion version, SpeedResult[] downloadResult, SpeedResult[] uploadResult, SpeedResult[] parallelDownloadResult, SpeedResult[] parallelUploadResult, LatencyResult[] latencyResult, ExceptionInfo[] exceptionInfos, string[] interferingProcesses, HostInfo hostInfo, byte[] md5, bool scheduledTest)
        {
            UserState user = User(id);
            StringBuilder log = new StringBuilder(scheduledTest ? "scheduled" : "manual");
            long ticksPerSecond = hostInfo == null ? 0 : hostInfo.clockResolution;
            if (downloadResult != null)
            {
                user.LastDownloadKBitsPerSec = AverageKBitsPerSec("download", downloadResult, CommsEventType.ReceiveProgress, CommsEventType.ReceiveCompleted, ticksPerSecond, log);
            }
            if (uploadResult != null)
            {
                user.LastUploadKBitsPerSec = AverageKBitsPerSec("upload", uploadResult, CommsEventType.SendProgress, CommsEventType.SendCompleted, ticksPerSecond, log);
            }
            if (latencyResult != null)
            {
                user.LastLatencyMSecs = AverageLatencyMSecs(latencyResult, log);
            }
            log.AppendFormat("; parallel download/upload results {0}/{1}; exceptions {2}; interfering processes {3}",
                Count(parallelDownloadResult), Count(parallelUploadResult), Count(exceptionInfos), Join(interferingProcesses));

            // The first report of a connection only records it; while a different one is reported,
            // every reply asks for a confirmation, until DisableTesting or the recorded one is back.
            string reported = hostInfo == null ? null : Connection(hostInfo);
            user.RecordedConnection = user.RecordedConnection ?? reported;
            string current = user.RecordedConnection;
            bool changed = current != null && reported != null && reported != current;

            TestingParameters parameters = new TestingParameters();
            parameters.generalParameters = General(user, current, reported, changed, interferingProcesses);
            parameters.speedStatus = Speed(user);
            parameters.messageInfo = Messages(user);
            parameters.newVersionInfo = NewVersion(version, user);

            log.AppendFormat(CultureInfo.InvariantCulture,
                "; answered last download {0:0.#} kbit/s, upload {1:0.#} kbit/s, latency {2:0.#} ms, tests disabled {3}, messages {4}, new version {5}, periodic confirmation {6}, confirmation after IP change {7} ({8})",
                user.LastDownloadKBitsPerSec, user.LastUploadKBitsPerSec, user.LastLatencyMSecs, user.TestsAreDisabled,
                parameters.messageInfo.messages.Length, parameters.newVersionInfo != null,
                parameters.generalParameters.requestPeriodicConnectionProfileConfirmation, changed, reported);
            Log("GetSpeedStatus", id, version, log.ToString());
            return parameters;
        }

        /// <summary>
        /// Keeps the DNS results that came and answers the DNS test settings.
        /// </summary>
        public DnsStatus GetDnsStatus(string id, LsmVersion version, DnsResult[] dnsResult, HostInfo hostInfo)
        {
            UserState user = User(id);
            StringBuilder log = new StringBuilder("results " + Count(dnsResult) + ":");
            long ticksPerSecond = hostInfo == null ? 0 : hostInfo.clockResolution;
            foreach (DnsResult result in dnsResult ?? new DnsResult[0])
            {
                if (result != null)
                {
                    user.DnsResults.Add(result);
                    log.AppendFormat(CultureInfo.InvariantCulture, " [{0} {1} in {2:0.###} ms]", result.domain,
                        result.successfulLookup ? "found" : "not found",
                        ticksPerSecond > 0 ? result.lookupTickCount * 1000.0 / ticksPerSecond : 0);
                }
            }

            DnsStatus status = new DnsStatus();
            status.dnsTestEnabled = settings.Bool("dnsTestEnabled");
            status.domains = settings.List("dnsDomains");
            status.dnsTestPeriodMSecs = settings.Long("dnsTestPeriodMSecs");
            log.AppendFormat("; kept {0} in all; answered domains {1}, every {2} ms", user.DnsResults.Count, Join(status.domains), status.dnsTestPeriodMSecs);
            Log("GetDnsStatus", id, version, log.ToString());
            return status;
        }

        /// <summary>
        /// Keeps the user's answers when they come and answers the survey: due (below 0) until
        /// answers came, then the time left of the period the user chose.
        /// </summary>
        public PerceptionStatus GetPerceptionStatus(string id, LsmVersion version, PerceptionResult perceptionResult)
        {
            UserState user = User(id);
            StringBuilder log = new StringBuilder();
            if (perceptionResult != null)
            {
                user.LastPerceptionResult = perceptionResult;
                user.NextSurveyDue = DateTime.Now.AddMilliseconds(perceptionResult.timeToNextSurveyMSecs);
                log.Append("answers:");
                foreach (Perception perception in perceptionResult.perceptions ?? new Perception[0])
                {
                    log.AppendFormat(" [metric {0} option {1}]", perception.metricId, perception.optionId);
                }
                log.AppendFormat(" next survey in {0} ms; ", perceptionResult.timeToNextSurveyMSecs);
            }
            else
            {
                log.Append("no answers; ");
            }

            PerceptionStatus status = Survey();
            status.timeToNextSurveyMSecs = user.NextSurveyDue == null ? -1 : (long)(user.NextSurveyDue.Value - DateTime.Now).TotalMilliseconds;
            log.AppendFormat("answered {0} metrics, enabled {1}, time to next survey {2} ms", status.metrics.Length, status.perceptionStatusEnabled, status.timeToNextSurveyMSecs);
            Log("GetPerceptionStatus", id, version, log.ToString());
            return status;
        }

        /// <summary>
        /// Records that the user acknowledged a message; it is not sent again.
        /// </summary>
        public bool AcknowledgedMessage(string id, LsmVersion version, int messageId)
        {
            User(id).AcknowledgedMessages.Add(messageId);
            Log("AcknowledgedMessage", id, version, "message " + messageId + " acknowledged");
            return true;
        }

        /// <summary>
        /// Puts off the new version for this user until now + the time given.
        /// </summary>
        public bool DelayGettingNewVersion(string id, LsmVersion version, long timeToNextReminderMSecs)
        {
            UserState user = User(id);
            user.NewVersionDelayedUntil = DateTime.Now.AddMilliseconds(timeToNextReminderMSecs);
            Log("DelayGettingNewVersion", id, version, timeToNextReminderMSecs + " ms: new version put off until " + user.NewVersionDelayedUntil.ToString("s"));
            return true;
        }

        /// <summary>
        /// Records the confirmation; the next periodic one is asked for at now + the time given.
        /// </summary>
        public bool ConfirmationPeriodicConnectionProfile(string id, LsmVersion version, long timeToNextReminderMSecs)
        {
            return Confirm("ConfirmationPeriodicConnectionProfile", id, version, timeToNextReminderMSecs);
        }

        /// <summary>
        /// The same as ConfirmationPeriodicConnectionProfile.
        /// </summary>
        public bool ConfirmProfileConfirmation(string id, LsmVersion version, long timeToNextProfileConfirmationMSecs)
        {
            return Confirm("ConfirmProfileConfirmation", id, version, timeToNextProfileConfirmationMSecs);
        }

        /// <summary>
        /// Disables testing for this user from now on.
        /// </summary>
        public bool DisableTesting(string id, LsmVersion version)
        {
            UserState user = User(id);
            user.TestsAreDisabled = true;
            // The answer to the confirmation: the next connection reported is recorded.
            user.RecordedConnection = null;
            Log("DisableTesting", id, version, "tests disabled");
            return true;
        }

        /// <summary>
        /// Keeps the feedback.
        /// </summary>
        public bool SendFeedback(string id, LsmVersion version, string name, string emailAddress, string message)
        {
            UserState user = User(id);
            user.Feedback.Add(name + ", " + emailAddress + ": " + message);
            Log("SendFeedback", id, version, "from " + name + " <" + emailAddress + ">, " + (message ?? string.Empty).Length + " characters; kept " + user.Feedback.Count + " in all");
            return true;
        }

        /// <summary>
        /// Keeps the download and upload histories sent for analysis.
        /// </summary>
        public bool DetailedAnalysis(string id, LsmVersion version, SpeedResult[][] downloadResult, SpeedResult[][] uploadResult, HostInfo hostInfo, byte[] md5)
        {
            UserState user = User(id);
            user.AnalysisDownloads = downloadResult;
            user.AnalysisUploads = uploadResult;
            Log("DetailedAnalysis", id, version, string.Format("download runs {0} with {1} results, upload runs {2} with {3} results",
                Count(downloadResult), CountResults(downloadResult), Count(uploadResult), CountResults(uploadResult)));
            return true;
        }

        private bool Confirm(string operation, string id, LsmVersion version, long timeToNextReminderMSecs)
        {
            UserState user = User(id);
            user.PeriodicConfirmationDue = DateTime.Now.AddMilliseconds(timeToNextReminderMSecs);
            Log(operation, id, version, timeToNextReminderMSecs + " ms: next confirmation asked for after " + user.PeriodicConfirmationDue.Value.ToString("s"));
            return true;
        }

        /// <summary>
        /// The speed of each result is the bytes moved from its first progress event to its
        /// completed event over the time between the two, in kbit/s (1000 bits); the answer is the
        /// mean over the results that have both, rounded to whole kbit/s, or -1 when none has.
        /// </summary>
        private static double AverageKBitsPerSec(string kind, SpeedResult[] results, CommsEventType progress, CommsEventType completed, long ticksPerSecond, StringBuilder log)
        {
            double sum = 0;
            int count = 0;
            log.AppendFormat("; {0} results {1}:", kind, results.Length);
            foreach (SpeedResult result in results)
            {
                ResultTiming first = null;
                ResultTiming last = null;
                foreach (ResultTiming timing in (result == null ? null : result.resultTimings) ?? new ResultTiming[0])
                {
                    if (first == null && timing.eventId == (int)progress)
                    {
                        first = timing;
                    }
                    if (timing.eventId == (int)completed)
                    {
                        last = timing;
                    }
                }
                if (first == null || last == null || ticksPerSecond <= 0 || last.timeIndexTicks <= first.timeIndexTicks)
                {
                    log.Append(" [no usable timings]");
                    continue;
                }
                double seconds = (double)(last.timeIndexTicks - first.timeIndexTicks) / ticksPerSecond;
                double speed = (last.bytes - first.bytes) * 8 / 1000.0 / seconds;
                log.AppendFormat(CultureInfo.InvariantCulture, " [{0}: {1} bytes in {2:0.###} ms = {3:0.#} kbit/s]", result.resource, last.bytes - first.bytes, seconds * 1000, speed);
                sum += speed;
                count++;
            }
            double average = count > 0 ? Math.Round(sum / count) : -1;
            log.AppendFormat(CultureInfo.InvariantCulture, " mean {0} kbit/s", average);
            return average;
        }

        /// <summary>
        /// The mean round trip of the successful pings (status 0) to all hosts, in ms, or -1 when
        /// none succeeded.
        /// </summary>
        private static double AverageLatencyMSecs(LatencyResult[] results, StringBuilder log)
        {
            long sum = 0;
            int count = 0;
            log.AppendFormat("; latency results {0}:", results.Length);
            foreach (LatencyResult result in results)
            {
                if (result == null || result.latencyTiming == null)
                {
                    continue;
                }
                log.Append(" [" + result.latencyTestHost);
                foreach (LatencyTiming timing in result.latencyTiming)
                {
                    log.Append(timing.status == 0 ? " " + timing.timeMSecs + " ms" : " status " + timing.status);
                    if (timing.status == 0)
                    {
                        sum += timing.timeMSecs;
                        count++;
                    }
                }
                log.Append("]");
            }
            double average = count > 0 ? (double)sum / count : -1;
            log.AppendFormat(CultureInfo.InvariantCulture, " mean {0:0.###} ms", average);
            return average;
        }

        private GeneralParameters General(UserState user, string current, string reported, bool changed, string[] interferingProcesses)
        {
            GeneralParameters general = new GeneralParameters();
            general.disableManualTestButton = settings.Bool("disableManualTestButton");
            general.disableProfilePageButton = settings.Bool("disableProfilePageButton");
            general.disableResultsPageButton = settings.Bool("disableResultsPageButton");
            general.hideLogWindow = settings.Bool("hideLogWindow");
            general.hideDetailedAnalysisWindow = settings.Bool("hideDetailedAnalysisWindow");
            general.interferingProcesses = settings.List("interferingProcesses");
            general.uploadResultAffectedByInterferingProcesses = interferingProcesses != null && interferingProcesses.Length > 0;
            general.periodAfterStartupDNSTestMSecs = settings.Long("periodAfterStartupDNSTestMSecs");
            general.periodAfterStartupFirstSpeedTestMSecs = settings.Long("periodAfterStartupFirstSpeedTestMSecs");
            general.periodAfterStartupPerceptionCallMSecs = settings.Long("periodAfterStartupPerceptionCallMSecs");
            general.periodOfSubsequentDnsTestMSecs = settings.Long("dnsTestPeriodMSecs");
            general.periodOfSubsequentPerceptionCheckMSecs = settings.Long("perceptionCheckPeriodMSecs");
            general.soapRetryCount = settings.Int("soapRetryCount");
            general.soapRetryWaitPeriodMSec = settings.Int("soapRetryWaitPeriodMSec");
            general.soapTimeoutMSecs = settings.Int("soapTimeoutMSecs");
            general.windowTitle = settings.Text("windowTitle");
            if (settings.Bool("serveBackgroundImage"))
            {
                general.backgroundImageMd5 = backgroundImageMd5;
                general.backgroundImageUrl = backgroundImageUrl;
            }
            general.currentConnectionProfileDescription = current;
            general.newConnectionProfileDescription = reported;
            general.requestConnectionProfileConfirmationAfterIPChange = changed;
            general.showUseExistingButtons = true;
            general.requestPeriodicConnectionProfileConfirmation = settings.Bool("periodicConfirmation") &&
                (user.PeriodicConfirmationDue == null || DateTime.Now >= user.PeriodicConfirmationDue.Value);
            return general;
        }

        private SpeedStatus Speed(UserState user)
        {
            SpeedStatus speed = new SpeedStatus();
            speed.testsAreDisabled = user.TestsAreDisabled;
            List<int> timesOfDay = new List<int>();
            foreach (string time in settings.List("testTimesOfDay"))
            {
                timesOfDay.Add((int)TimeSpan.Parse(time, CultureInfo.InvariantCulture).TotalMilliseconds);
            }
            speed.mSecsOfTestTimeDuringDay = timesOfDay.ToArray();
            speed.downloadSpeedTestEnabled = settings.Bool("downloadSpeedTestEnabled");
            speed.downloadSpeedTestUri = settings.List("downloadSpeedTestUri");
            speed.excludeDownloadSpeedTestUriFromParallelTest = settings.List("excludeDownloadSpeedTestUriFromParallelTest");
            speed.uploadSpeedTestEnabled = settings.Bool("uploadSpeedTestEnabled");
            speed.uploadSpeedTestHost = settings.List("uploadSpeedTestHost");
            speed.excludeUploadSpeedTestHostFromParallelTest = settings.List("excludeUploadSpeedTestHostFromParallelTest");
            speed.latencyTestEnabled = settings.Bool("latencyTestEnabled");
            speed.latencyTestHost = settings.List("latencyTestHost");
            speed.latencyLookupCount = settings.Int("latencyLookupCount");
            speed.latencyTimeoutMSecs = settings.Int("latencyTimeoutMSecs");
            speed.parallelDownloadTestEnabled = settings.Bool("parallelDownloadTestEnabled");
            speed.parallelUploadTestEnabled = settings.Bool("parallelUploadTestEnabled");
            speed.runUploadAndDownloadSimultaneously = settings.Bool("runUploadAndDownloadSimultaneously");
            speed.periodMSecsForThreadsToSettle = settings.Int("periodMSecsForThreadsToSettle");
            speed.durationOfParallelDownload = settings.Int("durationOfParallelDownload");
            speed.durationOfParallelUpload = settings.Int("durationOfParallelUpload");
            speed.connectionTimeoutMSecs = settings.Long("connectionTimeoutMSecs");
            speed.downloadDownloadTimeoutMSecs = settings.Long("downloadDownloadTimeoutMSecs");
            speed.downloadUploadTimeoutMSecs = settings.Long("downloadUploadTimeoutMSecs");
            speed.uploadUploadTimeoutMSecs = settings.Long("uploadUploadTimeoutMSecs");
            speed.receiveWindowSize = settings.Int("receiveWindowSize");
            speed.sendWindowSize = settings.Int("sendWindowSize");
            speed.uploadSize = settings.Long("uploadSize");
            speed.httpGetHeader = settings.Unescaped("httpGetHeader");
            speed.httpPostHeader = settings.Unescaped("httpPostHeader");
            speed.lastDownloadSpeedResultKBitsPerSec = user.LastDownloadKBitsPerSec;
            speed.lastUploadSpeedResultKBitsPerSec = user.LastUploadKBitsPerSec;
            speed.lastLatencySpeedResultMSecs = user.LastLatencyMSecs;
            return speed;
        }

        /// <summary>
        /// The messages of the settings (message.ID.uri, message.ID.text) not yet acknowledged.
        /// </summary>
        private MessageInfo Messages(UserState user)
        {
            List<Message> messages = new List<Message>();
            foreach (string key in settings.Keys)
            {
                if (key.StartsWith("message.") && key.EndsWith(".uri"))
                {
                    Message message = new Message();
                    message.MessageId = int.Parse(key.Split('.')[1], CultureInfo.InvariantCulture);
                    message.MessageUri = settings.Text(key);
                    message.Text = settings.Text("message." + message.MessageId + ".text");
                    if (!user.AcknowledgedMessages.Contains(message.MessageId))
                    {
                        messages.Add(message);
                    }
                }
            }
            MessageInfo info = new MessageInfo();
            info.messages = messages.ToArray();
            return info;
        }

        /// <summary>
        /// The newest version when the caller's is older and the user has not put it off; else
        /// null.
        /// </summary>
        private NewVersionInfo NewVersion(LsmVersion version, UserState user)
        {
            string newest = settings.Text("newestVersion");
            if (newest.Length == 0 || version == null || DateTime.Now < user.NewVersionDelayedUntil)
            {
                return null;
            }
            string[] parts = newest.Split('.');
            ClientVersion newestVersion = new ClientVersion();
            newestVersion.MajorVersion = int.Parse(parts[0], CultureInfo.InvariantCulture);
            newestVersion.MinorVersion = int.Parse(parts[1], CultureInfo.InvariantCulture);
            newestVersion.BuildNumber = int.Parse(parts[2], CultureInfo.InvariantCulture);
            ClientVersion callersVersion = new ClientVersion();
            callersVersion.MajorVersion = version.majorVersion;
            callersVersion.MinorVersion = version.minorVersion;
            callersVersion.BuildNumber = version.build;
            if (!(callersVersion < newestVersion))
            {
                return null;
            }
            NewVersionInfo info = new NewVersionInfo();
            info.downloadUri = settings.Text("newVersionDownloadUri");
            info.messageToUser = settings.Unescaped("newVersionMessage");
            return info;
        }

        /// <summary>
        /// The survey of the settings: metric.ID is a question, option.METRICID.OPTIONID an answer,
        /// shown in file order.
        /// </summary>
        private PerceptionStatus Survey()
        {
            List<PerceptionMetric> metrics = new List<PerceptionMetric>();
            Dictionary<int, List<PerceptionOption>> options = new Dictionary<int, List<PerceptionOption>>();
            foreach (string key in settings.Keys)
            {
                string[] parts = key.Split('.');
                if (parts[0] == "metric")
                {
                    PerceptionMetric metric = new PerceptionMetric();
                    metric.metricId = int.Parse(parts[1], CultureInfo.InvariantCulture);
                    metric.question = settings.Text(key);
                    metrics.Add(metric);
                    options[metric.metricId] = new List<PerceptionOption>();
                }
                else if (parts[0] == "option")
                {
                    List<PerceptionOption> list = options[int.Parse(parts[1], CultureInfo.InvariantCulture)];
                    PerceptionOption option = new PerceptionOption();
                    option.optionId = int.Parse(parts[2], CultureInfo.InvariantCulture);
                    option.displayOrder = list.Count + 1;
                    option.text = settings.Text(key);
                    list.Add(option);
                }
            }
            foreach (PerceptionMetric metric in metrics)
            {
                metric.options = options[metric.metricId].ToArray();
            }

            PerceptionStatus status = new PerceptionStatus();
            status.nameOfIspAndTechnology = settings.Text("nameOfIspAndTechnology");
            status.metrics = metrics.ToArray();
            status.periodicCheckForNewPerceptionTimeMSecs = settings.Long("perceptionCheckPeriodMSecs");
            status.perceptionStatusEnabled = settings.Bool("perceptionStatusEnabled");
            return status;
        }

        /// <summary>
        /// The connection as the host info shows it.
        /// </summary>
        private static string Connection(HostInfo hostInfo)
        {
            return "DNS servers " + Join(hostInfo.dnsServers) + "; default gateways " + Join(hostInfo.defaultGateways);
        }

        /// <summary>
        /// Draws the background image (a plain gradient) and returns it as PNG bytes.
        /// </summary>
        private static byte[] DrawBackgroundImage()
        {
            using (Bitmap bitmap = new Bitmap(480, 320, PixelFormat.Format32bppArgb))
            using (MemoryStream stream = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, 480, 320), Color.FromArgb(230, 240, 250), Color.FromArgb(150, 190, 225), LinearGradientMode.Vertical))
                {
                    graphics.FillRectangle(brush, 0, 0, 480, 320);
                }
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        private static void Log(string operation, string id, LsmVersion version, string text)
        {
            string versionText = version == null ? "none" : version.majorVersion + "." + version.minorVersion + "." + version.build;
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + operation + " id " + id + " version " + versionText + ": " + text);
        }

        private static string Join(string[] items)
        {
            return items == null || items.Length == 0 ? "none" : string.Join(", ", items);
        }

        private static int Count(Array items)
        {
            return items == null ? 0 : items.Length;
        }

        private static int CountResults(SpeedResult[][] runs)
        {
            int count = 0;
            foreach (SpeedResult[] run in runs ?? new SpeedResult[0][])
            {
                count += Count(run);
            }
            return count;
        }
    }
}
