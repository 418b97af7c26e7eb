/*
 * Runs a line-speed measurement cycle through a single shared instance. RunTest first calls the
 * server via GetSpeedStatusSoapCall to load test parameters, then runs single-stream download and
 * upload tests, optional parallel download and upload tests, and ping latency tests. It finishes
 * with a second server call that reports the collected results. Each transfer phase runs on a
 * worker thread that signals downloadThreadFinished or uploadThreadFinished, and the calling
 * thread waits on those events. HttpComms instances record transfer events, which are converted
 * into SpeedResult timings. Progress, results, failures and server-driven UI settings go out as
 * TestingEngine events.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Net.NetworkInformation;
using System.Net;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using System.Threading;
using System.Collections.Generic;
using System.Globalization;

using SyroDor.LineSpeedMeter.LsmServer;
using SyroDor.LineSpeedMeter.Comms;
using SyroDor.LineSpeedMeter.Store;
using SyroDor.LineSpeedMeter.Tests.Speed;

namespace SyroDor.LineSpeedMeter
{
	/// <summary>
	/// Holds both the server-supplied test settings and the per-run result arrays, so the settings
	/// call must run before any test reads the URI lists, timeouts or enable flags.
	/// </summary>
	internal class SpeedTest
	{
		/// <summary>
		/// Guard against overlapping runs; set under lock(this) in RunTest and cleared when the
		/// cycle ends.
		/// </summary>
		private bool							testRunning;

		// Default download speed test parameters that will be overwritten with values 
		// from the server on startup
		private bool							downloadSpeedTestEnabled = true;

		/// <summary>
		/// Download test URIs; any "{R}" in an entry is replaced by a fresh 10-character random
		/// string on each attempt.
		/// </summary>
		private string[]						downloadSpeedTestUri;
		/// <summary>
		/// URIs listed here are left out of the parallel download even when their single-stream
		/// test succeeded; null excludes none.
		/// </summary>
		private string[]						excludeDownloadSpeedTestUriFromParallelTest;

		/// <summary>
		/// Hosts pinged by the latency test; when null the latency phase is skipped even if
		/// enabled.
		/// </summary>
		private string[]						latencyTestHost;
		/// <summary>
		/// Number of pings sent to each latency host; also sets the granularity of latency progress
		/// reports.
		/// </summary>
		private int								latencyLookupCount = 3;
		private int								latencyTimeoutMSecs = 5000;
		private bool							latencyTestEnabled = true;
		
		private int[]							mSecsOfTestTimeDuringDay;

		// Default upload speed test parameters that will be overwritten with values 
		// from the server on startup
		private long			 				uploadSize = 80000;
		private bool							uploadSpeedTestEnabled = true;
		/// <summary>
		/// Window sizes passed to every HttpComms constructor; upload tests also apply them as send
		/// and receive buffer sizes.
		/// </summary>
		private int								receiveWindowSize;
		private int								sendWindowSize;

		private string[]						uploadSpeedTestHost;
		/// <summary>
		/// Hosts listed here are left out of the parallel upload; null excludes none.
		/// </summary>
		private string[]						excludeUploadSpeedTestHostFromParallelTest;

		/// <summary>
		/// All timeouts are in milliseconds and are cast to int when turned into TimeSpan values.
		/// </summary>
		private long							connectionTimeoutMSecs = 10000;
		private long							uploadUploadTimeoutMSecs = 45000;
		/// <summary>
		/// Send timeout applied to download connections, where only the GET request is sent.
		/// </summary>
		private long							downloadUploadTimeoutMSecs = 3000;
		private long							downloadDownloadTimeoutMSecs = 45000;
		
		/// <summary>
		/// Set from the server; when true RunTest ends right after the settings call without
		/// running any test.
		/// </summary>
		private bool							testAreDisabledForThisProfile;
		
		/// <summary>
		/// Header templates from the server, passed to Support when building the GET and POST
		/// requests.
		/// </summary>
		private string							httpGetHeader;
		private string							httpPostHeader;
		
		private bool							parallelDownloadTestEnabled = true;
		private bool							parallelUploadTestEnabled = true;
		
		/// <summary>
		/// When true the single-stream download and upload threads run at the same time at Normal
		/// priority, and the parallel phases are not started.
		/// </summary>
		private bool							runUploadAndDownloadSimultaneously;
		/// <summary>
		/// Pause after all parallel streams are created and before they are released to start
		/// traffic together.
		/// </summary>
		private int								periodMSecsForThreadsToSettle = 500;
		/// <summary>
		/// Length of each parallel phase in milliseconds; it is consumed in whole seconds, so 6000
		/// gives six one-second steps and anything under 1000 gives none.
		/// </summary>
		private int								durationOfParallelDownload = 6000;
		private int								durationOfParallelUpload = 6000;
		
		/// <summary>
		/// Process names from the server; passed to InterferingProcesses when building the report
		/// sent to the server.
		/// </summary>
		private string[]						interferingProcesses;
		private bool							uploadResultAffectedByInterferingProcesses;

		/// <summary>
		/// Last results as reported by the server; a server value of -1 is stored as null.
		/// </summary>
		private double?							lastDownloadSpeedResultKBitsPerSec;
		private double?							lastUploadSpeedResultKBitsPerSec;
		private double?							lastLatencySpeedResultMSecs;
		
		/// <summary>
		/// Results of the current run; they are sent on the next settings call and cleared after a
		/// successful cycle, so the opening call of the next run does not send them again.
		/// </summary>
		private SpeedResult[]					downloadResults;
		private SpeedResult[]					uploadResults;
		private SpeedResult[]					parallelDownloadResults;
		private SpeedResult[]					parallelUploadResults;
		private LatencyResult[]					latencyResults;
		
		private bool							testCancelled;
		
		/// <summary>
		/// Comms objects of the single-stream transfer in progress, kept so CancelSpeedTest can
		/// stop it.
		/// </summary>
		private HttpComms						uploadComms;
		private HttpComms						downloadComms;
		
		/// <summary>
		/// currentTest is the 1-based phase number and totalTests the phase count; RaiseProgress
		/// derives overall progress from both.
		/// </summary>
		private int								currentTest = 0;
		private int								totalTests = 0;

		/// <summary>
		/// Created lazily by Instance; the constructor is private so this is the only instance.
		/// </summary>
		private static						SpeedTest instance;
		private bool						manualSpeedTest;

		/// <summary>
		/// Released by the TransmissionComplete handlers; the single-stream test methods block on
		/// them until the transfer ends.
		/// </summary>
		private AutoResetEvent				downloadCompleteEvent = new AutoResetEvent(false);
		private AutoResetEvent				uploadCompleteEvent = new AutoResetEvent(false);

		/// <summary>
		/// Recreated on every run; each manager thread sets one when it ends so RunTest can wait
		/// for that phase.
		/// </summary>
		private AutoResetEvent				downloadThreadFinished;
		private AutoResetEvent				uploadThreadFinished;

		private SpeedTest() {}

		public static	SpeedTest Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new SpeedTest();
				}
				return instance;
			}
		}

		/// <summary>
		/// Runs one full cycle on the calling thread and calls uploadDownloadLatencyCompleted when
		/// it ends normally, whether tests ran or were skipped. Throws InvalidOperationException if
		/// a cycle is already running, and rethrows any failure after raising finished and failed
		/// events.
		/// </summary>
		internal void RunTest(UploadDownloadLatencyCompleted uploadDownloadLatencyCompleted, bool manualSpeedTest)
		{
			// if the very first test has ever been requested
			if (!DiskStore.Instance.HasVeryFirstTestBeenRun)
			{
				// This happens before the running check, so the first-test event fires even for a
				// call that is then rejected.
				TestingEngine.Instance.OnFirstTestEverAboutToRun(EventArgs.Empty);
				DiskStore.Instance.HasVeryFirstTestBeenRun = true;
			}

			// The flags are set after the running check, so a rejected second call leaves those of
			// the test in progress alone.
			lock(this)
			{
				if (this.testRunning)
				{
					throw new InvalidOperationException("The speed test is currently running. You cannot run the test again.");
				}
				this.testRunning = true;
				this.testCancelled = false;
				this.manualSpeedTest = manualSpeedTest;
			}
			
			// Past this point every exit raises OnTestFinished.
			TestingEngine.Instance.OnTestStarted(EventArgs.Empty);
			
			// Records whether the test phase will follow; the finally below uses it to decide who
			// clears testRunning.
			bool testsGoOn = false;
			try
			{
				// Get the test settings from the server and record them
				bool success = GetSpeedStatusSoapCall();
				
				// If the server call failed or tests are disabled ...
				if (!success || testAreDisabledForThisProfile)
				{
					// ... and finish up
					TestingEngine.Instance.OnTestFinished(new TestFinishedEventArgs(this.manualSpeedTest));
					// Tests are skipped, so OnTestSucceeded and OnTestFailed are not raised.
					uploadDownloadLatencyCompleted();
					return;
				}
				testsGoOn = true;
			}
			catch(Exception)
			{
				TestingEngine.Instance.OnTestFinished(new TestFinishedEventArgs(this.manualSpeedTest));
				TestingEngine.Instance.OnTestFailed(new TestFailedEventArgs(this.manualSpeedTest));
				throw;
			}
			finally
			{
				// The guard is cleared here only when the cycle ends here; otherwise the rest of the
				// cycle keeps it until its own end.
				if (!testsGoOn)
				{
					this.testRunning = false;
				}
			}

			// The tests below run only after a successful settings call that did not disable them.
			try
			{
				// otherwise, start the tests
				currentTest = 0;
				// Counts one phase per download URI and upload host, plus one each for the
				// parallel download, parallel upload and latency phases. Example: 3 URIs, 2 hosts
				// and all options on give 3 + 2 + 1 + 1 + 1 = 8 phases.
				totalTests = 0;
				if (downloadSpeedTestEnabled) totalTests += downloadSpeedTestUri.Length;
				if (uploadSpeedTestEnabled) totalTests += uploadSpeedTestHost.Length;
				if (parallelDownloadTestEnabled) totalTests ++;
				if (parallelUploadTestEnabled) totalTests ++;
				if (latencyTestEnabled) totalTests ++;
				
				// Fresh events per run, so a Set left over from an earlier run cannot release a
				// wait here.
				downloadThreadFinished = new AutoResetEvent(false);
				uploadThreadFinished = new AutoResetEvent(false);

				// In simultaneous mode both single-stream threads are started before either wait,
				// so their transfers overlap.
				if (this.runUploadAndDownloadSimultaneously)
				{
					if (downloadSpeedTestEnabled)
					{
						new Thread(new ThreadStart(ManageDownloadTest)).Start();
					}

					if (uploadSpeedTestEnabled)
					{
						new Thread(new ThreadStart(ManageUploadTest)).Start();
					}
					
					if (uploadSpeedTestEnabled)
					{
						uploadThreadFinished.WaitOne();
					}

					if (downloadSpeedTestEnabled)
					{
						downloadThreadFinished.WaitOne();
					}
				}
				else
				{
					// In sequential mode each phase gets its own thread but the caller waits for
					// it before starting the next. The parallel phases reuse the same finished
					// events and read the single-stream results, so they must follow them.
					if (downloadSpeedTestEnabled)
					{
						new Thread(new ThreadStart(ManageDownloadTest)).Start();
						downloadThreadFinished.WaitOne();
					}
					
					if (parallelDownloadTestEnabled)
					{
						new Thread(new ThreadStart(ManageDownloadParallelTest)).Start();
						downloadThreadFinished.WaitOne();
					}
					
					if (uploadSpeedTestEnabled)
					{
						new Thread(new ThreadStart(ManageUploadTest)).Start();
						uploadThreadFinished.WaitOne();
					}

					if (parallelUploadTestEnabled)
					{
						new Thread(new ThreadStart(ManageUploadParallelTest)).Start();
						uploadThreadFinished.WaitOne();
					}
				}

				// Latency test
				if (latencyTestEnabled && latencyTestHost != null)
				{
					// All latency hosts share one phase number.
					System.Threading.Interlocked.Increment(ref currentTest);
					RaiseProgress(0);
					// Each slot gets an empty LatencyResult first, so a cancelled run still holds
					// placeholders; a failed ping run stores null.
					latencyResults = new LatencyResult[latencyTestHost.Length];
					for (int i = 0; i < latencyTestHost.Length; i++)
					{
						latencyResults[i] = new LatencyResult();
						if (!testCancelled)
						{
							// Progress within the phase is split evenly across hosts, using
							// hostNumber (1-based) and hostCount.
							latencyResults[i] = this.PerformLatencyTest(latencyTestHost[i], i + 1, latencyTestHost.Length);
						}
					}
				}
			
				// The second settings call reports this run's results and refreshes settings and
				// last results; it is skipped after cancellation.
				if (downloadSpeedTestEnabled || uploadSpeedTestEnabled || latencyTestEnabled)
				{
					if (!testCancelled)
					{
						GetSpeedStatusSoapCall();
					}
				}

				lock(this)
				{
					// Cleared before the events below, so a handler may start a new cycle.
					testRunning = false;
				}
				TestingEngine.Instance.OnTestFinished(new TestFinishedEventArgs(this.manualSpeedTest));
				if (!testCancelled)
				{
					// The last results passed on are those returned by the reporting call above.
					TestingEngine.Instance.OnTestSucceeded(
						new TestSucceededEventArgs(
						this.manualSpeedTest,
						this.lastDownloadSpeedResultKBitsPerSec,
						this.lastUploadSpeedResultKBitsPerSec,
						this.lastLatencySpeedResultMSecs,
						uploadResultAffectedByInterferingProcesses,
						this.downloadResults,
						this.uploadResults,
						this.parallelDownloadResults,
						this.parallelUploadResults));
				}
				uploadDownloadLatencyCompleted();
				// Cleared after the callback so the next run's opening settings call sends no old
				// results.
				downloadResults = null;
				uploadResults = null;
				parallelDownloadResults = null;
				parallelUploadResults = null;
				latencyResults = null;
			}
			catch(Exception)
			{
				TestingEngine.Instance.OnTestFinished(new TestFinishedEventArgs(this.manualSpeedTest));
				TestingEngine.Instance.OnTestFailed(new TestFailedEventArgs(this.manualSpeedTest));
				throw;
			}
			finally
			{
				// Also runs after the clear above and after a rethrow, so the guard is always
				// released once the test phase has started.
				this.testRunning = false;
			}
		}

		/// <summary>
		/// Stops the single-stream transfers in progress and sets testCancelled. The loops in the
		/// manager, parallel and latency code check this flag between steps, so a cancel takes
		/// effect at the next check rather than at once.
		/// </summary>
		internal void CancelSpeedTest()
		{
			if (uploadComms != null)
			{
				uploadComms.CancelTest();
			}
			if (downloadComms != null)
			{
				downloadComms.CancelTest();
			}
			testCancelled = true;
		}

		/// <summary>
		/// Runs on a worker thread: tests each download URI in turn and stores one SpeedResult per
		/// URI. On cancel the loop breaks and leaves the remaining slots null.
		/// </summary>
		private void ManageDownloadTest()
		{
			try
			{
				if (downloadSpeedTestEnabled)
				{
					downloadResults = new SpeedResult[downloadSpeedTestUri.Length];
					for (int i = 0; i < downloadSpeedTestUri.Length; i++)
					{
						// Interlocked because in simultaneous mode the upload thread increments
						// the same counter.
						System.Threading.Interlocked.Increment(ref currentTest);
						RaiseProgress(0);
						if (testCancelled)
						{
							break;
						}
						downloadResults[i] = new SpeedResult();
						downloadResults[i].resource = downloadSpeedTestUri[i];
						downloadResults[i].timeLocal = DateTime.Now;
						downloadResults[i].testGuid = Guid.NewGuid();
						// A failed transfer returns null, which leaves resultTimings null for this
						// entry.
						CommsEventCollection cec = PerformDownloadSpeedTest(downloadSpeedTestUri[i]);
						AddCommsEventsToResults(cec, downloadResults[i]);
					}
				}
				else
				{
					downloadResults = null;
				}
			}
			finally
			{
				// Set in finally so the waiting RunTest resumes even when the loop breaks early or
				// throws.
				downloadThreadFinished.Set();
			}
		}

		/// <summary>
		/// Upload counterpart of ManageDownloadTest; runs on a worker thread and signals
		/// uploadThreadFinished when done.
		/// </summary>
		private void ManageUploadTest()
		{
			try
			{
				this.uploadResults = new SpeedResult[uploadSpeedTestHost.Length];

				if (uploadSpeedTestEnabled)
				{
					for (int i = 0; i < uploadSpeedTestHost.Length; i++)
					{
						System.Threading.Interlocked.Increment(ref currentTest);
						RaiseProgress(0);
						if (testCancelled)
						{
							break;
						}
						this.uploadResults[i] = new SpeedResult();
						this.uploadResults[i].resource = uploadSpeedTestHost[i];
						this.uploadResults[i].timeLocal = DateTime.Now;
						this.uploadResults[i].testGuid = Guid.NewGuid();
						CommsEventCollection cec = PerformUploadSpeedTest(uploadSpeedTestHost[i]);
						AddCommsEventsToResults(cec, this.uploadResults[i]);
					}
				}
				else
				{
					this.uploadResults = null;
				}
			}
			finally
			{
				uploadThreadFinished.Set();
			}
		}

		/// <summary>
		/// Runs the parallel download over the URIs whose single-stream download succeeded.
		/// parallelDownloadResults stays null when downloads are disabled, the run was cancelled,
		/// or no URI qualifies.
		/// </summary>
		private void ManageDownloadParallelTest()
		{
			try
			{
				System.Threading.Interlocked.Increment(ref currentTest);
				this.parallelDownloadResults = null;
				if (downloadSpeedTestEnabled && !testCancelled)
				{
					// Relies on downloadResults from the single-stream phase that ran just before.
					string[] downloadUris = this.GetSuccessfulDownloadUris(this.downloadResults);
					Trace.WriteLine("Test #" + currentTest + ") Parallel download test against " + downloadUris.Length + " urls");
					
					// Only if we had some successful downloads
					if (downloadUris.Length > 0)
					{
						this.parallelDownloadResults = new SpeedResult[downloadUris.Length];
						for (int i = 0; i < downloadUris.Length; i++)
						{
							this.parallelDownloadResults[i] = new SpeedResult();
							this.parallelDownloadResults[i].resource = downloadUris[i];
							this.parallelDownloadResults[i].timeLocal = DateTime.Now;
							this.parallelDownloadResults[i].testGuid = Guid.NewGuid();
						}
						// The returned array is index-aligned with downloadUris, so cec[i] belongs
						// to parallelDownloadResults[i]; null means the parallel run threw.
						CommsEventCollection[] cec = this.PerformDownloadSpeedTestParallel(downloadUris);
						if (!testCancelled && cec != null)
						{
							for (int i = 0; i < cec.Length; i++)
							{
								AddCommsEventsToResults(cec[i], parallelDownloadResults[i]);
							}
						}
					}
				}
			}
			finally
			{
				downloadThreadFinished.Set();
			}
		}
		
		/// <summary>
		/// Picks the resources whose single-stream download counts as successful: resultTimings
		/// present, resource not excluded, a ReceiveProgress event at an index above 0, and a
		/// ReceiveCompleted event somewhere. Example: timings [other, ReceiveProgress,
		/// ReceiveCompleted] give firstIndex 1 and finishIndex 2, so the URI is kept; a list
		/// starting with ReceiveProgress at index 0 is not.
		/// </summary>
		private string[] GetSuccessfulDownloadUris(SpeedResult[] downloadResults)
		{
			List<string> successfulUris = new List<string>();
		
			foreach (SpeedResult sr in downloadResults)
			{
				long firstIndex = -1;
				long finishIndex = -1;

				if (sr.resultTimings != null &&
					(this.excludeDownloadSpeedTestUriFromParallelTest == null || Array.IndexOf(this.excludeDownloadSpeedTestUriFromParallelTest, sr.resource) < 0)
				   )
				{
					for (int i = 0; i < sr.resultTimings.Length; i++)
					{
						// Keeps only the first ReceiveProgress position, while finishIndex ends as
						// the last ReceiveCompleted position.
						if (firstIndex == -1 && sr.resultTimings[i].eventId == (int) CommsEventType.ReceiveProgress)
						{
							firstIndex = i;
						}

						if (sr.resultTimings[i].eventId == (int) CommsEventType.ReceiveCompleted)
						{
							finishIndex = i;
						}
					}

					// Only if first and finish were found
					if (firstIndex > 0 && finishIndex > 0)
					{
						successfulUris.Add(sr.resource);
					}
				}
			}
			return successfulUris.ToArray();
		}


		/// <summary>
		/// Upload counterpart of ManageDownloadParallelTest; it reads uploadResults, so it must run
		/// after the single-stream upload phase.
		/// </summary>
		private void ManageUploadParallelTest()
		{
			try
			{
				System.Threading.Interlocked.Increment(ref currentTest);
				this.parallelUploadResults = null;
				if (this.uploadSpeedTestEnabled && !testCancelled)
				{
					string[] uploadUris = this.GetSuccessfulUploadUris(this.uploadResults);
					Trace.WriteLine("Test #" + currentTest + ") Parallel upload test against " + uploadUris.Length + " urls");
					
					// Only if we had some successful uploads
					if (uploadUris.Length > 0)
					{
						this.parallelUploadResults = new SpeedResult[uploadUris.Length];
						for (int i = 0; i < uploadUris.Length; i++)
						{
							this.parallelUploadResults[i] = new SpeedResult();
							this.parallelUploadResults[i].resource = uploadUris[i];
							this.parallelUploadResults[i].timeLocal = DateTime.Now;
							this.parallelUploadResults[i].testGuid = Guid.NewGuid();
						}

						CommsEventCollection[] cec = this.PerformUploadSpeedTestParallel(uploadUris);

						if (!testCancelled && cec != null)
						{
							for (int i = 0; i < cec.Length; i++)
							{
								AddCommsEventsToResults(cec[i], parallelUploadResults[i]);
							}
						}
					}
				}
			}
			finally
			{
				uploadThreadFinished.Set();
			}
		}

		/// <summary>
		/// Same rule as GetSuccessfulDownloadUris, but with SendProgress and SendCompleted events
		/// and the upload exclusion list.
		/// </summary>
		private string[] GetSuccessfulUploadUris(SpeedResult[] uploadResults)
		{
			List<string> successfulUris = new List<string>();
		
			foreach (SpeedResult sr in uploadResults)
			{
				long firstIndex = -1;
				long finishIndex = -1;

				if (sr.resultTimings != null &&
					(this.excludeUploadSpeedTestHostFromParallelTest == null || Array.IndexOf(this.excludeUploadSpeedTestHostFromParallelTest, sr.resource) < 0)
					)
				{
					for (int i = 0; i < sr.resultTimings.Length; i++)
					{
						if (firstIndex == -1 && sr.resultTimings[i].eventId == (int) CommsEventType.SendProgress)
						{
							firstIndex = i;
						}
						
						if (sr.resultTimings[i].eventId == (int) CommsEventType.SendCompleted)
						{
							finishIndex = i;
						}
					}

					// Only if first and finish were found
					if (firstIndex > 0 && finishIndex > 0)
					{
						successfulUris.Add(sr.resource);
					}
				}
			}
			return successfulUris.ToArray();
		}

		/// <summary>
		/// Runs one blocking download and returns the events HttpComms recorded, or null after
		/// logging any exception. It blocks until TransmissionComplete fires, so a transfer that
		/// never completes keeps the worker thread waiting.
		/// </summary>
		private CommsEventCollection PerformDownloadSpeedTest(string downloadUri)
		{
			try
			{
				string uriString = downloadUri;
				uriString = uriString.Replace("{R}", Support.GetRandomString(10));
				Trace.WriteLine("Test #" + currentTest + ") Download test. " + uriString);
				// A non-empty ProxyServer routes the request through the proxy; ProxyPort must
				// then have a value, since .Value throws on an empty nullable.
				if (!string.IsNullOrEmpty(DiskStore.Instance.ProxyServer))
				{
					downloadComms = new HttpComms(DiskStore.Instance.ProxyServer, DiskStore.Instance.ProxyPort.Value, new Uri(uriString), this.sendWindowSize, this.receiveWindowSize);
				}
				else
				{
					downloadComms = new HttpComms(new Uri(uriString), this.sendWindowSize, this.receiveWindowSize);
				}
				downloadComms.StoreRawData = false;
				downloadComms.SendTimeout = new TimeSpan(0, 0, 0, 0, (int) this.downloadUploadTimeoutMSecs);
				downloadComms.ReceiveTimeout = new TimeSpan(0, 0, 0, 0, (int) this.downloadDownloadTimeoutMSecs);
				downloadComms.ConnectionTimeout = new TimeSpan(0, 0, 0, 0, (int) this.connectionTimeoutMSecs);

				// Reset before the transfer starts, so a signal from an earlier transfer cannot
				// end this wait early.
				this.downloadCompleteEvent.Reset();

				downloadComms.TransmissionComplete += new HttpComms.TransmissionCompleteEventHandler(httpComms_DownloadTransmissionComplete);
				downloadComms.ReceiveProgress += new HttpComms.PercentageCompleteEventHandler(ReceiveProgress);
				
				// Highest priority when the transfer runs alone; Normal in simultaneous mode so
				// the upload and download threads get equal scheduling.
				ThreadPriority threadPriority = ThreadPriority.Highest;
				if (runUploadAndDownloadSimultaneously)
				{
					threadPriority = ThreadPriority.Normal;
				}
				
				downloadComms.StartHttpComms(
					Support.GetHttpGetRequest(
						httpGetHeader, 
						new Uri(uriString),
						!string.IsNullOrEmpty(DiskStore.Instance.ProxyServer)
					), 
					threadPriority,
					false);

				this.downloadCompleteEvent.WaitOne();

				// Read after completion, so the collection holds the whole transfer history.
				return downloadComms.Events;
			}
			catch(Exception e)
			{
				TestingEngine.Instance.LogException(e);
				return null;
			}
			
		}
		
		/// <summary>
		/// Forwards per-transfer percentage to RaiseProgress, which scales it into overall
		/// progress.
		/// </summary>
		private void ReceiveProgress(object sender, int percentageComplete)
		{
			RaiseProgress(percentageComplete);
		}

		/// <summary>
		/// Upload counterpart of PerformDownloadSpeedTest: posts uploadSize bytes to the host,
		/// blocks until uploadCompleteEvent is set, and returns the recorded events or null after
		/// logging any exception.
		/// </summary>
		private CommsEventCollection PerformUploadSpeedTest(string uploadHost)
		{
			try
			{
				Trace.WriteLine("Test #" + currentTest + ") Upload test. " + uploadHost);
				uploadHost = "http://" + uploadHost;
				if (!string.IsNullOrEmpty(DiskStore.Instance.ProxyServer))
				{
					uploadComms = new HttpComms(DiskStore.Instance.ProxyServer, DiskStore.Instance.ProxyPort.Value, new Uri(uploadHost), this.sendWindowSize, this.receiveWindowSize);
				}
				else
				{
					uploadComms = new HttpComms(new Uri(uploadHost), this.sendWindowSize, this.receiveWindowSize);
				}
				uploadComms.StoreRawData = false;
				// Upload connections also get the window sizes as buffer sizes; only the send
				// timeout is set here.
				uploadComms.SendBufferSize = this.sendWindowSize;
				uploadComms.ReceiveBufferSize = this.receiveWindowSize;
				uploadComms.SendTimeout = new TimeSpan(0, 0, 0, 0, (int) this.uploadUploadTimeoutMSecs);
				uploadComms.ConnectionTimeout = new TimeSpan(0, 0, 0, 0, (int) this.connectionTimeoutMSecs);

				this.uploadCompleteEvent.Reset();

				uploadComms.TransmissionComplete += new HttpComms.TransmissionCompleteEventHandler(httpComms_UploadTransmissionComplete);
				uploadComms.SendProgress += new HttpComms.PercentageCompleteEventHandler(SendProgress);
				// SendEvent is consulted on each send event.
				uploadComms.Send += new HttpComms.SendEventHandler(SendEvent);

				ThreadPriority threadPriority = ThreadPriority.Highest;
				if (runUploadAndDownloadSimultaneously)
				{
					threadPriority = ThreadPriority.Normal;
				}
				
				uploadComms.StartHttpComms(
					Support.GetHttpPostRequest(
						httpPostHeader,
						new Uri(uploadHost),
						(int) this.uploadSize,
						!string.IsNullOrEmpty(DiskStore.Instance.ProxyServer)
						),
					threadPriority,
					false);

				this.uploadCompleteEvent.WaitOne();

				return uploadComms.Events;
			}
			catch(Exception e)
			{
				TestingEngine.Instance.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// Returns false only for a SendCompleted event and true for every other send event; the
		/// meaning of the result is defined by HttpComms.
		/// </summary>
		private bool SendEvent(object sender, Comms.SendEventArgs sendEvent)
		{
			if (sendEvent.Type == CommsEventType.SendCompleted)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		
		private void SendProgress(object comms, int percentageComplete)
		{
			RaiseProgress(percentageComplete);
		}

		
		/// <summary>
		/// Starts one HttpComms per URI, releases them together, lets them run for
		/// durationOfParallelDownload, then cancels them all and collects their events. The streams
		/// are never awaited to completion; the fixed duration bounds the phase. Returns null after
		/// logging if anything throws.
		/// </summary>
		private CommsEventCollection[] PerformDownloadSpeedTestParallel(string[] downloadUris)
		{
			try
			{
				HttpComms[] downloadHttpComms = new HttpComms[downloadUris.Length];
				CommsEventCollection[] commsEventsArray = new CommsEventCollection[downloadUris.Length];
				// Cleared first so that streams started below hold off their traffic until
				// SetSignalToStart.
				HttpComms.ClearSignalToStart();

				// Start multiple downloads
				for (int i = 0; i < downloadUris.Length; i++)
				{
					string uriString = downloadUris[i];
					uriString = uriString.Replace("{R}", Support.GetRandomString(10));

					if (!string.IsNullOrEmpty(DiskStore.Instance.ProxyServer))
					{
						downloadHttpComms[i] = new HttpComms(DiskStore.Instance.ProxyServer, DiskStore.Instance.ProxyPort.Value, new Uri(uriString), this.sendWindowSize, this.receiveWindowSize);
					}
					else
					{
						downloadHttpComms[i] = new HttpComms(new Uri(uriString), this.sendWindowSize, this.receiveWindowSize);
					}
					downloadHttpComms[i].StoreRawData = false;
					downloadHttpComms[i].SendTimeout = new TimeSpan(0, 0, 0, 0, (int) this.downloadUploadTimeoutMSecs);
					downloadHttpComms[i].ReceiveTimeout = new TimeSpan(0, 0, 0, 0, (int) this.downloadDownloadTimeoutMSecs);
					downloadHttpComms[i].ConnectionTimeout = new TimeSpan(0, 0, 0, 0, (int) this.connectionTimeoutMSecs);

					ThreadPriority threadPriority = ThreadPriority.Normal;
					
					downloadHttpComms[i].StartHttpComms(
						Support.GetHttpGetRequest(
						httpGetHeader,
						new Uri(uriString),
						!string.IsNullOrEmpty(DiskStore.Instance.ProxyServer)
						), 
						threadPriority, true);
				}
			
				// Allow a period for threads to settle into their activities
				RaiseProgress(0);
				// Gives every stream time to connect and reach the start gate before traffic
				// begins.
				System.Threading.Thread.Sleep(this.periodMSecsForThreadsToSettle);

				// Synchronize the start of tcp traffic by allowing the threads to proceed
				HttpComms.SetSignalToStart();

				// Wait for the requisite period of time - up until the the progress of the test is reported as complete by the parallel comms
				for (int i = 0; i < this.durationOfParallelDownload / 1000; i++)
				{
					System.Threading.Thread.Sleep(1000);
					// Step i of n reports (i + 1) / n as a percentage. Example: 6000 ms gives n =
					// 6, and the third step (i = 2) reports 3 / 6 * 100 = 50.
					RaiseProgress((int) ((double) (i + 1) / (this.durationOfParallelDownload / 1000) * 100));
					if (testCancelled)
					{
						break;
					}
				}

				for (int i = 0; i < downloadUris.Length; i++)
				{
					// Every stream is stopped here whether the full duration ran or cancellation
					// broke the loop.
					downloadHttpComms[i].CancelTest();
				}

				// Collect the events from each of the http instances
				for (int i = 0; i < downloadUris.Length; i++)
				{
					// Collected after cancellation, so each collection covers that stream's whole
					// activity.
					commsEventsArray[i] = downloadHttpComms[i].Events;
				}

				return commsEventsArray;
			}
			catch(Exception e)
			{
				TestingEngine.Instance.LogException(e);
				return null;
			}
		}

		

		private CommsEventCollection[] PerformUploadSpeedTestParallel(string[] uploadUris)
		{
			try
			{
				HttpComms[] uploadHttpComms = new HttpComms[uploadUris.Length];
				CommsEventCollection[] commsEventsArray = new CommsEventCollection[uploadUris.Length];
				HttpComms.ClearSignalToStart();

				// Start multiple uploads
				for (int i = 0; i < uploadUris.Length; i++)
				{
					string uriString = "http://" + uploadUris[i];

					if (!string.IsNullOrEmpty(DiskStore.Instance.ProxyServer))
					{
						uploadHttpComms[i] = new HttpComms(DiskStore.Instance.ProxyServer, DiskStore.Instance.ProxyPort.Value, new Uri(uriString), this.sendWindowSize, this.receiveWindowSize);
					}
					else
					{
						uploadHttpComms[i] = new HttpComms(new Uri(uriString), this.sendWindowSize, this.receiveWindowSize);
					}
					uploadHttpComms[i].StoreRawData = false;
					uploadHttpComms[i].SendBufferSize = this.sendWindowSize;
					uploadHttpComms[i].ReceiveBufferSize = this.receiveWindowSize;
					uploadHttpComms[i].SendTimeout = new TimeSpan(0, 0, 0, 0, (int) this.uploadUploadTimeoutMSecs);
					uploadHttpComms[i].ConnectionTimeout = new TimeSpan(0, 0, 0, 0, (int) this.connectionTimeoutMSecs);
					
					ThreadPriority threadPriority = ThreadPriority.Normal;
					
					uploadHttpComms[i].StartHttpComms(
						Support.GetHttpPostRequest(
						httpPostHeader,
						new Uri(uriString),
						(int) this.uploadSize,
						!string.IsNullOrEmpty(DiskStore.Instance.ProxyServer)
						),
						threadPriority, 
						false);
				}

				// Allow a period for threads to settle into their activities
				RaiseProgress(0);
				System.Threading.Thread.Sleep(this.periodMSecsForThreadsToSettle);
			
				// Synchronize the start of tcp traffic by allowing the threads to proceed
				HttpComms.SetSignalToStart();

				// Wait for the requisite period of time - up until the the progress of the test is reported as complete by the parallel comms
				for (int i = 0; i < this.durationOfParallelUpload / 1000; i++)
				{
					System.Threading.Thread.Sleep(1000);
					RaiseProgress((int) ((double) (i + 1) / (this.durationOfParallelUpload / 1000) * 100));
					if (testCancelled)
					{
						break;
					}
				}

				for (int i = 0; i < uploadUris.Length; i++)
				{
					uploadHttpComms[i].CancelTest();
				}

				// Collect the events from each of the http instances
				for (int i = 0; i < uploadUris.Length; i++)
				{
					commsEventsArray[i] = uploadHttpComms[i].Events;
				}
				return commsEventsArray;
			}
			catch(Exception e)
			{
				TestingEngine.Instance.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// Pings one host latencyLookupCount times and records each reply's status and round-trip
		/// time. Returns null after logging if a ping throws.
		/// </summary>
		private LatencyResult PerformLatencyTest(string latencyHost, int hostNumber, int hostCount)
		{
			try
			{
				Trace.WriteLine("Test #" + currentTest + ") Latency test. " + latencyHost);

				LatencyResult latencyResult = new LatencyResult();
				latencyResult.latencyTestHost = latencyHost;
				
				List<LatencyTiming> latencyTiming = new List<LatencyTiming>();
				for (int i = 0; i < latencyLookupCount; i++)
				{
					// Progress covers the hosts already done plus this host's share. Example: host
					// 2 of 4, ping 1 of 3 gives 1/4 * 100 + 1/3 * 1/4 * 100, about 33.
					RaiseProgress((int) ((double) (hostNumber - 1) / hostCount * 100 + (double) i / latencyLookupCount * (1.0 / hostCount) * 100));
					Ping ping = new Ping();
					// When the host resolves to an address, the address is pinged; otherwise the
					// host string is passed to Ping as given.
					IPAddress ipAddress = TestingEngine.GetIPAddress(latencyHost);
					LatencyTiming pingTiming = new LatencyTiming();
					if (ipAddress == null)
					{
						PingReply pingReply = ping.Send(latencyHost, this.latencyTimeoutMSecs);
						pingTiming.status = (int) pingReply.Status;
						// Timeouts and other failures are stored as the reply status, not thrown,
						// so they appear in the timings.
						pingTiming.timeMSecs = pingReply.RoundtripTime;
					}
					else
					{
						PingReply pingReply = ping.Send(ipAddress, this.latencyTimeoutMSecs);
						
						pingTiming.status = (int) pingReply.Status;
						pingTiming.timeMSecs = pingReply.RoundtripTime;
					}
					ping.Dispose();

					latencyTiming.Add(pingTiming);
				}
				latencyResult.latencyTiming = latencyTiming.ToArray();

				return latencyResult;
			}
			catch(Exception e)
			{
				TestingEngine.Instance.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// Ends the wait in PerformDownloadSpeedTest whatever the outcome; the success flag is not
		/// used.
		/// </summary>
		private void httpComms_DownloadTransmissionComplete(object sender, bool successful)
		{
			this.downloadCompleteEvent.Set();
		}

		private void httpComms_UploadTransmissionComplete(object sender, bool successful)
		{
			this.uploadCompleteEvent.Set();
		}
		
		/// <summary>
		/// Reports progress within the current phase and overall. Overall = (currentTest - 1) /
		/// totalTests * 100 + percentage / totalTests. Example: phase 3 of 5 at 50% gives 40 + 10 =
		/// 50.
		/// </summary>
		private void RaiseProgress(int percentageCompleteOfTest)
		{
			TestProgressEventArgs tpe = new TestProgressEventArgs();
			tpe.TestProgress = percentageCompleteOfTest;
			tpe.OverallProgress = (int) ((double) (this.currentTest - 1) / this.totalTests * 100 + 1.0 / this.totalTests * percentageCompleteOfTest);
			tpe.Phase = this.currentTest;
			tpe.TotalPhases = this.totalTests;
			tpe.Message = string.Format(CultureInfo.CurrentCulture, SpeedTestRes.PhaseXofY, currentTest, totalTests);
			TestingEngine.Instance.OnTestProgress(tpe);
		}

		
		/// <summary>
		/// Converts recorded comms events into ResultTiming entries on speedResult: tick offset and
		/// event id for every event, cumulative byte counts for send and receive events, and the
		/// exception chain for error events. A null collection leaves resultTimings untouched. Runs
		/// under lock(this) because in simultaneous mode both test threads call it.
		/// </summary>
		private void AddCommsEventsToResults(CommsEventCollection commsEvents, SpeedResult speedResult)
		{
			lock(this)
			{
				if (commsEvents != null)
				{
					speedResult.resultTimings = new ResultTiming[commsEvents.Count];
					for (int j = 0; j < commsEvents.Count; j++)
					{
						speedResult.resultTimings[j] = new ResultTiming();
						speedResult.resultTimings[j].timeIndexTicks = commsEvents[j].TimeIndexTicks;
						speedResult.resultTimings[j].eventId = (int) commsEvents[j].Type;
						if (commsEvents[j] is SendEventArgs)
						{
							speedResult.resultTimings[j].bytes = ((SendEventArgs) commsEvents[j]).TotalBytesSent;
						}
						else if (commsEvents[j] is Comms.ReceiveEventArgs)
						{
							speedResult.resultTimings[j].bytes = ((ReceiveEventArgs) commsEvents[j]).TotalBytesReceived;
						}
						else if (commsEvents[j] is Comms.ErrorEventArgs)
						{
							// The chain is stored outermost first, with one ExceptionDescription
							// per nested InnerException.
							Exception e = ((Comms.ErrorEventArgs) commsEvents[j]).Exception;
							if (e != null)
							{
								List<ExceptionDescription> edList = new List<ExceptionDescription>();
								ExceptionDescription ed = new ExceptionDescription();
								ed.message = e.Message;
								ed.stackTrace = e.StackTrace;
								edList.Add(ed);
								while (e.InnerException != null)
								{
									ExceptionDescription ied = new ExceptionDescription();
									ied.message = e.InnerException.Message;
									ied.stackTrace = e.InnerException.StackTrace;
									edList.Add(ied);
									e = e.InnerException;
								}
								speedResult.resultTimings[j].exceptions = edList.ToArray();
							}
						}
					}
				}
			}
		}

		private double GetParallelDownloadResult(CommsEventCollection[] eventsArray)
		{
			// Measure end 3 times for each end start timing 3 times for each stream - put the beginning of the window as the point which is
			// is greater than 3 starts encountered and the end of the window such that there are less than 3 starts encountered.
			List<long> startTimes = new List<long>();
			List<long> endTimes = new List<long>();
			// Gather the start times and the end times for the transfer into lists
			foreach (CommsEventCollection events in eventsArray)
			{
				bool activeInDownload = false;
				bool inactiveAgain = false;
				int activeIndex = 0;
				int inactiveIndex = 0;
				for (int j = 0; j < events.Count; j++)
				{
					if (!activeInDownload)
					{
						if (events[j].Type == CommsEventType.ReceiveProgress)
						{
							activeIndex = j;
							activeInDownload = true;
						}
					}
					else
					{
						if (!inactiveAgain)
						{
							if (events[j].Type != CommsEventType.ReceiveProgress)
							{
								inactiveIndex = j - 1;
								inactiveAgain = true;
							}
						}
					}
				}
				if (activeInDownload)
				{
					if (inactiveAgain)
					{
						startTimes.Add(events[activeIndex].TimeIndexTicks);
						endTimes.Add(events[inactiveIndex].TimeIndexTicks);
					}
				}
			}
			
			startTimes.Sort();
			endTimes.Sort();
			
			int startTimesCount = 0;
			int endTimesCount = 0;
			int currentLevel = 0;
			long windowStart = 0;
			long windowEnd = 0;
			while (startTimesCount < startTimes.Count || endTimesCount < endTimes.Count)
			{
				if (startTimesCount < startTimes.Count && startTimes[startTimesCount] < endTimes[endTimesCount])
				{
					currentLevel ++;
					if (currentLevel >= 3 && windowStart == 0)
					{
						windowStart = startTimes[startTimesCount];
					}
					startTimesCount ++;
				}
				else
				{
					currentLevel --;
					if (currentLevel < 3 && windowStart != 0 && windowEnd == 0)
					{
						windowEnd = endTimes[endTimesCount];
					}
					endTimesCount ++;
				}
			}

			if (windowStart != 0 && windowEnd != 0)
			{
				// Get the amount of data transfered
				long totalData = 0;

				foreach (CommsEventCollection events in eventsArray)
				{
					long bytes = 0;
					if (GetDownloadSizeBetween(events, windowStart, windowEnd, ref bytes))
					{
						totalData = totalData + bytes;
					}
				}
							
				long timeMeasure = windowEnd - windowStart;

				double dTime = (double) timeMeasure / StopWatch.Frequency;
				double avrRate = (double) totalData / dTime;
				double avSpeed = avrRate * 8;

				return avSpeed / 1000;
			}
			return 0;
		}


		private bool GetDownloadSizeBetween(CommsEventCollection events, long windowStart, long windowEnd, ref long bytes)
		{
			for (int i = 0; i < events.Count; i++)
			{
				if (events[i].TimeIndexTicks >= windowStart && events[i].TimeIndexTicks <= windowEnd && events[i].Type == CommsEventType.ReceiveProgress)
				{
					bytes += ((ReceiveEventArgs) events[i]).BytesReceived;
				}
			}
			if (bytes > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Calls the server's GetSpeedStatus with the results collected so far and applies the
		/// returned parameters to the store, this object and the UI. Returns false only when the
		/// server returns nothing. RunTest calls it before the tests, with no results of this run,
		/// and again afterwards to report them.
		/// </summary>
		private bool GetSpeedStatusSoapCall()
		{
			SoapInterfacing si = new SoapInterfacing();
			TestingParameters tp = si.GetSpeedStatus(
				DiskStore.Instance.LineSpeedMeterUserId,
				Version.GetCurrentVersionForLsmServer(),
				downloadResults, 
				uploadResults, 
				parallelDownloadResults,
				parallelUploadResults, 
				latencyResults,
				ExceptionLogging.Instance.GetLastExceptions(Constants.ExceptionsCountToTransmit),
				InterferingProcesses.GetInterferingProcesses(interferingProcesses),
				TestingEngine.GetHostInfo(),
				!manualSpeedTest, true
				);
			// A null response changes no settings, so the previous values stay in effect.
			if (tp != null)
			{
				DiskStore.Instance.DisableManualTestButton = tp.generalParameters.disableManualTestButton;
				DiskStore.Instance.DisableProfilePageButton = tp.generalParameters.disableProfilePageButton;
				DiskStore.Instance.DisableResultsPageButton = tp.generalParameters.disableResultsPageButton;
				DiskStore.Instance.HideLogWindow = tp.generalParameters.hideLogWindow;
				DiskStore.Instance.HideDetailedAnalysisWindow = tp.generalParameters.hideDetailedAnalysisWindow;
				interferingProcesses = tp.generalParameters.interferingProcesses;
				uploadResultAffectedByInterferingProcesses = tp.generalParameters.uploadResultAffectedByInterferingProcesses;

				// The UI status is taken from the store just updated, so UI and store match.
				UserInterfaceControlStatusEventArgs uicc = new UserInterfaceControlStatusEventArgs();
				uicc.DisableManualTestButton = DiskStore.Instance.DisableManualTestButton;
				uicc.DisableProfilePageButton = DiskStore.Instance.DisableProfilePageButton;
				uicc.DisableResultsPageButton = DiskStore.Instance.DisableResultsPageButton;
				uicc.HideLogWindow = DiskStore.Instance.HideLogWindow;
				uicc.HideDetailedAnalysisWindow = DiskStore.Instance.HideDetailedAnalysisWindow;
				TestingEngine.Instance.OnUserInterfaceControlStatus(uicc);
				
				// Server messages are handled only while download results are held, which in
				// practice is the reporting call after a run.
				if (downloadResults != null)
				{
					ProcessMessages(tp.messageInfo);
				}

				DiskStore.Instance.PeriodAfterStartupFirstDnsTestMSecs = tp.generalParameters.periodAfterStartupDNSTestMSecs;
				DiskStore.Instance.PeriodAfterStartupFirstSpeedTestMSecs = tp.generalParameters.periodAfterStartupFirstSpeedTestMSecs;
				DiskStore.Instance.PeriodAfterStartupFirstPerceptionCheckMSecs = tp.generalParameters.periodAfterStartupPerceptionCallMSecs;
				DiskStore.Instance.PeriodOfSubsequentDnsTestMSecs = tp.generalParameters.periodOfSubsequentDnsTestMSecs;
				DiskStore.Instance.PeriodOfSubsequentPerceptionCheckMSecs = tp.generalParameters.periodOfSubsequentPerceptionCheckMSecs;
				int[] previousTestTimeOfDayMSecs = DiskStore.Instance.ServerScheduledTestTimeOfDayMSecs;
				DiskStore.Instance.ServerScheduledTestTimeOfDayMSecs = tp.speedStatus.mSecsOfTestTimeDuringDay;
				// SequenceEqual throws when either array is null; an equal schedule raises no
				// change event.
				if (!System.Linq.Enumerable.SequenceEqual(previousTestTimeOfDayMSecs, DiskStore.Instance.ServerScheduledTestTimeOfDayMSecs))
				{
					TestingEngine.Instance.OnTestingScheduleChanged(EventArgs.Empty);
				}
				DiskStore.Instance.SoapRetryCount = tp.generalParameters.soapRetryCount;
				DiskStore.Instance.SoapRetryWaitPeriodMSecs = tp.generalParameters.soapRetryWaitPeriodMSec;
				DiskStore.Instance.SoapTimeoutPeriodMSecs = tp.generalParameters.soapTimeoutMSecs;

				WindowTitle.Instance.WindowTitleAvailable(tp.generalParameters.windowTitle);
				BackgroundImage.Instance.ServerMD5HashAvailable(tp.generalParameters.backgroundImageMd5, tp.generalParameters.backgroundImageUrl);

				// These values drive the next test phase, which is why RunTest calls this method
				// first.
				this.downloadSpeedTestEnabled = tp.speedStatus.downloadSpeedTestEnabled;
				this.excludeDownloadSpeedTestUriFromParallelTest = tp.speedStatus.excludeDownloadSpeedTestUriFromParallelTest;
				this.downloadSpeedTestUri = tp.speedStatus.downloadSpeedTestUri;
				this.connectionTimeoutMSecs = tp.speedStatus.connectionTimeoutMSecs;
				this.downloadDownloadTimeoutMSecs = tp.speedStatus.downloadDownloadTimeoutMSecs;
				this.downloadUploadTimeoutMSecs = tp.speedStatus.downloadUploadTimeoutMSecs;
				this.latencyLookupCount = tp.speedStatus.latencyLookupCount;
				this.latencyTimeoutMSecs = tp.speedStatus.latencyTimeoutMSecs;
				this.latencyTestEnabled = tp.speedStatus.latencyTestEnabled;
				this.latencyTestHost = tp.speedStatus.latencyTestHost;
				this.mSecsOfTestTimeDuringDay = tp.speedStatus.mSecsOfTestTimeDuringDay;
				this.receiveWindowSize = tp.speedStatus.receiveWindowSize;
				this.sendWindowSize = tp.speedStatus.sendWindowSize;
				this.uploadSize = tp.speedStatus.uploadSize;
				this.uploadSpeedTestEnabled = tp.speedStatus.uploadSpeedTestEnabled;
				this.uploadSpeedTestHost = tp.speedStatus.uploadSpeedTestHost;
				this.excludeUploadSpeedTestHostFromParallelTest = tp.speedStatus.excludeUploadSpeedTestHostFromParallelTest;
				this.uploadUploadTimeoutMSecs = tp.speedStatus.uploadUploadTimeoutMSecs;
				this.testAreDisabledForThisProfile = tp.speedStatus.testsAreDisabled;
				this.runUploadAndDownloadSimultaneously = tp.speedStatus.runUploadAndDownloadSimultaneously;

				this.parallelDownloadTestEnabled = tp.speedStatus.parallelDownloadTestEnabled;
				this.parallelUploadTestEnabled = tp.speedStatus.parallelUploadTestEnabled;
				this.periodMSecsForThreadsToSettle = tp.speedStatus.periodMSecsForThreadsToSettle;
				this.durationOfParallelDownload = tp.speedStatus.durationOfParallelDownload;
				this.durationOfParallelUpload = tp.speedStatus.durationOfParallelUpload;

				if (runUploadAndDownloadSimultaneously)
				{
					Trace.Write("*** WARNING *****************************************************");
					Trace.Write("*     Download and upload tests will be run simultaneously      *");
					Trace.Write("*****************************************************************");
				}

				this.httpGetHeader = tp.speedStatus.httpGetHeader;
				this.httpPostHeader = tp.speedStatus.httpPostHeader;

				TestDisabledStatusEventArgs tdse = new TestDisabledStatusEventArgs(tp.speedStatus.testsAreDisabled);
				TestingEngine.Instance.OnTestDisabledStatus(tdse);
				// When tests are disabled, version, profile and last-result handling is skipped,
				// and the last results keep their previous values.
				if (!tp.speedStatus.testsAreDisabled)
				{
					if (tp.newVersionInfo != null)
					{
						// The new-version event fires only when the download URI differs from the
						// stored one, so the same offer is not announced twice.
						if (DiskStore.Instance.NewVersionDownloadUri != tp.newVersionInfo.downloadUri)
						{
							DiskStore.Instance.NewVersionDownloadUri = tp.newVersionInfo.downloadUri;
							DiskStore.Instance.NewVersionMessage = tp.newVersionInfo.messageToUser;

							TestingEngine.Instance.OnNewVersionAvailable(EventArgs.Empty);
						}
					}
					else
					{
						TestingEngine.Instance.ClearNewVersionInformation();
					}

					DiskStore.Instance.CurrentConnectionProfileDescription = tp.generalParameters.currentConnectionProfileDescription;

					// The confirmation event is raised on every successful call; the flag only
					// selects its first argument.
					if (tp.generalParameters.requestConnectionProfileConfirmationAfterIPChange)
					{
						ConnectionProfileConfirmationRequiredEventArgs cpcre = new ConnectionProfileConfirmationRequiredEventArgs(
							true, 
							tp.generalParameters.currentConnectionProfileDescription,
							tp.generalParameters.newConnectionProfileDescription,
							tp.generalParameters.showUseExistingButtons
							);
						TestingEngine.Instance.OnConnectionProfileConfirmationAfterIPChangeRequired(cpcre);
					}
					else
					{
						ConnectionProfileConfirmationRequiredEventArgs cpcre = new ConnectionProfileConfirmationRequiredEventArgs(
							false, 
							tp.generalParameters.currentConnectionProfileDescription,
							tp.generalParameters.newConnectionProfileDescription,
							tp.generalParameters.showUseExistingButtons
							);
						TestingEngine.Instance.OnConnectionProfileConfirmationAfterIPChangeRequired(cpcre);
					}

					if (tp.generalParameters.requestPeriodicConnectionProfileConfirmation)
					{
						DiskStore.Instance.RequestPeriodicConnectionProfileConfirmation = true;
						TestingEngine.Instance.OnPeriodicConnectionProfileConfirmationRequired(EventArgs.Empty);
					}

					// The server uses -1 for no result; it becomes null so listeners can tell it
					// apart from a real value.
					this.lastDownloadSpeedResultKBitsPerSec = tp.speedStatus.lastDownloadSpeedResultKBitsPerSec != -1 ? (double?)tp.speedStatus.lastDownloadSpeedResultKBitsPerSec : null;
					this.lastUploadSpeedResultKBitsPerSec = tp.speedStatus.lastUploadSpeedResultKBitsPerSec != -1 ? (double?)tp.speedStatus.lastUploadSpeedResultKBitsPerSec : null;
					this.lastLatencySpeedResultMSecs = tp.speedStatus.lastLatencySpeedResultMSecs != -1 ? (double?)tp.speedStatus.lastLatencySpeedResultMSecs : null;

					TestingEngine.Instance.OnLastSpeedResultsAvailable(
						new LastSpeedResultsAvailableEventArgs(
						this.lastDownloadSpeedResultKBitsPerSec,
						this.lastUploadSpeedResultKBitsPerSec,
						this.lastLatencySpeedResultMSecs));
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Rebuilds the stored message list from the server's current list. Stored copies of known
		/// IDs are kept with their existing state, and unknown IDs become new unacknowledged
		/// messages. The store is replaced only when at least one new message arrived, so messages
		/// absent from the server's list are dropped only then.
		/// </summary>
		private void ProcessMessages(MessageInfo messageInfo)
		{
			if (messageInfo != null && messageInfo.messages != null)
			{
				MessageCollection upMessages = new MessageCollection();
				bool newMessageAvailable = false;
				
				foreach (SyroDor.LineSpeedMeter.LsmServer.Message m in messageInfo.messages)
				{
					bool alreadyReceived = false;
					// A stored ID that occurs more than once is added once per occurrence.
					foreach (Message storedMessage in DiskStore.Instance.Messages)
					{
						if (storedMessage.MessageId == m.MessageId)
						{
							upMessages.Add(storedMessage);
							alreadyReceived = true;
						}
					}
					if (!alreadyReceived)
					{
						Message message = new Message();
						message.Acknowledged = false; 
						message.MessageId = m.MessageId; 
						message.MessageUri = m.MessageUri; 
						message.Text = m.Text;
						// Turns the two-character sequences backslash-r and backslash-n from the
						// server into real carriage return and line feed characters.
						message.Text = message.Text.Replace(@"\r", "\r");
						message.Text = message.Text.Replace(@"\n", "\n");
						message.ReceivedDate = DateTime.Now;
						upMessages.Add(message);
						newMessageAvailable = true;
					}
				}
				
				if (newMessageAvailable)
				{
					DiskStore.Instance.Messages = upMessages;
					
					TestingEngine.Instance.OnMessageAvailable(EventArgs.Empty);
				}
			}
		}
	}
}
