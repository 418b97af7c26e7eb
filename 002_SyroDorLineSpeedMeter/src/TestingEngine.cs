namespace SyroDor.LineSpeedMeter
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Threading;
    using Comms;
    using Store;

    /// <summary>
    /// This class is the main interface to the LSM Engine.
    /// </summary>
    public class TestingEngine
    {
        /// <summary>
        /// Mutex to ensure that only one thread that uses the internet happens at one time (synchronous access to the internet).
        /// </summary>
        static AutoResetEvent UsingInternetConnection = new AutoResetEvent(true);

        /// <summary>
        /// The soap end point; empty when the default is used.
        /// </summary>
        internal static string soapEndPoint = string.Empty;

        /// <summary>
        /// Singleton.
        /// </summary>
        static TestingEngine instance;

        /// <summary>
        /// Gets the one instance of the testing engine.
        /// </summary>
        public static TestingEngine Instance
        {
            // The instance is assigned before the disk store is touched and before the upgrade
            // check runs. Code reached from those steps that reads Instance gets this object
            // instead of constructing a second one.
            get
            {
                if (instance == null)
                {
                    instance = new TestingEngine();
                    // instantiate it so that it can start receiving messages
                    DiskStore temp = DiskStore.Instance;
                    // Every exception that escapes any thread in the process is passed to the
                    // engine's exception log.
                    AppDomain.CurrentDomain.UnhandledException += (CurrentDomain_UnhandledException);

                    // Runs once, on first access. It compares the stored version with the running
                    // version before any test is scheduled.
                    CheckForNewVersionUpgrade();
                }
                return instance;
            }
        }

        /// <summary>
        /// The exception object is cast to Exception. A non-Exception object thrown from another
        /// language would make this cast throw.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Instance.LogException((Exception)e.ExceptionObject);
        }

        /// <summary>
        /// Gets or sets the line speed meter user id.
        /// </summary>
        /// <value>The line speed meter user id.</value>
        public string LineSpeedMeterUserId
        {
            get { return DiskStore.Instance.LineSpeedMeterUserId; }
            set { DiskStore.Instance.LineSpeedMeterUserId = value; }
        }

        /// <summary>
        /// Launches the browser with the given url (if the url is valid).
        /// </summary>
        /// <param name="url">The url.</param>
        /// <exception cref="InvalidOperationException">If the url is not valid.</exception>
        public void LaunchBrowser(string url)
        {
            // Only absolute, well-formed URIs are launched. Anything else throws, and a null url
            // throws NullReferenceException when the message is built.
            if (System.Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                BrowserIF.LaunchBrowser(new Uri(url));
            }
            else
            {
                throw new InvalidOperationException("The url is not valid: " + url.ToString());
            }
        }

        /// <summary>
        /// Takes the user to their (secure) profile page.
        /// </summary>
        public void GoToProfilePage()
        {
            // The user id is placed into the query string as it is, without escaping. If the
            // result is not a well-formed absolute URI, nothing is opened and no error is raised.
            // The other page methods below follow the same rule.
            string url = string.Format(System.Globalization.CultureInfo.InvariantCulture, "http://www.linetest.example/portal/LineSpeed/Wizard/?Id={0}", DiskStore.Instance.LineSpeedMeterUserId);
            if (System.Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                BrowserIF.LaunchBrowser(new Uri(url));
            }
        }

        public void GoToGetNewUserAndProfilePage()
        {
            string url = "http://www.linetest.example/portal/LineSpeed/Wizard/?Reason=NewPofile";
            if (System.Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                BrowserIF.LaunchBrowser(new Uri(url));
            }
        }

        /// <summary>
        /// Takes the user to their (secure) privacy page.
        /// </summary>
        public void GoToPrivacyPage()
        {
            string url = string.Format(System.Globalization.CultureInfo.InvariantCulture, "http://www.linetest.example/portal/AboutUs/Privacy/?Id={0}", DiskStore.Instance.LineSpeedMeterUserId);
            if (System.Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                BrowserIF.LaunchBrowser(new Uri(url));
            }
        }

        /// <summary>
        /// Takes the user to their (secure) "Who We Are" page.
        /// </summary>
        public void GoToWhoWeArePage()
        {
            string url = string.Format(System.Globalization.CultureInfo.InvariantCulture, "http://www.linetest.example/portal/AboutUs/?Id={0}", DiskStore.Instance.LineSpeedMeterUserId);
            if (System.Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                BrowserIF.LaunchBrowser(new Uri(url));
            }
        }

        /// <summary>
        /// Takes the user to their (secure) results page.
        /// </summary>
        public void GoToResultsPage()
        {
            string url = string.Format(System.Globalization.CultureInfo.InvariantCulture, "http://www.linetest.example/portal/LineSpeed/Results/?Id={0}", DiskStore.Instance.LineSpeedMeterUserId);
            if (System.Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                BrowserIF.LaunchBrowser(new Uri(url));
            }
        }

        /// <summary>
        /// Takes the user to their (secure) Donation page.
        /// </summary>
        public void GoToDonationPage()
        {
            string url = string.Format(System.Globalization.CultureInfo.InvariantCulture, "http://www.linetest.example/portal/LineSpeed/Donate/?Id={0}", DiskStore.Instance.LineSpeedMeterUserId);
            if (System.Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                BrowserIF.LaunchBrowser(new Uri(url));
            }
        }

        /// <summary>
        /// Takes the user to their (secure) help page.
        /// </summary>
        public void GoToHelpPage()
        {
            string url = string.Format(System.Globalization.CultureInfo.InvariantCulture, "http://www.linetest.example/portal/LineSpeed/Resources/Help/Program/?Id={0}", DiskStore.Instance.LineSpeedMeterUserId);
            if (System.Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                BrowserIF.LaunchBrowser(new Uri(url));
            }
        }

        /// <summary>
        /// Sets the preferred browser.
        /// </summary>
        /// <param name="operatingSystemChoosesBrowser">If it is true the parameter <paramref name="explicitBrowserFile">explicitBrowserFile</paramref> is ignored, if it is false the explicit browser file name is used.</param>
        /// <param name="explicitBrowserFile">Valid if <paramref name="operatingSystemChoosesBrowser">operatingSystemChoosesBrowser</paramref> is false. The complete directory file name of the executable to run.</param>
        public void SetBrowser(bool operatingSystemChoosesBrowser, string explicitBrowserFile)
        {
            // An empty stored browser file means the operating system chooses.
            // OperatingSystemChoosesBrowser reads it back the same way.
            if (operatingSystemChoosesBrowser)
            {
                DiskStore.Instance.UserProvidedBrowserFile = string.Empty;
            }
            else
            {
                DiskStore.Instance.UserProvidedBrowserFile = explicitBrowserFile;
            }
        }

        /// <summary>
        /// Gets the preferred browser.
        /// </summary>
        /// <param name="explicitBrowserFile">Valid if the return value is false. The complete directory file name of the executable to run.</param>
        /// <returns>If it is true the operating system will decide which browser to launch, if it is false the <paramref name="explicitBrowserFile">explicitBrowserFile</paramref> gives the complete directory file name of the executable to run.</returns>
        public bool OperatingSystemChoosesBrowser(ref string explicitBrowserFile)
        {
            // When this returns true, the ref argument is left unchanged.
            if (string.IsNullOrEmpty(DiskStore.Instance.UserProvidedBrowserFile))
            {
                return true;
            }
            else
            {
                explicitBrowserFile = DiskStore.Instance.UserProvidedBrowserFile;
                return false;
            }
        }

        /// <summary>
        /// Get or sets the number of tests per day. The limits are set by the SOAP server. This must only be called when the ServerControlledTestFrequency property is false. 
        /// The setter will reset the tests schedule.
        /// </summary>
        public int TestFrequency
        {
            get
            {
                // The getter also throws while the server controls the schedule. Callers must
                // check ServerControlledTestFrequency before reading as well as before writing.
                if (this.ServerControlledTestFrequency)
                {
                    throw new ArgumentException("The test frequency cannot be edited when the test frequency is controlled by the server. Check with ServerControlledTestFrequency first.");
                }
                return DiskStore.Instance.TestFrequency;
            }
            set
            {
                if (this.ServerControlledTestFrequency)
                {
                    throw new ArgumentException("The test frequency cannot be edited when the test frequency is controlled by the server. Check with ServerControlledTestFrequency first.");
                }

                // The schedule is reset only when the value actually changes. Setting the same
                // frequency again leaves pending timers as they are.
                if (DiskStore.Instance.TestFrequency != value)
                {

                    DiskStore.Instance.TestFrequency = value;
                    // make sure the next test is calculated correctly based on the new information.
                    Scheduler.Instance.ResetSchedules();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the [server controlled test frequency].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [server controlled test frequency]; otherwise, <c>false</c>.
        /// </value>
        public bool ServerControlledTestFrequency
        {
            // The server controls the schedule whenever it has supplied at least one time of day.
            // This reads Length directly, so the stored array must not be null.
            get { return DiskStore.Instance.ServerScheduledTestTimeOfDayMSecs.Length > 0; }
        }

        /// <summary>
        /// Gets the time until first speed test. Only valid when the server is not controlling the numberof tests per day. This also limits the maximum value.
        /// </summary>
        /// <value>The time until first speed test.</value>
        internal TimeSpan TimeUntilFirstSpeedTest
        {
            get
            {
                if (!this.ServerControlledTestFrequency)
                {
                    // The stored period is cast to int milliseconds. Values above int.MaxValue,
                    // about 24.8 days, wrap around, so the stored period must stay below that.
                    return new TimeSpan(0, 0, 0, 0, (int)DiskStore.Instance.PeriodAfterStartupFirstSpeedTestMSecs);
                }
                return this.GetServerControlledTimeUntilNextTest();
            }
        }

        /// <summary>
        /// Gets the time until subsequent speed test. Only valid when the server is not controling the number of tests per day.
        /// </summary>
        /// <value>The time until subsequent speed test.</value>
        internal TimeSpan TimeUntilSubsequentSpeedTest
        {
            get
            {
                if (!this.ServerControlledTestFrequency)
                {
                    // The day is split evenly by the number of tests per day, using integer
                    // division. 4 tests per day gives 21,600,000 ms, which is 6 hours. A frequency
                    // of zero throws DivideByZeroException, so the stored frequency must be at
                    // least 1.
                    int milliseconds = Constants.MillisecondsIn24Hours / DiskStore.Instance.TestFrequency;
                    return new TimeSpan(0, 0, 0, 0, milliseconds);
                }
                return this.GetServerControlledTimeUntilNextTest();
            }
        }

        /// <summary>
        /// Gets the server controlled time until next test.
        /// </summary>
        /// <returns></returns>
        internal TimeSpan GetServerControlledTimeUntilNextTest()
        {
            // An empty list means the server is not controlling the schedule. This method is only
            // meaningful when ServerControlledTestFrequency is true.
            if ((null == DiskStore.Instance.ServerScheduledTestTimeOfDayMSecs) || (DiskStore.Instance.ServerScheduledTestTimeOfDayMSecs.Length == 0))
            {
                throw new InvalidOperationException("A server controlled test timing must have at least one test per day");
            }

            // Sentinel meaning "no slot found yet". Any real gap is below one day plus the largest
            // scheduled value, so it replaces this value.
            int timeUntilNextTestMsecs = int.MaxValue;

            // Milliseconds elapsed since local midnight, always between 0 and 86,399,999. At 06:30
            // this is 23,400,000.
            int todayTimeOfDayMSecs = (int)(DateTime.Now - new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day)).TotalMilliseconds;

            foreach (int serverScheduledTestTimeOfDayMSec in DiskStore.Instance.ServerScheduledTestTimeOfDayMSecs)
            {
                // Each scheduled time is tried as a time later today. Only a strictly positive gap
                // counts, so a time equal to now is never chosen for today.
                if (serverScheduledTestTimeOfDayMSec - todayTimeOfDayMSecs > 0 && (serverScheduledTestTimeOfDayMSec - todayTimeOfDayMSecs) < timeUntilNextTestMsecs)
                {
                    timeUntilNextTestMsecs = serverScheduledTestTimeOfDayMSec - todayTimeOfDayMSecs;
                }
                // The same time is also tried as a time tomorrow, by adding one day. If no time is
                // left today, the earliest time tomorrow wins. For times {3,600,000 (01:00),
                // 64,800,000 (18:00)}: at 20:00 (72,000,000) the 18:00 slot gives a negative gap
                // today. The 01:00 slot gives 3,600,000 + 86,400,000 − 72,000,000 = 18,000,000 ms,
                // which is 5 hours.
                if (serverScheduledTestTimeOfDayMSec + Constants.MillisecondsIn24Hours - todayTimeOfDayMSecs > 0 && serverScheduledTestTimeOfDayMSec + Constants.MillisecondsIn24Hours - todayTimeOfDayMSecs < timeUntilNextTestMsecs)
                {
                    timeUntilNextTestMsecs = serverScheduledTestTimeOfDayMSec + Constants.MillisecondsIn24Hours - todayTimeOfDayMSecs;
                }
            }

            // This is reached only if every candidate gap was zero or negative, which needs
            // scheduled values at or below minus one day. The sentinel is never returned as a time
            // span.
            if (int.MaxValue == timeUntilNextTestMsecs)
            {
                throw new InvalidOperationException("The ServerControlledTimeUntilNextTest has not returned any results");
            }

            return new TimeSpan(0, 0, 0, 0, timeUntilNextTestMsecs);
        }

        /// <summary>
        /// Gets the time until the first DNS test.
        /// 
        /// Note that the DNS test scheduling is independant from the speed test scheduling and does not depend on whether the test frequency is controlled by the server.
        /// </summary>
        /// <value>The time until first DNS test.</value>
        internal TimeSpan TimeUntilFirstDnsTest
        {
            get
            {
                // DNS timing does not depend on server-controlled speed scheduling. The stored
                // value is cast to int milliseconds, as with the speed-test period.
                return new TimeSpan(0, 0, 0, 0, (int)DiskStore.Instance.PeriodAfterStartupFirstDnsTestMSecs);
            }
        }

        /// <summary>
        /// Gets the time until subsequent DNS tests.
        /// </summary>
        /// <value>The time until subsequent DNS tests.</value>
        internal TimeSpan TimeUntilSubsequentDnsTests
        {
            get
            {
                return new TimeSpan(0, 0, 0, 0, (int)DiskStore.Instance.PeriodOfSubsequentDnsTestMSecs);
            }
        }

        /// <summary>
        /// Gets the time until first perception check.
        /// </summary>
        /// <value>The time until first perception check.</value>
        internal TimeSpan TimeUntilFirstPerceptionCheck
        {
            get
            {
                // As with the other periods, stored values must fit in int milliseconds.
                return new TimeSpan(0, 0, 0, 0, (int)DiskStore.Instance.PeriodAfterStartupFirstPerceptionCheckMSecs);
            }
        }

        /// <summary>
        /// Gets the time until subsequent perception checks.
        /// </summary>
        /// <value>The time until subsequent perception checks.</value>
        internal TimeSpan TimeUntilSubsequentPerceptionChecks
        {
            get
            {
                return new TimeSpan(0, 0, 0, 0, (int)DiskStore.Instance.PeriodOfSubsequentPerceptionCheckMSecs);
            }
        }

        /// <summary>
        /// Starts the LSM engine.
        /// </summary>
        /// <param name="soapEndPoint">The soap end point - normally accept the default.</param>
        public void StartEngine(string soapEndPoint)
        {
            // An empty string selects the default endpoint. Any other value is stored for the SOAP
            // layer, and a warning is traced.
            TestingEngine.soapEndPoint = soapEndPoint;
            if (TestingEngine.soapEndPoint != string.Empty)
            {
                Trace.Write("*** WARNING *****************************************************");
                Trace.Write("*     Soap end point default has been changed.                  *");
                Trace.Write("*****************************************************************");
            }

            // To start the engine the Scheduler needs to be instantiated.
            Scheduler scheduler = Scheduler.Instance;

            // Scheduler is created first, then network change notifications start.
            NetworkChangeNotification.StartNetworkChangeNotification();
        }

        /// <summary>
        /// Starts the LSM engine with the default endpoint.
        /// </summary>
        public void StartEngine()
        {
            // The empty string is what selects the default endpoint.
            this.StartEngine(string.Empty);
        }

        /// <summary>
        /// Runs a manual speed test on a different thread. The event "TestingFinished" is raised when the test is finished.
        /// </summary>
        public void StartSpeedTest()
        {
            // start it on a new thread
            new Thread(this.StartManualSpeedTestThread).Start();
        }

        /// <summary>
        /// Runs a speed test but does not return until the test is complete (so your calling thread would typically need to run a new thread).
        /// </summary>
        private void StartManualSpeedTestThread()
        {
            // On success the gate is not released here. SpeedTest calls SpeedTestCompleted when
            // the test ends, and that callback releases it. Only the failure paths release the
            // gate directly.
            try
            {
                WaitForConnection();
                SpeedTest.Instance.RunTest(SpeedTestCompleted, true);
            }
            catch (System.Reflection.TargetInvocationException)
            {
                FinishedWithConnection();
            }
            catch (Exception exp)
            {
                ExceptionLogging.Instance.Log(exp);
                FinishedWithConnection();
            }
        }

        /// <summary>
        /// Cancels an in progress speedtest.
        /// </summary>
        public void CancelSpeedTest()
        {
            // Cancels the speed test, the DNS test and any SOAP calls in progress, in that order.
            SpeedTest.Instance.CancelSpeedTest();
            DnsTest.Instance.CancelDnsTest();
            SoapInterfacing.CancelSoapCalls();
        }

        /// <summary>
        /// Passed to SpeedTest.RunTest as the completion callback. It is the only release of the
        /// connection gate on the successful path of a manual speed test.
        /// </summary>
        private void SpeedTestCompleted()
        {
            // Unlock the mutex so that the next waiting thread can proceed
            FinishedWithConnection();
        }

        /// <summary>
        /// Runs a manual DNS test.
        /// </summary>
        public void PerformDNSTest()
        {
            DnsTest.Instance.RunTest();
        }

        /// <summary>
        /// Determines whether this engine can write to the disk store (necessary for the program to write settings to disk).
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this program can write to the disk; otherwise, <c>false</c>.
        /// </returns>
        public bool CanWriteToDiskStore()
        {
            return DiskStore.Instance.CanWriteToDiskStore();
        }

        public string DiskStoreLocation()
        {
            return DiskStore.Instance.GetDiskStoreFile();
        }

        /// <summary>
        /// Fired when there is a new message available for viewing.
        /// </summary>
        public event EventHandler MessageAvailable;

        /// <summary>
        /// Gets all of the messages from the testing engine that are currently stored on disk.
        /// </summary>
        public MessageCollection Messages
        {
            get { return DiskStore.Instance.Messages; }
        }

        /// <summary>
        /// Clears all acknowledged messages.
        /// </summary>
        public void ClearAllAcknowledgedMessages()
        {
            int i = 0;
            // The index advances only when nothing is removed. After a removal the next message
            // has moved into slot i, so it still gets checked.
            while (i < DiskStore.Instance.Messages.Count)
            {
                if (DiskStore.Instance.Messages[i].Acknowledged)
                {
                    DiskStore.Instance.Messages.Remove(DiskStore.Instance.Messages[i]);
                }
                else
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// Gets the unacknowledged messages.
        /// </summary>
        /// <returns>a collection of messages that have not been acknowledged.</returns>
        public MessageCollection UnacknowledgedMessages
        {
            get
            {
                return DiskStore.Instance.Messages.GetUnacknowledged();
            }
        }

        /// <summary>
        /// Holds the argument for the worker thread. Calling AcknowledgeMessage again before the
        /// thread reads it replaces the message the thread sends.
        /// </summary>
        Message acknowledgeMessage;

        /// <summary>
        /// Sets a message as acknowledged. Calls the AcknowledgeMessageCompleted event when the acknowledgement has completed with success or fail.
        /// </summary>
        /// <param name="message">The message to acknowledge.</param>
        public void AcknowledgeMessage(Message message)
        {
            // The work runs on a new thread. The result is reported only through the
            // AcknowledgeMessageCompleted event.
            acknowledgeMessage = message;
            new Thread(AcknowledgeMessageThread).Start();
        }

        private void AcknowledgeMessageThread()
        {
            try
            {
                WaitForConnection();
                SoapInterfacing si = new SoapInterfacing();
                // The local Acknowledged flag is set only after the server call returns. A failed
                // call leaves the message unacknowledged locally.
                si.AcknowledgedMessage(DiskStore.Instance.LineSpeedMeterUserId, Version.GetCurrentVersionForLsmServer(), acknowledgeMessage.MessageId, true);
                acknowledgeMessage.Acknowledged = true;
                // Marks the store as changed, since changing the message flag alone is not assumed
                // to persist it.
                DiskStore.Instance.ChangeMade();
                OnAcknowledgeMessageCompleted(new AcknowledgeMessageCompletedEventArgs(true, null));
            }
            catch (System.Reflection.TargetInvocationException tie)
            {
                OnAcknowledgeMessageCompleted(new AcknowledgeMessageCompletedEventArgs(false, tie));
            }
            catch (Exception exp)
            {
                ExceptionLogging.Instance.Log(exp);
                OnAcknowledgeMessageCompleted(new AcknowledgeMessageCompletedEventArgs(false, exp));
            }
            finally
            {
                FinishedWithConnection();
            }
        }

        /// <summary>
        /// Called to raise the event MessageAvailable.
        /// </summary>
        /// <param name="e">Arguments for the event.</param>
        protected internal void OnMessageAvailable(EventArgs e)
        {
            if (MessageAvailable != null)
            {
                MessageAvailable(this, e);
            }
        }

        /// <summary>
        /// Occurs when test disabled status is updated (e.g. when a speed test is requested but not performed because the server disabled testing).
        /// </summary>
        public event EventHandler<TestDisabledStatusEventArgs> TestDisabledStatus;

        /// <summary>
        /// Called to raise the event TestDisabledStatus.
        /// </summary>
        /// <param name="e">Arguments for the event.</param>
        protected internal void OnTestDisabledStatus(TestDisabledStatusEventArgs e)
        {
            if (TestDisabledStatus != null)
            {
                TestDisabledStatus(this, e);
            }
        }

        public bool DisableManualTestButton
        {
            get { return DiskStore.Instance.DisableManualTestButton; }
        }

        public bool DisableProfilePageButton
        {
            get { return DiskStore.Instance.DisableProfilePageButton; }
        }

        public bool DisableResultsPageButton
        {
            get { return DiskStore.Instance.DisableResultsPageButton; }
        }

        public bool HideLogWindow
        {
            get { return DiskStore.Instance.HideLogWindow; }
        }

        public bool HideDetailedAnalysisWindow
        {
            get { return DiskStore.Instance.HideDetailedAnalysisWindow; }
        }

        public event EventHandler PerceptionSurveyToBeCompleted;

        public MetricCollection GetMetrics
        {
            get
            {
                return DiskStore.Instance.Metrics;
            }
        }

        public string NameOfIspAndTechnology
        {
            get { return DiskStore.Instance.NameOfIspAndTechnology; }
        }

        /// <summary>
        /// Shared with the worker thread in the same way as the message to acknowledge. Each save
        /// replaces the previous pending value.
        /// </summary>
        PerceptionResult perceptionResult;

        public void SavePerceptionResults(PerceptionResult perceptionResult)
        {
            this.perceptionResult = perceptionResult;
            // Runs on a new thread. The result is reported through SavePerceptionResultsCompleted.
            new Thread(SavePerceptionResultsThread).Start();
        }

        private void SavePerceptionResultsThread()
        {
            try
            {
                WaitForConnection();
                SyroDor.LineSpeedMeter.LsmServer.PerceptionResult perceptionResultWebService = new SyroDor.LineSpeedMeter.LsmServer.PerceptionResult();
                perceptionResultWebService.timeToNextSurveyMSecs = this.perceptionResult.TimeToNextSurveyMSecs;

                // Each local perception becomes one web-service entry holding only the metric id
                // and option id. An empty survey sends an empty array.
                SyroDor.LineSpeedMeter.LsmServer.Perception[] perceptionsWebService = new SyroDor.LineSpeedMeter.LsmServer.Perception[this.perceptionResult.Perceptions.Count];
                for (int i = 0; i < this.perceptionResult.Perceptions.Count; i++)
                {
                    perceptionsWebService[i] = new SyroDor.LineSpeedMeter.LsmServer.Perception();
                    perceptionsWebService[i].metricId = this.perceptionResult.Perceptions[i].Metric.MetricId;
                    perceptionsWebService[i].optionId = this.perceptionResult.Perceptions[i].Option.OptionId;
                }
                perceptionResultWebService.perceptions = perceptionsWebService;

                SoapInterfacing si = new SoapInterfacing();
                si.GetPerceptionStatus(DiskStore.Instance.LineSpeedMeterUserId, Version.GetCurrentVersionForLsmServer(), perceptionResultWebService, false);
                // The survey stops being shown only after the server call succeeds. On failure it
                // stays pending.
                DiskStore.Instance.ShowPerceptionSurvey = false;
                OnSavePerceptionResultsCompleted(new SavePerceptionResultsCompletedEventArgs(true, null));
            }
            catch (System.Reflection.TargetInvocationException tie)
            {
                OnSavePerceptionResultsCompleted(new SavePerceptionResultsCompletedEventArgs(false, tie));
            }
            catch (Exception exp)
            {
                ExceptionLogging.Instance.Log(exp);
                OnSavePerceptionResultsCompleted(new SavePerceptionResultsCompletedEventArgs(false, exp));
            }
            finally
            {
                FinishedWithConnection();
            }
        }

        public bool IsPerceptionSurveyToBeCompleted
        {
            get { return DiskStore.Instance.ShowPerceptionSurvey; }
        }

        public void GoToPerceptionResultsPage()
        {
            string url = string.Format(System.Globalization.CultureInfo.InvariantCulture, "http://www.linetest.example/portal/LineSpeed/Results/?Id={0}&Reason=Perception", DiskStore.Instance.LineSpeedMeterUserId);
            if (System.Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                BrowserIF.LaunchBrowser(new Uri(url));
            }
        }


        /// <summary>
        /// Called to raise the event PerceptionSurveyToBeCompleted.
        /// </summary>
        /// <param name="e">Arguments for the event.</param>
        protected internal void OnPerceptionSurveyToBeCompleted(EventArgs e)
        {
            if (PerceptionSurveyToBeCompleted != null)
            {
                PerceptionSurveyToBeCompleted(this, e);
            }
        }

        /// <summary>
        /// Returns the background image to use as the background for dialog boxes.
        /// </summary>
        /// <value>The background image.</value>
        public Image BackgroundImage
        {
            get
            {
                return SyroDor.LineSpeedMeter.BackgroundImage.Instance.GetBackgroundImage();
            }
        }

        /// <summary>
        /// BackgroundImageChanged occurs when a new background image available in the privacy policy.
        /// </summary>
        public event EventHandler BackgroundImageChanged;

        /// <summary>
        /// Gets the window title.
        /// </summary>
        /// <value>The window title.</value>
        public string WindowTitle
        {
            get
            {
                return SyroDor.LineSpeedMeter.WindowTitle.Instance.GetWindowTitle();
            }
        }

        /// <summary>
        /// WindowTitleChanged occurs when a new window title available in the privacy policy.
        /// </summary>
        public event EventHandler WindowTitleChanged;

        /// <summary>
        /// Raises the WindowTitleChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected internal void OnWindowTitleChanged(EventArgs e)
        {
            if (WindowTitleChanged != null)
            {
                WindowTitleChanged(this, e);
            }
        }

        /// <summary>
        /// Instructs LSM not to tell the user about an available new version. This is called after the user has requested a new version message be delayed or when the settings have been updated from a returning speed test.
        /// </summary>
        internal void ClearNewVersionInformation()
        {
            // Clearing the URI alone makes IsNewVersionAvailable false. The stored message is left
            // in place.
            DiskStore.Instance.NewVersionDownloadUri = string.Empty;
        }

        /// <summary>
        /// Delays the download of new version.
        /// </summary>
        /// <param name="delayFor">How long to delay the notification of a new version for.</param>
        public void DelayDownloadOfNewVersion(TimeSpan delayFor)
        {
            // Throws when no download URI is stored, so callers must check IsNewVersionAvailable
            // first.
            if (!this.IsNewVersionAvailable)
            {
                throw new InvalidOperationException("A new version is not available");
            }
            this.delayFor = delayFor;
            // Runs on a new thread. The result is reported through
            // DelayDownloadOfNewVersionCompleted.
            new Thread(DelayDownloadOfNewVersionThread).Start();
        }

        TimeSpan delayFor;

        /// <summary>
        /// Delays the download of new version thread.
        /// </summary>
        private void DelayDownloadOfNewVersionThread()
        {
            try
            {
                // The notice is cleared before the server call, so it is gone even if the call
                // fails. It is cleared again after success.
                ClearNewVersionInformation();
                WaitForConnection();
                SoapInterfacing si = new SoapInterfacing();
                // The delay is sent as whole milliseconds, with the fraction dropped by the cast
                // to long.
                si.DelayGettingNewVersion(DiskStore.Instance.LineSpeedMeterUserId, Version.GetCurrentVersionForLsmServer(), (long)this.delayFor.TotalMilliseconds, true);
                ClearNewVersionInformation();
                OnDelayDownloadOfNewVersionCompleted(new DelayDownloadOfNewVersionCompletedEventArgs(true, null));
            }
            catch (System.Reflection.TargetInvocationException tie)
            {
                OnDelayDownloadOfNewVersionCompleted(new DelayDownloadOfNewVersionCompletedEventArgs(false, tie));
            }
            catch (Exception exp)
            {
                ExceptionLogging.Instance.Log(exp);
                OnDelayDownloadOfNewVersionCompleted(new DelayDownloadOfNewVersionCompletedEventArgs(false, exp));
            }
            finally
            {
                FinishedWithConnection();
            }
        }

        /// <summary>
        /// Gets a value indicating whether a new version is available for download.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if a new version is available; otherwise, <c>false</c>.
        /// </value>
        public bool IsNewVersionAvailable
        {
            get
            {
                // A new version is available exactly when a download URI is stored. Clearing the
                // URI hides the notice.
                return !string.IsNullOrEmpty(DiskStore.Instance.NewVersionDownloadUri);
            }
        }

        /// <summary>
        /// Goes to download new version page.
        /// </summary>
        public void GoToDownloadNewVersionPage()
        {
            // GoToDownloadNewVersionPage and NewVersionMessage throw when no download URI is
            // stored. Callers must check IsNewVersionAvailable first.
            if (!this.IsNewVersionAvailable)
            {
                throw new InvalidOperationException("A new version is not available");
            }
            string url = DiskStore.Instance.NewVersionDownloadUri;
            // A stored URI that is not absolute and well formed is ignored silently. The notice
            // then stays set because the clear step below is skipped.
            if (System.Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                BrowserIF.LaunchBrowser(new Uri(url));
                // The notice is cleared only after the browser has been launched.
                ClearNewVersionInformation();
            }
        }

        /// <summary>
        /// Gets the new software version user message.
        /// </summary>
        /// <value>The new software version message.</value>
        public string NewVersionMessage
        {
            get
            {
                if (!this.IsNewVersionAvailable)
                {
                    throw new InvalidOperationException("A new version is not available");
                }
                return DiskStore.Instance.NewVersionMessage;
            }
        }

        /// <summary>
        /// Occurs when [new version available].
        /// </summary>
        public event EventHandler NewVersionAvailable;

        /// <summary>
        /// Raises the NewVersionAvailable event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected internal void OnNewVersionAvailable(EventArgs e)
        {
            if (NewVersionAvailable != null)
            {
                NewVersionAvailable(this, e);
            }
        }

        /// <summary>
        /// Checks for new version upgrade. If the program has been upgraded from one version to another then this function will perform any upgrade actions necessary.
        /// </summary>
        private static void CheckForNewVersionUpgrade()
        {
            // With no stored version, this is a first run. The current version is recorded and no
            // upgrade steps are taken.
            Version appVersion = Version.GetCurrentVersion();
            Version lastVersion = DiskStore.Instance.Version;

            if (null == lastVersion)
            {
                DiskStore.Instance.Version = appVersion;
                return;
            }

            // Upgrade steps run only when moving to a newer version. Running an older build leaves
            // the stored version unchanged.
            if (appVersion > lastVersion)
            {
                try
                {
                    PerformUpgrade(appVersion, lastVersion);
                    // The stored version is updated only after PerformUpgrade returns. If it
                    // throws, the next start tries the upgrade again.
                    DiskStore.Instance.Version = appVersion;
                }
                catch
                {
                    // we have failed to upgrade, so leave version as original so that we will try again
                }
            }
        }

        /// <summary>
        /// Called to perform actions that are necessary to upgrade to a new version. This function is called the first time the new program is run.
        /// </summary>
        /// <param name="appVersion">The application version number of the newly installed version.</param>
        /// <param name="lastVersion">The application version number of the version that has been updated (the previously installed version).</param>
        private static void PerformUpgrade(Version appVersion, Version lastVersion)
        {
            
        }

        /// <summary>
        /// Instructs LSM not to alert the user that they need to determine whether their connection profile is still the same. 
        /// 
        /// This is called after the user has confirmed they are still the same or after the speed test has managed to determine information about the connection that makes it unnecessary to ask the user.
        /// </summary>
        internal void ClearConnectionProfileConfirmation()
        {
            // Clearing the flag alone makes IsPeriodicConnectionProfileConfirmationRequired false.
            DiskStore.Instance.RequestPeriodicConnectionProfileConfirmation = false;
        }

        /// <summary>
        /// Confirms the connection profile remains the same. This will also cause the local storage to be updated with information about the connection.
        /// </summary>
        /// <param name="periodicConfirmationDelayFor">The periodic confirmation delay for.</param>
        public void ConfirmPeriodicConnectionProfile(TimeSpan periodicConfirmationDelayFor)
        {
            this.periodicConfirmationDelayFor = periodicConfirmationDelayFor;
            // Runs on a new thread. The result is reported through
            // ConfirmPeriodicConnectionProfileCompleted.
            new Thread(ConfirmationPeriodicConnectionProfileThread).Start();
        }

        TimeSpan periodicConfirmationDelayFor;

        /// <summary>
        /// Thread to confirm periodic connection profile.
        /// </summary>
        private void ConfirmationPeriodicConnectionProfileThread()
        {
            try
            {
                WaitForConnection();
                SoapInterfacing si = new SoapInterfacing();
                // The delay is converted to whole milliseconds. The local confirmation flag is
                // cleared only after the server accepts it.
                si.ConfirmationPeriodicConnectionProfile(DiskStore.Instance.LineSpeedMeterUserId, Version.GetCurrentVersionForLsmServer(), (long)this.periodicConfirmationDelayFor.TotalMilliseconds, true);
                ClearConnectionProfileConfirmation();
                OnConfirmPeriodicConnectionProfileCompleted(new ConfirmPeriodicConnectionProfileCompletedEventArgs(true, null));
            }
            catch (System.Reflection.TargetInvocationException tie)
            {
                OnConfirmPeriodicConnectionProfileCompleted(new ConfirmPeriodicConnectionProfileCompletedEventArgs(false, tie));
            }
            catch (Exception exp)
            {
                ExceptionLogging.Instance.Log(exp);
                OnConfirmPeriodicConnectionProfileCompleted(new ConfirmPeriodicConnectionProfileCompletedEventArgs(false, exp));
            }
            finally
            {
                FinishedWithConnection();
            }
        }

        /// <summary>
        /// Gets a value indicating whether periodic connection profile.
        /// confirmation is required. This will be true at the time of the first speed test after a reboot, after a restart from hibernation or after 6 hours have passed.
        /// </summary>
        public bool IsPeriodicConnectionProfileConfirmationRequired
        {
            get
            {
                return DiskStore.Instance.RequestPeriodicConnectionProfileConfirmation;
            }
        }

        /// <summary>
        /// Returns Gets the connection description of the profile. This description is a plain text string of the profile information. Only valid if IsPeriodicConnectionProfileConfirmationRequired is True. 
        /// </summary>
        public string CurrentProfileConnectionDescription
        {
            get
            {
                return DiskStore.Instance.CurrentConnectionProfileDescription;
            }
        }

        /// <summary>
        /// Raised when the periodic connection profile confirmation required - typically at the start of a speed test after no speed testing for a significant period.
        /// </summary>
        public event EventHandler PeriodicConnectionProfileConfirmationRequired;

        /// <summary>
        /// Called to raise the event PeriodicConnectionProfileConfirmationRequired.
        /// </summary>
        /// <param name="e">Arguments for the event.</param>
        protected internal void OnPeriodicConnectionProfileConfirmationRequired(EventArgs e)
        {
            // The delegate is copied before the null check, so a handler removed on another thread
            // between the check and the call cannot cause a null call.
            EventHandler handler = PeriodicConnectionProfileConfirmationRequired;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Goes to the website to allow the user to create a new connection profile.
        /// </summary>
        public void CreateNewConnectionProfile()
        {
            string url = string.Format(System.Globalization.CultureInfo.InvariantCulture, "http://www.linetest.example/portal/LineSpeed/Wizard/?Id={0}&Reason=NewProfile", DiskStore.Instance.LineSpeedMeterUserId);
            if (System.Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                BrowserIF.LaunchBrowser(new Uri(url));
            }
        }

        /// <summary>
        /// The user wants to use the existing connection profile. This opens the website confirmation page.
        /// </summary>
        public void UseExistingConnectionProfile()
        {
            string url = string.Format(System.Globalization.CultureInfo.InvariantCulture, "http://www.linetest.example/portal/LineSpeed/Wizard/?Id={0}&Reason=UseExisting", DiskStore.Instance.LineSpeedMeterUserId);
            if (System.Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                BrowserIF.LaunchBrowser(new Uri(url));
            }
        }

        /// <summary>
        /// Disables the testing for this profile.
        /// </summary>
        public void DisableTestingForThisProfile()
        {
            // Runs on a new thread. The result is reported through
            // DisableTestingForThisProfileCompleted.
            new Thread(DisableTestingForThisProfileThread).Start();
        }

        /// <summary>
        /// Thread to disable testing for this profile.
        /// </summary>
        private void DisableTestingForThisProfileThread()
        {
            try
            {
                WaitForConnection();
                SoapInterfacing si = new SoapInterfacing();
                si.DisableTesting(DiskStore.Instance.LineSpeedMeterUserId, Version.GetCurrentVersionForLsmServer(), true);
                // Nothing is changed locally here. Only the server call and the completion event
                // take place.
                OnDisableTestingForThisProfileCompleted(new DisableTestingForThisProfileCompletedEventArgs(true, null));
            }
            catch (System.Reflection.TargetInvocationException tie)
            {
                OnDisableTestingForThisProfileCompleted(new DisableTestingForThisProfileCompletedEventArgs(false, tie));
            }
            catch (Exception exp)
            {
                ExceptionLogging.Instance.Log(exp);
                OnDisableTestingForThisProfileCompleted(new DisableTestingForThisProfileCompletedEventArgs(false, exp));
            }
            finally
            {
                FinishedWithConnection();
            }
        }

        /// <summary>
        /// Goes to the confirmation after IP change help.
        /// </summary>
        public void ConfirmationAfterIPChangeHelp()
        {
            string url = string.Format(System.Globalization.CultureInfo.InvariantCulture, "http://www.linetest.example/portal/LineSpeed/Wizard/?Id={0}&Reason=Help", DiskStore.Instance.LineSpeedMeterUserId);
            if (System.Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                BrowserIF.LaunchBrowser(new Uri(url));
            }
        }

        #region Trigger Account Confirmation Request
        /// <summary>
        /// Raised when the user has not confirmed their account but it is needed. 
        /// This can happen because a user has upgraded from LSM 1 to LSM 2 where LSM 2 uses a different public id to the public user id in LSM 1.
        /// The <see cref="SyroDor.LineSpeedMeter.ConnectionProfileConfirmationRequiredEventArgs"/> instance containing the event data.
        /// </summary>
        public event EventHandler<ConnectionProfileConfirmationRequiredEventArgs> ConnectionProfileConfirmationAfterIPChangeRequired;

        /// <summary>
        /// Called to raise the event ConnectionProfileConfirmationAfterIPChangeRequired.
        /// </summary>
        /// <param name="e">Arguments for the event.</param>
        protected internal void OnConnectionProfileConfirmationAfterIPChangeRequired(ConnectionProfileConfirmationRequiredEventArgs e)
        {
            if (ConnectionProfileConfirmationAfterIPChangeRequired != null)
            {
                ConnectionProfileConfirmationAfterIPChangeRequired(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Logs an exception so that it can be returned to the server.
        /// </summary>
        /// <param name="exp">The exp.</param>
        public void LogException(Exception exp)
        {
            ExceptionLogging.Instance.Log(exp);
        }

        /// <summary>
        /// Gets the host info about this client for the purpose of remote analysis of the speed results.
        /// </summary>
        /// <returns>Host info.</returns>
        internal static SyroDor.LineSpeedMeter.LsmServer.HostInfo GetHostInfo()
        {
            SyroDor.LineSpeedMeter.LsmServer.HostInfo hostInfo = new SyroDor.LineSpeedMeter.LsmServer.HostInfo();

            hostInfo.dnsServers = ConvertIPAddressToStringArray(GetDNSServers());
            hostInfo.defaultGateways = ConvertIPAddressToStringArray(GetDefaultGateways());
            hostInfo.proxyServerIPAddress = GetIPAddressOfProxyServer();
            hostInfo.dotNetVersion = Environment.Version.ToString();
            hostInfo.platform = Environment.OSVersion.Platform.ToString();
            hostInfo.operatingSystemVersion = Environment.OSVersion.VersionString;
            // Local and UTC times are sent as ticks (100 ns units) so the server can work out the
            // clock offset.
            hostInfo.timeLocal = DateTime.Now.Ticks;
            hostInfo.timeUtc = DateTime.UtcNow.Ticks;
            // The Stopwatch frequency is in ticks per second and gives the resolution of the
            // timing used in results.
            hostInfo.clockResolution = StopWatch.Frequency;
            return hostInfo;
        }

        /// <summary>
        /// Gets the DNS servers for the currently active connection (all of them).
        /// </summary>
        /// <returns>A collection of DNS sservers for the currently active connection.</returns>
        private static IPAddress[] GetDNSServers()
        {
            List<IPAddress> dnsServerIpAddresses = new List<IPAddress>();
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface networkInterface in networkInterfaces)
            {
                // Only interfaces that are up are included. Addresses from every active adapter
                // are merged, and duplicates are kept.
                if (networkInterface.OperationalStatus == OperationalStatus.Up)
                {
                    IPInterfaceProperties ipproperties = networkInterface.GetIPProperties();
                    dnsServerIpAddresses.AddRange(ipproperties.DnsAddresses);
                }
            }
            return dnsServerIpAddresses.ToArray();
        }

        /// <summary>
        /// Gets gateways.
        /// </summary>
        /// <returns>A collection of gateways for the connection that is being used (or is currently used) to send the speed test.</returns>
        private static IPAddress[] GetDefaultGateways()
        {
            List<IPAddress> gateways = new List<IPAddress>();
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface networkInterface in networkInterfaces)
            {
                // As with DNS servers, gateways from every interface that is up are merged into
                // one list.
                if (networkInterface.OperationalStatus == OperationalStatus.Up)
                {
                    IPInterfaceProperties ipproperties = networkInterface.GetIPProperties();
                    foreach (GatewayIPAddressInformation address in ipproperties.GatewayAddresses)
                    {
                        gateways.Add(address.Address);
                    }
                }
            }
            return gateways.ToArray();
        }

        /// <summary>
        /// Converts a collection of IPAddress into a collection of strings.
        /// </summary>
        /// <param name="ipAddresses">IP addresses to convert.</param>
        /// <returns>The IP addresses in text format.</returns>
        private static string[] ConvertIPAddressToStringArray(IPAddress[] ipAddresses)
        {
            // The output keeps the input order and length. An empty input gives an empty array.
            string[] addresses = new string[ipAddresses.Length];
            for (int i = 0; i < ipAddresses.Length; i++)
            {
                addresses[i] = ipAddresses[i].ToString();
            }
            return addresses;
        }

        private static string GetIPAddressOfProxyServer()
        {
            // if there is no proxy address then return no ip address
            if (string.IsNullOrEmpty(DiskStore.Instance.ProxyServer))
            {
                return string.Empty;
            }
            try
            {
                // A host name that cannot be resolved, or one with no addresses, yields an empty
                // string rather than an exception. Only the first resolved address is reported.
                IPHostEntry ipHostEntry = Dns.GetHostEntry(DiskStore.Instance.ProxyServer); // this can throw exceptions
                IPAddress[] ips = ipHostEntry.AddressList;
                return ips[0].ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns null when resolution fails or returns no addresses. Otherwise it returns only
        /// the first address.
        /// </summary>
        internal static IPAddress GetIPAddress(string host)
        {
            try
            {
                IPHostEntry hostEntry = Dns.GetHostEntry(host);
                IPAddress[] addressList = hostEntry.AddressList;
                return addressList[0];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Blocks until no other internet work holds the gate, then closes the gate for this
        /// caller. Every call must be paired with FinishedWithConnection, usually in a finally
        /// block.
        /// </summary>
        public static void WaitForConnection()
        {
            UsingInternetConnection.WaitOne(); // wait until we are allowed to continue here; letting one waiter through sets that we are using the internet connection
        }

        /// <summary>
        /// Opens the gate so the next waiting thread can run. Calling it without a matching wait
        /// simply leaves the gate open.
        /// </summary>
        public static void FinishedWithConnection()
        {
            UsingInternetConnection.Set();
        }

        /// <summary>
        /// Sends a feedback message to the server.
        /// </summary>
        /// <param name="name">The name of the person sending the message.</param>
        /// <param name="emailAddress">The email address of the person sending the message.</param>
        /// <param name="message">The text of the message.</param>
        public void SendFeedback(string name, string emailAddress, string message)
        {
            // The values are held in fields for the worker thread. A second call before the thread
            // starts replaces them.
            this.name = name;
            this.emailAddress = emailAddress;
            this.message = message;
            new Thread(SendFeedbackThread).Start();
        }

        string name;
        string emailAddress;
        string message;

        private void SendFeedbackThread()
        {
            try
            {
                // Ensure the lengths are short enough ...
                if (this.name.Length > 200)
                {
                    this.name = this.name.Substring(0, 200);
                }
                if (this.emailAddress.Length > 200)
                {
                    this.emailAddress = emailAddress.Substring(0, 200);
                }
                if (this.message.Length > 100000)
                {
                    this.message = this.message.Substring(0, 100000);
                }

                // This path does not wait on the connection gate, so it can run alongside other
                // internet work.
                SoapInterfacing si = new SoapInterfacing();
                si.SendFeedback(DiskStore.Instance.LineSpeedMeterUserId, Version.GetCurrentVersionForLsmServer(), name, emailAddress, message, true);
                OnSendMessageCompleted(new SendMessageCompletedEventArgs(true, null));
            }
            catch (System.Reflection.TargetInvocationException tie)
            {
                OnSendMessageCompleted(new SendMessageCompletedEventArgs(false, tie));
            }
            catch (Exception exp)
            {
                ExceptionLogging.Instance.Log(exp);
                OnSendMessageCompleted(new SendMessageCompletedEventArgs(false, exp));
            }
        }

        /// <summary>
        /// Gets or sets the proxy server to use.
        /// </summary>
        /// <value>The proxy server.</value>
        public string ProxyServer
        {
            get { return DiskStore.Instance.ProxyServer; }
            set { DiskStore.Instance.ProxyServer = value; }
        }

        /// <summary>
        /// Gets or sets the proxy port to use.
        /// </summary>
        /// <value>The proxy port.</value>
        public int? ProxyPort
        {
            get { return DiskStore.Instance.ProxyPort; }
            set { DiskStore.Instance.ProxyPort = value; }
        }

        public event EventHandler FirstTestEverAboutToRun;

        public event EventHandler TestStarted;

        public event EventHandler<TestFinishedEventArgs> TestFinished;

        public event EventHandler<TestFailedEventArgs> TestFailed;

        public event EventHandler<TestSucceededEventArgs> TestSucceeded;

        public event EventHandler<TestProgressEventArgs> TestProgress;

        public event EventHandler<SoapCallEventArgs> SoapCall;

        public event EventHandler<SoapCallFailedEventArgs> SoapCallFailed;

        public event EventHandler<SoapCallCompletedEventArgs> SoapCallCompleted;

        public event EventHandler<UserInterfaceControlStatusEventArgs> UserInterfaceControlStatus;

        public event EventHandler<NextTestCountdownEventArgs> NextTestCountdown;

        public event EventHandler<SendMessageCompletedEventArgs> SendMessageCompleted;

        public event EventHandler<DelayDownloadOfNewVersionCompletedEventArgs> DelayDownloadOfNewVersionCompleted;

        public event EventHandler<DisableTestingForThisProfileCompletedEventArgs> DisableTestingForThisProfileCompleted;

        public event EventHandler<ConfirmPeriodicConnectionProfileCompletedEventArgs> ConfirmPeriodicConnectionProfileCompleted;

        public event EventHandler<AcknowledgeMessageCompletedEventArgs> AcknowledgeMessageCompleted;

        public event EventHandler<SavePerceptionResultsCompletedEventArgs> SavePerceptionResultsCompleted;

        public event EventHandler<LastSpeedResultsAvailableEventArgs> LastSpeedResultsAvailable;

        public event EventHandler TestingScheduleChanged;

        protected internal void OnFirstTestEverAboutToRun(EventArgs e)
        {
            if (FirstTestEverAboutToRun != null)
            {
                FirstTestEverAboutToRun(this, e);
            }
        }

        protected internal void OnTestStarted(EventArgs e)
        {
            if (TestStarted != null)
            {
                TestStarted(this, e);
            }
        }

        protected internal void OnTestFailed(TestFailedEventArgs e)
        {
            if (TestFailed != null)
            {
                TestFailed(this, e);
            }
        }

        protected internal void OnTestSucceeded(TestSucceededEventArgs e)
        {
            if (TestSucceeded != null)
            {
                TestSucceeded(this, e);
            }
        }

        protected internal void OnTestFinished(TestFinishedEventArgs e)
        {
            if (TestFinished != null)
            {
                TestFinished(this, e);
            }
        }

        protected internal void OnTestProgress(TestProgressEventArgs e)
        {
            if (TestProgress != null)
            {
                TestProgress(this, e);
            }
        }

        protected internal void OnSoapCall(SoapCallEventArgs e)
        {
            if (SoapCall != null)
            {
                SoapCall(this, e);
            }
        }

        protected internal void OnSoapCallCompleted(SoapCallCompletedEventArgs e)
        {
            if (SoapCallCompleted != null)
            {
                SoapCallCompleted(this, e);
            }
        }

        protected internal void OnSoapCallFailed(SoapCallFailedEventArgs e)
        {
            if (SoapCallFailed != null)
            {
                SoapCallFailed(this, e);
            }
        }

        protected internal void OnUserInterfaceControlStatus(UserInterfaceControlStatusEventArgs e)
        {
            if (UserInterfaceControlStatus != null)
            {
                UserInterfaceControlStatus(this, e);
            }
        }

        protected internal void OnBackgroundImageChanged(EventArgs e)
        {
            if (BackgroundImageChanged != null)
            {
                BackgroundImageChanged(this, e);
            }
        }

        protected internal void OnNextTestCountdown(NextTestCountdownEventArgs e)
        {
            if (NextTestCountdown != null)
            {
                NextTestCountdown(this, e);
            }
        }

        protected internal void OnSendMessageCompleted(SendMessageCompletedEventArgs e)
        {
            if (SendMessageCompleted != null)
            {
                SendMessageCompleted(this, e);
            }
        }

        protected internal void OnDelayDownloadOfNewVersionCompleted(DelayDownloadOfNewVersionCompletedEventArgs e)
        {
            if (DelayDownloadOfNewVersionCompleted != null)
            {
                DelayDownloadOfNewVersionCompleted(this, e);
            }
        }

        protected internal void OnDisableTestingForThisProfileCompleted(DisableTestingForThisProfileCompletedEventArgs e)
        {
            if (DisableTestingForThisProfileCompleted != null)
            {
                DisableTestingForThisProfileCompleted(this, e);
            }
        }

        protected internal void OnConfirmPeriodicConnectionProfileCompleted(ConfirmPeriodicConnectionProfileCompletedEventArgs e)
        {
            if (ConfirmPeriodicConnectionProfileCompleted != null)
            {
                ConfirmPeriodicConnectionProfileCompleted(this, e);
            }
        }

        protected internal void OnAcknowledgeMessageCompleted(AcknowledgeMessageCompletedEventArgs e)
        {
            if (AcknowledgeMessageCompleted != null)
            {
                AcknowledgeMessageCompleted(this, e);
            }
        }

        protected internal void OnSavePerceptionResultsCompleted(SavePerceptionResultsCompletedEventArgs e)
        {
            if (SavePerceptionResultsCompleted != null)
            {
                SavePerceptionResultsCompleted(this, e);
            }
        }

        protected internal void OnLastSpeedResultsAvailable(LastSpeedResultsAvailableEventArgs e)
        {
            if (LastSpeedResultsAvailable != null)
            {
                LastSpeedResultsAvailable(this, e);
            }
        }

        protected internal void OnTestingScheduleChanged(EventArgs e)
        {
            if (TestingScheduleChanged != null)
            {
                TestingScheduleChanged(this, e);
            }
        }

        /// <summary>
        /// Checks whether the passed text looks like a valid public user id.
        /// </summary>
        /// <param name="text">The text to check.</param>
        /// <returns></returns>
        public bool IsValidPublicUserId(string text)
        {
            //We are expecting 8 integers seperated by 7 characters
            string[] splits = text.Split(new char[] { '-' });
            // The id has eight dash-separated integers. The first must be at least 2000. The rest
            // are checked only against upper bounds: 12, 31, 23, 59, 59, 999, 999. For example,
            // 2009-5-14-8-30-0-1-2 passes.
            int[] valueCheck = new int[8];
            try
            {
                // More or fewer than eight parts is rejected before parsing. This also protects
                // the fixed array of eight.
                if (splits.Length != 8)
                {
                    return false;
                }
                
                for (int i = 0; i < splits.Length; i++)
                {
                    // int.Parse throws on a non-number part, and an int overflow throws too. The
                    // catch below turns both into false. Negative parts after the first pass the
                    // upper-bound checks.
                    valueCheck[i] = int.Parse(splits[i]);
                }

                //Now check the max allowable values
                if (valueCheck[0] < 2000)
                {
                    return false;
                }
                if (valueCheck[1] > 12)
                {
                    return false;
                }
                if (valueCheck[2] > 31)
                {
                    return false;
                }
                if (valueCheck[3] > 23)
                {
                    return false;
                }
                if (valueCheck[4] > 59)
                {
                    return false;
                }
                if (valueCheck[5] > 59)
                {
                    return false;
                }
                if (valueCheck[6] > 999)
                {
                    return false;
                }
                if (valueCheck[7] > 999)
                {
                    return false;
                }

                return true;
            }
            catch
            {
            }

            // Reached only when parsing threw.
            return false;
        }

        public string GetCustomSetting(string name)
        {
            return DiskStore.Instance.GetCustomSetting(name);
        }

        public void SetCustomSetting(string name, string value)
        {
            DiskStore.Instance.SetCustomSetting(name, value);
        }

        /// <summary>
        /// Performs the detailed analysis of the speed results.
        /// </summary>
        /// <param name="downloadResults">The download results - see LSM 2 server specification for details.</param>
        /// <param name="uploadResults">The upload results - see LSM 2 server specification for details.</param>
        /// <returns>True of false depending on whether the results were accepted or not.</returns>
        public bool PerformDetailedAnalysis(SyroDor.LineSpeedMeter.LsmServer.SpeedResult[][] downloadResults, SyroDor.LineSpeedMeter.LsmServer.SpeedResult[][] uploadResults)
        {
            try
            {
                // Runs on the caller's thread and blocks until the connection gate is free. The
                // gate is always released in finally.
                WaitForConnection();
                SoapInterfacing si = new SoapInterfacing();
                // Host information is gathered on every call, including DNS lookups of the proxy.
                si.DetailedAnalysis(DiskStore.Instance.LineSpeedMeterUserId, Version.GetCurrentVersionForLsmServer(), downloadResults, uploadResults, GetHostInfo(), true);
                return true;
            }
            catch (System.Reflection.TargetInvocationException)
            {
                // Returns false for any failure. Only errors other than TargetInvocationException
                // are logged.
                return false;
            }
            catch (Exception exp)
            {
                ExceptionLogging.Instance.Log(exp);
                return false;
            }
            finally
            {
                FinishedWithConnection();
            }
        }

        public void GoToDetailedAnalysisPage()
        {
            string url = string.Format(System.Globalization.CultureInfo.InvariantCulture, "http://www.linetest.example/portal/LineSpeed/Results/?Id={0}&Reason=DetailedAnalysis", DiskStore.Instance.LineSpeedMeterUserId);
            if (System.Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                BrowserIF.LaunchBrowser(new Uri(url));
            }
        }
    }
}
